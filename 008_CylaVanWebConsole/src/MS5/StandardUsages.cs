namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class switchEntry : mspElectricalDefinition {
        
        private voltage ratedVoltageField;
        
        private apparentPower ratedPowerField;
        
        private current ratedCurrentField;
        
        private voltage bILField;
        
        private frequency frequencyField;
        
        private string numberPhasesField;
        
        private bool isGangedField;
        
        private bool isGangedFieldSpecified;
        
        private bool isRemotelyOperableField;
        
        private bool isRemotelyOperableFieldSpecified;
        
        private current interruptingRatingField;
        
        private bool isLoadBreakField;
        
        private bool isLoadBreakFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public voltage ratedVoltage {
            get {
                return this.ratedVoltageField;
            }
            set {
                this.ratedVoltageField = value;
                this.RaisePropertyChanged("ratedVoltage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public apparentPower ratedPower {
            get {
                return this.ratedPowerField;
            }
            set {
                this.ratedPowerField = value;
                this.RaisePropertyChanged("ratedPower");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public current ratedCurrent {
            get {
                return this.ratedCurrentField;
            }
            set {
                this.ratedCurrentField = value;
                this.RaisePropertyChanged("ratedCurrent");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public voltage BIL {
            get {
                return this.bILField;
            }
            set {
                this.bILField = value;
                this.RaisePropertyChanged("BIL");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public frequency frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
                this.RaisePropertyChanged("frequency");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=5)]
        public string numberPhases {
            get {
                return this.numberPhasesField;
            }
            set {
                this.numberPhasesField = value;
                this.RaisePropertyChanged("numberPhases");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool isGanged {
            get {
                return this.isGangedField;
            }
            set {
                this.isGangedField = value;
                this.RaisePropertyChanged("isGanged");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool isRemotelyOperable {
            get {
                return this.isRemotelyOperableField;
            }
            set {
                this.isRemotelyOperableField = value;
                this.RaisePropertyChanged("isRemotelyOperable");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isRemotelyOperableSpecified {
            get {
                return this.isRemotelyOperableFieldSpecified;
            }
            set {
                this.isRemotelyOperableFieldSpecified = value;
                this.RaisePropertyChanged("isRemotelyOperableSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public current interruptingRating {
            get {
                return this.interruptingRatingField;
            }
            set {
                this.interruptingRatingField = value;
                this.RaisePropertyChanged("interruptingRating");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public bool isLoadBreak {
            get {
                return this.isLoadBreakField;
            }
            set {
                this.isLoadBreakField = value;
                this.RaisePropertyChanged("isLoadBreak");
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class sectionalizerEntry : mspElectricalDefinition {
        
        private voltage ratedVoltageField;
        
        private apparentPower ratedPowerField;
        
        private current ratedCurrentField;
        
        private voltage bILField;
        
        private frequency frequencyField;
        
        private string numberPhasesField;
        
        private bool isGangedField;
        
        private bool isGangedFieldSpecified;
        
        private string maximumCountsField;
        
        private bool isLoadBreakField;
        
        private bool isLoadBreakFieldSpecified;
        
        private duration resetTimeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public voltage ratedVoltage {
            get {
                return this.ratedVoltageField;
            }
            set {
                this.ratedVoltageField = value;
                this.RaisePropertyChanged("ratedVoltage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public apparentPower ratedPower {
            get {
                return this.ratedPowerField;
            }
            set {
                this.ratedPowerField = value;
                this.RaisePropertyChanged("ratedPower");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public current ratedCurrent {
            get {
                return this.ratedCurrentField;
            }
            set {
                this.ratedCurrentField = value;
                this.RaisePropertyChanged("ratedCurrent");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public voltage BIL {
            get {
                return this.bILField;
            }
            set {
                this.bILField = value;
                this.RaisePropertyChanged("BIL");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public frequency frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
                this.RaisePropertyChanged("frequency");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=5)]
        public string numberPhases {
            get {
                return this.numberPhasesField;
            }
            set {
                this.numberPhasesField = value;
                this.RaisePropertyChanged("numberPhases");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool isGanged {
            get {
                return this.isGangedField;
            }
            set {
                this.isGangedField = value;
                this.RaisePropertyChanged("isGanged");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=7)]
        public string maximumCounts {
            get {
                return this.maximumCountsField;
            }
            set {
                this.maximumCountsField = value;
                this.RaisePropertyChanged("maximumCounts");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool isLoadBreak {
            get {
                return this.isLoadBreakField;
            }
            set {
                this.isLoadBreakField = value;
                this.RaisePropertyChanged("isLoadBreak");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public duration resetTime {
            get {
                return this.resetTimeField;
            }
            set {
                this.resetTimeField = value;
                this.RaisePropertyChanged("resetTime");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(serviceDropEntry))]
    public class secondaryConductorEntry : mspElectricalDefinition {
        
        private string numberPhaseConductorsField;
        
        private equipmentCatalogRef conductorMaterialField;
        
        private conductorSize phaseSizeField;
        
        private string phaseStrandingField;
        
        private thickness insulationThicknessField;
        
        private equipmentCatalogRef insulatorMaterialField;
        
        private equipmentCatalogRef neutralMaterialField;
        
        private conductorSize neutralSizeField;
        
        private string neutralStrandingField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=0)]
        public string numberPhaseConductors {
            get {
                return this.numberPhaseConductorsField;
            }
            set {
                this.numberPhaseConductorsField = value;
                this.RaisePropertyChanged("numberPhaseConductors");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public equipmentCatalogRef conductorMaterial {
            get {
                return this.conductorMaterialField;
            }
            set {
                this.conductorMaterialField = value;
                this.RaisePropertyChanged("conductorMaterial");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public conductorSize phaseSize {
            get {
                return this.phaseSizeField;
            }
            set {
                this.phaseSizeField = value;
                this.RaisePropertyChanged("phaseSize");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=3)]
        public string phaseStranding {
            get {
                return this.phaseStrandingField;
            }
            set {
                this.phaseStrandingField = value;
                this.RaisePropertyChanged("phaseStranding");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public thickness insulationThickness {
            get {
                return this.insulationThicknessField;
            }
            set {
                this.insulationThicknessField = value;
                this.RaisePropertyChanged("insulationThickness");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public equipmentCatalogRef insulatorMaterial {
            get {
                return this.insulatorMaterialField;
            }
            set {
                this.insulatorMaterialField = value;
                this.RaisePropertyChanged("insulatorMaterial");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public equipmentCatalogRef neutralMaterial {
            get {
                return this.neutralMaterialField;
            }
            set {
                this.neutralMaterialField = value;
                this.RaisePropertyChanged("neutralMaterial");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public conductorSize neutralSize {
            get {
                return this.neutralSizeField;
            }
            set {
                this.neutralSizeField = value;
                this.RaisePropertyChanged("neutralSize");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=8)]
        public string neutralStranding {
            get {
                return this.neutralStrandingField;
            }
            set {
                this.neutralStrandingField = value;
                this.RaisePropertyChanged("neutralStranding");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class serviceDropEntry : secondaryConductorEntry {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class ROWAttributes : mspElectricalDefinition {
        
        private circuit[] circuitsField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public circuit[] circuits {
            get {
                return this.circuitsField;
            }
            set {
                this.circuitsField = value;
                this.RaisePropertyChanged("circuits");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class circuit : mspExtensible {
        
        private objectRef electricLineRefField;
        
        private equipmentCatalogRef lineConstructionTypeField;
        
        private length hCoordinateField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public objectRef electricLineRef {
            get {
                return this.electricLineRefField;
            }
            set {
                this.electricLineRefField = value;
                this.RaisePropertyChanged("electricLineRef");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public equipmentCatalogRef lineConstructionType {
            get {
                return this.lineConstructionTypeField;
            }
            set {
                this.lineConstructionTypeField = value;
                this.RaisePropertyChanged("lineConstructionType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public length hCoordinate {
            get {
                return this.hCoordinateField;
            }
            set {
                this.hCoordinateField = value;
                this.RaisePropertyChanged("hCoordinate");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class regulatorEntry : mspElectricalDefinition {
        
        private voltage ratedVoltageField;
        
        private apparentPower ratedPowerField;
        
        private current ampacityField;
        
        private voltage bILField;
        
        private string numberOfStepsField;
        
        private float stepVoltageIncrementField;
        
        private bool stepVoltageIncrementFieldSpecified;
        
        private double pTRatioField;
        
        private bool pTRatioFieldSpecified;
        
        private current cTRatingField;
        
        private regulatorWindingType windingTypeField;
        
        private bool windingTypeFieldSpecified;
        
        private frequency frequencyField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public voltage ratedVoltage {
            get {
                return this.ratedVoltageField;
            }
            set {
                this.ratedVoltageField = value;
                this.RaisePropertyChanged("ratedVoltage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public apparentPower ratedPower {
            get {
                return this.ratedPowerField;
            }
            set {
                this.ratedPowerField = value;
                this.RaisePropertyChanged("ratedPower");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public current ampacity {
            get {
                return this.ampacityField;
            }
            set {
                this.ampacityField = value;
                this.RaisePropertyChanged("ampacity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public voltage BIL {
            get {
                return this.bILField;
            }
            set {
                this.bILField = value;
                this.RaisePropertyChanged("BIL");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=4)]
        public string numberOfSteps {
            get {
                return this.numberOfStepsField;
            }
            set {
                this.numberOfStepsField = value;
                this.RaisePropertyChanged("numberOfSteps");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public float stepVoltageIncrement {
            get {
                return this.stepVoltageIncrementField;
            }
            set {
                this.stepVoltageIncrementField = value;
                this.RaisePropertyChanged("stepVoltageIncrement");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stepVoltageIncrementSpecified {
            get {
                return this.stepVoltageIncrementFieldSpecified;
            }
            set {
                this.stepVoltageIncrementFieldSpecified = value;
                this.RaisePropertyChanged("stepVoltageIncrementSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public double PTRatio {
            get {
                return this.pTRatioField;
            }
            set {
                this.pTRatioField = value;
                this.RaisePropertyChanged("PTRatio");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PTRatioSpecified {
            get {
                return this.pTRatioFieldSpecified;
            }
            set {
                this.pTRatioFieldSpecified = value;
                this.RaisePropertyChanged("PTRatioSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public current CTRating {
            get {
                return this.cTRatingField;
            }
            set {
                this.cTRatingField = value;
                this.RaisePropertyChanged("CTRating");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public regulatorWindingType windingType {
            get {
                return this.windingTypeField;
            }
            set {
                this.windingTypeField = value;
                this.RaisePropertyChanged("windingType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool windingTypeSpecified {
            get {
                return this.windingTypeFieldSpecified;
            }
            set {
                this.windingTypeFieldSpecified = value;
                this.RaisePropertyChanged("windingTypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public frequency frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
                this.RaisePropertyChanged("frequency");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class recloserEntry : mspElectricalDefinition {
        
        private voltage ratedVoltageField;
        
        private apparentPower ratedPowerField;
        
        private current ratedCurrentField;
        
        private voltage bILField;
        
        private frequency frequencyField;
        
        private string numberPhasesField;
        
        private bool isGangedField;
        
        private bool isGangedFieldSpecified;
        
        private bool isRemotelyOperableField;
        
        private bool isRemotelyOperableFieldSpecified;
        
        private bool isLoadBreakField;
        
        private bool isLoadBreakFieldSpecified;
        
        private current interruptingRatingField;
        
        private current phaseTripField;
        
        private string numRecloseLockoutField;
        
        private bool isGroundTripCapableField;
        
        private bool isGroundTripCapableFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public voltage ratedVoltage {
            get {
                return this.ratedVoltageField;
            }
            set {
                this.ratedVoltageField = value;
                this.RaisePropertyChanged("ratedVoltage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public apparentPower ratedPower {
            get {
                return this.ratedPowerField;
            }
            set {
                this.ratedPowerField = value;
                this.RaisePropertyChanged("ratedPower");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public current ratedCurrent {
            get {
                return this.ratedCurrentField;
            }
            set {
                this.ratedCurrentField = value;
                this.RaisePropertyChanged("ratedCurrent");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public voltage BIL {
            get {
                return this.bILField;
            }
            set {
                this.bILField = value;
                this.RaisePropertyChanged("BIL");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public frequency frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
                this.RaisePropertyChanged("frequency");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=5)]
        public string numberPhases {
            get {
                return this.numberPhasesField;
            }
            set {
                this.numberPhasesField = value;
                this.RaisePropertyChanged("numberPhases");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool isGanged {
            get {
                return this.isGangedField;
            }
            set {
                this.isGangedField = value;
                this.RaisePropertyChanged("isGanged");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool isRemotelyOperable {
            get {
                return this.isRemotelyOperableField;
            }
            set {
                this.isRemotelyOperableField = value;
                this.RaisePropertyChanged("isRemotelyOperable");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isRemotelyOperableSpecified {
            get {
                return this.isRemotelyOperableFieldSpecified;
            }
            set {
                this.isRemotelyOperableFieldSpecified = value;
                this.RaisePropertyChanged("isRemotelyOperableSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool isLoadBreak {
            get {
                return this.isLoadBreakField;
            }
            set {
                this.isLoadBreakField = value;
                this.RaisePropertyChanged("isLoadBreak");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public current interruptingRating {
            get {
                return this.interruptingRatingField;
            }
            set {
                this.interruptingRatingField = value;
                this.RaisePropertyChanged("interruptingRating");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public current phaseTrip {
            get {
                return this.phaseTripField;
            }
            set {
                this.phaseTripField = value;
                this.RaisePropertyChanged("phaseTrip");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=11)]
        public string numRecloseLockout {
            get {
                return this.numRecloseLockoutField;
            }
            set {
                this.numRecloseLockoutField = value;
                this.RaisePropertyChanged("numRecloseLockout");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public bool isGroundTripCapable {
            get {
                return this.isGroundTripCapableField;
            }
            set {
                this.isGroundTripCapableField = value;
                this.RaisePropertyChanged("isGroundTripCapable");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isGroundTripCapableSpecified {
            get {
                return this.isGroundTripCapableFieldSpecified;
            }
            set {
                this.isGroundTripCapableFieldSpecified = value;
                this.RaisePropertyChanged("isGroundTripCapableSpecified");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class materialAttributes : mspElectricalDefinition {
        
        private resistivity resistivityField;
        
        private thermalCoefficientOfResistance mField;
        
        private float dielectricConstantField;
        
        private bool dielectricConstantFieldSpecified;
        
        private float relativePermeabilityField;
        
        private bool relativePermeabilityFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public resistivity resistivity {
            get {
                return this.resistivityField;
            }
            set {
                this.resistivityField = value;
                this.RaisePropertyChanged("resistivity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public thermalCoefficientOfResistance m {
            get {
                return this.mField;
            }
            set {
                this.mField = value;
                this.RaisePropertyChanged("m");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public float dielectricConstant {
            get {
                return this.dielectricConstantField;
            }
            set {
                this.dielectricConstantField = value;
                this.RaisePropertyChanged("dielectricConstant");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dielectricConstantSpecified {
            get {
                return this.dielectricConstantFieldSpecified;
            }
            set {
                this.dielectricConstantFieldSpecified = value;
                this.RaisePropertyChanged("dielectricConstantSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public float relativePermeability {
            get {
                return this.relativePermeabilityField;
            }
            set {
                this.relativePermeabilityField = value;
                this.RaisePropertyChanged("relativePermeability");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool relativePermeabilitySpecified {
            get {
                return this.relativePermeabilityFieldSpecified;
            }
            set {
                this.relativePermeabilityFieldSpecified = value;
                this.RaisePropertyChanged("relativePermeabilitySpecified");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/commonTypes")]
    public class resistivity : object, System.ComponentModel.INotifyPropertyChanged {
        
        private resistivityUnits unitsField;
        
        private bool unitsFieldSpecified;
        
        private float valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public resistivityUnits units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
                this.RaisePropertyChanged("units");
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/commonTypes")]
    public class thermalCoefficientOfResistance : object, System.ComponentModel.INotifyPropertyChanged {
        
        private thermalCoefficientOfResistanceUnits unitsField;
        
        private bool unitsFieldSpecified;
        
        private float valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public thermalCoefficientOfResistanceUnits units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
                this.RaisePropertyChanged("units");
            }
        }
        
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
