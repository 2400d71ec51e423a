/*
 * Turns a Beacon into a flat, XML-serializable descriptor for web clients. It copies identity and
 * description, picks which hardware-ID fields to fill by beacon type, and attaches GPS coordinates
 * only when the beacon has a position. The parameterless constructor lets XmlSerializer create
 * instances when reading XML.
 */
using System;
using System.Xml.Serialization;
using CylaVan.Objects.Beacons;

namespace CylaVan.WebConsole.CustomData
{
    [Serializable]
    [XmlType(Namespace = "http://ralrenex.com/")]
    public class BeaconWebDescriptor
    {
        public BeaconWebDescriptor() { }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for any beacon type other than KTerm or iBeacon, so
        /// only those two kinds can be described.
        /// </summary>
        public BeaconWebDescriptor(Beacon beacon)
        {
            ID = beacon.ID;
            Name = beacon.Name;
            Description = beacon.Description;
            Type = (BeaconType)beacon.BeaconType;
            switch (Type)
            {
                // KTerm beacons keep the hardware ID whole in KtermId, and MajorId and MinorId
                // stay 0.
                case BeaconType.KTerm:
                    KtermId = beacon.HardwareBeaconId;
                    break;
                // iBeacon hardware IDs are split into two 16-bit parts by Beacon.GetMajorMinorId
                // and widened to int, and KtermId stays 0.
                case BeaconType.iBeacon:
                    ushort majorId;
                    ushort minorId;
                    Beacon.GetMajorMinorId(beacon.HardwareBeaconId, out majorId, out minorId);
                    MajorId = majorId;
                    MinorId = minorId;

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Without a position GPS stays null, and XmlSerializer leaves it out of the output.
            if (beacon.HasGpsPosition)
            {
                GPS = new GpsCoordinates(beacon.Latitude, beacon.Longitude);
            }
        }

        /// <summary>
        /// Beacon identifier
        /// </summary>
        [XmlElement(Namespace = "http://ralrenex.com/")]
        public int ID { get; set; }

        /// <summary>
        /// Beacon name
        /// </summary>
        [XmlElement(Namespace = "http://ralrenex.com/")]
        public string Name { get; set; }

        /// <summary>
        /// Beacon description
        /// </summary>
        [XmlElement(Namespace = "http://ralrenex.com/")]
        public string Description { get; set; }

        public BeaconType Type { get; set; }

        /// <summary>
        /// Major identifier
        /// </summary>
        [XmlElement(Namespace = "http://ralrenex.com/")]
        public int MajorId { get; set; }

        /// <summary>
        /// Minor identifier
        /// </summary>
        [XmlElement(Namespace = "http://ralrenex.com/")]
        public int MinorId { get; set; }

        [XmlElement(Namespace = "http://ralrenex.com/")]
        public long KtermId { get; set; }
        
        /// <summary>
        /// Position on the map, if specified
        /// </summary>
        [XmlElement(Namespace = "http://ralrenex.com/")]
        public GpsCoordinates GPS { get; set; }
    }
}
