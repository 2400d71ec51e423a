/*
 * Option board choices 0 to 2, with None as the default.
 */
namespace CylaVan.Objects.Policies.GpsMissingData
{
    public enum GpsMissedDataOptionboards
    {
        None,
        Sprite,
        Swift
    }
}
