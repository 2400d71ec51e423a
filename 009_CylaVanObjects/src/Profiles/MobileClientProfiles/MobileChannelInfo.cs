/*
 * Describes one mobile client channel and gives it a three-part key made of SystemId, SiteId and
 * GroupId. Equals compares all six properties, while the nested KeyEqualityComparer compares only
 * the key and hashes it through IChannelKey.GetKeyHash. MobileChannelInfo and the lightweight
 * ChannelKey both implement IChannelKey and both hash through ChannelKey.CalcKeyHash. Because of
 * that, a ChannelKey built from three plain values finds a stored channel in any set that uses
 * that comparer. The channel caches its key hash and drops the cache whenever a key property
 * changes. Channels can be written to and read from XML attributes or a binary stream.
 */
namespace CylaVan.Objects.Profiles.MobileClientProfiles {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using BelneLin.Common;

    /// <summary>
    /// Channel info
    /// </summary>
    public class MobileChannelInfo : IEquatable<MobileChannelInfo>, MobileChannelInfo.IChannelKey {
        private int m_siteId;
        private int m_groupId;
        /// <summary>
        /// Cached result of CalcKeyHash; null means it must be recomputed. Each key setter resets
        /// it, so a changed key is never hashed with its old values.
        /// </summary>
        private int? m_keyHash;
        private Guid m_systemId = Guid.Empty;

        /// <summary>
        /// Get/set caption
        /// </summary>
        public string Caption { get; set; } = string.Empty;

        public MobileChannelInfo() {
        }

        /// <summary>
        /// Copy conatructor
        /// </summary>
        /// <param name="source">Source</param>
        public MobileChannelInfo(MobileChannelInfo source) {
            // Copies through the property setters, so the key hash cache starts empty; source must
            // not be null.
            Update(source);
        }

        /// <summary>
        /// Get/set default flag. If true only single channel must be set to default.
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// Is a monitor channel flag
        /// </summary>
        public bool IsMonitor { get; set; }

        /// <summary>
        /// Get/set systemId
        /// </summary>
        public Guid SystemId {
            get { return m_systemId; }
            set {
                m_systemId = value;
                m_keyHash = null;
            }
        }

        /// <summary>
        /// Get/set site id
        /// </summary>
        public int SiteId {
            get { return m_siteId; }
            set {
                m_siteId = value;
                m_keyHash = null;
            }
        }

