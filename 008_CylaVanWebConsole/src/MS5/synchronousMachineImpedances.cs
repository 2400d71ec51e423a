namespace CylaVan.WebConsole.MS5 {
    using System.ComponentModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class synchronousMachineImpedances : object, System.ComponentModel.INotifyPropertyChanged {
        
        private apparentPower basePowerField;

        private voltage baseVoltageField;

        private resistance rField;

        private resistance r0Field;

        private reactance xField;

        private reactance x0Field;

        private reactance xDirectSyncField;

        private reactance xDirectTransField;

        private reactance xDirectSubtransField;

        private reactance xQuadSyncField;

        private reactance xQuadTransField;

        private reactance xQuadSubtransField;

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
        public resistance r {
            get {
                return this.rField;
            }
            set {
                this.rField = value;
                this.RaisePropertyChanged("r");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public resistance r0 {
            get {
                return this.r0Field;
            }
            set {
                this.r0Field = value;
                this.RaisePropertyChanged("r0");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public reactance x {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
                this.RaisePropertyChanged("x");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public reactance x0 {
            get {
                return this.x0Field;
            }
            set {
                this.x0Field = value;
                this.RaisePropertyChanged("x0");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public reactance xDirectSync {
            get {
                return this.xDirectSyncField;
            }
            set {
                this.xDirectSyncField = value;
                this.RaisePropertyChanged("xDirectSync");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public reactance xDirectTrans {
            get {
                return this.xDirectTransField;
            }
            set {
                this.xDirectTransField = value;
                this.RaisePropertyChanged("xDirectTrans");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public reactance xDirectSubtrans {
            get {
                return this.xDirectSubtransField;
            }
            set {
                this.xDirectSubtransField = value;
                this.RaisePropertyChanged("xDirectSubtrans");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public reactance xQuadSync {
            get {
                return this.xQuadSyncField;
            }
            set {
                this.xQuadSyncField = value;
                this.RaisePropertyChanged("xQuadSync");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public reactance xQuadTrans {
            get {
                return this.xQuadTransField;
            }
            set {
                this.xQuadTransField = value;
                this.RaisePropertyChanged("xQuadTrans");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public reactance xQuadSubtrans {
            get {
                return this.xQuadSubtransField;
            }
            set {
                this.xQuadSubtransField = value;
                this.RaisePropertyChanged("xQuadSubtrans");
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
