namespace CylaVan.Objects.SheduledTasks.Time
{
    /// <summary>
    /// Kind of a schedule time rule; written as one byte in front of the rule.
    /// </summary>
    public enum TimeType : byte
    {
        OneDay = 1,
        WeekDay,
        DayOfWeekInMonth,
        MonthDay
    }
}
