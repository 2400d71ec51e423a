/*
 * Asks to end transmissions. The payload is a force flag, then a 32-bit count of init entries with
 * each entry, then an optional client record behind a presence flag. Deserialize reads these
 * fields in that order and rejects a negative count before it builds the list.
 */
namespace CylaVan.Objects.Commands.Voice
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using CylaVan.Objects.Users;
    using BelneLin.Network;
    using BelneLin.Status;

    public class EndTransmitRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.EndTransmitRequest; }
        }

        public RegisteredClient Client { get; set; }

        public List<InitTransmitInfo> Inits { get; set; }

        public bool Force { get; set; }

        public EndTransmitRequest()
        {
        }

        public EndTransmitRequest(List<InitTransmitInfo> inits, bool force)
        {
            this.Inits = inits;
            this.Force = force;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(this.Force);
            // This count is a full 32-bit int, unlike the 16-bit count in the begin request, so
            // the reader must use ReadInt32 here.
            writer.Write(this.Inits.Count);

            foreach (InitTransmitInfo init in this.Inits)
            {
                init.Serialize(writer);
            }

            if (this.Client != null)
            {
                writer.Write(true);
                this.Client.Serialize(writer);
            }
            else
            {
                writer.Write(false);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.Force = reader.ReadBoolean();
            int count = reader.ReadInt32();
            // A damaged stream can yield a negative count. Throwing here stops the read, where the
            // loop would otherwise run zero times and leave the remaining fields misaligned.
            if (count < 0)
            {
                throw new InvalidDataException("Invalid transmit count: " + count);
            }

            this.Inits = new List<InitTransmitInfo>();

            for (int i = 0; i < count; i++)
            {
                this.Inits.Add(new InitTransmitInfo(reader));
            }

            if (reader.ReadBoolean())
            {
                this.Client = new RegisteredClient(reader);
            }
            else
            {
                this.Client = null;
            }
        }

        public override void Dump(StringBuilder sb)
        {
            base.Dump(sb);
            sb.AppendLine("Force: " + this.Force);
            // Prints one line per entry, giving its request id and text.
            foreach (InitTransmitInfo init in this.Inits)
            {
                sb.AppendLine(String.Format("RequestId: {0}, Init: {1}", init.RequestId, init.ToString()));
            }
        }
    }
}
