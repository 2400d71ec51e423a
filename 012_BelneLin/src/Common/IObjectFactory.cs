using System.IO;

namespace BelneLin.Common
{
    /// <summary>
    /// Фабрика объектов
    /// </summary>
    public interface IObjectFactory
    {
        /// <summary>
        /// Создать объект по заданному типу.
        /// </summary>
        /// <param name="objectType">Тип объекта.</param>
        /// <param name="reader">The BinaryReader.</param>
        /// <returns></returns>
        object CreateObject(ObjectType objectType, BinaryReader reader);
        /// <summary>
        /// Создать объект указанного типа.
        /// </summary>
        /// <param name="reader">The Reader.</param>
        /// <returns></returns>
        object CreateObject(BinaryReader reader);
    }
}
