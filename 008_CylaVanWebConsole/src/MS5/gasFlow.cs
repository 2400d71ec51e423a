namespace CylaVan.WebConsole.MS5 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class gasFlow : object, System.ComponentModel.INotifyPropertyChanged {
        
        private uomKind maxFlowRateUOMField;
        
        private bool maxFlowRateUOMFieldSpecified;
        
        private float valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uomKind maxFlowRateUOM {
            get {
                return this.maxFlowRateUOMField;
            }
            set {
                this.maxFlowRateUOMField = value;
                this.RaisePropertyChanged("maxFlowRateUOM");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxFlowRateUOMSpecified {
            get {
                return this.maxFlowRateUOMFieldSpecified;
            }
            set {
                this.maxFlowRateUOMFieldSpecified = value;
                this.RaisePropertyChanged("maxFlowRateUOMSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public float Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
