/*
 * Replaces the collection's contents with one RfReader for each row returned by sp_GetRfReaders.
 */
using System.Data.Common;

using BelneLin.Database;

namespace CylaVan.Objects.Tags
{
    public class RfReaderCollection : ObjectCollectionBase<RfReader>
    {
        public void LoadRfReaders(TrboCommand cmd)
        {
            BeginMuchChanges();
            try
            {
                Clear();

                cmd.CommandText = "sp_GetRfReaders";

                var reader = cmd.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        Add(new RfReader(reader));
                    }
                }
                finally
                {
                    // The reader is closed through the command, and EndMuchChanges sits in the
                    // outer finally, so both run even if a row fails to parse.
                    cmd.CloseReader();
                }
            }
            finally
            {
                EndMuchChanges();
            }
        }
    }
}
