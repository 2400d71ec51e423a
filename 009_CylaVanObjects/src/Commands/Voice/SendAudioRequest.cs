/*
 * Sends audio data with transmit information. Serialize first writes the base workflow fields,
 * then the audio record, the 16-bit flags and the passive flag, then an optional transmit list
 * behind a presence flag with a 32-bit count. Deserialize reads in the same order. One constructor
 * sets the transmit list; the other passes the device, command and request ids to the base and
 * sets Passive.
 */
namespace CylaVan.Objects.Commands.Voice
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using GALVETIX.Audio;
    using CylaVan.Objects.Commands.Workflow.WorkflowCustomCommands;
    using CylaVan.Objects.Voice;
    using BelneLin.Network;
    using BelneLin.Status;

    /// <summary>
    /// Issue the command to SEND voice. The information contains the voice audio data and transmit information
    /// </summary>
    public class SendAudioRequest : WorkflowBaseRequest
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.SendAudioRequest; }
        }

        public AudioDataInfo Data { get; set; }

        public List<InitTransmitInfo> Transmits { get; set; }

        public InitTransmitFlags InitFlags { get; set; }

        public bool Passive { get; set; }

        public SendAudioRequest()
        {
        }

        public SendAudioRequest(AudioDataInfo data, List<InitTransmitInfo> transmits, InitTransmitFlags initFlags)
        {
            this.Data = data;
            this.Transmits = transmits;
            this.InitFlags = initFlags;
        }

        public SendAudioRequest(AudioDataInfo data, int deviceId, InitTransmitFlags initFlags, int commandId, int requestId, bool passive)
            : base(deviceId, commandId, requestId)
        {
            this.Data = data;
            this.InitFlags = initFlags;
            this.Passive = passive;
        }

        public override void Serialize(BinaryWriter writer)
        {
            // The base fields come first, and the base Deserialize likewise runs first, so the
            // reader is positioned at the audio record.
            base.Serialize(writer);
            this.Data.Serialize(writer);
            // The flags are stored in 16 bits, so only bits within 0xFFFF survive the round trip.
            writer.Write((UInt16)this.InitFlags);
            writer.Write(this.Passive);

            if (this.Transmits != null)
            {
                writer.Write(true);
                writer.Write(this.Transmits.Count);
                foreach (InitTransmitInfo init in this.Transmits)
                {
                    init.Serialize(writer);
                }
            }
            else
            {
                writer.Write(false);
            }

        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            this.Data = new AudioDataInfo(reader);
            UInt16 flags = reader.ReadUInt16();
            this.InitFlags = (InitTransmitFlags)flags;
            this.Passive = reader.ReadBoolean();
            // When the flag is false, Transmits is not assigned and stays null on a new instance.
            if (reader.ReadBoolean())
            {
                int count = reader.ReadInt32();
                // Rejects a negative count from a damaged stream, where the loop would otherwise
                // run zero times and leave later reads misaligned.
                if (count < 0)
                {
                    throw new InvalidDataException("Invalid transmit count: " + count);
                }

                this.Transmits = new List<InitTransmitInfo>();
                for (int i = 0; i < count; i++)
                {
                    Transmits.Add(new InitTransmitInfo(reader));
                }
            }
        }
    }
}
