/*
 * Identifies a recorded channel by a system GUID and a channel GUID; equality compares exactly
 * these two values. Serialize writes the virtual Version byte and passes it to SerializeInternal.
 * A subclass overrides Version and extends SerializeInternal/DeserializeInternal, calling the base
 * first so the GUIDs always lead the record. Deserialize reads the stored version and hands it
 * down, so a subclass can skip fields that older data lacks.
 */
using System;
using System.IO;

namespace CylaVan.Objects.Policies.Recorder
{
    public class RecordChannel : IEquatable<RecordChannel>
    {
        private const byte C_VERSION = 1;
        /// <summary>
        /// System GUID
        /// </summary>
        public Guid SystemId { get; set; }

        /// <summary>
        /// Channel GUID
        /// </summary>
        public Guid ChannelId { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="channelId"></param>
        public RecordChannel(Guid systemId, Guid channelId)
        {
            SystemId = systemId;
            ChannelId = channelId;
        }

        /// <summary>
        /// Constructor for deserializing
        /// </summary>
        internal RecordChannel()
        {
        }

        /// <summary>
        /// Subclasses override this to stamp their own layout version, e.g. ED137RecordChannel
        /// returns 3.
        /// </summary>
        protected virtual byte Version => C_VERSION;

        public virtual bool Equals(RecordChannel other)
        {
            // Only the two GUIDs are compared, so subclass fields such as an ED-137 URI do not
            // affect equality.
            return SystemId == other.SystemId && ChannelId == other.ChannelId;
        }

        /// <summary>
        /// Copies the identity; subclasses extend this to copy their own fields.
        /// </summary>
        public virtual void Update(RecordChannel source)
        {
            SystemId = source.SystemId;
            ChannelId = source.ChannelId;
        }
        #region Serialization

        /// <summary>
        /// Channel serialization
        /// </summary>
        /// <param name="writer"></param>
        public void Serialize(BinaryWriter writer)
        {
            // Because the version is written first, Deserialize can read it before any subclass
            // field.
            writer.Write(Version);
            SerializeInternal(writer, Version);
        }

        protected virtual void SerializeInternal(BinaryWriter writer, byte version)
        {
            // Each GUID takes exactly 16 bytes, which matches the two ReadBytes(16) calls in
            // DeserializeInternal.
            writer.Write(SystemId.ToByteArray());
            writer.Write(ChannelId.ToByteArray());
        }

        public void Deserialize(BinaryReader reader)
        {
            var version = reader.ReadByte();
            DeserializeInternal(reader, version);
        }

        protected virtual void DeserializeInternal(BinaryReader reader, byte version)
        {
            SystemId = new Guid(reader.ReadBytes(16));
            ChannelId = new Guid(reader.ReadBytes(16));
        }

        #endregion
    }
}
