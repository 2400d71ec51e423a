namespace Galvetix.Common.User
{
    /// <summary>
    /// Layout scale choices offered to the user.
    /// </summary>
    public enum EnumLayoutScale
    {
        Normal,
        Large,
        ExtraLarge
    }
}
