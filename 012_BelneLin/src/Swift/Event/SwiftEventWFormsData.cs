/*
 * Holds form items decoded from a device buffer and converts them to and from a standalone binary
 * layout. The constructor reads the given number of items in sequence through
 * SwiftFormItem.UnPuckForm, advancing the caller's index. ToByteArray writes a count followed by
 * each item's Serialize output, and FromByteArray reads that layout back, peeking at each item's
 * type byte to pick the matching class.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BelneLin.Swift.Event
{
    public class SwiftEventWFormsData : SwiftEvent
    {
        /// <summary>
        /// Set once in the constructor; GetItems returns a new list each call, so adding or
        /// removing there does not change this event.
        /// </summary>
        SwiftFormItem[] Items;

        public SwiftEventWFormsData(SwiftEventTypes nEvent, uint param, byte[] pBuf, ref int iIndex) : base(nEvent)
        {
            var items = new List<SwiftFormItem>();
            // param is the item count; each call moves iIndex past one item, so on return it
            // points just after the last one. A count of zero yields an empty array.
            for (uint i = 0; i < param; i++)
                items.Add(SwiftFormItem.UnPuckForm(pBuf, ref iIndex));
            Items = items.ToArray();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Event: {0}:  ", Event);
            foreach (var itm in Items)
                sb.AppendFormat("{0}; ", itm);
            return sb.ToString();
        }

        public List<SwiftFormItem> GetItems()
        {
            return new List<SwiftFormItem>(Items);
        }

        public byte[] ToByteArray()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    var itms = GetItems();
                    // The Int32 count goes first so FromByteArray knows how many items follow.
                    writer.Write(itms.Count);
                    foreach (var itm in itms)
                        itm.Serialize(writer);
                }
                return stream.ToArray();
            }
        }

        public static List<SwiftFormItem> FromByteArray(byte[] array)
        {
            var items = new List<SwiftFormItem>();
            using (MemoryStream stream = new MemoryStream(array))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    var type = (SwiftFormType)reader.ReadByte();
                    // Steps back one byte so the item's Deserialize reads the type byte again,
                    // because Serialize writes it as the first field.
                    stream.Position -= 1;
                    if (type == SwiftFormType.Simple)
                        items.Add(new SwiftFormItem(reader));
                    else if (type == SwiftFormType.Editable)
                        items.Add(new SwiftFormEditorItem(reader));
                }
            }
            return items;
        }
    }
}
