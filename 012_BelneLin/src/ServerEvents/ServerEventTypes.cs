/*
 * Declares byte-backed event codes for registration, emergencies, radio events and tag management.
 * Several members are aliases that share a value with another name. Only the explicit numbers
 * matter, not the declaration order. For example, Emergency is declared before Holdup but equals
 * Alarm (1), while Holdup is 18.
 */
namespace BelneLin.ServerEvents
{
    /// <summary>
    /// Connect and MobileUnitConnection equal Register (1). MobileUnitDisconnection equals
    /// Unregister (2).
    /// </summary>
    public enum ARSEvents : byte
    {
        Register = 1,
        Unregister = 2,
        Refresh = 3,
        /// <summary>A beacon detected the radio unit</summary>
        RadioUnitDetected = 4,
        Connect = Register,
        MobileUnitConnection = Register,
        MobileUnitDisconnection = Unregister,
    }

    public enum EmergencyEvents : byte
    {
        None = 0,
        Alarm = 1,
        ManDown = 2,
        NoMovement = 3,
        LoneWorker = 4,
        CrashDetect = 5,
        Geofencing = 6,
        TagManagement = 7,
        SOSKey = 8,
        Shake = 9,
        LoneWorkerOffline = 10,
        LowBattery = 11,
        DoNotDisturb = 12,
        MedicalEmergency = 13,
        FireEmergency = 14,
        PoliceEmergency = 15,
        IntercomControlEmergencyStarted = 16,
        IntercomControlEmergencyRestored = 17,
        /// <summary>
        /// Emergency is an alias of Alarm, so it does not take the next number. Holdup gets its 18
        /// explicitly.
        /// </summary>
        Emergency = Alarm,
        Holdup = 18,
    }

    /// <summary>
    /// The twelve user events form three blocks of four: UserEvent1 to 4 are 10 to 13, WParam1 to 4
    /// are 14 to 17, and W2Param1 to 4 are 18 to 21.
    /// </summary>
    public enum RadioEvents : byte
    {
        Unknown = 0,
        StartOfTheDevice = 1,
        ShutDownOfTheDevice = 2,
        GpsIsLost = 3,
        GpsIsFound = 4,
        RadioIsNotAccessible = 5,
        RadioIsAccessible = 6,
        MaxParkingTime = 7,
        AccelerometerReset = 8,
        BatteryDischarge = 9,
        UserEvent1 = 10,
        UserEvent2 = 11,
        UserEvent3 = 12,
        UserEvent4 = 13,
        UserEventWParam1 = 14,
        UserEventWParam2 = 15,
        UserEventWParam3 = 16,
        UserEventWParam4 = 17,
        UserEventW2Param1 = 18,
        UserEventW2Param2 = 19,
        UserEventW2Param3 = 20,
        UserEventW2Param4 = 21,
        Extended = 22,
        Connected = 23,
        Disconnected = 24,
        UserOnLine = 25,
        UserOffLine = 26,
        RequestAnswered = 27,
        CallRequestQueued = 28,
        CallRequestIgnored = 29,
        PTTSoundLocked = 30,
        ConnectMic = 31,
        DriverReason = 32,
        EventA = 33,
        RadioModuleError = 34,
        UploadFile = 35,
        // User events named by what their parameters carry: text (none), command (one), status (two).
        Text1 = UserEvent1,
        Text2 = UserEvent2,
        Text3 = UserEvent3,
        Text4 = UserEvent4,
        Command1 = UserEventWParam1,
        Command2 = UserEventWParam2,
        Command3 = UserEventWParam3,
        Command4 = UserEventWParam4,
        Status1 = UserEventW2Param1,
        Status2 = UserEventW2Param2,
        Status3 = UserEventW2Param3,
        Status4 = UserEventW2Param4,
    }

    /// <summary>
    /// UnknownTagDetected is 0, so an unset value reads as that member.
    /// </summary>
    public enum TagManagementEvent : byte
    {
        UnknownTagDetected = 0,
        TagDetected = 1,
        TagInWrongRadio = 2,
        TagLost = 3,
        TagEnableChanged = 4,
    }
}
