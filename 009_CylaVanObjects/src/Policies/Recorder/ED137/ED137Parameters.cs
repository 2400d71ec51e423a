/*
 * Holds the ED-137 recorder settings and a channel type that carries the extra per-call fields.
 * ED137RecordChannel extends RecordChannel with a URI, a priority and three identity strings, and
 * hooks into the base's versioned SerializeInternal/DeserializeInternal pair. ED137Parameters adds
 * network, codec and keep-alive settings after the base RecorderParameters block. It overrides
 * CreateChannel so that when the base reads the channel list back, each entry is built as an
 * ED137RecordChannel. Both types write base data first and then their own fields, and reads must
 * follow the same order.
 */
using System;
using System.IO;
using GALVETIX.Audio;
using CylaVan.Objects.Voice;
using BelneLin.Network;

namespace CylaVan.Objects.Policies.Recorder.ED137
{
    public class ED137RecordChannel : RecordChannel
    {
        /// <summary>
        /// Returned through the Version override, so RecordChannel.Serialize writes 3 and hands 3
        /// to SerializeInternal.
        /// </summary>
        private const byte C_VERSION = 3;

        public ED137RecordChannel(Guid systemId, Guid channelId, string uri) : base(systemId, channelId)
        {
            Uri = uri;
        }

        /// <summary>
        /// Parameterless constructor used by ED137Parameters.CreateChannel; the channel is then
        /// filled by Deserialize.
        /// </summary>
        internal ED137RecordChannel()
        {
        }

        protected override byte Version => C_VERSION;

        public string Uri { get; set; } = string.Empty;
        public CallPriority Priority { get; set; } = CallPriority.Normal;
        public string ClientId { get; set; } = string.Empty;
        public string CallingId { get; set; } = string.Empty;
        public string CalledId { get; set; } = string.Empty;
        /// <summary>
        /// The base ids are always copied. The ED-137 fields are copied only when the source is
        /// also an ED137RecordChannel; otherwise they keep their current values.
        /// </summary>
        public override void Update(RecordChannel source)
        {
            base.Update(source);
            if (source is ED137RecordChannel ch)
            {
                Uri = ch.Uri;
                Priority = ch.Priority;
                ClientId = ch.ClientId;
                CallingId = ch.CallingId;
                CalledId = ch.CalledId;
            }
        }

        protected override void SerializeInternal(BinaryWriter writer, byte version)
        {
            // The base GUIDs are written first, so DeserializeInternal must call the base before
            // reading these fields.
            base.SerializeInternal(writer, version);
            writer.Write(Uri);
            // Priority is stored as one byte and cast back to CallPriority on read.
            writer.Write((byte)Priority);
            writer.Write(ClientId);
            writer.Write(CallingId);
            writer.Write(CalledId);
        }

        protected override void DeserializeInternal(BinaryReader reader, byte version)
        {
            base.DeserializeInternal(reader, version);
            // Version 1 channels have no URI, so Uri stays empty.
            if (version >= 2)
            {
                Uri = reader.ReadString();
            }

            // These four fields arrived together in version 3; older channels keep Normal priority
            // and empty strings.
            if (version >= 3)
            {
                Priority = (CallPriority) reader.ReadByte();
                ClientId = reader.ReadString();
                CallingId = reader.ReadString();
                CalledId = reader.ReadString();
            }
        }
    }
    public class ED137Parameters : RecorderParameters
    {
        private const byte C_VERSION = 3;

        public ED137Parameters()
        {
        }

        public string LocalInterface { get; set; } = string.Empty;
        public int LocalPort { get; set; }
        public IpProtocol RtspProtocol { get; set; } = IpProtocol.Tcp;
        public IpProtocol RtpProtocol { get; set; } = IpProtocol.Tcp;

        public bool UseInterleavedData { get; set; }
        public bool UseCallRecordData { get; set; } = true;
        public AudioCodecInfo AudioCodec { get; set; } = AudioCodecInfo.PCMA;
        public TimeSpan KeepAliveTimeout { get; set; } = TimeSpan.FromSeconds(60);

        /// <summary>
        /// Called by RecorderParameters.Deserialize for each stored channel, which makes the list
        /// hold ED137RecordChannel objects.
        /// </summary>
        public override RecordChannel CreateChannel()
        {
            return new ED137RecordChannel();
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            // This version byte follows the base block and governs only the fields below.
            writer.Write(C_VERSION);
            writer.Write(LocalInterface);
            writer.Write(LocalPort);
            writer.Write((byte) RtspProtocol);
            writer.Write((byte) RtpProtocol);
            writer.Write(UseInterleavedData);
            writer.Write(UseCallRecordData);
            writer.Write(AudioCodec.Id);
            // Only whole seconds are stored in a ushort, e.g. 90.7 s is written as 90, so only
            // values up to 65535 seconds fit.
            writer.Write((ushort)KeepAliveTimeout.TotalSeconds);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            // The next six fields carry no version check, so every version of this block contains
            // them.
            var version = reader.ReadByte();
            LocalInterface = reader.ReadString();
            LocalPort = reader.ReadInt32();
            RtspProtocol = (IpProtocol) reader.ReadByte();
            RtpProtocol = (IpProtocol) reader.ReadByte();
            UseInterleavedData = reader.ReadBoolean();
            UseCallRecordData = reader.ReadBoolean();
            if (version >= 2)
            {
                // Version 1 blocks have no codec byte. When GetCodec returns null for a stored id,
                // PCMA is used.
                AudioCodec = AudioCodecInfo.GetCodec(reader.ReadByte()) ?? AudioCodecInfo.PCMA;
            }

            if (version >= 3)
            {
                // Version 1 and 2 blocks keep the 60-second default.
                KeepAliveTimeout = TimeSpan.FromSeconds(reader.ReadUInt16());
            }
        }
    }
}
