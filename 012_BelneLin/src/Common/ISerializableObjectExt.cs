namespace BelneLin.Common
{
    /// <summary>
    /// Интерфейс для реализации сериализации объекта с идентификатором типа объекта
    /// </summary>
    public interface ISerializableObjectExt : ISerializableObject
    {
        /// <summary>
        /// Тип объекта
        /// </summary>
        ObjectType ObjectType { get; }
    }
}
