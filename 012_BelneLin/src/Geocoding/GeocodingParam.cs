namespace BelneLin.Geocoding
{
    /// <summary>
    /// One online geocoding service: URL templates for both directions ({address}, or {lat} and
    /// {lon}, are filled in per request) and the parser of its answers.
    /// </summary>
    public class GeocodingParam
    {
        public string UrlGetCoordinates { get; set; } = string.Empty;

        public string UrlGetStreetName { get; set; } = string.Empty;

        public GeoParser GeoParser { get; set; } = GeoParser.Xml;

        /// <summary>Google's XML geocoding API.</summary>
        public static GeocodingParam GetStaticGoogle()
        {
            return new GeocodingParam
            {
                UrlGetCoordinates = "https://maps.googleapis.com/maps/api/geocode/xml?address={address}&sensor=true",
                UrlGetStreetName = "https://maps.googleapis.com/maps/api/geocode/xml?latlng={lat},{lon}&sensor=true",
                GeoParser = GeoParser.Google
            };
        }

        /// <summary>OpenStreetMap's Nominatim, XML answers.</summary>
        public static GeocodingParam GetStaticNominatim()
        {
            return new GeocodingParam
            {
                UrlGetCoordinates = "http://nominatim.openstreetmap.org/search?q={address}&format=xml",
                UrlGetStreetName = "http://nominatim.openstreetmap.org/reverse?format=xml&lat={lat}&lon={lon}&zoom=18&addressdetails=1",
                GeoParser = GeoParser.Nominatim
            };
        }
    }
}
