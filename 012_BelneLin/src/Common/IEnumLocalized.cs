using BelneLin.Common;
using System.ComponentModel.DataAnnotations;

namespace BelneLin.Common
{
    /// <summary>
    /// Интерфейс реализации локализации значения
    /// </summary>
    public interface IEnumLocalized
    {
        /// <summary>
        /// Numeric value of the item; each implementer defines the mapping.
        /// </summary>
        int ToInt();
    }
}
