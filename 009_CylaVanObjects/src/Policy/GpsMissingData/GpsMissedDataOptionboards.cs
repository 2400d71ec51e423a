/*
 * Option board kinds for missing GPS data: None 0, Sprite 1, Swift 2.
 */
namespace CylaVan.Objects.Policy.GpsMissingData
{

    public enum GpsMissedDataOptionboards
    {
        None = 0,
        Sprite = 1,
        Swift = 2,
    }
}
