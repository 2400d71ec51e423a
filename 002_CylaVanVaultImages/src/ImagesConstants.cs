namespace CylaVan.Vault.Images
{
    /// <summary>
    /// The values are distinct powers of two, so several sizes can be combined with bitwise OR, for
    /// example 16 and 32 gives 1 | 4 = 5.
    /// </summary>
    public enum ImageSize
    {
        Images_16 = 1,
        Images_24 = 2,
        Images_32 = 4,
        Images_48 = 8,
        // The names the web console uses for the same sizes.
        Small = Images_16,
        Medium = Images_24,
        Middle = Images_24,
        Size_32 = Images_32,
        DefaultSize = Images_32,
        Large = Images_48
    }
    /// <summary>
    /// These values start at 0 and are consecutive.
    /// </summary>
    public enum GridButtonsImages
    {
        Group = 0,
        AutoFilter = 1,
        DefaultSetting = 2
    }
}
