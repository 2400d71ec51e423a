/*
 * Swift event parameter views start at one; zero has no name.
 */
namespace CylaVan.Objects.Swift
{
    public enum SwiftEventParamView
    {
        Integer = 1,
        Float = 2,
        Udc8Bit = 3
    }
}
