/*
 * Looks up an address for a coordinate through a delegate stored in Func. When no delegate is set,
 * GetAddress returns an empty string and isStatic stays false.
 */
namespace CylaVan.Objects.Custom
{
    public static class GPSByFilterHelper
    {
        private static GetStreetDelegate m_func;

        public static GetStreetDelegate Func
        {
            get => m_func;
            set
            {
                m_func = value;
            }
        }

        public static string GetAddress(double lat, double lon, out bool isStatic)
        {
            isStatic = false;
            return m_func == null ? string.Empty : m_func(lat, lon, out isStatic).Result;
        }
    }
}
