/*
 * Summarizes an import run: the total and successful counts, plus messages keyed by row id for
 * updated rows and for failed rows. The report can be written to and read from a binary stream,
 * and Dump renders it as text. Because both message lists are SortedDictionary collections keyed
 * by row id, every output lists them in row order.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using BelneLin.Common;
using CylaVan.Objects.Properties;

namespace CylaVan.Objects.ImportExport
{
    public class ImportReport : ISerializableObject
    {
        public int Total { get; set; }
        
        public int ImportedSuccessfully { get; set; }

        public SortedDictionary<uint, string> Updated { get; set; } = new SortedDictionary<uint, string>();

        public SortedDictionary<uint, string> Errors { get; set; } = new SortedDictionary<uint, string>();

        /// <summary>
        /// The layout is Total, ImportedSuccessfully, the error count and pairs, then the updated
        /// count and pairs. Deserialize reads in exactly this order, so the two methods must change
        /// together.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Total);
            writer.Write(ImportedSuccessfully);

            writer.Write(Errors.Count);
            foreach (KeyValuePair<uint, string> pair in Errors)
            {
                writer.Write(pair.Key);
                writer.Write(pair.Value);
            }

            writer.Write(Updated.Count);
            foreach (KeyValuePair<uint, string> pair in Updated)
            {
                writer.Write(pair.Key);
                writer.Write(pair.Value);
            }
        }
        
        public void Deserialize(BinaryReader reader)
        {
            Total = reader.ReadInt32();
            ImportedSuccessfully = reader.ReadInt32();
            
            int countErrors = reader.ReadInt32();

            // Clearing first lets a reused report be filled again. Add throws if the stream
            // contains the same row id twice.
            Errors.Clear();
            for (int i = 0; i < countErrors; i++)
            {
                uint rowId = reader.ReadUInt32();
                string error = reader.ReadString();
                Errors.Add(rowId, error);
            }

            countErrors = reader.ReadInt32();

            Updated.Clear();
            for (int i = 0; i < countErrors; i++)
            {
                uint rowId = reader.ReadUInt32();
                string error = reader.ReadString();
                Updated.Add(rowId, error);
            }
        }

        public string Dump()
        {
            StringBuilder sb = new StringBuilder();
            // The format resource receives ImportedSuccessfully as the first argument and Total as
            // the second.
            sb.AppendLine(
                string.Format(Resources.Text_ImportedSuccessfully, ImportedSuccessfully, Total));
            sb.AppendLine();
            // Each section and its heading appear only when it has entries, so a report with no
            // updates and no errors is just the summary line followed by a blank line.
            if (Updated.Count > 0)
            {
                sb.AppendLine(Resources.Text_UpdateObjects);
                foreach (KeyValuePair<uint, string> pair in Updated)
                    sb.AppendLine($"{pair.Key}: {pair.Value}");
                sb.AppendLine();
            }
            if (Errors.Count > 0)
            {
                sb.AppendLine(Resources.Text_UnableToImport);
                foreach (KeyValuePair<uint, string> pair in Errors)
                    sb.AppendLine($"{pair.Key}: {pair.Value}");
            }
            return sb.ToString();
        }
    }
}
