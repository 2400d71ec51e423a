namespace CylaVan.WebConsole.MS5 {
    using System.ComponentModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class NEMAType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string otherKindField;

        private NEMAFrameKind valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string otherKind {
            get {
                return this.otherKindField;
            }
            set {
                this.otherKindField = value;
                this.RaisePropertyChanged("otherKind");
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public NEMAFrameKind Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
