/*
 * Holds one call setting, AllowImpoliteAccess, which starts as true, and copies it from another
 * instance or moves it through XML attributes or a binary stream.
 */
using System.Xml;
using System.IO;

namespace BelneLin.Status
{
    public class CallConfig
    {
        public bool AllowImpoliteAccess { get; set; } = true;

        public void Update(CallConfig from)
        {
            AllowImpoliteAccess = from.AllowImpoliteAccess;
        }

        public void Serialize(XmlElement node)
        {
            Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowImpoliteAccess", AllowImpoliteAccess);
        }

        public void Deserialize(XmlElement node)
        {
            // The current value is passed as the fallback, so a node without this attribute leaves
            // the setting unchanged.
            AllowImpoliteAccess = Common.XmlHelper.TryGetAttributeBoolean(node, "AllowImpoliteAccess", AllowImpoliteAccess);
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(AllowImpoliteAccess);
        }

        public void Deserialize(BinaryReader reader)
        {
            // The stream holds one bare bool with no name or tag, so reads must follow the same
            // order as the matching Serialize writes.
            AllowImpoliteAccess = reader.ReadBoolean();
        }
    }
}
