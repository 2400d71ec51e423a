using System;

namespace CylaVan.WebConsole
{
    /// <summary>
    /// Типы данных для запроса
    /// </summary>
    [Flags]
    enum RequestDataType : byte
    {
        /// <summary>
        /// Заполняет <see cref="AllObjects.Devices"/>
        /// </summary>
        Radios = 1,

        /// <summary>
        /// Заполняет <see cref="AllObjects.Polygons"/> и <see cref="AllObjects.MapObjects"/>
        /// </summary>
        Regions = 2,

        /// <summary>
        /// Requests messages; the data page does not act on this flag.
        /// </summary>
        Messages = 4
    }
}
