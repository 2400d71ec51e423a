using System;

namespace BelneLin.CanLog.SwiftV2.Enums
{
    /// <summary>
    /// Типы событий
    /// </summary>
    [Flags]
    public enum CanLogEventTypes : uint
    {
        /// <summary>
        /// Безопасность
        /// </summary>
        Security = 0x00000001,

        /// <summary>
        /// Одометр
        /// </summary>
        Odometer = 0x00000002,

        /// <summary>
        /// Процент топлива
        /// </summary>
        FuelLevelPrecents = 0x00000004,

        /// <summary>
        /// Уровень топлива в литрах
        /// </summary>
        FuelLevelLiters = 0x00000008,

        /// <summary>
        /// Расход топлива
        /// </summary>
        FuelExpence = 0x00000010,

        /// <summary>
        /// Состояние канконтроля
        /// </summary>
        CrashControl = 0x00000020,

        /// <summary>
        /// Моточасы
        /// </summary>
        MotorHours = 0x00000040,

        /// <summary>
        /// Температура
        /// </summary>
        Temperature = 0x00000080,
        
        /// <summary>
        /// Скорость
        /// </summary>
        Speed = 0x00000100,

        /// <summary>
        /// Обороты двигателя
        /// </summary>
        Rpm = 0x00000200,

        /// <summary>
        /// Ускорение
        /// </summary>
        Accelerometer = 0x00000400,

        /// <summary>
        /// Загрузка двигателя
        /// </summary>
        EngineLoad = 0x00000800,

        /// <summary>
        /// Уровень жидкости в AdBlue
        /// </summary>
        AdBlueLevel = 0x00001000,

        /// <summary>
        /// Параметр ос 1
        /// </summary>
        Axis1Payload = 0x00002000,
        
        /// <summary>
        /// Параметр ос 2
        /// </summary>
        Axis2Payload = 0x00004000,

        /// <summary>
        /// Параметр ос 3
        /// </summary>
        Axis3Payload = 0x00008000,
        /// <summary>
        /// Параметр ос 4
        /// </summary>
        Axis4Payload = 0x00010000,
        /// <summary>
        /// Параметр ос 5
        /// </summary>
        Axis5Payload = 0x00020000,
        /// <summary>
        /// Параметры тахографа
        /// </summary>
        TachographParameters = 0x00040000,
        
        /// <summary>
        /// Параметры водителя 1
        /// </summary>
        TachographDriver1 = 0x00080000,

        /// <summary>
        /// Параметры водителя 1
        /// </summary>
        TachographDriver1Params = 0x00100000,
        
        /// <summary>
        /// Параметры водителя 2
        /// </summary>
        TachographDriver2 = 0x00200000,
        /// <summary>
        /// Параметры водителя 2
        /// </summary>
        TachographDriver2Params = 0x00400000,


        /// <summary>
        /// Расширенное значение
        /// </summary>
        ExtendedValue = 0x80000000
    }
}
