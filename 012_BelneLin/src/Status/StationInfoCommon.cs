using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using BelneLin.Common;
using BelneLin.Status.AudioPath;

namespace BelneLin.Status
{
    /// <summary>
    /// Base for station records that can round-trip through XML or a binary stream; derived classes
    /// override the virtual members to add their own data after the fields handled here.
    /// </summary>
    public abstract class StationInfoCommon : ISerializableObject
    {
        public Guid Guid
        {
            get
            {
                return m_guid;
            }
            set
            {
                m_guid = value;
            }
        }

        public bool Used
        {
            get
            {
                return m_used;
            }
            set
            {
                m_used = value;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        public StationIOConfig IOConfig
        {
            get
            {
                return m_stationIOConfig;
            }
        }

        private MonitoringLevel m_monitoringLevel;
        public MonitoringLevel MonitoringLevel
        {
            get
            {
                return m_monitoringLevel;
            }
            set
            {
                m_monitoringLevel = value;
            }
        }
        
        /// <summary>
        /// The IOConfig child element is written only when the configuration has content;
        /// Deserialize clears the configuration when the element is absent, so an empty
        /// configuration still round-trips. MonitoringLevel is stored as its integer value.
        /// </summary>
        public virtual void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Guid", m_guid.ToString());
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Used", m_used.ToString());
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Name", m_name);
            if (!m_stationIOConfig.IsEmpty)
            {
                XmlElement ioNode = XmlHelper.AppendElement(node.OwnerDocument, node, "IOConfig");
                m_stationIOConfig.Serialize(ioNode);
            }
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "MonitoringLevel", (int)m_monitoringLevel);
        }

        public virtual void Deserialize(XmlElement node)
        {
            // Missing or empty Guid and Used attributes leave the current values in place, which
            // are the field defaults (a fresh random Guid and true) on a new object.
            string guid = XmlHelper.GetAttributeValue(node, "Guid");
            if (!string.IsNullOrEmpty(guid))
            {
                m_guid = new Guid(guid);
            }

            string used = XmlHelper.GetAttributeValue(node, "Used");
            if (!string.IsNullOrEmpty(used))
            {
                m_used = bool.Parse(used);
            }

            m_name = XmlHelper.GetAttributeValue(node, "Name");
            XmlElement ioNode = node.SelectSingleNode("IOConfig") as XmlElement;
            if (ioNode != null)
            {
                m_stationIOConfig.Deserialize(ioNode);
            }
            else
            {
                m_stationIOConfig.Clear();
            }

            int monitoringLevel;
            // If the attribute is missing or not an integer, the previous monitoring level is kept
            // rather than reset.
            if (int.TryParse(XmlHelper.GetAttributeValue(node, "MonitoringLevel"), out monitoringLevel))
            {
                m_monitoringLevel = (MonitoringLevel)monitoringLevel;
            }
        }
        
        /// <summary>
        /// The field order here is the binary format, and Deserialize(BinaryReader) must read the
        /// same fields in the same order; overrides in derived classes must keep the two in step.
        /// </summary>
        public virtual void Serialize(BinaryWriter writer)
        {
            writer.Write(m_guid.ToByteArray());
            writer.Write(m_used);
            writer.Write(m_name);
            m_stationIOConfig.Serialize(writer);
            writer.Write((int)m_monitoringLevel);
        }

        public virtual void Deserialize(BinaryReader reader)
        {
            // A Guid's byte array is always 16 bytes, matching what Serialize writes.
            m_guid = new Guid(reader.ReadBytes(16));
            m_used = reader.ReadBoolean();
            m_name = reader.ReadString();
            m_stationIOConfig.Deserialize(reader);
            m_monitoringLevel = (MonitoringLevel)reader.ReadInt32();
        }

        /// <summary>
        /// Makes a deep copy by writing the source to memory and reading it back into this object.
        /// The exact runtime types must match, so the same override pair writes and reads the data
        /// and the layouts line up.
        /// </summary>
        public void CopyFrom(StationInfoCommon source)
        {
            if (source.GetType() != this.GetType())
            {
                throw new InvalidCastException();
            }

            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                source.Serialize(writer);
                
                // Rewinds the stream so the reader starts at the first byte the writer produced;
                // without this it would start at the end and fail.
                stream.Position = 0;

                using (BinaryReader reader = new BinaryReader(stream))
                {
                    this.Deserialize(reader);
                }
            }
        }

        /// <summary>
        /// Pairs each target station with the first source station that has the same Guid and
        /// merges runtime data into it. Target stations with no match are left unchanged, and
        /// source stations missing from the target are ignored.
        /// </summary>
        public static void MergeRuntime<T>(List<T> target, List<T> source)
            where T : StationInfoCommon
        {
            foreach (T targetStation in target)
            {
                T sourceStation = source.Find(item => item.Guid.Equals(targetStation.Guid));
                if (sourceStation != null)
                {
                    targetStation.MergeRuntime(sourceStation);
                }
            }
        }

        /// <summary>
        /// Same matching as MergeRuntime, but audio paths are paired by Id instead of Guid.
        /// </summary>
        public static void MergeAudioPathRuntime<T>(List<T> target, List<T> source)
            where T : AudioPathInfo
        {
            foreach (T targetStation in target)
            {
                T sourceStation = source.Find(item => item.Id.Equals(targetStation.Id));
                if (sourceStation != null)
                {
                    targetStation.MergeRuntime(sourceStation);
                }
            }
        }

        /// <summary>
        /// At this level only the I/O configuration carries runtime state, so it is the only part
        /// updated; derived classes can extend this.
        /// </summary>
        protected internal virtual void MergeRuntime(StationInfoCommon source)
        {
            m_stationIOConfig.Update(source.m_stationIOConfig);
        }

        /// <summary>
        /// Compares every serialized field, including Guid, so two objects with identical settings
        /// but different identities are not equal. The first mismatch returns false.
        /// </summary>
        public virtual bool EqualsContent(StationInfoCommon other)
        {
            if (other == null)
            {
                return false;
            }

            if (this.Guid != other.Guid)
            {
                return false;
            }

            if (this.Used != other.Used)
            {
                return false;
            }

            if (this.Name != other.Name)
            {
                return false;
            }

            if (!(this.IOConfig?.Equals(other?.IOConfig) ?? true))
            {
                return false;
            }

            if (this.MonitoringLevel != other.MonitoringLevel)
            {
                return false;
            }
            
            return true;
        }
        #region 成员

        /// <summary>
        /// A new object gets a random identity, is marked as used and has an empty name until it is
        /// deserialized or assigned.
        /// </summary>
        Guid m_guid = Guid.NewGuid();
        bool m_used = true;
        string m_name = string.Empty;
        StationIOConfig m_stationIOConfig = new StationIOConfig();

        #endregion
    }
}
