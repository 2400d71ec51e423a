using System;

namespace GALVETIX.Common.WPF.Interfaces
{
    /// <summary>
    /// Observable коллекция, с возможностью отключать эвенты CollectionChanged.
    /// </summary>
    public interface IObservableCollectionReact : IUsingEdit
    {
        /// <summary>
        /// Кастомынй метод обработки изменения коллекции
        /// </summary>
        EventHandler CustomHandler { get; set; }
    }
}
