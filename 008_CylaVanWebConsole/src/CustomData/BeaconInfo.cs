using CylaVan.Objects.Beacons;
using System;

using System.Xml.Serialization;

namespace CylaVan.WebConsole.CustomData
{
    /// <summary>
    /// Last detected beacon of a radio: which beacon and when.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://ralrenex.com/")]
    public class BeaconInfo
    {
        public BeaconInfo()
        {
        }

        /// <summary>
        /// The date is stored as given; the caller must pass UTC to match the Date contract.
        /// </summary>
        public BeaconInfo(int id, string name, DateTime date)
        {
            ID = id;
            Name = name;
            Date = date;
        }

        /// <summary>
        /// Unique beacon ID
        /// </summary>
        [XmlElement(Namespace = "http://ralrenex.com/")]
        public Int32 ID { get; set; }

        /// <summary>
        /// Name of the Beacon
        /// </summary>
        [XmlElement(Namespace = "http://ralrenex.com/")]
        public String Name { get; set; }

        /// <summary>
        /// Last beacon detect date (UTC)
        /// </summary>
        [XmlElement(Namespace = "http://ralrenex.com/")]
        public DateTime Date { get; set; }
    }
}
