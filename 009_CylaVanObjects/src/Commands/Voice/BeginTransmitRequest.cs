/*
 * Asks to begin transmitting with one or more init entries. The payload is a 16-bit count followed
 * by each extended entry, then a presence flag with the optional tone data, then a presence flag
 * with the optional client record. Deserialize reads the same layout and sets any absent part to
 * null. Dump lists each entry's request id, text, SSRC and flags after the base output.
 */
namespace CylaVan.Objects.Commands.Voice
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using GALVETIX.Audio;
    using CylaVan.Objects.Users;
    using CylaVan.Objects.Voice;
    using BelneLin.Network;
    using BelneLin.Status;

    public class BeginTransmitRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.BeginTransmitRequest; }
        }

        public RegisteredClient Client { get; set; }

        public List<InitTransmitExtendedInfo> Inits { get; set; }

        public AudioDataInfo ToneData { get; set; }

        public BeginTransmitRequest()
        {
        }

        /// <summary>
        /// Wraps a single init, its flags and its SSRC into a one-element list, so both
        /// constructors leave Inits in the same shape.
        /// </summary>
        public BeginTransmitRequest(InitTransmitInfo init, InitTransmitFlags flags, AudioDataInfo toneData, uint ssrc)
        {
            this.Inits = new List<InitTransmitExtendedInfo>(1);
            this.Inits.Add(new InitTransmitExtendedInfo(init, flags, ssrc));
            this.ToneData = toneData;
        }

        public BeginTransmitRequest(List<InitTransmitExtendedInfo> inits, AudioDataInfo toneData)
        {
            this.Inits = inits;
            this.ToneData = toneData;
        }

        public override void Serialize(BinaryWriter writer)
        {
            // The count field holds at most 65535, so the list must not be longer than that for
            // the reader to find every entry.
            writer.Write((UInt16)this.Inits.Count);

            foreach (InitTransmitExtendedInfo init in this.Inits)
            {
                init.Serialize(writer);
            }

            // A boolean marker precedes each optional part, so the reader knows whether to
            // construct it or to set it to null.
            if (this.ToneData != null)
            {
                writer.Write(true);
                this.ToneData.Serialize(writer);
            }
            else
            {
                writer.Write(false);
            }

            // Client is set only through its property, because neither constructor assigns it.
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
            // The count is read as unsigned 16-bit, so it can never be negative and needs no sign
            // check.
            int numInits = reader.ReadUInt16();
            this.Inits = new List<InitTransmitExtendedInfo>(numInits);

            for (int i = 0; i < numInits; i++)
            {
                this.Inits.Add(new InitTransmitExtendedInfo(reader));
            }

            if (reader.ReadBoolean())
            {
                this.ToneData = new AudioDataInfo(reader);
            }
            else
            {
                this.ToneData = null;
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
            foreach (InitTransmitExtendedInfo init in this.Inits)
            {
                sb.AppendLine(string.Format("RequestId: {0}, Init: {1}, SSRC: {2}, Flags: {3}", init.Init.RequestId, init.Init.ToString(), init.SSRC, init.Flags));
            }
        }
    }
}
