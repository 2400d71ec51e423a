namespace BelneLin.Policies.Geofencing
{
    /// <summary>
    /// Starts at 1, with 0 not a member; NoEnterAll and NoLeaveAll are 2 and 3, so they do not
    /// match the values of the same names in the other control-mode enums, and casts between them
    /// change meaning.
    /// </summary>
    public enum RegionControlMode : byte
    {
        /// <summary>
        /// контроль отсутствует
        /// </summary>
        NoControl = 1,

        /// <summary>
        /// запрет между устройствами
        /// </summary>
        NoEnterAll,

        /// <summary>
        /// разрешение между устройствами
        /// </summary>
        NoLeaveAll,

        /// <summary>
        /// запрет между заданной группой
        /// </summary>
        NoEnterEach,

        /// <summary>
        /// разрешение между заданной группой
        /// </summary>
        NoLeaveEach,

        /// <summary>
        /// без контроля, но с авто-сменой по региональному признаку
        /// </summary>
        NoChange
    }
}
