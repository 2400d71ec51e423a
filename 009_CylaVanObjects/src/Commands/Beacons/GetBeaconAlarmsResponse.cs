/*
 * Reply carrying a list of beacon alarms, written as an Int32 count followed by each alarm's own
 * serialized form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Beacons;
using BelneLin.Common;
using BelneLin.Helpers;

namespace CylaVan.Objects.Commands.Beacons
{
    public class GetBeaconAlarmsResponse : ResponseBase
    {
        public List<BeaconAlarmInfo> Alarms
        {
            get { return m_alarms; }
            set { m_alarms = value; }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_alarms.Count);
            foreach (BeaconAlarmInfo alarm in m_alarms)
            {
                alarm.Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            // Appends to the current list, so a new instance ends with exactly count alarms, and a
            // count of zero leaves it empty.
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                m_alarms.Add(new BeaconAlarmInfo(reader));
            }
        }

        /// <summary>
        /// Initialized so that Alarms is not null on a new instance.
        /// </summary>
        private List<BeaconAlarmInfo> m_alarms = new List<BeaconAlarmInfo>();
    }
}
