namespace CylaVan.WebConsole.MS5 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class otherMeter : mspMeter {
        
        private otherNameplate otherNameplateField;
        
        private otherLocationFields otherLocationFieldsField;
        
        private string aMINetworkField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public otherNameplate otherNameplate {
            get {
                return this.otherNameplateField;
            }
            set {
                this.otherNameplateField = value;
                this.RaisePropertyChanged("otherNameplate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public otherLocationFields otherLocationFields {
            get {
                return this.otherLocationFieldsField;
            }
            set {
                this.otherLocationFieldsField = value;
                this.RaisePropertyChanged("otherLocationFields");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string AMINetwork {
            get {
                return this.aMINetworkField;
            }
            set {
                this.aMINetworkField = value;
                this.RaisePropertyChanged("AMINetwork");
            }
        }
    }
}
