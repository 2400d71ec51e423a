namespace BelneLin.Common
{
    /// <summary>
    /// Ordered from least to most severe, so numeric comparisons rank severity.
    /// </summary>
    public enum SeverityLevel
    {
        None = 0,
        Info,
        Warning,
        Alarm
    }
}
