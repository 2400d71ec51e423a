/*
 * Returns an optional import report, prefixed with a Boolean presence flag so the reader knows
 * whether a report body follows.
 */
using CylaVan.Objects.ImportExport;
using BelneLin.Network;
using System.IO;

namespace CylaVan.Objects.Commands.ImportObjects
{
    public class ImportObjectResponse : ResponseBase
    {
        public ImportReport Report;

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(Report != null);
            Report?.Serialize(writer);
        }


        protected override void OnDeserialize(BinaryReader reader)
        {
            bool hasReport = reader.ReadBoolean();
            // When the flag is false, Report keeps whatever value it had, which is null on a new
            // instance.
            if (hasReport)
            {
                Report = new ImportReport();
                Report.Deserialize(reader);
            }
        }
    }

}
