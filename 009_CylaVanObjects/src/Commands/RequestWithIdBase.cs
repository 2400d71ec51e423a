/*
 * Request base that carries only an integer request id, written and read as a four-byte int and
 * printed by Dump.
 */
using System.IO;
using System.Text;

using BelneLin.Network;


namespace CylaVan.Objects.Commands
{
    public abstract class RequestWithIdBase : RequestBase
    {
        public RequestWithIdBase()
        {
        }

        public RequestWithIdBase(int requestId)
        {
            RequestID = requestId;
        }

        /// <summary>
        /// Set only by the constructor or by Deserialize; the parameterless constructor leaves it
        /// at 0.
        /// </summary>
        public int RequestID { get; private set; }

        #region IRequest Members
        public override void Dump(StringBuilder sb)
        {
            sb.AppendLine("RequestID: " + RequestID);
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(RequestID);
        }

        public override void Deserialize(BinaryReader reader)
        {
            RequestID = reader.ReadInt32();
        }
        #endregion
    }
}
