using System;

namespace GALVETIX.Common.WPF.Interfaces
{
    /// <summary>
    /// Интерфейс объектов отключающих на время каких-то эвентов.
    /// </summary>
    public interface IUsingEdit
    {
        /// <summary>
        /// Скрывает длинную конструкцию подключения
        /// </summary>
        IDisposable Edit { get; }
    }
}
