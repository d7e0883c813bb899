namespace QLNet
{
    /// <summary>
    /// business-day convention
    /// This class is used for date calculation.
    /// The business day convention determines how non-business days 
    /// are manipulated to enter a date.
    /// </summary>
    public enum BusinessDayConvention
    {
       
        /// <summary>
        /// the next business day
        /// </summary>
        Following,   
        /// <summary>
        /// The next business day unless it is in the next month 
        /// so the previous business day is taken.
        /// </summary>
        ModifiedFollowing,  
        /// <summary>
        /// the previous business day
        /// </summary>
        Preceding,
        /// <summary>
        /// The previous business day unless it is in the previous month 
        /// so the next business day is taken.
        /// </summary>
        ModifiedPreceding,
        /// <summary>
        /// no manipulation, the non-business day is unaltered
        /// </summary>
        Unadjusted
    };

}
