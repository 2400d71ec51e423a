using System;
using System.Xml.Serialization;

namespace CylaVan.WebConsole.CustomData
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.450")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public class GPSMetadata
    {
        private double eastingField;

        private bool eastingFieldSpecified;

        private double northingField;

        private bool northingFieldSpecified;

        private string sourceField;

        private long numberField;

        private bool numberFieldSpecified;

        private bool isRealTimeDiffCorrectionField;

        private bool isRealTimeDiffCorrectionFieldSpecified;

        private float hdopField;

        private bool hdopFieldSpecified;

        private float vdopField;

        private bool vdopFieldSpecified;

        private string diffIDField;

        private System.DateTime collectedField;

        private bool collectedFieldSpecified;

        private long numSatField;

        private bool numSatFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public double easting
        {
            get
            {
                return this.eastingField;
            }
            set
            {
                this.eastingField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool eastingSpecified
        {
            get
            {
                return this.eastingFieldSpecified;
            }
            set
            {
                this.eastingFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public double northing
        {
            get
            {
                return this.northingField;
            }
            set
            {
                this.northingField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool northingSpecified
        {
            get
            {
                return this.northingFieldSpecified;
            }
            set
            {
                this.northingFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string source
        {
            get
            {
                return this.sourceField;
            }
            set
            {
                this.sourceField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public long number
        {
            get
            {
                return this.numberField;
            }
            set
            {
                this.numberField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numberSpecified
        {
            get
            {
                return this.numberFieldSpecified;
            }
            set
            {
                this.numberFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public bool isRealTimeDiffCorrection
        {
            get
            {
                return this.isRealTimeDiffCorrectionField;
            }
            set
            {
                this.isRealTimeDiffCorrectionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isRealTimeDiffCorrectionSpecified
        {
            get
            {
                return this.isRealTimeDiffCorrectionFieldSpecified;
            }
            set
            {
                this.isRealTimeDiffCorrectionFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public float hdop
        {
            get
            {
                return this.hdopField;
            }
            set
            {
                this.hdopField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hdopSpecified
        {
            get
            {
                return this.hdopFieldSpecified;
            }
            set
            {
                this.hdopFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public float vdop
        {
            get
            {
                return this.vdopField;
            }
            set
            {
                this.vdopField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vdopSpecified
        {
            get
            {
                return this.vdopFieldSpecified;
            }
            set
            {
                this.vdopFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public string diffID
        {
            get
            {
                return this.diffIDField;
            }
            set
            {
                this.diffIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public System.DateTime collected
        {
            get
            {
                return this.collectedField;
            }
            set
            {
                this.collectedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool collectedSpecified
        {
            get
            {
                return this.collectedFieldSpecified;
            }
            set
            {
                this.collectedFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public long numSat
        {
            get
            {
                return this.numSatField;
            }
            set
            {
                this.numSatField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numSatSpecified
        {
            get
            {
                return this.numSatFieldSpecified;
            }
            set
            {
                this.numSatFieldSpecified = value;
            }
        }
    }
}
