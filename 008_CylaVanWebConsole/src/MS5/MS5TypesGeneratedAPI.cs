namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public partial class loadMixEntry : mspElectricalDefinition {
        
        private float constantPowerField;

        private bool constantPowerFieldSpecified;

        private float constantImpedanceField;

        private bool constantImpedanceFieldSpecified;

        private float constantCurrentField;

        private bool constantCurrentFieldSpecified;

        private loadMixConnection connectionField;

        private bool connectionFieldSpecified;

        private bool conformingLoadFlagField;

        private bool conformingLoadFlagFieldSpecified;

        private float powerFactorField;

        private bool powerFactorFieldSpecified;

        private float pFrequencyExponentField;

        private bool pFrequencyExponentFieldSpecified;

        private float pVoltageExponentField;

        private bool pVoltageExponentFieldSpecified;

        private float qFrequencyExponentField;

        private bool qFrequencyExponentFieldSpecified;

        private float qVoltageExponentField;

        private bool qVoltageExponentFieldSpecified;

        private CIMLoadCharacteristics cIMLoadCharacteristicsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public float constantPower {
            get {
                return this.constantPowerField;
            }
            set {
                this.constantPowerField = value;
                this.RaisePropertyChanged("constantPower");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool constantPowerSpecified {
            get {
                return this.constantPowerFieldSpecified;
            }
            set {
                this.constantPowerFieldSpecified = value;
                this.RaisePropertyChanged("constantPowerSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public float constantImpedance {
            get {
                return this.constantImpedanceField;
            }
            set {
                this.constantImpedanceField = value;
                this.RaisePropertyChanged("constantImpedance");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool constantImpedanceSpecified {
            get {
                return this.constantImpedanceFieldSpecified;
            }
            set {
                this.constantImpedanceFieldSpecified = value;
                this.RaisePropertyChanged("constantImpedanceSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public float constantCurrent {
            get {
                return this.constantCurrentField;
            }
            set {
                this.constantCurrentField = value;
                this.RaisePropertyChanged("constantCurrent");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool constantCurrentSpecified {
            get {
                return this.constantCurrentFieldSpecified;
            }
            set {
                this.constantCurrentFieldSpecified = value;
                this.RaisePropertyChanged("constantCurrentSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public loadMixConnection connection {
            get {
                return this.connectionField;
            }
            set {
                this.connectionField = value;
                this.RaisePropertyChanged("connection");
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public bool conformingLoadFlag {
            get {
                return this.conformingLoadFlagField;
            }
            set {
                this.conformingLoadFlagField = value;
                this.RaisePropertyChanged("conformingLoadFlag");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool conformingLoadFlagSpecified {
            get {
                return this.conformingLoadFlagFieldSpecified;
            }
            set {
                this.conformingLoadFlagFieldSpecified = value;
                this.RaisePropertyChanged("conformingLoadFlagSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public float powerFactor {
            get {
                return this.powerFactorField;
            }
            set {
                this.powerFactorField = value;
                this.RaisePropertyChanged("powerFactor");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool powerFactorSpecified {
            get {
                return this.powerFactorFieldSpecified;
            }
            set {
                this.powerFactorFieldSpecified = value;
                this.RaisePropertyChanged("powerFactorSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public float pFrequencyExponent {
            get {
                return this.pFrequencyExponentField;
            }
            set {
                this.pFrequencyExponentField = value;
                this.RaisePropertyChanged("pFrequencyExponent");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pFrequencyExponentSpecified {
            get {
                return this.pFrequencyExponentFieldSpecified;
            }
            set {
                this.pFrequencyExponentFieldSpecified = value;
                this.RaisePropertyChanged("pFrequencyExponentSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public float pVoltageExponent {
            get {
                return this.pVoltageExponentField;
            }
            set {
                this.pVoltageExponentField = value;
                this.RaisePropertyChanged("pVoltageExponent");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pVoltageExponentSpecified {
            get {
                return this.pVoltageExponentFieldSpecified;
            }
            set {
                this.pVoltageExponentFieldSpecified = value;
                this.RaisePropertyChanged("pVoltageExponentSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public float qFrequencyExponent {
            get {
                return this.qFrequencyExponentField;
            }
            set {
                this.qFrequencyExponentField = value;
                this.RaisePropertyChanged("qFrequencyExponent");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool qFrequencyExponentSpecified {
            get {
                return this.qFrequencyExponentFieldSpecified;
            }
            set {
                this.qFrequencyExponentFieldSpecified = value;
                this.RaisePropertyChanged("qFrequencyExponentSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public float qVoltageExponent {
            get {
                return this.qVoltageExponentField;
            }
            set {
                this.qVoltageExponentField = value;
                this.RaisePropertyChanged("qVoltageExponent");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool qVoltageExponentSpecified {
            get {
                return this.qVoltageExponentFieldSpecified;
            }
            set {
                this.qVoltageExponentFieldSpecified = value;
                this.RaisePropertyChanged("qVoltageExponentSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public CIMLoadCharacteristics CIMLoadCharacteristics {
            get {
                return this.cIMLoadCharacteristicsField;
            }
            set {
                this.cIMLoadCharacteristicsField = value;
                this.RaisePropertyChanged("CIMLoadCharacteristics");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public partial class CIMLoadCharacteristics : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ConformLoadSchedule conformLoadScheduleField;

        private NonConformLoadSchedule nonConformLoadScheduleField;

        private float feederLoadMgtFactorField;

        private bool feederLoadMgtFactorFieldSpecified;

        private float mVArColdPickUpFactorField;

        private bool mVArColdPickUpFactorFieldSpecified;

        private float mWColdPickUpFactorField;

        private bool mWColdPickUpFactorFieldSpecified;

        private float loadAllocationFactorField;

        private bool loadAllocationFactorFieldSpecified;

        private objectID subLoadAreaIDField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ConformLoadSchedule conformLoadSchedule {
            get {
                return this.conformLoadScheduleField;
            }
            set {
                this.conformLoadScheduleField = value;
                this.RaisePropertyChanged("conformLoadSchedule");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public NonConformLoadSchedule nonConformLoadSchedule {
            get {
                return this.nonConformLoadScheduleField;
            }
            set {
                this.nonConformLoadScheduleField = value;
                this.RaisePropertyChanged("nonConformLoadSchedule");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public float feederLoadMgtFactor {
            get {
                return this.feederLoadMgtFactorField;
            }
            set {
                this.feederLoadMgtFactorField = value;
                this.RaisePropertyChanged("feederLoadMgtFactor");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool feederLoadMgtFactorSpecified {
            get {
                return this.feederLoadMgtFactorFieldSpecified;
            }
            set {
                this.feederLoadMgtFactorFieldSpecified = value;
                this.RaisePropertyChanged("feederLoadMgtFactorSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public float mVArColdPickUpFactor {
            get {
                return this.mVArColdPickUpFactorField;
            }
            set {
                this.mVArColdPickUpFactorField = value;
                this.RaisePropertyChanged("mVArColdPickUpFactor");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool mVArColdPickUpFactorSpecified {
            get {
                return this.mVArColdPickUpFactorFieldSpecified;
            }
            set {
                this.mVArColdPickUpFactorFieldSpecified = value;
                this.RaisePropertyChanged("mVArColdPickUpFactorSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public float mWColdPickUpFactor {
            get {
                return this.mWColdPickUpFactorField;
            }
            set {
                this.mWColdPickUpFactorField = value;
                this.RaisePropertyChanged("mWColdPickUpFactor");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool mWColdPickUpFactorSpecified {
            get {
                return this.mWColdPickUpFactorFieldSpecified;
            }
            set {
                this.mWColdPickUpFactorFieldSpecified = value;
                this.RaisePropertyChanged("mWColdPickUpFactorSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public float loadAllocationFactor {
            get {
                return this.loadAllocationFactorField;
            }
            set {
                this.loadAllocationFactorField = value;
                this.RaisePropertyChanged("loadAllocationFactor");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool loadAllocationFactorSpecified {
            get {
                return this.loadAllocationFactorFieldSpecified;
            }
            set {
                this.loadAllocationFactorFieldSpecified = value;
                this.RaisePropertyChanged("loadAllocationFactorSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public objectID subLoadAreaID {
            get {
                return this.subLoadAreaIDField;
            }
            set {
                this.subLoadAreaIDField = value;
                this.RaisePropertyChanged("subLoadAreaID");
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public partial class lineEnvironmentalAttributes : mspElectricalDefinition {
        
        private resistivity soilResistivityField;

        private resistance defaultPoleGroundResistanceField;

        private temperature temperatureField;

        private string groundSpacingField;

        private length spanLengthField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public resistivity soilResistivity {
            get {
                return this.soilResistivityField;
            }
            set {
                this.soilResistivityField = value;
                this.RaisePropertyChanged("soilResistivity");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public resistance defaultPoleGroundResistance {
            get {
                return this.defaultPoleGroundResistanceField;
            }
            set {
                this.defaultPoleGroundResistanceField = value;
                this.RaisePropertyChanged("defaultPoleGroundResistance");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public temperature temperature {
            get {
                return this.temperatureField;
            }
            set {
                this.temperatureField = value;
                this.RaisePropertyChanged("temperature");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer", Order = 3)]
        public string groundSpacing {
            get {
                return this.groundSpacingField;
            }
            set {
                this.groundSpacingField = value;
                this.RaisePropertyChanged("groundSpacing");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public length spanLength {
            get {
                return this.spanLengthField;
            }
            set {
                this.spanLengthField = value;
                this.RaisePropertyChanged("spanLength");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0/commonTypes")]
    public partial class temperature : object, System.ComponentModel.INotifyPropertyChanged {
        
        private temperatureUnits unitsField;

        private bool unitsFieldSpecified;

        private float valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public temperatureUnits units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
                this.RaisePropertyChanged("units");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unitsSpecified {
            get {
                return this.unitsFieldSpecified;
            }
            set {
                this.unitsFieldSpecified = value;
                this.RaisePropertyChanged("unitsSpecified");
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public partial class lineConstructionEntry : mspElectricalDefinition {

        private lineConstructionEntryType typeField;

        private voltage maximumVoltageField;

        private conductorItem[] conductorItemsField;

        private equipmentCatalogRef downleadConductorIDField;

        private length downleadLengthField;

        private resistance groundResistanceField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public lineConstructionEntryType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("type");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public voltage maximumVoltage {
            get {
                return this.maximumVoltageField;
            }
            set {
                this.maximumVoltageField = value;
                this.RaisePropertyChanged("maximumVoltage");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order = 2)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public conductorItem[] conductorItems {
            get {
                return this.conductorItemsField;
            }
            set {
                this.conductorItemsField = value;
                this.RaisePropertyChanged("conductorItems");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public equipmentCatalogRef downleadConductorID {
            get {
                return this.downleadConductorIDField;
            }
            set {
                this.downleadConductorIDField = value;
                this.RaisePropertyChanged("downleadConductorID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public length downleadLength {
            get {
                return this.downleadLengthField;
            }
            set {
                this.downleadLengthField = value;
                this.RaisePropertyChanged("downleadLength");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public resistance groundResistance {
            get {
                return this.groundResistanceField;
            }
            set {
                this.groundResistanceField = value;
                this.RaisePropertyChanged("groundResistance");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0/enumerations")]
    public partial class lineConstructionEntryType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string otherKindField;

        private lineConstructionEntryKind valueField;

        /// <remarks/>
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

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public lineConstructionEntryKind Value {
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public partial class conductorItem : mspExtensible {
        
        private string positionNumberField;

        private length horizontalOffsetField;

        private height verticalOffsetField;

        private string bundleCountField;

        private length bundleSeparationField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string positionNumber {
            get {
                return this.positionNumberField;
            }
            set {
                this.positionNumberField = value;
                this.RaisePropertyChanged("positionNumber");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public length horizontalOffset {
            get {
                return this.horizontalOffsetField;
            }
            set {
                this.horizontalOffsetField = value;
                this.RaisePropertyChanged("horizontalOffset");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public height verticalOffset {
            get {
                return this.verticalOffsetField;
            }
            set {
                this.verticalOffsetField = value;
                this.RaisePropertyChanged("verticalOffset");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=3)]
        public string bundleCount {
            get {
                return this.bundleCountField;
            }
            set {
                this.bundleCountField = value;
                this.RaisePropertyChanged("bundleCount");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public length bundleSeparation {
            get {
                return this.bundleSeparationField;
            }
            set {
                this.bundleSeparationField = value;
                this.RaisePropertyChanged("bundleSeparation");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public partial class inductionMachineEntry : mspElectricalDefinition {
        
        private float hpField;

        private bool hpFieldSpecified;

        private float pfField;

        private bool pfFieldSpecified;

        private float efficiencyField;

        private bool efficiencyFieldSpecified;

        private voltage ratedVoltageField;

        private voltage lGVoltsField;

        private float dropoutField;

        private bool dropoutFieldSpecified;

        private NEMAFrameKind nEMAFrameKindField;

        private bool nEMAFrameKindFieldSpecified;

        private float limitVoltageField;

        private bool limitVoltageFieldSpecified;

        private float lockedRotorPFField;

        private bool lockedRotorPFFieldSpecified;

        private float lockedRotorMultiplierField;

        private bool lockedRotorMultiplierFieldSpecified;

        private inductionMachineImpedances impedancesField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public float hp {
            get {
                return this.hpField;
            }
            set {
                this.hpField = value;
                this.RaisePropertyChanged("hp");
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public float pf {
            get {
                return this.pfField;
            }
            set {
                this.pfField = value;
                this.RaisePropertyChanged("pf");
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public float efficiency {
            get {
                return this.efficiencyField;
            }
            set {
                this.efficiencyField = value;
                this.RaisePropertyChanged("efficiency");
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public voltage ratedVoltage {
            get {
                return this.ratedVoltageField;
            }
            set {
                this.ratedVoltageField = value;
                this.RaisePropertyChanged("ratedVoltage");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public voltage LGVolts {
            get {
                return this.lGVoltsField;
            }
            set {
                this.lGVoltsField = value;
                this.RaisePropertyChanged("LGVolts");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public float dropout {
            get {
                return this.dropoutField;
            }
            set {
                this.dropoutField = value;
                this.RaisePropertyChanged("dropout");
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public NEMAFrameKind NEMAFrameKind {
            get {
                return this.nEMAFrameKindField;
            }
            set {
                this.nEMAFrameKindField = value;
                this.RaisePropertyChanged("NEMAFrameKind");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NEMAFrameKindSpecified {
            get {
                return this.nEMAFrameKindFieldSpecified;
            }
            set {
                this.nEMAFrameKindFieldSpecified = value;
                this.RaisePropertyChanged("NEMAFrameKindSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public float limitVoltage {
            get {
                return this.limitVoltageField;
            }
            set {
                this.limitVoltageField = value;
                this.RaisePropertyChanged("limitVoltage");
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public float lockedRotorPF {
            get {
                return this.lockedRotorPFField;
            }
            set {
                this.lockedRotorPFField = value;
                this.RaisePropertyChanged("lockedRotorPF");
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public float lockedRotorMultiplier {
            get {
                return this.lockedRotorMultiplierField;
            }
            set {
                this.lockedRotorMultiplierField = value;
                this.RaisePropertyChanged("lockedRotorMultiplier");
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public partial class fuseEntry : mspElectricalDefinition {
        
        private voltage ratedVoltageField;

        private current ratedCurrentField;

        private voltage bILField;

        private current linkRatingField;

        private string fuseSpeedField;

        private frequency frequencyField;

        private string numberPhasesField;

        private bool isGangedField;

        private bool isGangedFieldSpecified;

        private current interruptingRatingField;

        private bool isLoadBreakField;

        private bool isLoadBreakFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public voltage ratedVoltage {
            get {
                return this.ratedVoltageField;
            }
            set {
                this.ratedVoltageField = value;
                this.RaisePropertyChanged("ratedVoltage");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public current ratedCurrent {
            get {
                return this.ratedCurrentField;
            }
            set {
                this.ratedCurrentField = value;
                this.RaisePropertyChanged("ratedCurrent");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public voltage BIL {
            get {
                return this.bILField;
            }
            set {
                this.bILField = value;
                this.RaisePropertyChanged("BIL");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public current linkRating {
            get {
                return this.linkRatingField;
            }
            set {
                this.linkRatingField = value;
                this.RaisePropertyChanged("linkRating");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string fuseSpeed {
            get {
                return this.fuseSpeedField;
            }
            set {
                this.fuseSpeedField = value;
                this.RaisePropertyChanged("fuseSpeed");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public frequency frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
                this.RaisePropertyChanged("frequency");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order = 6)]
        public string numberPhases {
            get {
                return this.numberPhasesField;
            }
            set {
                this.numberPhasesField = value;
                this.RaisePropertyChanged("numberPhases");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public bool isGanged {
            get {
                return this.isGangedField;
            }
            set {
                this.isGangedField = value;
                this.RaisePropertyChanged("isGanged");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isGangedSpecified {
            get {
                return this.isGangedFieldSpecified;
            }
            set {
                this.isGangedFieldSpecified = value;
                this.RaisePropertyChanged("isGangedSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public current interruptingRating {
            get {
                return this.interruptingRatingField;
            }
            set {
                this.interruptingRatingField = value;
                this.RaisePropertyChanged("interruptingRating");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public bool isLoadBreak {
            get {
                return this.isLoadBreakField;
            }
            set {
                this.isLoadBreakField = value;
                this.RaisePropertyChanged("isLoadBreak");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isLoadBreakSpecified {
            get {
                return this.isLoadBreakFieldSpecified;
            }
            set {
                this.isLoadBreakFieldSpecified = value;
                this.RaisePropertyChanged("isLoadBreakSpecified");
            }
        }
    }
}
