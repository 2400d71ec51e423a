/*
 * Base for recorder-specific settings that holds a list of channels. Serialize writes version 10,
 * a ushort count and each channel. Subclasses call it first and then append their own fields.
 * CreateChannel lets a subclass choose which channel type is built during Deserialize.
 */
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Policies.Recorder
{
    public abstract class RecorderParameters
    {
        private const byte C_VERSION = 10;

        public List<RecordChannel> Channels { get; } = new List<RecordChannel>();

        public virtual void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            // The count is stored in 16 bits, so at most 65535 channels round-trip.
            writer.Write((ushort)Channels.Count);
            foreach (var chnl in Channels)
            {
                chnl.Serialize(writer);
            }
        }

        /// <summary>
        /// Factory used by Deserialize for each stored channel; ED137Parameters overrides it.
        /// </summary>
        public virtual RecordChannel CreateChannel()
        {
            return new RecordChannel();
        }

        public virtual void Deserialize(BinaryReader reader)
        {
            var version = reader.ReadByte();
            Channels.Clear();
            // A first byte below 10 comes from data written before this base block existed. It is
            // the subclass's own version, so the reader steps back over it and the channels stay
            // empty. For example, an old RalreNex block starting with 3: this method reads 3,
            // rewinds, and RalreNex then reads 3 as its version.
            if (version < 10)
            {
                // Requires a seekable stream.
                reader.BaseStream.Seek(-1, SeekOrigin.Current); // move back one byte and exit
                return;
            }
            var count = reader.ReadUInt16();
            for (var i = 0; i < count; i++)
            {
                var chnl = CreateChannel();
                chnl.Deserialize(reader);
                Channels.Add(chnl);
            }
        }
    }
}
