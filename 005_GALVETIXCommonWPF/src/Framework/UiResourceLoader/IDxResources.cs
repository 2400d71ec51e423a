using System.Collections.Generic;

namespace GALVETIX.Common.WPF.Framework.UiResourceLoader
{
    /// <summary>
    /// Ресурсы DevExpress.
    /// </summary>
    public interface IDxResources
    {
        /// <summary>
        /// Перечислить все доступные чанки с UI-ресурсами.
        /// </summary>
        /// <returns>Доступные чанки с UI-ресурсами.</returns>
        IEnumerable<string> Enumerate();
    }
}
