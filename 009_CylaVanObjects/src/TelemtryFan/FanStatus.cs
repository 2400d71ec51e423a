namespace CylaVan.Objects.TelemtryFan
{
    /// <summary>
    /// Статус вентилятора.
    /// </summary>
    public enum FanStatus : byte
    {
        /// <summary>
        /// undefined status
        /// </summary>
        None = 0,

        /// <summary>
        ///Switch Off
        /// </summary>
        SwitchedOff =1,

        /// <summary>
        /// SwitchON
        /// </summary>
        SwitchedOn = 2,

        /// <summary>
        /// SwitchError
        /// </summary>
        Error = 3,

        /// <summary>
        /// Disabled to work (auto mode overheating prohibited)
        /// </summary>
        Disabled = 4


    }
}
