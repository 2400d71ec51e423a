namespace CylaVan.WebConsole.MS5
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class premisesDisplayMessage : mspObject
    {
        private msgLine[] msgLinesField;

        private duration durationField;

        private string priorityField;

        private bool isAlertField;

        private bool isAlertFieldSpecified;

        private string alertLevelField;

        private string reasonField;

        private string transmissionModeField;

        private bool confirmationRequiredField;

        private bool confirmationRequiredFieldSpecified;

        private System.DateTime startTimeField;

        private bool startTimeFieldSpecified;

        [System.Xml.Serialization.XmlArrayAttribute(Order = 0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public msgLine[] msgLines
        {
            get
            {
                return this.msgLinesField;
            }
            set
            {
                this.msgLinesField = value;
                this.RaisePropertyChanged("msgLines");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public duration duration
        {
            get
            {
                return this.durationField;
            }
            set
            {
                this.durationField = value;
                this.RaisePropertyChanged("duration");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string priority
        {
            get
            {
                return this.priorityField;
            }
            set
            {
                this.priorityField = value;
                this.RaisePropertyChanged("priority");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public bool isAlert
        {
            get
            {
                return this.isAlertField;
            }
            set
            {
                this.isAlertField = value;
                this.RaisePropertyChanged("isAlert");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isAlertSpecified
        {
            get
            {
                return this.isAlertFieldSpecified;
            }
            set
            {
                this.isAlertFieldSpecified = value;
                this.RaisePropertyChanged("isAlertSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string alertLevel
        {
            get
            {
                return this.alertLevelField;
            }
            set
            {
                this.alertLevelField = value;
                this.RaisePropertyChanged("alertLevel");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public string reason
        {
            get
            {
                return this.reasonField;
            }
            set
            {
                this.reasonField = value;
                this.RaisePropertyChanged("reason");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public string transmissionMode
        {
            get
            {
                return this.transmissionModeField;
            }
            set
            {
                this.transmissionModeField = value;
                this.RaisePropertyChanged("transmissionMode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public bool confirmationRequired
        {
            get
            {
                return this.confirmationRequiredField;
            }
            set
            {
                this.confirmationRequiredField = value;
                this.RaisePropertyChanged("confirmationRequired");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool confirmationRequiredSpecified
        {
            get
            {
                return this.confirmationRequiredFieldSpecified;
            }
            set
            {
                this.confirmationRequiredFieldSpecified = value;
                this.RaisePropertyChanged("confirmationRequiredSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public System.DateTime startTime
        {
            get
            {
                return this.startTimeField;
            }
            set
            {
                this.startTimeField = value;
                this.RaisePropertyChanged("startTime");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool startTimeSpecified
        {
            get
            {
                return this.startTimeFieldSpecified;
            }
            set
            {
                this.startTimeFieldSpecified = value;
                this.RaisePropertyChanged("startTimeSpecified");
            }
        }
    }
}
