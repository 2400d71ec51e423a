namespace CylaVan.Vault.Images.Sets
{
    /// <summary>
    /// The values are ordered from I (0) up to XXX (5), so a higher echelon always compares
    /// greater. Inserting a value in the middle would shift any stored byte values.
    /// </summary>
    public enum Rank: byte
    {
        I = 0,
        II = 1,
        III = 2,
        X = 3,
        XX = 4,
        XXX = 5
    }
    /// <summary>
    /// No values are given explicitly, so these are 0, 1 and 2 in declaration order. Reordering
    /// them changes their numbers.
    /// </summary>
    public enum DeviceIconSetType
    {
        Mobile,
        Portable,
        Custom
    }
}
