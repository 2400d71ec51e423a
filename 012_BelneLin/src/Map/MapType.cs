namespace BelneLin.Map
{
    public enum MapType
    {
        /// <summary>
        /// Values are single bits, so map types can be combined as flags; None is 1, not 0.
        /// </summary>
        None = 0x01,
        OnlineMap = 0x40,       // Онлайн карта               64
        Beacon3DMap = 0x200,    // 3D карта (с трекерами)    512
        Beacon2DMap = 0x400,    // 2D карта (с трекерами)   1024
        TMap = 0x1000,
    }
}
