/*
 * Simplex-priority behavior with no settings of its own, so its type tag fully describes it. Its
 * serialization overrides only pass through to the base, which writes or reads just that tag.
 */
using System;
using System.IO;
using System.Xml;

namespace BelneLin.Status.Behavior
{
    public class SystemBehaviorSimplexPriority : SystemBehavior
    {
        public override SystemBehaviorTypes BehaviorType => SystemBehaviorTypes.SimplexPriority;

        public override bool Equals(SystemBehavior other)
        {
            // Requires other to be this class or a subclass of it, and the base check then matches
            // the tag.
            return other is SystemBehaviorSimplexPriority && base.Equals(other);
        }

        public override void Serialize(XmlElement node)
        {
            base.Serialize(node);
        }
        public override void Deserialize(XmlElement node)
        {
            base.Deserialize(node);
        }
        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
        }
        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
        }
    }
}
