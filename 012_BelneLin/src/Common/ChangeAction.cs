namespace BelneLin.Common
{
    /// <summary>
    /// Действие при изменении
    /// </summary>
    public enum ChangeAction
    {
        /// <summary>
        /// Добавление элемента
        /// </summary>
        Add = 1,
        /// <summary>
        /// Удаление элемента
        /// </summary>
        Remove = 2,
        /// <summary>
        /// Изменение элемента
        /// </summary>
        ItemChanged = 4,
        /// <summary>
        /// Очень много изменений
        /// </summary>
        MuchChanges = 8,
        /// <summary>
        /// Несколько изменений
        /// </summary>
        SeveralChanges = 16
    }
}
