/*
 * Describes a printer's status flags, label length and print mode. One constructor parses them
 * from an ASCII reply whose lines end in CRLF and whose fields are separated by commas. Serialize
 * and Deserialize copy the values as a fixed 9-byte binary record, and Dump turns them into
 * readable text.
 */
using System.IO;
using System.Text;
using BelneLin.Common;
using BelneLin.Properties;

namespace BelneLin.ZebraPrinter
{
    public class ZebraConfig : ISerializableObjectExt
    {
        public ZebraConfig()
        {
        }

        public ZebraConfig(byte[] data)
        {
            // Fields are picked by position. On the first line, index 1 is paper out, 2 pause, 3
            // label length, 5 buffer full and 6 diagnostic mode; on the second line, index 3 is
            // ribbon out and 5 print mode. Because empty entries are removed, an empty field
            // shifts every later index, and a line with too few fields throws
            // IndexOutOfRangeException.
            string[] lines = Encoding.ASCII.GetString(data).Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length > 0)
            {
                string[] tokens = lines[0].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                // A flag is true only for the exact text "1". Example: a first line
                // "030,1,0,1245,0,0,0" gives PaperOut true, PauseFlag false and LabelLength 1245.
                PaperOut = tokens[1] == "1";
                PauseFlag = tokens[2] == "1";
                ushort labelLength;
                // A non-numeric or out-of-range length leaves LabelLength at 0.
                if (ushort.TryParse(tokens[3], out labelLength))
                    LabelLength = labelLength;
                BufferFull = tokens[5] == "1";
                DiagnosticMode = tokens[6] == "1";
            }
            if (lines.Length > 1)
            {
                string[] tokens = lines[1].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                RibbonOut = tokens[3] == "1";
                byte printMode;
                // Any byte value is cast, including one that matches no named PrintMode member.
                if (byte.TryParse(tokens[5], out printMode))
                    PrintMode = (PrintMode)printMode;
            }
        }

        public bool PaperOut { get; set; }
        public bool PauseFlag { get; set; }
        public bool BufferFull { get; set; }
        public bool CorruptRam { get; set; }
        public bool RibbonOut { get; set; }
        public bool DiagnosticMode { get; set; }
        public ushort LabelLength { get; set; }
        public PrintMode PrintMode { get; set; }

        public void Serialize(BinaryWriter writer)
        {
            // Six one-byte booleans, a two-byte length and one mode byte, which Deserialize must
            // read in this same order.
            writer.Write(PaperOut);
            writer.Write(PauseFlag);
            writer.Write(BufferFull);
            writer.Write(CorruptRam);
            writer.Write(RibbonOut);
            writer.Write(DiagnosticMode);
            writer.Write(LabelLength);
            writer.Write((byte)PrintMode);
        }

        public void Deserialize(BinaryReader reader)
        {
            PaperOut = reader.ReadBoolean();
            PauseFlag = reader.ReadBoolean();
            BufferFull = reader.ReadBoolean();
            CorruptRam = reader.ReadBoolean();
            RibbonOut = reader.ReadBoolean();
            DiagnosticMode = reader.ReadBoolean();
            LabelLength = reader.ReadUInt16();
            PrintMode = (PrintMode)reader.ReadByte();
        }

        public string Dump()
        {
            var builder = new StringBuilder();
            // The availability block appears only when none of the five fault flags is set.
            // DiagnosticMode is shown there but does not count as a fault.
            if (!PaperOut && !PauseFlag && !BufferFull && !CorruptRam && !RibbonOut)
            {
                builder.AppendLine(Resources.Info_PrinterIsAvailable);
                builder.AppendLine();

                if (DiagnosticMode)
                    builder.AppendLine(Resources.Info_DiagnosticMode);
                // Concatenation uses the enum's ToString, which gives the member name, or the
                // number for an unnamed value.
                builder.AppendLine(Resources.Info_PrinterMode + PrintMode);
                builder.AppendLine(string.Format(Resources.Info_LabelLength, LabelLength));
                builder.AppendLine();
            }

            // Each fault flag that is set adds its own line, so several faults give several lines.
            if (PaperOut) builder.AppendLine("Paper Out");
            if (PauseFlag) builder.AppendLine("Paused");
            if (BufferFull) builder.AppendLine("Buffer is full");
            if (CorruptRam) builder.AppendLine("RAM is corrupted");
            if (RibbonOut) builder.AppendLine("Ribbon out");

            return builder.ToString();
        }

        public ObjectType ObjectType
        {
            // A fixed tag for this type, the same for every instance.
            get { return ObjectType.ZebraPrinterConfig; }
        }
    }
}
