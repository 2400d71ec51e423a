namespace BelneLin.Geocoding
{
    /// <summary>
    /// Starts at 1, so a zero value is not a valid parser.
    /// </summary>
    public enum GeoParser : byte
    {
        Google = 1,
        Nominatim = 2,
        /// <summary>Answers of a custom server in XML</summary>
        Xml = 3,
    }
}
