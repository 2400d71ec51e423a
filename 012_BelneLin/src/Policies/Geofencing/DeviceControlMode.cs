namespace BelneLin.Policies.Geofencing
{
    /// <summary>
    /// Same names and values as BeaconControlMode (1 and 2), but separate types, so values are not
    /// interchangeable without a cast.
    /// </summary>
    public enum DeviceControlMode : byte
    {
        /// <summary>
        /// запрет между устройствами
        /// </summary>
        NoEnterAll = 1,

        /// <summary>
        /// разрешение между устройствами
        /// </summary>
        NoLeaveAll
    }
}
