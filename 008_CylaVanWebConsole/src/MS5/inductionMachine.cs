namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class inductionMachine : mspMotorGenerator {
        
        private motorStatus statusField;

        private machineType typeField;

        private bool typeFieldSpecified;

        private float operatingSlipField;

        private bool operatingSlipFieldSpecified;

        private float hpField;

        private bool hpFieldSpecified;

        private float pfField;

        private bool pfFieldSpecified;

        private float efficiencyField;

        private bool efficiencyFieldSpecified;

        private voltage lGVoltsField;

        private float dropoutField;

        private bool dropoutFieldSpecified;

        private NEMAType nEMATypeField;

        private float limitVoltageField;

        private bool limitVoltageFieldSpecified;

        private string softStartTypeField;

        private resistance softStartRField;

        private reactance softStartXField;

        private float softStartTapField;

        private bool softStartTapFieldSpecified;

        private float lockedRotorPFField;

        private bool lockedRotorPFFieldSpecified;

        private float lockedRotorMultiplierField;

        private bool lockedRotorMultiplierFieldSpecified;

        private inductionMachineImpedances impedancesField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public motorStatus status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("status");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public machineType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("type");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool typeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
                this.RaisePropertyChanged("typeSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public float operatingSlip {
            get {
                return this.operatingSlipField;
            }
            set {
                this.operatingSlipField = value;
                this.RaisePropertyChanged("operatingSlip");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool operatingSlipSpecified {
            get {
                return this.operatingSlipFieldSpecified;
            }
            set {
                this.operatingSlipFieldSpecified = value;
                this.RaisePropertyChanged("operatingSlipSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public float hp {
            get {
                return this.hpField;
            }
            set {
                this.hpField = value;
                this.RaisePropertyChanged("hp");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hpSpecified {
            get {
                return this.hpFieldSpecified;
            }
            set {
                this.hpFieldSpecified = value;
                this.RaisePropertyChanged("hpSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public float pf {
            get {
                return this.pfField;
            }
            set {
                this.pfField = value;
                this.RaisePropertyChanged("pf");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pfSpecified {
            get {
                return this.pfFieldSpecified;
            }
            set {
                this.pfFieldSpecified = value;
                this.RaisePropertyChanged("pfSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public float efficiency {
            get {
                return this.efficiencyField;
            }
            set {
                this.efficiencyField = value;
                this.RaisePropertyChanged("efficiency");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool efficiencySpecified {
            get {
                return this.efficiencyFieldSpecified;
            }
            set {
                this.efficiencyFieldSpecified = value;
                this.RaisePropertyChanged("efficiencySpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public voltage LGVolts {
            get {
                return this.lGVoltsField;
            }
            set {
                this.lGVoltsField = value;
                this.RaisePropertyChanged("LGVolts");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public float dropout {
            get {
                return this.dropoutField;
            }
            set {
                this.dropoutField = value;
                this.RaisePropertyChanged("dropout");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dropoutSpecified {
            get {
                return this.dropoutFieldSpecified;
            }
            set {
                this.dropoutFieldSpecified = value;
                this.RaisePropertyChanged("dropoutSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public NEMAType NEMAType {
            get {
                return this.nEMATypeField;
            }
            set {
                this.nEMATypeField = value;
                this.RaisePropertyChanged("NEMAType");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public float limitVoltage {
            get {
                return this.limitVoltageField;
            }
            set {
                this.limitVoltageField = value;
                this.RaisePropertyChanged("limitVoltage");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool limitVoltageSpecified {
            get {
                return this.limitVoltageFieldSpecified;
            }
            set {
                this.limitVoltageFieldSpecified = value;
                this.RaisePropertyChanged("limitVoltageSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=10)]
        public string softStartType {
            get {
                return this.softStartTypeField;
            }
            set {
                this.softStartTypeField = value;
                this.RaisePropertyChanged("softStartType");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public resistance softStartR {
            get {
                return this.softStartRField;
            }
            set {
                this.softStartRField = value;
                this.RaisePropertyChanged("softStartR");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public reactance softStartX {
            get {
                return this.softStartXField;
            }
            set {
                this.softStartXField = value;
                this.RaisePropertyChanged("softStartX");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public float softStartTap {
            get {
                return this.softStartTapField;
            }
            set {
                this.softStartTapField = value;
                this.RaisePropertyChanged("softStartTap");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool softStartTapSpecified {
            get {
                return this.softStartTapFieldSpecified;
            }
            set {
                this.softStartTapFieldSpecified = value;
                this.RaisePropertyChanged("softStartTapSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public float lockedRotorPF {
            get {
                return this.lockedRotorPFField;
            }
            set {
                this.lockedRotorPFField = value;
                this.RaisePropertyChanged("lockedRotorPF");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lockedRotorPFSpecified {
            get {
                return this.lockedRotorPFFieldSpecified;
            }
            set {
                this.lockedRotorPFFieldSpecified = value;
                this.RaisePropertyChanged("lockedRotorPFSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public float lockedRotorMultiplier {
            get {
                return this.lockedRotorMultiplierField;
            }
            set {
                this.lockedRotorMultiplierField = value;
                this.RaisePropertyChanged("lockedRotorMultiplier");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lockedRotorMultiplierSpecified {
            get {
                return this.lockedRotorMultiplierFieldSpecified;
            }
            set {
                this.lockedRotorMultiplierFieldSpecified = value;
                this.RaisePropertyChanged("lockedRotorMultiplierSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public inductionMachineImpedances impedances {
            get {
                return this.impedancesField;
            }
            set {
                this.impedancesField = value;
                this.RaisePropertyChanged("impedances");
            }
        }
    }
}
