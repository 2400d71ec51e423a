/*
 * Finds the ways nearest a latitude and longitude in the OSM database and shows them as map
 * objects. SelectObjectsForGeoPoint marks the finder busy and locks the shared object list. It
 * then clears both lists and searches a square box that grows until some way ids are found. It
 * loads those ways' tags and fills each object's nodes, then copies the results to the on-map list
 * and redraws. SetPosition instead shows one point object.
 */
using GALVETIX.Lock;
using GALVETIX.Map.MapEngine;
using GALVETIX.Map.OsmDatabase.Engine;
using GALVETIX.Map.OsmDatabase.Engine.Objects;
using GALVETIX.Map.OsmDatabase.Geocoding.Objects;
using GALVETIX.Map.OsmDatabase.Geocoding.Queries;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text;

namespace GALVETIX.Map.OsmDatabase.Geocoding
{
    public class OsmReverseFinder : OsmBaseFinder
    {
        public OsmReverseFinder()
        {
        }

        public OsmReverseFinder(MapControl mapControl)
            : base(mapControl)
        {
        }

        public bool SelectObjectsForGeoPoint(GeoPoint geoPoint)
        {
            return SelectObjectsForGeoPoint(geoPoint.Latitude, geoPoint.Longitude);
        }

        public bool SelectObjectsForGeoPoint(double latitude, double longitude)
        {
            // When SetBusy reports failure, false is returned at once and neither list is touched.
            if (!SetBusy())
            {
                return false;
            }

            using (var l = LockManager.Lock(m_mapObjects))
            {
                m_mapObjects.Clear();
                m_mapObjectsOnMap.Clear();

                // With the engine not ready, both lists stay empty, the status goes back to Ready
                // and false is returned.
                if (!OsmDataEngine.IsReady)
                {
                    ClearMapObjectsOnMap();
                    // Drop data in case of db recreation
                    m_status = OsmFinderStatus.Ready;
                    return false;
                }

                var offset = 0.0001;
                List<long> ids = null;
                // The offset doubles before each query, so the first box half-width is 0.0002
                // degrees and the tenth is 0.0002 × 2^9 = 0.1024 degrees. The loop stops at the
                // first non-empty result. If all ten are empty, ids is an empty list and
                // selectMapObjects returns without a query.
                for (var i = 0; i < 10; i++)
                {
                    ids = selectWaiIdForGeoPoint(latitude, longitude, offset *= 2);
                    if (ids.Count > 0)
                    {
                        break;
                    }
                }

                selectMapObjects(ids);

                foreach (var m in m_mapObjects)
                {
                    fillMapObjectNodes(m);
                }

                m_mapObjectsOnMap.AddRange(m_mapObjects);
            }

            // The Ready status and the redraw request come after the lock is released.
            m_status = OsmFinderStatus.Ready;
            Invalidate();
            return true;
        }

        private List<long> selectWaiIdForGeoPoint(double latitude, double longitude, double offset)
        {
            var result = new List<long>();

            // Returns at most 100 distinct ids of ways having any node inside the rectangle; with
            // no ordering, which 100 come back is not fixed.
            var sql = "select distinct top(100) WayId " +
                "from Nodes inner join WayNodes on WayNodes.NodeId = Nodes.Id " +
                "where Latitude between {0} and {1} " +
                "and Longitude between {2} and {3}";

            // The invariant culture keeps '.' as the decimal separator, so the SQL numbers parse
            // the same under any current culture.
            var sqlResult = string.Format(CultureInfo.InvariantCulture, sql, latitude - offset, latitude + offset,
                longitude - offset, longitude + offset);

            if (!OsmDataEngine.IsReady)
            {
                // Drop data in case of db recreation
                return result;
            }

            foreach (DbDataReader dr in OsmDataEngine.ExecuteReader(sqlResult))
            {
                var wayId = dr.GetInt64(0);
                result.Add(wayId);
            }

            return result;
        }

        private void selectMapObjects(List<long> wayIds)
        {
            if (wayIds.Count == 0)
            {
                return;
            }

            var sb = new StringBuilder(255);
            foreach (var id in wayIds)
            {
                // Ids 5 and 7 give "5,7," here, and TrimEnd then leaves "5,7" for the IN list.
                sb.AppendFormat("{0},", id);
            }

            var idsForQuery = sb.ToString().TrimEnd(',');

            var sqlResult = string.Format(CultureInfo.InvariantCulture, "select * from WayTags where WayId in ({0})", idsForQuery);

            selectMapObjects(m_mapObjects, MemberTypeEnum.Way, sqlResult);
        }

        private List<MapObject> selectMapObjectsForNodes(List<OsmNode> nodes)
        {
            // A null or empty node list yields an empty result with no query.
            if (nodes == null || nodes.Count == 0)
            {
                return new List<MapObject>();
            }
            var sb = new StringBuilder(255);
            foreach (var n in nodes)
            {
                sb.AppendFormat("{0},", n.Id);
            }

            var idsForQuery = sb.ToString().TrimEnd(',');
            var sqlResult = string.Format(CultureInfo.InvariantCulture, Sql.SelectWayNodesForNodes, idsForQuery);

            var result = new List<MapObject>();

            // Rows are grouped by their first column, and a new MapObject starts whenever that id
            // changes. The query must therefore return each id's rows together, or one id splits
            // into several objects.
            var m = new MapObject();
            foreach (DbDataReader dr in OsmDataEngine.ExecuteReader(sqlResult))
            {
                var id = dr.GetInt64(0);

                if (m.Id != id)
                {
                    m = new MapObject();
                    m.Id = id;
                    result.Add(m);
                }

                var sequenceId = dr.GetInt16(1);
                var node = new OsmNode();
                node.Lat = dr.GetDouble(2);
                node.Lon = dr.GetDouble(3);
                m.Nodes.Add(node);
            }
            return result;
        }

        /// <summary>
        /// Wraps one coordinate in a single-node MapObject for display; the selection lists and
        /// busy state are left alone.
        /// </summary>
        public void SetPosition(double lat, double lon)
        {
            var m = new MapObject();
            var n = new OsmNode();
            n.Lat = lat;
            n.Lon = lon;
            m.Nodes.Add(n);
            ShowMapObjectOnMap(m);
        }
    }
}
