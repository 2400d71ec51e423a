using System;
using System.Xml.Serialization;

namespace CylaVan.WebConsole.CustomData
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.450")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public class GetLastAVLPositionByAVLIDResult
    {
        private string vehicleIDField;

        private string aVLIDField;

        private System.DateTime gMTTimeField;

        private speed speedField;

        private float headingField;

        private bool headingFieldSpecified;

        private string cardinalHeadingField;

        private GPS gpsField;

        private GPSLocation gPSLocationField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string vehicleID
        {
            get
            {
                return this.vehicleIDField;
            }
            set
            {
                this.vehicleIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string AVLID
        {
            get
            {
                return this.aVLIDField;
            }
            set
            {
                this.aVLIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public System.DateTime GMTTime
        {
            get
            {
                return this.gMTTimeField;
            }
            set
            {
                this.gMTTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public speed speed
        {
            get
            {
                return this.speedField;
            }
            set
            {
                this.speedField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public float heading
        {
            get
            {
                return this.headingField;
            }
            set
            {
                this.headingField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool headingSpecified
        {
            get
            {
                return this.headingFieldSpecified;
            }
            set
            {
                this.headingFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public string cardinalHeading
        {
            get
            {
                return this.cardinalHeadingField;
            }
            set
            {
                this.cardinalHeadingField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public GPS gps
        {
            get
            {
                return this.gpsField;
            }
            set
            {
                this.gpsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public GPSLocation GPSLocation
        {
            get
            {
                return this.gPSLocationField;
            }
            set
            {
                this.gPSLocationField = value;
            }
        }
    }
}
