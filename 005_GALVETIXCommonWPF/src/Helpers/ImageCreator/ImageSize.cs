/*
 * Names five image sizes, each with its own explicit integer value.
 */
namespace GALVETIX.Common.WPF.Helpers.ImageCreator
{
    public enum ImageSize
    {
        Images_16 = 1,
        Images_20 = 2,
        Images_24 = 4,
        Images_32 = 8,
        Images_48 = 10
    }
}
