using System;
using System.Collections.Generic;
using System.Xml;
using BelneLin.Common;

namespace BelneLin.Status.AudioPath
{
    /// <summary>
    /// One audio path of a station: a call of PathType to TargetId (from SourceId) on a site and
    /// slot, with its own privacy key and volume. The stations write most fields themselves;
    /// Serialize/Deserialize write the full set under the same attribute names.
    /// </summary>
    public class AudioPathInfo
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public bool Used { get; set; } = true;
        public AudioPathType PathType { get; set; } = AudioPathType.GroupCall;
        public uint SourceId { get; set; }
        public uint TargetId { get; set; }
        public int SiteId { get; set; }
        public byte SlotId { get; set; }
        public bool IsLocal { get; set; }
        public bool AllowTerminateTransmit { get; set; }
        public bool TransmitStartAlways { get; set; }
        public bool EmergencyChannel { get; set; }
        public bool BroadcastMode { get; set; }
        public bool PrivacyUsed { get; set; }
        public int PrivacyKeyId { get; set; }
        public List<PrivacyRadioKeyInfo> PrivacyKeyIdByRadioId { get; } = new List<PrivacyRadioKeyInfo>();
        public VolumeInfo Volume { get; } = new VolumeInfo();

        /// <summary>
        /// Only the volume is runtime state.
        /// </summary>
        public void MergeRuntime(AudioPathInfo source)
        {
            Volume.Update(source.Volume);
        }

        public void Serialize(XmlElement node)
        {
            var doc = node.OwnerDocument;
            XmlHelper.AppendAttribute(doc, node, "PathId", Id);
            XmlHelper.AppendAttribute(doc, node, "Used", Used);
            XmlHelper.AppendAttribute(doc, node, "AudioPathType", (int)PathType);
            XmlHelper.AppendAttribute(doc, node, "AudioPathSource", SourceId);
            XmlHelper.AppendAttribute(doc, node, "AudioPathTarget", TargetId);
            XmlHelper.AppendAttribute(doc, node, "AudioPathSiteId", SiteId);
            XmlHelper.AppendAttribute(doc, node, "AudioPathSlotId", SlotId);
            XmlHelper.AppendAttribute(doc, node, "IsLocal", IsLocal);
            XmlHelper.AppendAttribute(doc, node, "AllowTerminateTransmit", AllowTerminateTransmit);
            XmlHelper.AppendAttribute(doc, node, "TransmitStartAlways", TransmitStartAlways);
            XmlHelper.AppendAttribute(doc, node, "EmergencyChannel", EmergencyChannel);
            XmlHelper.AppendAttribute(doc, node, "BroadcastMode", BroadcastMode);
            XmlElement privacyNode = XmlHelper.AppendElement(doc, node, "Privacy");
            XmlHelper.AppendAttribute(doc, privacyNode, "Used", PrivacyUsed);
            XmlHelper.AppendAttribute(doc, privacyNode, "KeyId", PrivacyKeyId);
            foreach (PrivacyRadioKeyInfo key in PrivacyKeyIdByRadioId)
            {
                key.Serialize(XmlHelper.AppendElement(doc, privacyNode, "KeyIdByRadioId"));
            }
            Volume.Serialize(XmlHelper.AppendElement(doc, node, "Volume"));
        }

        /// <summary>
        /// A missing attribute keeps the current value.
        /// </summary>
        public void Deserialize(XmlElement node)
        {
            Id = XmlHelper.TryGetAttributeGuid(node, "PathId", Id);
            Used = XmlHelper.TryGetAttributeBoolean(node, "Used", Used);
            PathType = (AudioPathType)XmlHelper.TryGetAttributeInt(node, "AudioPathType", (int)PathType);
            SourceId = XmlHelper.TryGetAttributeUInt(node, "AudioPathSource", SourceId);
            TargetId = XmlHelper.TryGetAttributeUInt(node, "AudioPathTarget", TargetId);
            SiteId = XmlHelper.TryGetAttributeInt(node, "AudioPathSiteId", SiteId);
            SlotId = (byte)XmlHelper.TryGetAttributeInt(node, "AudioPathSlotId", SlotId);
            IsLocal = XmlHelper.TryGetAttributeBoolean(node, "IsLocal", IsLocal);
            AllowTerminateTransmit = XmlHelper.TryGetAttributeBoolean(node, "AllowTerminateTransmit", AllowTerminateTransmit);
            TransmitStartAlways = XmlHelper.TryGetAttributeBoolean(node, "TransmitStartAlways", TransmitStartAlways);
            EmergencyChannel = XmlHelper.TryGetAttributeBoolean(node, "EmergencyChannel", EmergencyChannel);
            BroadcastMode = XmlHelper.TryGetAttributeBoolean(node, "BroadcastMode", BroadcastMode);
            if (node.SelectSingleNode("Privacy") is XmlElement privacyNode)
            {
                PrivacyUsed = XmlHelper.TryGetAttributeBoolean(privacyNode, "Used", PrivacyUsed);
                PrivacyKeyId = XmlHelper.TryGetAttributeInt(privacyNode, "KeyId", PrivacyKeyId);
                PrivacyKeyIdByRadioId.Clear();
                foreach (XmlElement keyNode in privacyNode.SelectNodes("KeyIdByRadioId"))
                {
                    PrivacyKeyIdByRadioId.Add(new PrivacyRadioKeyInfo(keyNode));
                }
            }
            if (node.SelectSingleNode("Volume") is XmlElement volumeNode)
            {
                Volume.Deserialize(volumeNode);
            }
        }
    }
}
