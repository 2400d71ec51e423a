namespace CylaVan.WebConsole.MS5 {
    using System.ComponentModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class inductionMachineImpedances : object, System.ComponentModel.INotifyPropertyChanged {
        
        private apparentPower basePowerField;

        private voltage baseVoltageField;

        private complexImpedance statorImpedanceField;

        private complexImpedance rotorImpedanceField;

        private complexImpedance magnetizingImpedanceField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public apparentPower basePower {
            get {
                return this.basePowerField;
            }
            set {
                this.basePowerField = value;
                this.RaisePropertyChanged("basePower");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public voltage baseVoltage {
            get {
                return this.baseVoltageField;
            }
            set {
                this.baseVoltageField = value;
                this.RaisePropertyChanged("baseVoltage");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public complexImpedance statorImpedance {
            get {
                return this.statorImpedanceField;
            }
            set {
                this.statorImpedanceField = value;
                this.RaisePropertyChanged("statorImpedance");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public complexImpedance rotorImpedance {
            get {
                return this.rotorImpedanceField;
            }
            set {
                this.rotorImpedanceField = value;
                this.RaisePropertyChanged("rotorImpedance");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public complexImpedance magnetizingImpedance {
            get {
                return this.magnetizingImpedanceField;
            }
            set {
                this.magnetizingImpedanceField = value;
                this.RaisePropertyChanged("magnetizingImpedance");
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
