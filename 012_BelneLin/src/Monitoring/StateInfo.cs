using System.IO;
using BelneLin.Common;

namespace BelneLin.Status
{
    /// <summary>
    /// State of a server or repeater: whether it is the active one, and a message telling why
    /// not. Written as Boolean Active, String Message.
    /// </summary>
    public class StateInfo : ISerializableObject
    {
        public bool Active { get; set; }
        public string Message { get; set; } = string.Empty;

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Active);
            writer.Write(Message ?? string.Empty);
        }

        public void Deserialize(BinaryReader reader)
        {
            Active = reader.ReadBoolean();
            Message = reader.ReadString();
        }
    }
}
