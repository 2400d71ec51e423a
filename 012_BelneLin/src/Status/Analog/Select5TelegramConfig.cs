using BelneLin.Common;
using System.IO;
using System.Xml;

namespace BelneLin.Status.Analog;

/// <summary>
/// The Select-5 telegram of one function: whether it is enabled.
/// </summary>
public class Select5TelegramConfig
{
    public bool Enabled { get; set; }

    public void Update(Select5TelegramConfig source)
    {
        Enabled = source.Enabled;
    }

    public void Serialize(XmlElement node)
    {
        XmlHelper.AppendAttribute(node.OwnerDocument, node, "Enabled", Enabled);
    }

    /// <summary>
    /// A missing element (null) or attribute keeps the current values.
    /// </summary>
    public void Deserialize(XmlElement node)
    {
        if (node == null)
            return;
        Enabled = node.TryGetAttributeBoolean("Enabled", Enabled);
    }

    public void Serialize(BinaryWriter writer)
    {
        writer.Write(Enabled);
    }

    public void Deserialize(BinaryReader reader)
    {
        Enabled = reader.ReadBoolean();
    }
}
