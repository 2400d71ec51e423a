using BelneLin.Common;
using System.IO;
using System.Xml;

namespace BelneLin.Status.Analog;

/// <summary>
/// The Select-5 telegram of one function: the tone sequence (digits, with {ID} standing for the
/// radio's id) and the tone length in milliseconds.
/// </summary>
public class Select5TelegramConfig
{
    public bool Enabled { get; set; }
    public string Telegram { get; set; } = string.Empty;
    public int ToneDuration { get; set; } = 70;

    public void Update(Select5TelegramConfig source)
    {
        Enabled = source.Enabled;
        Telegram = source.Telegram;
        ToneDuration = source.ToneDuration;
    }

    public void Serialize(XmlElement node)
    {
        XmlHelper.AppendAttribute(node.OwnerDocument, node, "Enabled", Enabled);
        XmlHelper.AppendAttribute(node.OwnerDocument, node, "Telegram", Telegram);
        XmlHelper.AppendAttribute(node.OwnerDocument, node, "ToneDuration", ToneDuration);
    }

    /// <summary>
    /// A missing element (null) or attribute keeps the current values.
    /// </summary>
    public void Deserialize(XmlElement node)
    {
        if (node == null)
            return;
        Enabled = node.TryGetAttributeBoolean("Enabled", Enabled);
        Telegram = node.GetAttributeValue("Telegram", Telegram);
        ToneDuration = node.TryGetAttributeInt("ToneDuration", ToneDuration);
    }

    public void Serialize(BinaryWriter writer)
    {
        writer.Write(Enabled);
        writer.Write(Telegram ?? string.Empty);
        writer.Write(ToneDuration);
    }

    public void Deserialize(BinaryReader reader)
    {
        Enabled = reader.ReadBoolean();
        Telegram = reader.ReadString();
        ToneDuration = reader.ReadInt32();
    }
}
