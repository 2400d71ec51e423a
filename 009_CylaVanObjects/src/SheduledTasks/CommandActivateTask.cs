/*
 * Scheduled-task command that stores an activation mode and a target task id. Serialize writes a
 * version short, then one mode byte, then a four-byte id, and Deserialize reads them back in that
 * order.
 */
using System.IO;

namespace CylaVan.Objects.SheduledTasks
{
    public class CommandActivateTask : CommandInfo
    {
        const short C_VERSION = 1;

        public enum ActivateModes : byte
        {
            Toggle,
            Enable,
            Disable
        }

        public CommandActivateTask(TaskInfo owner)
            : base(owner, CommandType.ActivateTask)
        {
        }

        public ActivateModes Mode { get; set; }
        public int TaskId { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write((byte)Mode);
            writer.Write(TaskId);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // The version short is read only to move past it; every stored version is parsed with
            // the same layout.
            reader.ReadInt16();
            Mode = (ActivateModes)reader.ReadByte();
            TaskId = reader.ReadInt32();
        }
    }
}
