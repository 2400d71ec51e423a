using System.IO;

namespace CylaVan.Objects.SheduledTasks
{
    /// <summary>
    /// Команда обновления подписок на группы
    /// </summary>
    public class CommandRefreshUserLinkedGroups : CommandInfo
    {
        /// <summary>
        /// This command carries no data, so the payload is only the version number.
        /// </summary>
        const short C_VERSION = 1;

        /// <summary>
        /// Создает объект
        /// </summary>
        /// <param name="owner">Владелец</param>
        public CommandRefreshUserLinkedGroups(TaskInfo owner)
            : base(owner, CommandType.RefreshUserLinkedGroups)
        {
        }

        /// <summary>
        /// Сериализация
        /// </summary>
        /// <param name="writer">Бинарный писатель</param>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
        }

        /// <summary>
        /// Десериализация
        /// </summary>
        /// <param name="reader">Бинарный читатель</param>
        public override void Deserialize(BinaryReader reader)
        {
            // The version is read and discarded to keep the stream aligned; there is nothing else
            // to read.
            reader.ReadInt16();
        }
    }
}
