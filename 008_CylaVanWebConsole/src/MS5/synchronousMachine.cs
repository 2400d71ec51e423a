namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class synchronousMachine : mspMotorGenerator {
        
        private equipmentCatalogRef ssImpedanceIDField;

        private equipmentCatalogRef tranImpedanceIDField;

        private equipmentCatalogRef stImpedanceIDField;

        private string modelField;

        private SynchronousMachineType typeField;

        private bool typeFieldSpecified;

        private SynchronousMachineOperatingMode operatingModeField;

        private bool operatingModeFieldSpecified;

        private complexVoltage holdVoltsZField;

        private realPower poutField;

        private reactivePower maxLeadQField;

        private reactivePower maxLagQField;

        private loadConnection connectionField;

        private bool connectionFieldSpecified;

        private voltage maximumVoltageField;

        private voltage minimumVoltageField;

        private reactivePower baseQField;

        private reactivePower maxQField;

        private reactivePower minQField;

        private apparentPower ratedMVAField;

        private objectID generatingUnitIDField;

        private objectID regulatingControlIDField;

        private ReactiveCapabilityCurve initialReactiveCapabilityCurveField;

        private synchronousMachineImpedances impedancesField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public equipmentCatalogRef ssImpedanceID {
            get {
                return this.ssImpedanceIDField;
            }
            set {
                this.ssImpedanceIDField = value;
                this.RaisePropertyChanged("ssImpedanceID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public equipmentCatalogRef tranImpedanceID {
            get {
                return this.tranImpedanceIDField;
            }
            set {
                this.tranImpedanceIDField = value;
                this.RaisePropertyChanged("tranImpedanceID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public equipmentCatalogRef stImpedanceID {
            get {
                return this.stImpedanceIDField;
            }
            set {
                this.stImpedanceIDField = value;
                this.RaisePropertyChanged("stImpedanceID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=3)]
        public string model {
            get {
                return this.modelField;
            }
            set {
                this.modelField = value;
                this.RaisePropertyChanged("model");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public SynchronousMachineType type {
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

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public SynchronousMachineOperatingMode operatingMode {
            get {
                return this.operatingModeField;
            }
            set {
                this.operatingModeField = value;
                this.RaisePropertyChanged("operatingMode");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool operatingModeSpecified {
            get {
                return this.operatingModeFieldSpecified;
            }
            set {
                this.operatingModeFieldSpecified = value;
                this.RaisePropertyChanged("operatingModeSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public complexVoltage holdVoltsZ {
            get {
                return this.holdVoltsZField;
            }
            set {
                this.holdVoltsZField = value;
                this.RaisePropertyChanged("holdVoltsZ");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public realPower Pout {
            get {
                return this.poutField;
            }
            set {
                this.poutField = value;
                this.RaisePropertyChanged("Pout");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public reactivePower maxLeadQ {
            get {
                return this.maxLeadQField;
            }
            set {
                this.maxLeadQField = value;
                this.RaisePropertyChanged("maxLeadQ");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public reactivePower maxLagQ {
            get {
                return this.maxLagQField;
            }
            set {
                this.maxLagQField = value;
                this.RaisePropertyChanged("maxLagQ");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public loadConnection connection {
            get {
                return this.connectionField;
            }
            set {
                this.connectionField = value;
                this.RaisePropertyChanged("connection");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool connectionSpecified {
            get {
                return this.connectionFieldSpecified;
            }
            set {
                this.connectionFieldSpecified = value;
                this.RaisePropertyChanged("connectionSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public voltage maximumVoltage {
            get {
                return this.maximumVoltageField;
            }
            set {
                this.maximumVoltageField = value;
                this.RaisePropertyChanged("maximumVoltage");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public voltage minimumVoltage {
            get {
                return this.minimumVoltageField;
            }
            set {
                this.minimumVoltageField = value;
                this.RaisePropertyChanged("minimumVoltage");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public reactivePower baseQ {
            get {
                return this.baseQField;
            }
            set {
                this.baseQField = value;
                this.RaisePropertyChanged("baseQ");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public reactivePower maxQ {
            get {
                return this.maxQField;
            }
            set {
                this.maxQField = value;
                this.RaisePropertyChanged("maxQ");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public reactivePower minQ {
            get {
                return this.minQField;
            }
            set {
                this.minQField = value;
                this.RaisePropertyChanged("minQ");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public apparentPower ratedMVA {
            get {
                return this.ratedMVAField;
            }
            set {
                this.ratedMVAField = value;
                this.RaisePropertyChanged("ratedMVA");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public objectID generatingUnitID {
            get {
                return this.generatingUnitIDField;
            }
            set {
                this.generatingUnitIDField = value;
                this.RaisePropertyChanged("generatingUnitID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public objectID regulatingControlID {
            get {
                return this.regulatingControlIDField;
            }
            set {
                this.regulatingControlIDField = value;
                this.RaisePropertyChanged("regulatingControlID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public ReactiveCapabilityCurve initialReactiveCapabilityCurve {
            get {
                return this.initialReactiveCapabilityCurveField;
            }
            set {
                this.initialReactiveCapabilityCurveField = value;
                this.RaisePropertyChanged("initialReactiveCapabilityCurve");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public synchronousMachineImpedances impedances {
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
