namespace GALVETIX.Common.Helpers
{
    public enum DateInterval
    {
        Day,
        Hour,
        Minute,
        Second,
        Millisecond
    }
}
