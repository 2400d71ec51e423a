using System.Globalization;

namespace GALVETIX.Map
{
    /// <summary>The language of the map: names asked of the geocoding services when the browser names none.</summary>
    public static class Langs
    {
        private static CultureInfo m_culture;

        public static void SetCulture(CultureInfo culture)
        {
            m_culture = culture;
        }

        /// <summary>The culture set last, else the current UI culture.</summary>
        public static CultureInfo GetDefaultLang()
        {
            return m_culture ?? CultureInfo.CurrentUICulture;
        }
    }
}
