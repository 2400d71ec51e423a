/*
 * Command holding a list of I/O commands, each addressed to a master by Guid with an output id and
 * a value. Serialize writes version 2, a short count and the entries. Deserialize passes the
 * stored version to each entry, so data in the older layout is converted as it is read.
 */
using BelneLin.Status;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CylaVan.Objects.SheduledTasks
{
    /// <summary>
    /// Команда выполнения мастер-команды
    /// </summary>
    public class CommandSendMasterIOCommand : CommandInfo
    {
        /// <summary>
        /// Версия данных
        /// </summary>
        const short C_VERSION = 2;

        public CommandSendMasterIOCommand(TaskInfo owner) 
            : base(owner, CommandType.SendMasterIOCommand)
        { 
        }

        /// <summary>
        /// One entry in the current layout is 16 Guid bytes, a command-type byte and two ushorts
        /// for output and value, which is 21 bytes.
        /// </summary>
        public class MasterIOCommand
        {
            public Guid MasterId { get; set; } = Guid.Empty;
            public IOCommandTypes IOCommand { get; set; } = BelneLin.Status.IOCommandTypes.Empty;
            public ushort OutId { get; set; } = 0;
            public ushort Value { get; set; } = 0;

            internal void Serialize(BinaryWriter writer)
            {
                writer.Write(MasterId.ToByteArray());
                writer.Write((byte)IOCommand);
                writer.Write(OutId);
                writer.Write(Value);
            }

            internal void Deserialize(short version, BinaryReader reader)
            {
                MasterId = new Guid(reader.ReadBytes(16));

                // Below version 2 there is no command-type byte and the value is a boolean.
                // IOCommand becomes Empty, and true maps to 1 while false maps to 0.
                if (version < 2)
                {
                    IOCommand = IOCommandTypes.Empty;
                    OutId = reader.ReadUInt16();
                    Value = reader.ReadBoolean() ? (ushort)1 : (ushort)0;
                }
                else
                {
                    IOCommand = (IOCommandTypes)reader.ReadByte();
                    OutId = reader.ReadUInt16();

                    Value = reader.ReadUInt16();
                }
            }
        }

        /// <summary>
        /// The property has only a getter, so the list instance is fixed and is edited in place.
        /// </summary>
        public List<MasterIOCommand> Commands
        {
            get;
        } = new List<MasterIOCommand>();

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);

            writer.Write((short)Commands.Count);

            foreach (var curCommand in Commands)
            {
                curCommand.Serialize(writer);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            var version = reader.ReadInt16();

            // Clearing first makes repeated deserialization replace the entries instead of growing
            // the list.
            Commands.Clear();

            var count = reader.ReadInt16();

            for (var i = 0; i < count; i++)
            {
                var newCommand = new MasterIOCommand();

                newCommand.Deserialize(version, reader);

                Commands.Add(newCommand);
            }
        }
    }
}
