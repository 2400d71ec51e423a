namespace GALVETIX.Common.WPF.Helpers.Map
{
    /// <summary>
    /// Тип элемента карты.
    /// </summary>
    public enum MapObjectTypes
    {
        /// <summary>
        /// Метка.
        /// </summary>
        GeoPoint,
    }
}
