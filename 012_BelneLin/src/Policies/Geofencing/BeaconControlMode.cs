namespace BelneLin.Policies.Geofencing
{
    /// <summary>
    /// Starts at 1 with NoLeaveAll = 2, so 0 is not a valid member.
    /// </summary>
    public enum BeaconControlMode : byte
    {
        /// <summary>
        /// запрет входа в регион
        /// </summary>
        NoEnterAll = 1,

        /// <summary>
        /// запрет выхода за пределы
        /// </summary>
        NoLeaveAll
    }
}
