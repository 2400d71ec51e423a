using System;
using System.Xml.Serialization;

namespace CylaVan.WebConsole.CustomData
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.450")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public class GPSLocation
    {
        private double latitudeField;

        private double longitudeField;

        private double altitudeField;

        private bool altitudeFieldSpecified;

        private GPSMetadata gPSMetadataField;

        private bool gPSValidityField;

        private bool gPSValidityFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public double altitude
        {
            get
            {
                return this.altitudeField;
            }
            set
            {
                this.altitudeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool altitudeSpecified
        {
            get
            {
                return this.altitudeFieldSpecified;
            }
            set
            {
                this.altitudeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public GPSMetadata GPSMetadata
        {
            get
            {
                return this.gPSMetadataField;
            }
            set
            {
                this.gPSMetadataField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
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
    }
}
