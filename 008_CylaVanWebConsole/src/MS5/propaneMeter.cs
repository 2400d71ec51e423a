namespace CylaVan.WebConsole.MS5 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class propaneMeter : mspMeter {
        
        private propaneNameplate propaneNameplateField;
        
        private propaneLocationFields propaneLocationFieldsField;
        
        private string aMINetworkField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public propaneNameplate propaneNameplate {
            get {
                return this.propaneNameplateField;
            }
            set {
                this.propaneNameplateField = value;
                this.RaisePropertyChanged("propaneNameplate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public propaneLocationFields propaneLocationFields {
            get {
                return this.propaneLocationFieldsField;
            }
            set {
                this.propaneLocationFieldsField = value;
                this.RaisePropertyChanged("propaneLocationFields");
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
