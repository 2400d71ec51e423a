/*
 * Holds a settable, process-wide request URL format, which the static constructor sets before its
 * first use.
 */
namespace GALVETIX.Map.OsmDatabase.Download.Objects
{
    public static class OsmDownloaderOptions
    {
        public static string UrlFormat { get; set; }

        static OsmDownloaderOptions()
        {
            UrlFormat = "http://api.openstreetmap.org/api/0.6/map?bbox={1},{2},{3},{4}";
        }
    }
}
