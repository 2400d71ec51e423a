using System.IO;

namespace CylaVan.Objects.SheduledTasks
{
    /// <summary>
    /// Команда выполнения пользовательского события
    /// </summary>
    public class CommandSendCustomEvent : CommandInfo
    {
        /// <summary>
        /// Версия данных
        /// </summary>
        const short C_VERSION = 1;

        /// <summary>
        /// Создает объект
        /// </summary>
        /// <param name="owner">Владелец</param>
        public CommandSendCustomEvent(TaskInfo owner)
            :base(owner, CommandType.SendCustomEvent)
        {
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// Идентификатор события    
        /// </summary>
        public int CustomEventId { get; set; } = 0;

        /// <summary>
        /// Сериализация
        /// </summary>
        /// <param name="writer">Бинарный писатель</param>
        public override void Serialize(BinaryWriter writer) 
        {
            writer.Write(C_VERSION);

            // The event ID is the only payload; 0 is the default when none has been chosen.
            writer.Write(CustomEventId);
        }

        /// <summary>
        /// Десериализация
        /// </summary>
        /// <param name="reader">Бинарный ридер</param>
        public override void Deserialize(BinaryReader reader)
        {
            // The version is read only to keep the stream aligned; layout 1 is the only one.
            reader.ReadInt16();

            CustomEventId = reader.ReadInt32();
        }
    }
}
