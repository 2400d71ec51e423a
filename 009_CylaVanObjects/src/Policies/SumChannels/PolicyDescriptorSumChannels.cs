/*
 * Stores a target channel descriptor and a list of channel descriptors for the SumChannels policy
 * type, each descriptor made of a system GUID, a site id and a group id. ChannelDescriptor writes
 * its three fields as 16 GUID bytes and two Int32 values, 24 bytes in all, and reads them back in
 * that order. The policy writes base fields, a version byte, the target, a UInt16 channel count
 * and then each channel. Deserialize fills the existing target object in place and rebuilds the
 * channel list.
 */
using BelneLin.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CylaVan.Objects.Policies.SumChannels
{
    public class ChannelDescriptor
    {
        private Guid m_systemId = Guid.Empty;
        private int m_siteId = 0;
        /// <summary>
        /// A new descriptor starts with group id -1 and site id 0.
        /// </summary>
        private int m_groupId = -1;

        public ChannelDescriptor() { }
        /// <summary>
        /// Copies values rather than the reference, so the copy can be edited independently.
        /// </summary>
        public ChannelDescriptor(ChannelDescriptor source) { Update(source); }
        internal ChannelDescriptor(byte version, BinaryReader reader)
        {
            Deserialize(version, reader);
        }

        public Guid SystemId
        {
            get { return m_systemId; }
            set { m_systemId = value; }
        }

        public int SiteId
        {
            get { return m_siteId; }
            set { m_siteId = value; }
        }

        public int GroupId
        {
            get { return m_groupId; }
            set { m_groupId = value; }
        }

        /// <summary>
        /// Only SystemId decides emptiness; the site and group ids are ignored.
        /// </summary>
        public bool IsEmpty { get { return m_systemId.Equals(Guid.Empty); } }


        public void Update(ChannelDescriptor source)
        {
            m_systemId = source.m_systemId;
            m_siteId = source.m_siteId;
            m_groupId = source.m_groupId;
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(m_systemId.ToByteArray());
            writer.Write(m_siteId);
            writer.Write(m_groupId);
        }

        /// <summary>
        /// The version parameter is accepted but not used, since every version has the same 24-byte
        /// layout.
        /// </summary>
        public void Deserialize(byte version, BinaryReader reader)
        {
            m_systemId = new Guid(reader.ReadBytes(16));
            m_siteId = reader.ReadInt32();
            m_groupId = reader.ReadInt32();
        }

    }

    public class PolicyDescriptorSumChannels : PolicyDescriptorBase
    {
        private const byte C_VERSION = 2;

        private ChannelDescriptor m_target = new ChannelDescriptor();
        private List<ChannelDescriptor> m_channels = new List<ChannelDescriptor>();

        public PolicyDescriptorSumChannels() { Name = Properties.Resources.PolicyName_SumChannels; }
        public PolicyDescriptorSumChannels(BinaryReader reader) : base(reader) { }

        public override PolicyInfoBase CreatePolicyInfo() { return new PolicyInfoSumChannels(ID); }

        public override PolicyTypes PolicyType { get { return PolicyTypes.SumChannels; } }
        public override bool IsSystem { get { return true; } }
        public override bool IsStatic { get { return false; } }
        public override bool AlwaysStarted { get { return false; } }

        public ChannelDescriptor Target
        {
            get { return m_target; }
            set { m_target = value; }
        }

        public List<ChannelDescriptor> Channels { get { return m_channels; } }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);

            writer.Write(C_VERSION);
            m_target.Serialize(writer);
            // The count is narrowed to UInt16, so the list must hold at most 65,535 channels for
            // the count to match the entries written after it.
            writer.Write((UInt16)m_channels.Count);
            foreach (ChannelDescriptor cnl in m_channels)
            {
                cnl.Serialize(writer);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            byte vers = reader.ReadByte();
            // Fills the existing target object rather than replacing it, so callers holding Target
            // see the loaded values.
            m_target.Deserialize(vers, reader);
            // Cleared before reading so the list holds only the stored channels.
            m_channels.Clear();
            UInt16 count = reader.ReadUInt16();
            for (UInt16 i = 0; i < count; ++i)
            {
                m_channels.Add(new ChannelDescriptor(vers, reader));
            }
        }
    }

    public class PolicyInfoSumChannels : PolicyInfoBase
    {
        public PolicyInfoSumChannels(int policyId) : base(policyId) { }
    }
}
