namespace GALVETIX.Time
{
    /// <summary>
    /// How the clock reading given to a DateTimeEx constructor is meant.
    /// </summary>
    public enum DateTimeExKind
    {
        Utc,
        Local,
        Unspecified,
        /// <summary>The client's own clock: local time.</summary>
        Client = Local,
        UTC = Utc,
    }
}
