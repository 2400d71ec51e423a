/*
 * Holds request-to-talk notification settings: whether to notify by text and by audio, and three
 * message texts. The settings can be copied from another instance, stored as XML attributes, or
 * stored in binary. Both stored forms follow one rule: the texts are written only when text
 * notification is on, and reading with it off resets them to empty. NotifyByText is always handled
 * first because it decides whether the text fields follow.
 */
using BelneLin.Common;
using System.IO;
using System.Xml;

namespace CylaVan.Objects.ServerConfig
{
    public class RequestToTalkConfig
    {
        /// <summary>
        /// Both notification kinds start enabled.
        /// </summary>
        public bool NotifyByText { get; set; } = true;

        public bool NotifyByAudio { get; set; } = true;

        public string TextQueued { get; set; } = string.Empty;

        public string TextRejected { get; set; } = string.Empty;

        public string TextNotAvailable { get; set; } = string.Empty;

        /// <summary>
        /// Copies every setting from source; source must not be null.
        /// </summary>
        public void Update(RequestToTalkConfig source)
        {
            NotifyByText = source.NotifyByText;
            NotifyByAudio = source.NotifyByAudio;
            TextQueued = source.TextQueued;
            TextRejected = source.TextRejected;
            TextNotAvailable = source.TextNotAvailable;
        }

        public void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "NotifyByText", NotifyByText);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "NotifyByAudio", NotifyByAudio);

            // With text notification off, the texts are not stored at all, so a later read
            // produces empty texts.
            if (NotifyByText)
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "TextQueued", TextQueued);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "TextRejected", TextRejected);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "TextNotAvailable", TextNotAvailable);
            }
        }

        public void Deserialize(XmlElement node)
        {
            // Each current value is passed as the fallback, so an absent attribute keeps what the
            // instance already holds. NotifyByText is read first because it selects the branch
            // below.
            NotifyByText = XmlHelper.TryGetAttributeBoolean(node, "NotifyByText", NotifyByText);
            NotifyByAudio = XmlHelper.TryGetAttributeBoolean(node, "NotifyByAudio", NotifyByAudio);

            if (NotifyByText)
            {
                TextQueued = XmlHelper.GetAttributeValue(node, "TextQueued", TextQueued);
                TextRejected = XmlHelper.GetAttributeValue(node, "TextRejected", TextRejected);
                TextNotAvailable = XmlHelper.GetAttributeValue(node, "TextNotAvailable", TextNotAvailable);
            }
            else
            {
                // Clearing keeps the in-memory state consistent with what Serialize would write.
                TextQueued = string.Empty;
                TextRejected = string.Empty;
                TextNotAvailable = string.Empty;
            }
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(NotifyByText);
            writer.Write(NotifyByAudio);

            // Binary layout is bool, bool, then three length-prefixed strings only when
            // NotifyByText is true. For example, text off and audio on gives just two bytes, 0
            // then 1.
            if (NotifyByText)
            {
                writer.Write(TextQueued);
                writer.Write(TextRejected);
                writer.Write(TextNotAvailable);
            }
        }

        public void Deserialize(BinaryReader reader)
        {
            NotifyByText = reader.ReadBoolean();
            NotifyByAudio = reader.ReadBoolean();

            // The reader must follow the same condition as the writer; reading strings when none
            // were written would take bytes belonging to the next field.
            if (NotifyByText)
            {
                TextQueued = reader.ReadString();
                TextRejected = reader.ReadString();
                TextNotAvailable = reader.ReadString();
            }
            else
            {
                TextQueued = string.Empty;
                TextRejected = string.Empty;
                TextNotAvailable = string.Empty;
            }
        }
    }
}
