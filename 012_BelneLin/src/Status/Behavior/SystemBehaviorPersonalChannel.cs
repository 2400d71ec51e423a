/*
 * Personal-channel behavior that holds a default zone number, a default channel number and a
 * timeout. Its equality check and its XML and binary round-trips extend the base tag handling.
 * Each override calls the base first, so the tag comes before these fields.
 */
using BelneLin.Common;
using System;
using System.IO;
using System.Xml;

namespace BelneLin.Status.Behavior
{
    public class SystemBehaviorPersonalChannel : SystemBehavior
    {
        // Свойства
        public int DefaultZoneNo { get; set; } = 1;
        public int DefaultChannelNo { get; set; } = 1;
        /// <summary>
        /// Defaults to 30 seconds and is saved as whole seconds, so any fractional part is lost in
        /// both formats.
        /// </summary>
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(30);

        // Перегрузка
        public override SystemBehaviorTypes BehaviorType => SystemBehaviorTypes.PersonalChannel;
        public override bool Equals(SystemBehavior other)
        {
            var typed = other as SystemBehaviorPersonalChannel;
            // True only when other is this class or a subclass of it and has the same zone,
            // channel and timeout.
            return typed != null && base.Equals(other) && DefaultZoneNo == typed.DefaultZoneNo && DefaultChannelNo == typed.DefaultChannelNo && Timeout.Equals(typed.Timeout);
        }
        public override void Serialize(XmlElement node)
        {
            base.Serialize(node);
            node.AppendAttribute("DefaultZone", DefaultZoneNo);
            node.AppendAttribute("DefaultChannel", DefaultChannelNo);
            node.AppendAttribute("Timeout", (int)Timeout.TotalSeconds);
        }
        public override void Deserialize(XmlElement node)
        {
            base.Deserialize(node);
            DefaultZoneNo = node.TryGetAttributeInt("DefaultZone", DefaultZoneNo);
            DefaultChannelNo = node.TryGetAttributeInt("DefaultChannel", DefaultChannelNo);
            // Missing attributes keep the current values, and the timeout is read back as a whole
            // number of seconds.
            Timeout = TimeSpan.FromSeconds(node.TryGetAttributeInt("Timeout", (int)Timeout.TotalSeconds));
        }
        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            // Each value is written as a ushort, so it must lie in 0–65535 to be read back
            // unchanged by the binary Deserialize.
            writer.Write((ushort)DefaultZoneNo);
            writer.Write((ushort)DefaultChannelNo);
            writer.Write((ushort)Timeout.TotalSeconds);
        }
        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            DefaultZoneNo = reader.ReadUInt16();
            DefaultChannelNo = reader.ReadUInt16();
            Timeout = TimeSpan.FromSeconds(reader.ReadUInt16());
        }
    }
}
