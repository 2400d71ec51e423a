/*
 * Carries one radio's state for XML clients: its identifiers and name, an icon GUID, online and
 * actuality flags, and nested beacon, user-activity, GPS and alarm objects. Every property is an
 * element in the shared namespace, and XmlSerializer omits nested objects that are left null.
 */
using System;
using System.Xml.Serialization;

namespace CylaVan.WebConsole.CustomData
{
    [Serializable]
    [XmlType(Namespace = "http://ralrenex.com/")]
    public class Radio
    {
        [XmlElement(Namespace = "http://ralrenex.com/")]
        public int ID { get; set; }

        [XmlElement(Namespace = "http://ralrenex.com/")]
        public int RadioID { get; set; }

        [XmlElement(Namespace = "http://ralrenex.com/")]
        public String Name { get; set; }

        [XmlElement(Namespace = "http://ralrenex.com/")]
        public Guid IconId { get; set; }

        [XmlElement(Namespace = "http://ralrenex.com/")]
        public Boolean IsOnline { get; set; }

        [XmlElement(Namespace = "http://ralrenex.com/")]
        public bool HasActualGps { get; set; }

        [XmlElement(Namespace = "http://ralrenex.com/")]
        public bool HasActualBeacon { get; set; }

        [XmlElement(Namespace = "http://ralrenex.com/")]
        public BeaconInfo Beacon { get; set; }

        [XmlElement(Namespace = "http://ralrenex.com/")]
        public UserActivityInfo UserActivity { get; set; }

        [XmlElement(Namespace = "http://ralrenex.com/")]
        public GpsData GPS { get; set; }

        /// <summary>
        /// Because XmlElement is placed on an array, the alarms are written as repeated Alarms
        /// elements, one per item, with no wrapping element.
        /// </summary>
        [XmlElement(Namespace = "http://ralrenex.com/")]
        public Alarm[] Alarms { get; set; }
    }
}
