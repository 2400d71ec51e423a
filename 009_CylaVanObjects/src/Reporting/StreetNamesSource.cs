namespace CylaVan.Objects.Reporting
{
    /// <summary>
    /// Источник получения географических названий
    /// </summary>
    public enum StreetNamesSource : byte
    {
        /// <summary>
        /// Default value 0 means no street names are added to reports.
        /// </summary>
        None,
        /// <summary>
        /// Предварительно экспортированные из MapPoint 
        /// </summary>
        MapPoint,
        /// <summary>
        /// Names are looked up online when the report is built.
        /// </summary>
        Online,
    }
}
