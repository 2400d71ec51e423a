/*
 * Holds ED137 voice-gateway settings: a local interface and port, a connection maximum, three
 * session flags, and a list of channel configs that map a SIP id to a system GUID and a channel
 * GUID. ED137Parameters first writes the base version byte through base.Serialize, then its own
 * version byte, the settings, a UInt16 channel count and each channel. Deserialize reads the
 * fields added in versions 2 and 3 only when the stored version allows. Each ED137ChannelConfig
 * carries its own version byte ahead of its fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CylaVan.Objects.Policies.VoiceGateway.ED137
{
    public class ED137Parameters : VoiceGatewayParameters
    {
        private const byte C_VERSION = 3;

        public string LocalInterface { get; set; } = String.Empty;
        public int LocalPort { get; set; } = 4016;
        public int ConnMax { get; set; } = 8;
        public bool AllowLinkedSessions { get; set; } = false;
        public bool AllowCouplingSessions { get; set; } = true;
        public bool AllowSummation { get; set; } = true;
        public List<ED137ChannelConfig> Channels { get; } = new List<ED137ChannelConfig>();

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);

            writer.Write(C_VERSION);
            writer.Write(LocalInterface);
            writer.Write(LocalPort);
            // ConnMax is stored as UInt16, so values must stay within 0..65535 to read back
            // unchanged; the default of 8 round-trips as 8.
            writer.Write((UInt16)ConnMax);
            writer.Write(AllowLinkedSessions);
            writer.Write(AllowCouplingSessions);
            writer.Write(AllowSummation);

            writer.Write((UInt16)Channels.Count);
            foreach (var channel in Channels)
            {
                channel.Serialize(writer);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            byte vers = reader.ReadByte();
            
            LocalInterface = reader.ReadString();
            LocalPort = reader.ReadInt32();
            // A version-1 stream holds only the interface, the port and the channels; fields it
            // lacks keep their current values, which are the property defaults on a new object.
            if (vers >= 2)
            {
                ConnMax = reader.ReadUInt16();
                AllowLinkedSessions = reader.ReadBoolean();
            }

            if (vers >= 3)
            {
                AllowCouplingSessions = reader.ReadBoolean();
                AllowSummation = reader.ReadBoolean();
            }

            // Clearing first keeps a reload from appending to the existing channels.
            Channels.Clear();
            UInt16 chanCount = reader.ReadUInt16();
            for (UInt16 i = 0; i < chanCount; ++i)
            {
                Channels.Add(new ED137ChannelConfig(reader));
            }
        }
    }

    public class ED137ChannelConfig
    {
        private const byte C_VERSION = 1;

        public ED137ChannelConfig()
        {
        }

        public ED137ChannelConfig(ED137ChannelConfig source)
        {
            Update(source);
        }

        /// <summary>
        /// Used by ED137Parameters.Deserialize to build each channel straight from the stream.
        /// </summary>
        internal ED137ChannelConfig(BinaryReader reader)
        {
            Deserialize(reader);
        }

        /// <summary>
        /// Has no default and must be set before Serialize, because BinaryWriter.Write(string) does
        /// not accept null.
        /// </summary>
        public string SipId { get; set; }
        public Guid SystemId { get; set; }
        public Guid ChannelId { get; set; }

        /// <summary>
        /// Copies all three values from the source; it is virtual so derived configs can copy more.
        /// </summary>
        public virtual void Update(ED137ChannelConfig source)
        {
            SipId = source.SipId;
            SystemId = source.SystemId;
            ChannelId = source.ChannelId;
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(SipId);
            writer.Write(SystemId.ToByteArray());
            writer.Write(ChannelId.ToByteArray());
        }

        public void Deserialize(BinaryReader reader)
        {
            // The channel version byte is skipped because there is only one layout.
            reader.ReadByte();
            SipId = reader.ReadString();
            SystemId = new Guid(reader.ReadBytes(16));
            ChannelId = new Guid(reader.ReadBytes(16));
        }

    }
}
