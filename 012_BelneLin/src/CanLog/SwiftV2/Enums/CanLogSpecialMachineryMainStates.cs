using System;

namespace BelneLin.CanLog.SwiftV2.Enums
{
    /// <summary>
    /// Основное состояние спец. механизма
    /// </summary>
    [Flags]
    public enum CanLogSpecialMachineryMainStates : uint
    {
        /// <summary>
        /// Механизм очистки включен
        /// </summary>
        BrushTurnedOn = 0x00000001,
                
        /// <summary>
        /// Подача воды включена
        /// </summary>
        WaterSupplyTurnedOn = 0x00000002,

        /// <summary>
        /// Всасыватель включен
        /// </summary>
        Hoover = 0x00000004,

        /// <summary>
        /// Выгрузной бункер включен
        /// </summary>
        UnloadingHopper = 0x00000008,

        /// <summary>
        /// Мойка высокого давления включена
        /// </summary>
        HighPressureWasher = 0x00000010,

        /// <summary>
        /// Рассеиватель включен
        /// </summary>
        DispersionTurnedOn = 0x00000020,

        /// <summary>
        /// Низкий уровень в баке
        /// </summary>
        LowTankLevel = 0x00000040,

        /// <summary>
        /// Низкий уровень в водном резервуаре
        /// </summary>
        LowLevelsWaterTank = 0x00000200,

        /// <summary>
        /// Реверс гидравлики
        /// </summary>
        TurningBackHydraulics = 0x00000400,

        /// <summary>
        /// Двигатель отдельно запущен
        /// </summary>
        StandaloneEngineStarted = 0x00000800,
        
        /// <summary>
        /// Правый джойстик
        /// </summary>
        JoystickRight = 0x00001000,

        /// <summary>
        /// Левый джойстик
        /// </summary>
        JoystickLeft = 0x00002000,
        
        /// <summary>
        /// Джойстик вперед
        /// </summary>
        JoystickForward = 0x00004000,

        /// <summary>
        /// Джойстик назад
        /// </summary>
        Joystickbackward = 0x00008000,
        
        /// <summary>
        /// Ошибка шнека выгрузки
        /// </summary>
        UnloadingAugerError = 0x00010000,

        /// <summary>
        /// Оператор отсутствует
        /// </summary>
        OperatorAbsent = 0x00020000,

        /// <summary>
        /// Забивается соломой
        /// </summary>
        CloggingStraw = 0x00040000,

        /// <summary>
        /// Вода в топливе
        /// </summary>
        WaterInFuel = 0x00080000,

        /// <summary>
        /// Об/м вентилятора очистки
        /// </summary>
        CleaningFanRpms = 0x00100000,

        /// <summary>
        /// ОБ.М Барабана
        /// </summary>
        DrumRpms = 0x00200000,

        /// <summary>
        /// Загрязнение фильтра масла двигателя
        /// </summary>
        CloggedEngineOilFilter = 0x01000000,

        /// <summary>
        /// Загрязнение фильтра топлива
        /// </summary>
        CloggedFuelFilter = 0x02000000,

        /// <summary>
        /// Загрязнение воздушного фильтра
        /// </summary>
        CloggedAirFilter = 0x04000000,

        /// <summary>
        /// Перегрев гидроподвески
        /// </summary>
        OverheatedHydraulicOilSuspension = 0x08000000,

        /// <summary>
        /// Перегрев масла гидравлических рам
        /// </summary>
        OverheatedOilHydraulicRams = 0x10000000,

        /// <summary>
        /// Аварийное давление моторного масла
        /// </summary>
        EmergencyEngineOilPressure = 0x20000000,

        /// <summary>
        /// Аварийный уровень охлаждающей жидкости
        /// </summary>
        EmergencyCoolantLevel = 0x40000000,

        /// <summary>
        /// Переполнение гидроблока
        /// </summary>
        OverflowSectionHydraulicUnit = 0x80000000
    }
}
