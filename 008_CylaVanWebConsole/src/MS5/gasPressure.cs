namespace CylaVan.WebConsole.MS5 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class gasPressure : object, System.ComponentModel.INotifyPropertyChanged {
        
        private pressureUnits maxPressureUOMField;
        
        private bool maxPressureUOMFieldSpecified;
        
        private float valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public pressureUnits maxPressureUOM {
            get {
                return this.maxPressureUOMField;
            }
            set {
                this.maxPressureUOMField = value;
                this.RaisePropertyChanged("maxPressureUOM");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxPressureUOMSpecified {
            get {
                return this.maxPressureUOMFieldSpecified;
            }
            set {
                this.maxPressureUOMFieldSpecified = value;
                this.RaisePropertyChanged("maxPressureUOMSpecified");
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
