/*
 * Base for per-system behavior options, each identified by a SystemBehaviorTypes tag, with
 * factories that build the matching subclass from a type, an XML element or a binary reader.
 * Serialization writes the tag first, as an attribute or as a single byte. The Create overloads
 * read that tag, build the instance, and let it read its own fields only when it is not the
 * default kind. TestAllow checks whether a behavior kind fits a given system. Base equality
 * compares only the tag, and subclasses extend it with their fields.
 */
using BelneLin.Common;
using System;
using System.IO;
using System.Xml;

namespace BelneLin.Status.Behavior
{
    public abstract class SystemBehavior : IEquatable<SystemBehavior>
    {
        // Константы
        public static SystemBehavior Default { get; } = new SystemBehaviorDefault();

        public abstract SystemBehaviorTypes BehaviorType { get; }

        public virtual bool Equals(SystemBehavior other)
        {
            // With this base rule alone, two behaviors of the same kind are equal even if their
            // other fields differ; subclasses with settings override it.
            return other != null && BehaviorType == other.BehaviorType;
        }

        // Фабрика объектов
        public static bool TestAllow(SystemInfo system, SystemBehaviorTypes behaviorType)
        {
            // PersonalChannel needs a Tetra system with exactly one channel, where that channel is
            // voice and its radio mode config has at least one zone. The && chain stops early, so
            // Channels[0] is read only once Count is known to be 1. Any unlisted type returns
            // false.
            switch (behaviorType)
            {
                case SystemBehaviorTypes.Default:
                    return true;
                case SystemBehaviorTypes.SimplexPriority:
                    return system.SystemType == SystemTypes.Tetra;
                case SystemBehaviorTypes.PersonalChannel:
                    return system.SystemType == SystemTypes.Tetra && system.Channels.Count == 1 && system.Channels[0].Type == ServiceTypes.Voice && system.Channels[0].RadioMode.Config.Zones.Count > 0;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Any type without a case, including values not defined in the enum, returns the shared
        /// Default instance instead of a new object.
        /// </summary>
        public static SystemBehavior Create(SystemBehaviorTypes behaviorType)
        {
            switch (behaviorType)
            {
                case SystemBehaviorTypes.PersonalChannel:
                    return new SystemBehaviorPersonalChannel();
                case SystemBehaviorTypes.SimplexPriority:
                    return new SystemBehaviorSimplexPriority();
                default:
                    return SystemBehavior.Default;
            }
        }

        public static SystemBehavior Create(XmlElement node)
        {
            // A missing BehaviorType attribute gives Default, and an undefined integer also ends
            // up as Default through Create.
            SystemBehaviorTypes type = (SystemBehaviorTypes)node.TryGetAttributeInt("BehaviorType", (int)SystemBehaviorTypes.Default);
            SystemBehavior behavior = SystemBehavior.Create(type);
            // Default has nothing beyond the tag, so its field reading is skipped; the tag itself
            // has already been read.
            if (behavior.BehaviorType != SystemBehaviorTypes.Default)
            {
                behavior.Deserialize(node);
            }
            return behavior;
        }

        public static SystemBehavior Create(BinaryReader reader)
        {
            // This reads the byte written by the binary Serialize, so a subclass's own fields must
            // follow it directly in the stream.
            SystemBehaviorTypes type = (SystemBehaviorTypes)reader.ReadByte();
            SystemBehavior behavior = SystemBehavior.Create(type);
            if (behavior.BehaviorType != SystemBehaviorTypes.Default)
            {
                behavior.Deserialize(reader);
            }
            return behavior;
        }

        // Сериализация и десериализация
        public virtual void Serialize(XmlElement node)
        {
            // Subclass overrides call this first, so the tag is written before their own
            // attributes.
            node.AppendAttribute("BehaviorType", (int)BehaviorType);
        }
        public virtual void Deserialize(XmlElement node)
        {
        }
        public virtual void Serialize(BinaryWriter writer)
        {
            // The tag is stored in one byte, so a behavior type must fit in 0–255 for
            // Create(BinaryReader) to read it back.
            writer.Write((byte)BehaviorType);
        }
        public virtual void Deserialize(BinaryReader reader)
        {
        }
    }
}
