/*
 * Command that targets one master Guid and one control pin, with an optional I/O command for the
 * on state and one for the off state. Serialize writes the version, the master id and the pin.
 * Then for On and then Off it writes a presence flag, followed by the command only when the flag
 * is true. Deserialize mirrors that order and sets any missing side to null.
 */
using BelneLin.Status;
using BelneLin.Common;
using System;
using System.IO;

namespace CylaVan.Objects.SheduledTasks
{
    /// <summary>
    /// Команда выполнения мастер-команды по состоянию условия
    /// </summary>
    public class CommandSendMasterIOCommandByState : CommandInfo
    {
        /// <summary>
        /// Версия данных
        /// </summary>
        const short C_VERSION = 1;

        /// <summary>
        /// Unlike the list variant, an entry has no master id of its own; both entries use the
        /// outer MasterId. Its layout is a command byte and two ushorts, five bytes in all.
        /// </summary>
        public class MasterIOCommand
        {
            public BelneLin.Status.IOCommandTypes IOCommand { get; set; } = IOCommandTypes.Empty;
            public ushort OutId { get; set; } = 0;
            public ushort Value { get; set; } = 0;

            internal void Serialize(BinaryWriter writer)
            {
                writer.Write((byte)IOCommand);
                writer.Write(OutId);
                writer.Write(Value);
            }

            /// <summary>
            /// The version argument is not consulted, and every version is read with the same
            /// layout.
            /// </summary>
            internal void Deserialize(short version, BinaryReader reader)
            {
                IOCommand = (IOCommandTypes)reader.ReadByte();

                OutId = reader.ReadUInt16();
                Value = reader.ReadUInt16();
            }
        }

        /// <summary>
        /// Создает объект
        /// </summary>
        /// <param name="owner">Владелец</param>
        public CommandSendMasterIOCommandByState(TaskInfo owner)
            : base(owner, CommandType.SendMasterIOCommandByState)
        {
        }

        public Guid MasterId { get; set; } = Guid.Empty;
        public int ControlPin { get; set; }
        public MasterIOCommand CommandOn { get; set; }
        public MasterIOCommand CommandOff { get; set; }

        /// <summary>
        /// Execution is allowed when at least one of the two commands is present; with both null
        /// there is nothing to send.
        /// </summary>
        public override bool AllowExecute => ((CommandOn != null) || (CommandOff != null));

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);

            writer.Write(MasterId.ToByteArray());
            writer.Write(ControlPin);

            // The flag tells the reader whether command bytes follow, and writing it for each side
            // keeps On and Off independently optional.
            writer.Write((CommandOn != null));
            if (CommandOn != null)
            {
                CommandOn.Serialize(writer);
            }

            writer.Write((CommandOff != null));
            if (CommandOff != null)
            {
                CommandOff.Serialize(writer);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            short version = reader.ReadInt16();

            MasterId = new Guid(reader.ReadBytes(16));
            ControlPin = reader.ReadInt32();

            if (reader.ReadBoolean())
            {
                CommandOn = new MasterIOCommand();
                CommandOn.Deserialize(version, reader);
            }
            else
            {
                // Resetting to null matters when an existing instance is reused, so that a side
                // absent from the stream does not keep an earlier command.
                CommandOn = null;
            }

            if (reader.ReadBoolean())
            {
                CommandOff = new MasterIOCommand();
                CommandOff.Deserialize(version, reader);
            }
            else
            {
                CommandOff = null;
            }
        }
    }
}
