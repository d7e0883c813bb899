namespace DatabaseLayer
{
    /// <summary>Business-day convention for CalendarManager.adjust; MODIFIED is modified following.</summary>
    public enum BusinessDayConv
    {
        MODIFIED,
    }
}
