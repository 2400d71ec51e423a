using System;

namespace GALVETIX.Common.WPF.Helpers.ImageCreator
{
    /// <summary>
    /// Типы картинок для отображения на карте
    /// </summary>
    [Flags]
    public enum MapObjectImageTypeEnum
    {
        /// <summary>
        /// Flag values are distinct powers of two so they combine; None means nothing is set.
        /// </summary>
        None = 0,
        House = 1,
        Point = 2,
        Warning = 4,
        PoliceDep = 8,
        FireDep = 16,
        EmergencyDep = 32,
        PathPoint = 64,
        Camera = 128
    }
}
