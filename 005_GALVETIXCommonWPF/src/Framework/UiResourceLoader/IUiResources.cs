using System.Collections.Generic;

namespace GALVETIX.Common.WPF.Framework.UiResourceLoader
{
    /// <summary>
    /// Ресурс UI управления.
    /// </summary>
    public interface IUiResources
    {
        /// <summary>
        /// Перечислить все доступные чанки с UI-ресурсами.
        /// </summary>
        /// <returns>Доступные чанки с UI-ресурсами.</returns>
        IEnumerable<string> Enumerate();
    }
}
