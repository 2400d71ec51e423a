/*
 * Holds an optional GPS fix made of a validity flag, a latitude and a longitude, serialized as
 * child elements in that order. Each value-typed element has a companion Specified flag.
 * XmlSerializer writes the element only when its flag is true, and sets the flag when it reads the
 * element. A caller that assigns a value must also set the matching flag, or the value is never
 * sent.
 */
using System;
using System.Xml.Serialization;

namespace CylaVan.WebConsole.CustomData
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public class GPS
    {
        /// <summary>
        /// Each backing value pairs with a Specified flag, because a bool or double cannot be null
        /// and so cannot show absence by itself.
        /// </summary>
        private bool gPSValidityField;

        private bool gPSValidityFieldSpecified;

        private double latitudeField;

        private bool latitudeFieldSpecified;

        private double longitudeField;

        private bool longitudeFieldSpecified;

        /// <summary>
        /// Order fixes the element sequence to validity, latitude, longitude. Once one member uses
        /// Order, XmlSerializer requires every serialized element member of the class to use it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public bool GPSValidity
        {
            get
            {
                return this.gPSValidityField;
            }
            set
            {
                this.gPSValidityField = value;
            }
        }

        /// <summary>
        /// XmlSerializer recognises the Specified suffix by name. XmlIgnore keeps the flag itself
        /// from being written as an element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GPSValiditySpecified
        {
            get
            {
                return this.gPSValidityFieldSpecified;
            }
            set
            {
                this.gPSValidityFieldSpecified = value;
            }
        }

        /// <summary>
        /// With latitude set to 0 and latitudeSpecified false, no latitude element is written. With
        /// the flag true, the output contains &lt;latitude&gt;0&lt;/latitude&gt;.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public double latitude
        {
            get
            {
                return this.latitudeField;
            }
            set
            {
                this.latitudeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool latitudeSpecified
        {
            get
            {
                return this.latitudeFieldSpecified;
            }
            set
            {
                this.latitudeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public double longitude
        {
            get
            {
                return this.longitudeField;
            }
            set
            {
                this.longitudeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool longitudeSpecified
        {
            get
            {
                return this.longitudeFieldSpecified;
            }
            set
            {
                this.longitudeFieldSpecified = value;
            }
        }
    }
}
