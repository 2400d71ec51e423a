using System.IO;

namespace CylaVan.Objects.SheduledTasks
{
    /// <summary>
    /// Базовый класс для команд
    /// </summary>
    public abstract class CommandInfo
    {
        /// <summary>
        /// Тип команды
        /// </summary>
        private CommandType m_commandType = CommandType.Empty;
        /// <summary>
        /// Владелец команды
        /// </summary>
        private TaskInfo m_owner = null;

        // -------------------------------------------------------------------------------
        /// <summary>
        /// Сериализация
        /// </summary>
        /// <param name="writer">Бинарный писатель</param>
        public abstract void Serialize(BinaryWriter writer);

        /// <summary>
        /// Десериализация
        /// </summary>
        /// <param name="reader">Бинарный читатель</param>
        public abstract void Deserialize(BinaryReader reader);

        // -------------------------------------------------------------------------------
        /// <summary>
        /// Создает объект и сохраняет тип команды
        /// </summary>
        /// <param name="owner">Владелец</param>
        /// <param name="commandType">Тип команды</param>
        protected CommandInfo(TaskInfo owner, CommandType commandType)
        {
            // The command type is fixed at construction and has no setter, so a command never
            // changes its kind.
            m_owner = owner;
            m_commandType = commandType;
        }

        /// <summary>
        /// Тип команды
        /// </summary>
        public CommandType CommandType
        {
            get { return m_commandType; }
        }

        /// <summary>
        /// Владелец команды
        /// </summary>
        public TaskInfo Owner
        {
            get { return m_owner; }
            // Owner is settable so a command can be moved to another task; CommandSendVoiceMessage
            // builds its audio URL from the owner ID.
            set { m_owner = value; }
        }

        /// <summary>
        /// Способность команды к выполнению
        /// </summary>
        public virtual bool AllowExecute
        {
            // Commands that need content override this; the base class lets every command run.
            get { return true; }
        }
    }
}
