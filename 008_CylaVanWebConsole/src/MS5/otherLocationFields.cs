namespace CylaVan.WebConsole.MS5 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class otherLocationFields : mspExtensible {
        
        private objectID serviceLocationIDField;
        
        private objectID otherServicePointIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public objectID serviceLocationID {
            get {
                return this.serviceLocationIDField;
            }
            set {
                this.serviceLocationIDField = value;
                this.RaisePropertyChanged("serviceLocationID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public objectID otherServicePointID {
            get {
                return this.otherServicePointIDField;
            }
            set {
                this.otherServicePointIDField = value;
                this.RaisePropertyChanged("otherServicePointID");
            }
        }
    }
}
