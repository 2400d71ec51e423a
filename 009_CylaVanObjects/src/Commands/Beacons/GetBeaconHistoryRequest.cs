/*
 * Request for GetBeaconHistory: a time range from From to To, plus the list of radio ids to query.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelneLin;
using BelneLin.Common;
using BelneLin.Helpers;
using BelneLin.Network;
using GALVETIX.Time;

namespace CylaVan.Objects.Commands.Beacons
{
    public class GetBeaconHistoryRequest : RequestBase
    {
        
        public override CommandEnum Command => BelneLin.Network.CommandEnum.GetBeaconHistory;
        public List<int> Radios
        {
            get { return m_radioIds; }
            set { m_radioIds = value; }
        }
        public DateTimeEx From { get; set; }

        public DateTimeEx To { get; set; }

        /// <summary>
        /// Starts empty. The three-argument constructor replaces it with the caller's list, by
        /// reference.
        /// </summary>
        private List<int> m_radioIds = new List<int>();
        public GetBeaconHistoryRequest()
        {
        }

       

        public GetBeaconHistoryRequest(DateTimeEx from, DateTimeEx to, List<int> radioIds)
        {
            From = from;
            To = to;
            m_radioIds = radioIds;
        }
        /// <summary>
        /// Layout is From and To via the DateTimeEx helpers, then an Int32 count and that many
        /// Int32 ids. For example, ids {7, 12} are sent as count 2 followed by 7 and 12.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            DateTimeExExtensions.Write(writer, From);
            DateTimeExExtensions.Write(writer, To);
            writer.Write(m_radioIds.Count);
            for (int i = 0; i < m_radioIds.Count; i++)
                writer.Write(m_radioIds[i]);
        }

        public override void Deserialize(BinaryReader reader)
        {
            From = reader.ReadDateTimeEx();
            To = reader.ReadDateTimeEx();
            int count = reader.ReadInt32();
            // A fresh list is made before reading, so ids from the previous Radios list don't
            // carry over, and a zero count yields an empty list.
            m_radioIds = new List<int>();
            for (int i = 0; i < count; i++)
                m_radioIds.Add(reader.ReadInt32());
        }
    }
}
