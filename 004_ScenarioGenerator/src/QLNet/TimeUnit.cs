namespace QLNet
{
    /// <summary>
    /// Time units
    /// No enumeration should be expected to start from 0 or to be continuous.  
    /// In addition also note that the magic number has been removed from the time unit because of the setting of the frequency.
    /// This class maintains the Time Unit for periods.
    /// </summary>
    public enum TimeUnit
    {
       
        /// <summary>
        /// Days starts at 0. These values are unrelated to the numbers in Frequency, so the two
        /// enums cannot be cast into each other.
        /// </summary>
        Days  ,
       
        Weeks ,
      
        Months,
       
        Years 
    }
}
