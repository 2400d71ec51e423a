using System;

namespace BelneLin.CanLog.SwiftV2.Enums
{
    /// <summary>
    /// Типы расширенных событий
    /// </summary>
    [Flags]
    public enum CanLogEventExtendedTypes : uint
    {
        /// <summary>
        /// Основное состояние
        /// </summary>
        CanLogSpecialMachineryMainState = 0x00000001,

        /// <summary>
        /// Расширенное состояние
        /// </summary>
        CanLogSpecialMachineryExtState = 0x00000002,
        
        /// <summary>
        /// Время на харвестирование
        /// </summary>
        TimeHarvesting = 0x00000004,

        /// <summary>
        /// Убранная площадь
        /// </summary>
        HarvestedArea = 0x00000008,
        
        /// <summary>
        /// Производительность уборки
        /// </summary>
        HarvestPerformance = 0x00000010,
        
        /// <summary>
        /// Harvest_amount
        /// </summary>
        HarvestAamount = 0x00000020,

        /// <summary>
        /// Влажность зерна
        /// </summary>
        GrainMoisture = 0x00000040,
        
        /// <summary>
        /// Обороты молотильного барабана
        /// </summary>
        TthreshingDrumRpms = 0x00000080,

        /// <summary>
        /// Зазор молотильного барабана
        /// </summary>
        ClearanceThreshingDrum = 0x00000100,

        /// <summary>
        /// Расширенное значение
        /// </summary>
        ExtendedValue = 0x80000000
    }
}
