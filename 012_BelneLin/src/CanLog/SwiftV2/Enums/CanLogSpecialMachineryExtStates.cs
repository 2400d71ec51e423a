using System;

namespace BelneLin.CanLog.SwiftV2.Enums
{
    /// <summary>
    /// Расширенное состояние спец. механизма
    /// </summary>
    [Flags]
    public enum CanLogSpecialMachineryExtStates : uint
    {
        /// <summary>
        /// Люфт молотильного барабана
        /// </summary>
        BacklashThreshingDrum = 0x00000001,

        /// <summary>
        /// Зерновой бункер открыт
        /// </summary>
        GrainTankOpen = 0x00000002,

        /// <summary>
        /// Бункер заполнен на 100%
        /// </summary>
        GrainHopper100 = 0x00000004,

        /// <summary>
        /// Бункер заполнен на 70%
        /// </summary>
        GrainHopper70 = 0x00000008,

        /// <summary>
        /// Загрязнен фильтр гидравлики
        /// </summary>
        CloggedFilterHydraulicOil = 0x00000010,

        /// <summary>
        /// Низкое давление в гидравлической системе
        /// </summary>
        LowOilPressureHydraulicSystem = 0x00000020,

        /// <summary>
        /// Низкий уровень гидравлической жидкости
        /// </summary>
        LowHydraulicOilLevel = 0x00000040,

        /// <summary>
        /// Загрязнение фильтра в гидравлической системе торможения
        /// </summary>
        CloggedFilterHydraulicBrakes = 0x00000080,

        /// <summary>
        /// Обмолотный аппарат включен
        /// </summary>
        ThreshingDrumTurnedOn = 0x00000100,

        /// <summary>
        /// Выгрузной аппарат включен
        /// </summary>
        UnloadingPipeTurnedOn = 0x00000200,
    }
}
