/*
 * Holds NetCRR recorder settings: a list of channels and a list of station-to-channel links.
 * Serialize writes a version byte, then each list as a 32-bit count followed by each item's own
 * data. Deserialize clears and refills both lists in the same order.
 */
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Policy.Recorder.NetCRR
{
    public class NetCRRParameters : RecorderParameters
    {
        #region Class constants

        private const byte C_VERSION = 1;

        #endregion

        #region Private fields

        /// <summary>
        /// The property setters can replace either list as a whole.
        /// </summary>
        private List<NetCRRChannel> m_channels = new List<NetCRRChannel>();
        private List<NetCRRChnlAssociation> m_chnlAssoc = new List<NetCRRChnlAssociation>();

        #endregion

        #region Public constructors and destructor

        public NetCRRParameters()
        {
            // Do nothing ^_^
        }

        #endregion

        #region Public properties

        public List<NetCRRChannel> Channels
        {
            get
            {
                return m_channels;
            }
            set
            {
                m_channels = value;
            }
        }

        public List<NetCRRChnlAssociation> ChnlAssoc
        {
            get
            {
                return m_chnlAssoc;
            }
            set
            {
                m_chnlAssoc = value;
            }
        }

        #endregion

        #region RecorderParameters methods

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);

            // Channels come first and associations second, and Deserialize relies on that order.
            // Example: with 2 channels and 1 link, the data is the version, 2, two channel
            // records, 1, then one station string and channel number.
            writer.Write(m_channels.Count);
            foreach (var channel in m_channels)
            {
                channel.Serialize(writer);
            }

            writer.Write(m_chnlAssoc.Count);
            foreach (var channel in m_chnlAssoc)
            {
                channel.Serialize(writer);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            // ReSharper disable once UnusedVariable
            var version = reader.ReadByte();

            // The count is read before the list is cleared, so a failed read leaves the old
            // channels in place.
            var channelCount = reader.ReadInt32();
            m_channels.Clear();

            for (var i = 0; i < channelCount; i++)
            {
                var c = new NetCRRChannel();
                // NetCRRChannel declares no members, so this uses the Deserialize it inherits from
                // ObjectBase.
                c.Deserialize(reader);

                m_channels.Add(c);
            }

            channelCount = reader.ReadInt32();
            m_chnlAssoc.Clear();

            for (var i = 0; i < channelCount; i++)
            {
                var c = new NetCRRChnlAssociation();
                c.Deserialize(reader);

                m_chnlAssoc.Add(c);
            }
        }

        #endregion
    }
}
