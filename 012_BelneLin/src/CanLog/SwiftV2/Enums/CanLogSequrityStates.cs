using System;

namespace BelneLin.CanLog.SwiftV2.Enums
{
    /// <summary>
    /// Состояния безопасности
    /// </summary>
    [Flags]
    public enum CanLogSequrityStates : uint
    {
        /// <summary>
        /// Закрыта дистанционно
        /// </summary>
        LockedRemote = 0x00000001,

        /// <summary>
        /// Открыта дистанционно
        /// </summary>
        UnlockedRemote = 0x00000002,

        /// <summary>
        /// Открыт багажник дистанционно
        /// </summary>
        TrunkUnlockedRemote = 0x00000003,

        /// <summary>
        /// Перезапуск сигнализации
        /// </summary>
        CarAlarmReinit = 0x00000004,

        /// <summary>
        /// Спящий режим
        /// </summary>
        Sleep = 0x00000007,

        /// <summary>
        /// Открыта дверь водителя
        /// </summary>
        DriverDoorOpen = 0x00000100,

        /// <summary>
        /// Открыта дверь пассажира
        /// </summary>
        PassengerDoorsOpen = 0x00000200,

        /// <summary>
        /// Открыт багажник
        /// </summary>
        TrunkOpen = 0x00000400,

        /// <summary>
        /// Открыт капот
        /// </summary>
        HoodOpen = 0x00000800,

        /// <summary>
        /// Включен ручной тормоз
        /// </summary>
        HandBrake = 0x00001000,

        /// <summary>
        /// Включен тормоз
        /// </summary>
        FootBrake = 0x00002000,

        /// <summary>
        /// Двигатель работает
        /// </summary>
        EngineWork = 0x00004000,

        /// <summary>
        /// Дополнительный подогрев работает
        /// </summary>
        HeaterWork = 0x00008000,

        /// <summary>
        /// Двигатель заведен
        /// </summary>
        EngineOn = 0x00010000,

        /// <summary>
        /// Сигнализация включена
        /// </summary>
        CarAlarm = 0x00020000,

        /// <summary>
        /// Сигнализация сработала
        /// </summary>
        CarAlarmOn = 0x00040000,

        /// <summary>
        /// Ключ в замке зажигания
        /// </summary>
        EngineKey = 0x00080000,
        
        /// <summary>
        /// Запуск двигателя
        /// </summary>
        EngineStart = 0x00100000,

        /// <summary>
        /// Открыта передняя дверь пассажира
        /// </summary>
        FrontPassengerDoorOpen = 0x00200000,

        /// <summary>
        /// Открыты задние двери пассажиров
        /// </summary>
        RearPassengerDoorsOpen = 0x00400000
    }
}
