/*
 * Holds NetCRR recorder settings: a list of channels and a list of channel-to-station
 * associations. Each list is written after the base RecorderParameters block as an int count
 * followed by its items. Deserialize clears each list before refilling it, so reading into an
 * existing object replaces its contents instead of adding to them. NetCRRChnlAssociation pairs a
 * station id string with a channel number and writes the string first, then the int.
 */
using System.Collections.Generic;
using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.Policies.Recorder.NetCRR
{
    public class NetCRRParameters : RecorderParameters
    {
        private const byte C_VERSION = 1;
        /// <summary>
        /// Exposed through the Channels property, whose setter replaces the list object itself.
        /// </summary>
        private List<NetCRRChannel> m_channels = new List<NetCRRChannel>();
        private List<NetCRRChnlAssociation> m_chnlAssoc = new List<NetCRRChnlAssociation>();

        public NetCRRParameters()
        {}

        public List<NetCRRChannel> Channels
        {
            get => m_channels;
            set => m_channels = value;
        }

        public List<NetCRRChnlAssociation> ChnlAssoc
        {
            get => m_chnlAssoc;
            set => m_chnlAssoc = value;
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            // Only one layout exists, so Deserialize reads this byte without checking it.
            writer.Write(C_VERSION);
            writer.Write(m_channels.Count);
            foreach (var chnl in m_channels)
            {
                chnl.Serialize(writer);
            }

            writer.Write(m_chnlAssoc.Count);
            foreach (var assoc in m_chnlAssoc)
            {
                assoc.Serialize(writer);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            // The version byte is skipped because version 1 is the only layout.
            reader.ReadByte();
            // The count is an int; a count of 0 or less leaves the list empty.
            var count = reader.ReadInt32();
            // The list is cleared before the loop so that old entries do not survive a reload.
            m_channels.Clear();
            for (var i = 0; i < count; i++)
            {
                var chnl = new NetCRRChannel();
                chnl.Deserialize(reader);
                m_channels.Add(chnl);
            }

            count = reader.ReadInt32();
            m_chnlAssoc.Clear();
            for (var i = 0; i < count; i++)
            {
                var assoc = new NetCRRChnlAssociation();
                assoc.Deserialize(reader);
                m_chnlAssoc.Add(assoc);
            }
        }
    }

    /// <summary>
    /// Its ObjectType is the default enum value. Its serialization is inherited from ObjectBase.
    /// </summary>
    public class NetCRRChannel : ObjectBase
    {
        public override ObjectType ObjectType => default(ObjectType);
    }

    public class NetCRRChnlAssociation
    {
        private int m_chnl = 0;

        public int Channel
        {
            get => m_chnl;
            set => m_chnl = value;
        }

        public string StationID
        {
            get => m_stationId;
            set => m_stationId = value;
        }

        private string m_stationId = string.Empty;

        public NetCRRChnlAssociation()
        {}

        public NetCRRChnlAssociation(string stationId, int chnl)
        {
            m_stationId = stationId;
            m_chnl = chnl;
        }

        /// <summary>
        /// Station id then channel number; Deserialize reads them in the same order.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(m_stationId);
            writer.Write(m_chnl);
        }

        public void Deserialize(BinaryReader reader)
        {
            m_stationId = reader.ReadString();
            m_chnl = reader.ReadInt32();
        }
    }
}
