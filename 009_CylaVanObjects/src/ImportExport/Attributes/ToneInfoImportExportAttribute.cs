/*
 * Stores a ToneInfo as a hex string of its binary form. Export runs ToneInfo.Serialize into a
 * memory stream and hex-encodes the bytes. Import hex-decodes the text and calls Deserialize on a
 * new ToneInfo. Null exports as empty text, and empty text imports as null.
 */
using System.IO;
using GALVETIX.Audio;
using BelneLin.Common;

namespace CylaVan.Objects.ImportExport.Attributes
{
    public class ToneInfoImportExportAttribute : BaseImportExportAttribute
    {
        public ToneInfoImportExportAttribute(string name) : base(name)
        {
        }

        public override string Export(object value)
        {
            ToneInfo toneInfo = value as ToneInfo;
            if (toneInfo == null)
                return string.Empty;

            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    toneInfo.Serialize(writer);
                }
                
                // The writer is disposed first so its buffered data is flushed.
                // MemoryStream.ToArray still returns the bytes after the stream has been closed.
                return ConverterString.ArrayToHex(stream.ToArray());
            }
        }

        public override object Import(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;

            using (MemoryStream stream = new MemoryStream(ConverterString.HexToArray(value)))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    ToneInfo toneInfo = new ToneInfo();
                    toneInfo.Deserialize(reader);
                    return toneInfo;
                }
            }
        }
    }
}
