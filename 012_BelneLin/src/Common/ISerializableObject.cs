using System.IO;

namespace BelneLin.Common
{
    /// <summary>
    /// Интерфейс для реализации сериализации
    /// </summary>
    public interface ISerializableObject
    {

        /// <summary>
        /// Запись объекта в поток.
        /// </summary>
        /// <param name="writer">The writer.</param>
        void Serialize(BinaryWriter writer);

        /// <summary>
        /// Загрузка объекта из потока.
        /// </summary>
        /// <param name="reader">The reader.</param>
        void Deserialize(BinaryReader reader);
    }
}
