/*
 * Reloads the beacon maps from the database: the list is emptied, then one BeaconMap is built from
 * each row the stored procedure returns.
 */
using BelneLin.Database;
using BelneLin.Logger;

namespace CylaVan.Objects.Beacons
{
    public class BeaconMapCollection : ObjectCollectionBase<BeaconMap>
    {
        public void LoadBeaconMaps(TrboCommand cmd)
        {
            // Each Begin call is matched by an End in a finally block, so change batching and the
            // write section are released even when the query or a row constructor throws.
            BeginMuchChanges();
            try
            {
                Clear();
                BeginWrite();
                BeginMuchChanges();
                try
                {
                    cmd.CommandText = "sp_GetBeaconMaps";
                    var reader = cmd.ExecuteReader();
                    try
                    {
                        while (reader.Read())
                        {
                            Add(new BeaconMap(reader));
                        }
                    }
                    finally
                    {
                        cmd.CloseReader();
                    }
                }
                finally
                {
                    EndMuchChanges();
                    EndWrite();
                }
            }
            finally
            {
                EndMuchChanges();
            }
        }
    }
}
