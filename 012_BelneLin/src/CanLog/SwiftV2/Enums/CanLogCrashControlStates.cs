using System;

namespace BelneLin.CanLog.SwiftV2.Enums
{
    /// <summary>
    /// Состояния КАНКОНТРОЛЯ
    /// </summary>
    [Flags]
    public enum CanLogCrashControlStates : uint
    {
        /// <summary>
        /// Готовность к работе
        /// </summary>
        ReadyToDrive = 0x00000001,

        /// <summary>
        /// Включен круиз контроль
        /// </summary>
        CruiseControl = 0x00000002,

        /// <summary>
        /// Автоматический ретардер
        /// </summary>
        RetarderAutomatic = 0x00000004,

        /// <summary>
        /// Ручной ретардер
        /// </summary>
        RetarderManual = 0x00000008,

        /// <summary>
        /// Кондиционер включен
        /// </summary>
        AirConditioningIncluded = 0x00000010,

        /// <summary>
        /// Правый ремень 
        /// </summary>
        RightSeatBelt = 0x00000040,

        /// <summary>
        /// Левый ремень 
        /// </summary>
        LeftSeatBelt = 0x00000080,

        /// <summary>
        /// ESP System
        /// </summary>
        Esp = 0x00000100,

        /// <summary>
        /// Лампа свечей накала
        /// </summary>
        GlowPlugsOn = 0x00000200,

        /// <summary>
        /// Check air filter
        /// </summary>
        CheckAirFilter = 0x00000400,

        /// <summary>
        /// EPC Warning
        /// </summary>
        EpcWarning = 0x00000800,

        /// <summary>
        /// Габариты
        /// </summary>
        ParkingLigths = 0x00001000,

        /// <summary>
        /// Ближний свет
        /// </summary>
        HeadLigths = 0x00002000,

        /// <summary>
        /// Дальний свет
        /// </summary>
        BeamHeadLigths = 0x00004000,

        /// <summary>
        /// Check engine
        /// </summary>
        CheckEngine = 0x00010000,

        /// <summary>
        /// Check lamps
        /// </summary>
        CheckLamps = 0x00020000,

        /// <summary>
        /// Check wheels
        /// </summary>
        CheckWeels = 0x00040000,

        /// <summary>
        /// Check brakes
        /// </summary>
        CheckBrakes = 0x00080000,

        /// <summary>
        /// Warning
        /// </summary>
        Warning = 0x00100000,

        /// <summary>
        /// Check abs
        /// </summary>
        CheckAbs = 0x00200000,

        /// <summary>
        /// Низкий уровень топлива
        /// </summary>
        LowFuleLevel = 0x00400000,

        /// <summary>
        /// Error
        /// </summary>
        Error = 0x01000000,

        /// <summary>
        /// Низкое давление масла
        /// </summary>
        LowOilPressure = 0x02000000,

        /// <summary>
        /// Перегрев двигателя
        /// </summary>
        EngineOverheat = 0x04000000,

        /// <summary>
        /// Ошибка тормозов
        /// </summary>
        BrakesError = 0x08000000,

        /// <summary>
        /// Ошибка автоматической зарядки аккамулятора
        /// </summary>
        AccumulatorChargerError = 0x10000000,

        /// <summary>
        /// Ошибка системы безопасности
        /// </summary>
        AirbagsError = 0x20000000
    }
}
