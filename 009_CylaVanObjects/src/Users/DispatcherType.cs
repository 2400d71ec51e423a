namespace CylaVan.Objects.Users
{
    /// <summary>
    /// Values are explicit, so each type keeps its stored number.
    /// </summary>
    public enum DispatcherType
    {
        Default = 0,        // Обычный диспетчер
        TagManagement = 1,  // Диспетчер меток
        Role = 2,           // Роль
        Console = 3,
    }
}
