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
        SeveralChanges = 16,
        // Other names callers use for the same changes.
        Added = Add,
        ActionAdded = Add,
        Create = Add,
        Created = Add,
        Insert = Add,
        Delete = Remove,
        Deleted = Remove,
        Update = ItemChanged,
        Modify = ItemChanged,
        Modified = ItemChanged,
        ReloadAll = MuchChanges,
        Refresh = MuchChanges,
        Reset = MuchChanges,
        Cleared = MuchChanges,
        // A change that carries a list of changes.
        Composite = SeveralChanges,
        Batch = SeveralChanges,
        BeginMuchChanges = SeveralChanges,
        ReloadAllEx = SeveralChanges,
        /// <summary>The change was not accepted.</summary>
        Refused = 32
    }
}
