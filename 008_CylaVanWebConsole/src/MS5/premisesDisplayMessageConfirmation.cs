namespace CylaVan.WebConsole.MS5 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class premisesDisplayMessageConfirmation : mspReferable {
        
        private PANDeviceRef pANDeviceRefField;
        
        private objectID premisesDisplayMessageIDField;
        
        private premisesDisplayMessageType messageTypeField;
        
        private System.DateTime messageConfirmedTimeField;
        
        private bool messageConfirmedTimeFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PANDeviceRef PANDeviceRef {
            get {
                return this.pANDeviceRefField;
            }
            set {
                this.pANDeviceRefField = value;
                this.RaisePropertyChanged("PANDeviceRef");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public objectID premisesDisplayMessageID {
            get {
                return this.premisesDisplayMessageIDField;
            }
            set {
                this.premisesDisplayMessageIDField = value;
                this.RaisePropertyChanged("premisesDisplayMessageID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public premisesDisplayMessageType messageType {
            get {
                return this.messageTypeField;
            }
            set {
                this.messageTypeField = value;
                this.RaisePropertyChanged("messageType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public System.DateTime messageConfirmedTime {
            get {
                return this.messageConfirmedTimeField;
            }
            set {
                this.messageConfirmedTimeField = value;
                this.RaisePropertyChanged("messageConfirmedTime");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool messageConfirmedTimeSpecified {
            get {
                return this.messageConfirmedTimeFieldSpecified;
            }
            set {
                this.messageConfirmedTimeFieldSpecified = value;
                this.RaisePropertyChanged("messageConfirmedTimeSpecified");
            }
        }
    }
}
