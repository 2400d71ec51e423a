/*
 * Keeps the database records of map download regions, each a rectangle between two corner points,
 * cut into rectangular pieces stored in a child table keyed by the region's id. Creating a region
 * depends on the shared Informer: CheckTotalPiecesCount loads the corners into it, and
 * CreateNewRegion then reads its counts, minimums and intervals to build grid lines. Those lines
 * are turned into pieces, which are handed to a dialog that returns the new region's id. Other
 * methods read regions and pieces back from the database, rename or delete regions, and stamp a
 * piece's last update time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Data.Common;
using GALVETIX.Time;
using GALVETIX.Map.OsmDatabase.Engine;
using GALVETIX.Map.OsmDatabase.Download.Objects;
using GALVETIX.Map.MapEngine;

namespace GALVETIX.Map.OsmDatabase.Download
{
    static class DownloadRegionsManager
	{
        static DownloadRegionsManager()
        {
            // One informer is shared by every caller, so each call to CheckTotalPiecesCount
            // overwrites the values the previous one left there.
            Informer = new OsmDownloadInformer();
        }

        public static OsmDownloadInformer Informer { get; private set; }

        public static List<DownloadRegion> GetDownloadRegionsList()
        {
            List<DownloadRegion> result = new List<DownloadRegion>();
            foreach (DbDataReader row in OsmDataEngine.ExecuteReader("Select * from DownloadRegions"))
            {
                var region = new DownloadRegion();

                // Columns are read by position, so this relies on the column order of
                // DownloadRegions: id, name, first corner's latitude and longitude, second
                // corner's latitude and longitude, then the creation time.
                region.Id = row.GetInt32(0);
                region.Name = row.GetString(1);
                double lat1, lon1;
                lat1 = row.GetDouble(2);
                lon1 = row.GetDouble(3);

                region.GeoPoint1 = new GeoPoint(lat1, lon1);
                double lat2, lon2;
                lat2 = row.GetDouble(4);
                lon2 = row.GetDouble(5);
                region.GeoPoint2 = new GeoPoint(lat2, lon2);
                region.CreateTime = row.GetDateTime(6);
                result.Add(region);
            }

            return result;
        }

        public static void DeleteRegion(int regionId)
        {
            // Pieces are removed before their region so that no piece rows are left pointing at a
            // deleted region id.
            OsmDataEngine.ExecuteNonQuery(string.Format("delete from DownloadRegionPieces where DownloadRegionId = {0}", regionId));
            OsmDataEngine.ExecuteNonQuery(string.Format("delete from DownloadRegions where Id = {0}", regionId));
        }

        public static void RenameRegion(int regionId, string newName)
        {
            // A null name becomes empty, and each single quote is doubled so it stays inside the
            // N'...' Unicode literal.
            OsmDataEngine.ExecuteNonQuery(string.Format("update DownloadRegions set Name = N'{0}' where Id = {1}", (newName ?? string.Empty).Replace("'", "''"), regionId));
        }

        public static bool CheckTotalPiecesCount(GeoPoint geo1, GeoPoint geo2)
        {
            // Set leaves the informer holding this rectangle's counts and intervals, which
            // CreateNewRegion reads straight after this check.
            Informer.Set(geo1, geo2);
            int maxPieceCount = 100000;
            // Any rectangle over 100000 pieces is refused after an error box that shows the limit.
            if (Informer.TotalPiecesCount > maxPieceCount)
            {
                MessageBox.Show(string.Format(Properties.Resources.DownloadRegionsManager_MaximumPiecesCount, maxPieceCount), System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        public static int CreateNewRegion(string name, GeoPoint geo1, GeoPoint geo2, Form parentForm)
        {
            if (!CheckTotalPiecesCount(geo1, geo2))
            {
                // -1 tells the caller no region was made; the dialog is never shown.
                return -1;
            }

            // generate latitudes array
            double[] latitudes = null;
            // With more than one band, LatCount + 1 boundaries are stepped from LatMin; e.g.
            // LatCount 3, LatMin 10, LatInterval 0.5 gives 10, 10.5, 11, 11.5, which are three
            // bands. Otherwise the two edges LatMin and LatMax form a single band.
            if (Informer.LatCount > 1)
            {
                latitudes = new double[Informer.LatCount + 1];
                double lat = Informer.LatMin;
                for (int i = 0; i < latitudes.Length; i++)
                {
                    latitudes[i] = lat;
                    lat += Informer.LatInterval;
                }
            }
            else
            {
                latitudes = new double[2];
                latitudes[0] = Informer.LatMin;
                latitudes[1] = Informer.LatMax;
            }

            // generate lonitudes array
            double[] longitudes = null;
            // Longitude boundaries follow the same rule as latitudes, using LonCount, LonMin,
            // LonInterval and LonMax.
            if (Informer.LonCount > 1)
            {
                longitudes = new double[Informer.LonCount + 1];
                double lon = Informer.LonMin;
                for (int i = 0; i < longitudes.Length; i++)
                {
                    longitudes[i] = lon;
                    lon += Informer.LonInterval;
                }
            }
            else
            {
                longitudes = new double[2];
                longitudes[0] = Informer.LonMin;
                longitudes[1] = Informer.LonMax;
            }

            // create pieces
            List<DownloadRegionPiece> pieces = new List<DownloadRegionPiece>();
            createPieces(pieces, latitudes, longitudes);

            CreateDownloadRegionForm form = new CreateDownloadRegionForm(name, geo1, geo2, pieces);
            form.ShowDialog(parentForm);
            // Whatever RegionId the dialog holds when it closes is passed back to the caller.
            return form.RegionId;
        }

        /// <summary>
        /// Builds one piece per cell between neighbouring boundaries, so n latitudes and m
        /// longitudes give (n-1)*(m-1) pieces. NaN marks that no previous boundary exists yet. E.g.
        /// latitudes 10, 11 and longitudes 20, 21, 22 give the first row no pieces, then
        /// (11,20)-(10,21) and (11,21)-(10,22).
        /// </summary>
        private static void createPieces(List<DownloadRegionPiece> pieces, double[] latitudes, double[] longitudes)
        {
            double lat1 = double.NaN;
            double lon1 = double.NaN;
            foreach (var lat in latitudes)
            {
                foreach (var lon in longitudes)
                {
                    if (!double.IsNaN(lat1) && !double.IsNaN(lon1))
                    {
                        var geo1 = new GeoPoint(lat, lon1);
                        var geo2 = new GeoPoint(lat1, lon);
                        var piece = new DownloadRegionPiece(geo1, geo2);
                        pieces.Add(piece);
                    }
                    lon1 = lon;
                }
                // Resetting the previous longitude keeps a row's first longitude from pairing with
                // the last longitude of the row before.
                lon1 = double.NaN;
                lat1 = lat;
            }
        }

        private static int saveDownloadRegion(string name, GeoPoint geo1, GeoPoint geo2, List<DownloadRegionPiece> elements)
        {
            // The invariant culture makes coordinates always format with a point as the decimal
            // mark, whatever the machine's locale.
            string sql = string.Format(CultureInfo.InvariantCulture,
                "Insert Into DownloadRegions (Name, Latitude1, Longitude1, Latitude2, Longitude2, CreateTime)" +
                " Values (N'{0}', {1}, {2}, {3}, {4}, getdate())",
                (name ?? string.Empty).Replace("'", "''"), geo1.Latitude, geo1.Longitude, geo2.Latitude, geo2.Longitude);

            int regionId = 0;

            using (DbConnection connection = OsmDataEngine.EngineDatabase.GetConnection())
            {
                // insert download region
                connection.Open();
                DbTransaction transaction = connection.BeginTransaction();
                DbCommand cmd = null;
                try
                {
                    cmd = connection.CreateCommand();
                    cmd.Transaction = transaction;
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    // The identity query reads the id created by the insert just made on this
                    // connection; if it returns null, regionId stays 0.
                    cmd.CommandText = "select @@IDENTITY";
                    object value = cmd.ExecuteScalar();
                    if (value != null)
                    {
                        regionId = Convert.ToInt32(value);
                    }
                    transaction.Commit();
                }
                catch (Exception exception)
                {
                    // On any failure the region insert is rolled back and the exception is thrown
                    // again to the caller.
                    transaction.Rollback();
                    throw exception;
                }

                // insert download region pieces
                sql = "INSERT INTO DownloadRegionPieces (DownloadRegionId, Latitude1, Longitude1, Latitude2, Longitude2) VALUES ({0}, {1}, {2}, {3}, {4})";
                // Once the region row is committed, each piece is written with the new region id
                // using one reused command.
                cmd = connection.CreateCommand();
                foreach (var piece in elements)
                {
                    cmd.CommandText = string.Format(CultureInfo.InvariantCulture, sql,
                        regionId, piece.GeoPoint1.Latitude, piece.GeoPoint1.Longitude, piece.GeoPoint2.Latitude, piece.GeoPoint2.Longitude);
                    cmd.ExecuteNonQuery();
                }
                return regionId;
            }
        }

        public static void DownloadRegionPieces(DownloadRegion region)
        {
            // Any pieces already on the region object are discarded, so the list reflects only
            // what is stored.
            region.Pieces.Clear();
            foreach(DbDataReader row in OsmDataEngine.ExecuteReader(
                string.Format("Select Id, Latitude1, Longitude1, Latitude2, Longitude2, LastUpdateTime from DownloadRegionPieces where DownloadRegionId = {0}", region.Id)))
            {
                DownloadRegionPiece piece = new DownloadRegionPiece();
                piece.Id = Convert.ToInt32(row["Id"]);
                double lat1, lon1;
                lat1 = Convert.ToDouble(row["Latitude1"]);
                lon1 = Convert.ToDouble(row["Longitude1"]);
                piece.GeoPoint1 = new GeoPoint(lat1, lon1);
                double lat2, lon2;
                lat2 = Convert.ToDouble(row["Latitude2"]);
                lon2 = Convert.ToDouble(row["Longitude2"]);
                piece.GeoPoint2 = new GeoPoint(lat2, lon2);
                var value = row["LastUpdateTime"];
                // The raw column value, whatever its type, is passed straight to DateTimeEx.
                piece.LastUpdateTime = new DateTimeEx(value);
                region.Pieces.Add(piece);
            }
        }

        public static void UpdatePieceLastUpdateTime(int regionId, DownloadRegionPiece piece)
        {
            // The stored time comes from the database server's clock, while the in-memory piece
            // takes the local DateTimeEx.Now.
            OsmDataEngine.ExecuteNonQuery(string.Format("update DownloadRegionPieces set LastUpdateTime = getdate() where Id = {0}", piece.Id));
            piece.LastUpdateTime = DateTimeEx.Now;
        }
    }
}
