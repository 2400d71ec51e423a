/*
 * Holds a transmit timeout, kept in whole seconds when stored, and group and private hang times,
 * kept in milliseconds. Their defaults are 60 s, 3000 ms and 4000 ms. The class copies these
 * values and stores them as XML attributes or as three ushorts.
 */
using System;
using System.IO;
using System.Xml;
using BelneLin.Common;

namespace BelneLin.Status
{
    public class TimeoutInfo
    {
        public TimeoutInfo()
        {
        }

        public TimeSpan TxTimeout
        {
            get { return m_txTimeout; }
            // Keeps zero as it is and raises any other value under 15 s to 15 s. For example, 10 s
            // becomes 15 s, and a negative value also becomes 15 s.
            set
            {
                if (!value.Equals(TimeSpan.Zero) && value.TotalSeconds < 15)
                {
                    m_txTimeout = TimeSpan.FromSeconds(15);
                    return;
                }

                m_txTimeout = value;
            }
        }

        public TimeSpan HangTimeGroup { get; set; } = TimeSpan.FromMilliseconds(3000);

        public TimeSpan HangTimePrivate { get; set; } = TimeSpan.FromMilliseconds(4000);

        public void Update(TimeoutInfo from)
        {
            TxTimeout = from.TxTimeout;
            HangTimeGroup = from.HangTimeGroup;
            HangTimePrivate = from.HangTimePrivate;
        }

        public void Serialize(XmlElement node)
        {
            // The int casts drop fractions, so 90.7 s is written as 90.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "TXTimeout", (int)TxTimeout.TotalSeconds);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "HangTimeGroup", (int)HangTimeGroup.TotalMilliseconds);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "HangTimePrivate", (int)HangTimePrivate.TotalMilliseconds);
        }

        public void Deserialize(XmlElement node)
        {
            // Missing attributes keep the current values. Going through the TxTimeout setter
            // applies the 15 s floor again.
            TxTimeout = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeInt(node, "TXTimeout", (int)TxTimeout.TotalSeconds));
            HangTimeGroup = TimeSpan.FromMilliseconds(XmlHelper.TryGetAttributeInt(node, "HangTimeGroup", (int)HangTimeGroup.TotalMilliseconds));
            HangTimePrivate = TimeSpan.FromMilliseconds(XmlHelper.TryGetAttributeInt(node, "HangTimePrivate", (int)HangTimePrivate.TotalMilliseconds));
        }
        /// <summary>
        /// The field initializer runs before the constructor, so the 60 s default is in place
        /// wherever this line sits in the class.
        /// </summary>
        private TimeSpan m_txTimeout = TimeSpan.FromSeconds(60);
        
        public void Serialize(BinaryWriter writer)
        {
            // Writes six bytes in total. Each value must lie between 0 and 65535, in seconds or
            // milliseconds, to fit its ushort.
            writer.Write((ushort)TxTimeout.TotalSeconds);
            writer.Write((ushort)HangTimeGroup.TotalMilliseconds);
            writer.Write((ushort)HangTimePrivate.TotalMilliseconds);
        }

        public void Deserialize(BinaryReader reader)
        {
            TxTimeout = TimeSpan.FromSeconds(reader.ReadUInt16());
            HangTimeGroup = TimeSpan.FromMilliseconds(reader.ReadUInt16());
            HangTimePrivate = TimeSpan.FromMilliseconds(reader.ReadUInt16());
        }
    }
}
