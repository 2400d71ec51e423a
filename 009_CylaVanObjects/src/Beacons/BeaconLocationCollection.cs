/*
 * Fills the collection with every beacon location returned by the database and finds a single
 * location by beacon id and map guid. Loading and lookup each run between the base class's begin
 * and end calls.
 */
using System;

using BelneLin.Database;

namespace CylaVan.Objects.Beacons
{
    /// <summary>
    /// Класс-коллекция объектов BeaconLocation.
    /// </summary>
    public class BeaconLocationCollection : ObjectCollectionBase<BeaconLocation>
    {
        public void LoadBeaconsLocation(TrboCommand cmd)
        {
            BeginMuchChanges();
            try
            {
                Clear();

                cmd.CommandText = "sp_GetAllBeaconLocations";
                BeginWrite();
                // A second BeginMuchChanges nested inside the outer one. Each begin has its own
                // EndMuchChanges in a finally block, so the calls stay paired even if
                // ExecuteReader throws.
                BeginMuchChanges();
                try
                {
                    var reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {                        
                        Add(new BeaconLocation(reader));
                    }
                }
                finally
                {
                    EndMuchChanges();
                    EndWrite();
                    // The reader is closed through the command in the finally block, whether or
                    // not building the rows succeeded.
                    cmd.CloseReader();
                }
            }
            finally
            {
                EndMuchChanges();
            }
        }

        /// <summary>Выбрать объект по Id.</summary>
        public BeaconLocation FindById(Int32 idBeacon, Guid guid)
        {
            BeginRead();
            try
            {
                BeaconLocation location = null;                
                // Linear scan that returns the first entry matching both id and guid, or null when
                // none matches.
                foreach (var loc in this)
                {
                    if (loc.IDBeacon == idBeacon) 
                    {
                        if (loc.MapGuid.Equals(guid)) 
                        {
                            location = loc;
                            break;
                        }
                    }
                }

                return location;
            }
            finally
            {
                EndRead();
            }
        }
    }
}
