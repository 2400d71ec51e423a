namespace CylaVan.Objects.Swift
{
    /// <summary>
    /// Kind of a stored Swift profile row (profileType column).
    /// </summary>
    public enum SwiftProfileTypes : byte
    {
        EventValue = 1
    }
}
