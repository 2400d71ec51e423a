/*
 * A form item that also carries text, read either from a device buffer after the base id or from
 * the binary layout written by Serialize. It reports Editable as its type, which Serialize writes
 * first and FromByteArray uses to choose this class.
 */
using System.IO;
using System.Text;

namespace BelneLin.Swift.Event
{
    public class SwiftFormEditorItem : SwiftFormItem
    {
        public string Text
        {
            get { return m_text; }
        }
        
        public override SwiftFormType Type
        {
            get { return SwiftFormType.Editable; }
        }

        private string m_text = string.Empty;
        /// <summary>
        /// The field initializer for m_text runs before the base constructor, so the text set by
        /// the virtual Deserialize call that the base makes is kept.
        /// </summary>
        public SwiftFormEditorItem(BinaryReader reader) : base(reader)
        {
        }

        public SwiftFormEditorItem(byte[] data, ref int offset)
            : base(data, ref offset)
        {
            m_text = Formatter.UnPackUnicodeString(data, ref offset);
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("Item: 0x{0:X4}, Text : {1}", ID, m_text);
            return sb.ToString();
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            // BinaryWriter.Write(string) writes a length prefix, which ReadString in Deserialize
            // uses to read the text back.
            writer.Write(m_text);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            m_text = reader.ReadString();
        }
    }
}
