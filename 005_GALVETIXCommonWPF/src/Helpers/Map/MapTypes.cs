namespace GALVETIX.Common.WPF.Helpers.Map
{
    /// <summary>
    /// Тип компонента карты.
    /// </summary>
    public enum MapTypes
    {
        /// <summary>
        /// DevExpress.Map.
        /// </summary>
        DevExpressMap,
    }
}
