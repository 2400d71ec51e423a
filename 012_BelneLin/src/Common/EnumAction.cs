namespace BelneLin.Common
{
    /// <summary>
    /// Действия с сервера
    /// </summary>
    public enum EnumAction
    {
        /// <summary>
        /// Нет операции
        /// </summary>
        None = 0,

        /// <summary>
        /// Создание нового объекта
        /// </summary>
        CreateNew = 1,

        /// <summary>
        /// Редактирование объекта
        /// </summary>
        Edit = 2,

        /// <summary>
        /// Удаление объекта
        /// </summary>
        Delete = 3,
    }
}
