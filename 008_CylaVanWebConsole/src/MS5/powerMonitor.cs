namespace CylaVan.WebConsole.MS5
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class powerMonitor : mspAsset
    {
        private System.DateTime callTimeField;

        private bool callTimeFieldSpecified;

        private telephoneNumber telephoneNumberField;

        private string recordNumberField;

        private pmEventCode eventCodeField;

        private bool eventCodeFieldSpecified;

        private voltage voltageField;

        private bool isAcknowledgedField;

        private bool isAcknowledgedFieldSpecified;

        private string acknowledgedByField;

        private System.DateTime acknowledgedTimeField;

        private bool acknowledgedTimeFieldSpecified;

        private objectID materialManagementAssemblyIDField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public System.DateTime callTime
        {
            get
            {
                return this.callTimeField;
            }
            set
            {
                this.callTimeField = value;
                this.RaisePropertyChanged("callTime");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool callTimeSpecified
        {
            get
            {
                return this.callTimeFieldSpecified;
            }
            set
            {
                this.callTimeFieldSpecified = value;
                this.RaisePropertyChanged("callTimeSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public telephoneNumber telephoneNumber
        {
            get
            {
                return this.telephoneNumberField;
            }
            set
            {
                this.telephoneNumberField = value;
                this.RaisePropertyChanged("telephoneNumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer", Order = 2)]
        public string recordNumber
        {
            get
            {
                return this.recordNumberField;
            }
            set
            {
                this.recordNumberField = value;
                this.RaisePropertyChanged("recordNumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public pmEventCode eventCode
        {
            get
            {
                return this.eventCodeField;
            }
            set
            {
                this.eventCodeField = value;
                this.RaisePropertyChanged("eventCode");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool eventCodeSpecified
        {
            get
            {
                return this.eventCodeFieldSpecified;
            }
            set
            {
                this.eventCodeFieldSpecified = value;
                this.RaisePropertyChanged("eventCodeSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public voltage voltage
        {
            get
            {
                return this.voltageField;
            }
            set
            {
                this.voltageField = value;
                this.RaisePropertyChanged("voltage");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public bool isAcknowledged
        {
            get
            {
                return this.isAcknowledgedField;
            }
            set
            {
                this.isAcknowledgedField = value;
                this.RaisePropertyChanged("isAcknowledged");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isAcknowledgedSpecified
        {
            get
            {
                return this.isAcknowledgedFieldSpecified;
            }
            set
            {
                this.isAcknowledgedFieldSpecified = value;
                this.RaisePropertyChanged("isAcknowledgedSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public string acknowledgedBy
        {
            get
            {
                return this.acknowledgedByField;
            }
            set
            {
                this.acknowledgedByField = value;
                this.RaisePropertyChanged("acknowledgedBy");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public System.DateTime acknowledgedTime
        {
            get
            {
                return this.acknowledgedTimeField;
            }
            set
            {
                this.acknowledgedTimeField = value;
                this.RaisePropertyChanged("acknowledgedTime");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool acknowledgedTimeSpecified
        {
            get
            {
                return this.acknowledgedTimeFieldSpecified;
            }
            set
            {
                this.acknowledgedTimeFieldSpecified = value;
                this.RaisePropertyChanged("acknowledgedTimeSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public objectID materialManagementAssemblyID
        {
            get
            {
                return this.materialManagementAssemblyIDField;
            }
            set
            {
                this.materialManagementAssemblyIDField = value;
                this.RaisePropertyChanged("materialManagementAssemblyID");
            }
        }
    }
}
