/*
 * Base form item holding an id, read either from a device buffer or from a binary layout of a type
 * byte followed by a UInt32 id. UnPuckForm chooses the subclass from bit 0x40 of the item's first
 * byte. Serialize and Deserialize must keep the same field order, because FromByteArray rewinds so
 * Deserialize re-reads the type byte.
 */
using System.IO;
using System.Text;

namespace BelneLin.Swift.Event
{
    public class SwiftFormItem
    {
        private uint m_id;

        public uint ID
        {
            get { return m_id; }
        }

        public virtual SwiftFormType Type
        {
            get { return SwiftFormType.Simple; }
        }

        public SwiftFormItem(BinaryReader reader)
        {
            // Calls the virtual Deserialize, so a subclass override reads its extra fields before
            // the subclass constructor body runs.
            Deserialize(reader);
        }

        public SwiftFormItem(byte[] data, ref int offset)
        {
            int i;
            // The 0x3F mask is applied to the first byte, whose 0x40 bit UnPuckForm treats as the
            // text flag; i receives the number of bytes consumed.
            m_id = Formatter.UnPackU32varWflags(data, offset,
                (Formatter.FirstByteMask)(byte)0x3F, out i);
            offset += i;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("Item: 0x{0:X4}", m_id);
            return sb.ToString();
        }

        internal static SwiftFormItem UnPuckForm(byte[] data, ref int offset)
        {
            SwiftFormItem form = null;
            // Bit 0x40 of the item's first byte marks an item that carries text after its id.
            if ((data[offset] & 0x40) == 0x40)
            {
                form = new SwiftFormEditorItem(data, ref offset);
            }
            else
            {
                form = new SwiftFormItem(data, ref offset);
            }
            return form;
        }

        public virtual void Serialize(BinaryWriter writer)
        {
            writer.Write((byte)Type);
            writer.Write(m_id);
        }

        public virtual void Deserialize(BinaryReader reader)
        {
            // Skips the type byte, which was read only to pick the class.
            reader.ReadByte();
            m_id = reader.ReadUInt32();
        }
    }
}