        /// <summary>
        /// Get/set group id
        /// </summary>
        public int GroupId {
            get { return m_groupId; }
            set {
                m_groupId = value;
                m_keyHash = null;
            }
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="source">Source</param>
        public void Update(MobileChannelInfo source) {
            // Assigns through the properties so that the SystemId, SiteId and GroupId setters each
            // clear the cached key hash.
            this.IsDefault = source.IsDefault;
            this.IsMonitor = source.IsMonitor;
            this.Caption = source.Caption;
            this.SystemId = source.SystemId;
            this.SiteId = source.SiteId;
            this.GroupId = source.GroupId;
        }

        /// <summary>
        /// Comparer
        /// </summary>
        /// <param name="other">Other</param>
        /// <returns>Comparer result</returns>
        public bool Equals(MobileChannelInfo other) {
            // Compares all six properties, Caption included, whereas KeyEqualityComparer looks
            // only at the key; other is dereferenced, so it must not be null.
            return
                this.IsDefault == other.IsDefault &&
                this.IsMonitor == other.IsMonitor &&
                this.Caption == other.Caption &&
                this.SystemId == other.SystemId &&
                this.SiteId == other.SiteId &&
                this.GroupId == other.GroupId;
        }

        /// <summary>
        /// Explicit interface member, so the hash is reachable only through IChannelKey. It is
        /// computed on the first call and reused until a key property changes.
        /// </summary>
        int IChannelKey.GetKeyHash() {
            if (!m_keyHash.HasValue) {
                m_keyHash = ChannelKey.CalcKeyHash(this);
            }
            return m_keyHash.Value;
        }

        #region Serialization interface

        /// <summary>
        /// Serialize this object to XML node
        /// </summary>
        /// <param name="node">XML node</param>
        public void Serialize(XmlElement node) {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "IsDefault", this.IsDefault);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "IsMonitor", this.IsMonitor);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Caption", this.Caption);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "SystemId", this.SystemId);
            // SiteId is left out when it is zero; Deserialize reads a missing SiteId as 0, so the
            // value survives a round trip.
            if (this.SiteId != 0) {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "SiteId", this.SiteId);
            }
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "GroupId", this.GroupId);
        }

        /// <summary>
        /// De-serialize this object from XML node
        /// </summary>
        /// <param name="node">XML node</param>
        public void Deserialize(XmlElement node) {
            // Each missing attribute other than SiteId leaves its property at the current value.
            this.IsDefault = node.TryGetAttributeBoolean("IsDefault", this.IsDefault);
            this.IsMonitor = node.TryGetAttributeBoolean("IsMonitor", this.IsMonitor);
            this.Caption = node.GetAttributeValue("Caption", this.Caption);
            this.SystemId = node.TryGetAttributeGuid("SystemId", this.SystemId);
            // Unlike the other attributes, a missing SiteId resets to 0 instead of keeping the
            // current value, which matches its omission in Serialize.
            this.SiteId = node.TryGetAttributeInt("SiteId", 0);  //default 0
            this.GroupId = node.TryGetAttributeInt("GroupId", this.GroupId);
        }

        /// <summary>
        /// Serialize this object to binary
        /// </summary>
        /// <param name="writer">Binary writer</param>
        public void Serialize(BinaryWriter writer) {
            // Fixed layout: two one-byte booleans, the length-prefixed Caption, 16 Guid bytes,
            // then two four-byte integers; Deserialize(BinaryReader) must read them in exactly
            // this order.
            writer.Write(this.IsDefault);
            writer.Write(this.IsMonitor);
            writer.Write(this.Caption);
            writer.Write(this.SystemId.ToByteArray(), 0, 16);
            writer.Write(this.SiteId);
            writer.Write(this.GroupId);
        }

        /// <summary>
        /// De-serialize this object from binary
        /// </summary>
        /// <param name="reader">Binary reader</param>
        public void Deserialize(BinaryReader reader) {
            this.IsDefault = reader.ReadBoolean();
            this.IsMonitor = reader.ReadBoolean();
            this.Caption = reader.ReadString();
            // Expects exactly the 16 bytes written by Serialize; a truncated stream returns fewer
            // bytes, and the Guid constructor rejects any length other than 16.
            this.SystemId = new Guid(reader.ReadBytes(16));
            this.SiteId = reader.ReadInt32();
            this.GroupId = reader.ReadInt32();
        }

        #endregion


        /// <summary>
        /// Channel key (used in hash set index)
        /// </summary>
        internal class ChannelKey : IChannelKey {
            /// <summary>
            /// Computed once in the constructor; the key properties are get-only, so the hash
            /// cannot go stale.
            /// </summary>
            private readonly int m_hash;

            /// <summary>
            /// Builds a lookup key from raw values so callers can query a keyed set without
            /// creating a full MobileChannelInfo.
            /// </summary>
            public ChannelKey(Guid systemId, int siteId, int groupId) {
                this.SystemId = systemId;
                this.SiteId = siteId;
                this.GroupId = groupId;
                m_hash = CalcKeyHash(this);
            }

            public Guid SystemId { get; }

            public int SiteId { get; }

            public int GroupId { get; }

            public int GetKeyHash() {
                return m_hash;
            }

            /// <summary>
            /// Calc key hash
            /// </summary>
            /// <param name="key">Key</param>
            /// <returns>Hash</returns>
            public static int CalcKeyHash(IChannelKey key) {
                return string.Format("{0}@{1}.{2}", key.GroupId, key.SystemId, key.SiteId).GetHashCode();
            }
        }


        /// <summary>
        /// Specialized equality comparer
        /// </summary>
        internal class KeyEqualityComparer : IEqualityComparer<IChannelKey> {
            /// <summary>
            /// Key equality only: IsDefault, IsMonitor and Caption are ignored, so two channels
            /// that differ only in those count as the same entry.
            /// </summary>
            public bool Equals(IChannelKey x, IChannelKey y) {
                return
                    x.GroupId == y.GroupId &&
                    x.SiteId == y.SiteId &&
                    x.SystemId == y.SystemId;
            }

            /// <summary>
            /// Delegates to the key's own hash, which CalcKeyHash produces for both key types; this
            /// keeps it consistent with Equals.
            /// </summary>
            public int GetHashCode(IChannelKey obj) {
                return obj.GetKeyHash();
            }

            /// <summary>
            /// Shared stateless instance, used as the comparer of the collection's key index.
            /// </summary>
            public static KeyEqualityComparer Instance { get; } = new KeyEqualityComparer();
        }


        /// <summary>
        /// Specialized channel key
        /// </summary>
        public interface IChannelKey {
            /// <summary>
            /// Read-only view of the three key parts that KeyEqualityComparer compares.
            /// </summary>
            Guid SystemId { get; }
            int SiteId { get; }
            int GroupId { get; }
            /// <summary>
            /// Must return CalcKeyHash of the same three values, or keyed lookups that mix
            /// implementations will miss.
            /// </summary>
            int GetKeyHash();
        }
    }
}
