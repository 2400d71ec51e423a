/*
 * Maps command type codes to concrete command objects and frames each command's binary payload
 * with a leading type byte. Serialize writes that byte before the command's own data, or writes
 * the Empty code alone when the command is null. Deserialize reads the byte back, reuses the
 * owner's current command when its type matches, and otherwise builds a fresh one through
 * CreateCommand. It then lets the command read the rest of the stream.
 */
using System.IO;

namespace CylaVan.Objects.SheduledTasks
{
    /// <summary>
    /// Команды
    /// </summary>
    public static class CommandFactory
    {
        /// <summary>
        /// Создать команду
        /// </summary>
        /// <param name="owner">Владелец команды</param>
        /// <param name="commandType">Тип команды</param>
        /// <returns>Команда</returns>
        public static CommandInfo CreateCommand(TaskInfo owner, CommandType commandType)
        {
            // Codes without a case fall to the default branch and yield null, including Empty, so
            // every caller must handle a null command.
            switch (commandType)
            {
                case CommandType.SendTextMessage:
                    return new CommandSendTextMessage(owner);

                case CommandType.SendPushNotification:
                    return new CommandSendPushNotification(owner);

                case CommandType.SendVoiceMessage:
                    return new CommandSendVoiceMessage(owner);

                case CommandType.SendTelemetry:
                    return new CommandSendTelemetry(owner);

                case CommandType.SendMasterIOCommand:
                    return new CommandSendMasterIOCommand(owner);

                case CommandType.SendMasterIOCommandByState:
                    return new CommandSendMasterIOCommandByState(owner);

                case CommandType.RequestLocation:
                    return new CommandRequestLocation(owner);

                case CommandType.SendTone:
                    return new CommandSendTone(owner);

                case CommandType.SendCallAlert:
                    return new CommandSendCallAlert(owner);

                case CommandType.SendCustomEvent:
                    return new CommandSendCustomEvent(owner);

                case CommandType.SendSwiftCommand:
                    return new Objects.SheduledTasks.Commands.CommandSendSwiftCommand(owner);

                case CommandType.RefreshUserLinkedGroups:
                    return new CommandRefreshUserLinkedGroups(owner);

                case CommandType.ActivateTask:
                    return new CommandActivateTask(owner);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Сериализация команды
        /// </summary>
        /// <param name="writer">Бинарный писатель</param>
        /// <param name="command">Команда</param>
        public static void Serialize(BinaryWriter writer, CommandInfo command)
        {
            if (command == null)
            {
                // A null command is stored as the Empty code with no payload after it, so the next
                // bytes in the stream belong to whatever follows the command.
                writer.Write((byte)CommandType.Empty);
                return;
            }

            // The type byte must come before the payload because Deserialize needs it to choose
            // which class parses the bytes that follow.
            writer.Write((byte)command.CommandType);
            
            command.Serialize(writer);
        }

        /// <summary>
        /// Десериализация команды
        /// </summary>
        /// <param name="owner">Владелец команды</param>
        /// <param name="reader">Бинарный читатель</param>
        /// <returns>Команда</returns>
        public static CommandInfo Deserialize(TaskInfo owner, BinaryReader reader)
        {
            CommandType commandType = (CommandType)reader.ReadByte();

            // When the owner already holds a command of the same type, that instance is filled
            // again rather than replaced. A missing owner, a missing command or a different type
            // creates a new object, and the null-conditional lets owner be null.
            CommandInfo command = (owner?.Command == null || owner.Command.CommandType != commandType) ? 
                CommandFactory.CreateCommand(owner, commandType) : owner.Command;

            // When the type has no matching class, command is null and the payload bytes are left
            // unread.
            command?.Deserialize(reader);

            return command;
        }
    }
}
