namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class conductorEntry : mspElectricalDefinition {
        
        private conductorSize conductorSizeField;
        
        private current ampacityField;
        
        private string strandingField;
        
        private material materialField;
        
        private bool materialFieldSpecified;
        
        private string conductorNameField;
        
        private thickness coreDiameterField;
        
        private thickness outsideDiameterField;
        
        private length gMRField;
        
        private resistancePerUnitLength rDC1Field;
        
        private resistancePerUnitLength rAC1Field;
        
        private resistancePerUnitLength rAC2Field;
        
        private resistancePerUnitLength rAC3Field;
        
        private weightPerLength weightPerLengthField;
        
        private weight breakingStrengthField;
        
        private float defaultStringingTensionField;
        
        private bool defaultStringingTensionFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public conductorSize conductorSize {
            get {
                return this.conductorSizeField;
            }
            set {
                this.conductorSizeField = value;
                this.RaisePropertyChanged("conductorSize");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public current ampacity {
            get {
                return this.ampacityField;
            }
            set {
                this.ampacityField = value;
                this.RaisePropertyChanged("ampacity");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string stranding {
            get {
                return this.strandingField;
            }
            set {
                this.strandingField = value;
                this.RaisePropertyChanged("stranding");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public material material {
            get {
                return this.materialField;
            }
            set {
                this.materialField = value;
                this.RaisePropertyChanged("material");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool materialSpecified {
            get {
                return this.materialFieldSpecified;
            }
            set {
                this.materialFieldSpecified = value;
                this.RaisePropertyChanged("materialSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string conductorName {
            get {
                return this.conductorNameField;
            }
            set {
                this.conductorNameField = value;
                this.RaisePropertyChanged("conductorName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public thickness coreDiameter {
            get {
                return this.coreDiameterField;
            }
            set {
                this.coreDiameterField = value;
                this.RaisePropertyChanged("coreDiameter");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public thickness outsideDiameter {
            get {
                return this.outsideDiameterField;
            }
            set {
                this.outsideDiameterField = value;
                this.RaisePropertyChanged("outsideDiameter");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public length GMR {
            get {
                return this.gMRField;
            }
            set {
                this.gMRField = value;
                this.RaisePropertyChanged("GMR");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public resistancePerUnitLength rDC1 {
            get {
                return this.rDC1Field;
            }
            set {
                this.rDC1Field = value;
                this.RaisePropertyChanged("rDC1");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public resistancePerUnitLength rAC1 {
            get {
                return this.rAC1Field;
            }
            set {
                this.rAC1Field = value;
                this.RaisePropertyChanged("rAC1");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public resistancePerUnitLength rAC2 {
            get {
                return this.rAC2Field;
            }
            set {
                this.rAC2Field = value;
                this.RaisePropertyChanged("rAC2");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public resistancePerUnitLength rAC3 {
            get {
                return this.rAC3Field;
            }
            set {
                this.rAC3Field = value;
                this.RaisePropertyChanged("rAC3");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public weightPerLength weightPerLength {
            get {
                return this.weightPerLengthField;
            }
            set {
                this.weightPerLengthField = value;
                this.RaisePropertyChanged("weightPerLength");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public weight breakingStrength {
            get {
                return this.breakingStrengthField;
            }
            set {
                this.breakingStrengthField = value;
                this.RaisePropertyChanged("breakingStrength");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public float defaultStringingTension {
            get {
                return this.defaultStringingTensionField;
            }
            set {
                this.defaultStringingTensionField = value;
                this.RaisePropertyChanged("defaultStringingTension");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool defaultStringingTensionSpecified {
            get {
                return this.defaultStringingTensionFieldSpecified;
            }
            set {
                this.defaultStringingTensionFieldSpecified = value;
                this.RaisePropertyChanged("defaultStringingTensionSpecified");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class concentricNeutralCableEntry : mspElectricalDefinition {
        
        private conductorSize conductorSizeField;
        
        private current ampacityField;
        
        private string coreStrandingField;
        
        private equipmentCatalogRef coreMaterialField;
        
        private length phaseGMRField;
        
        private equipmentCatalogRef insulationMaterialField;
        
        private thickness insulationThicknessField;
        
        private thickness oDInsulationField;
        
        private thickness oDScreenField;
        
        private thickness oDCoreField;
        
        private thickness oDNeutralField;
        
        private equipmentCatalogRef cNMaterialField;
        
        private conductorSize cNStrandSizeField;
        
        private string cNStrandCountField;
        
        private bool isJacketedField;
        
        private bool isJacketedFieldSpecified;
        
        private thickness oDJacketField;
        
        private resistancePerUnitLength rACField;
        
        private capacitancePerUnitLength capacitanceField;
        
        private float coefficientOfFrictionField;
        
        private bool coefficientOfFrictionFieldSpecified;
        
        private weightPerLength weightPerLengthField;
        
        private weight maximumPullingTensionField;
        
        private length minimumBendingRadiusField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public conductorSize conductorSize {
            get {
                return this.conductorSizeField;
            }
            set {
                this.conductorSizeField = value;
                this.RaisePropertyChanged("conductorSize");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public current ampacity {
            get {
                return this.ampacityField;
            }
            set {
                this.ampacityField = value;
                this.RaisePropertyChanged("ampacity");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=2)]
        public string coreStranding {
            get {
                return this.coreStrandingField;
            }
            set {
                this.coreStrandingField = value;
                this.RaisePropertyChanged("coreStranding");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public equipmentCatalogRef coreMaterial {
            get {
                return this.coreMaterialField;
            }
            set {
                this.coreMaterialField = value;
                this.RaisePropertyChanged("coreMaterial");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public length phaseGMR {
            get {
                return this.phaseGMRField;
            }
            set {
                this.phaseGMRField = value;
                this.RaisePropertyChanged("phaseGMR");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public equipmentCatalogRef insulationMaterial {
            get {
                return this.insulationMaterialField;
            }
            set {
                this.insulationMaterialField = value;
                this.RaisePropertyChanged("insulationMaterial");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public thickness insulationThickness {
            get {
                return this.insulationThicknessField;
            }
            set {
                this.insulationThicknessField = value;
                this.RaisePropertyChanged("insulationThickness");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public thickness ODInsulation {
            get {
                return this.oDInsulationField;
            }
            set {
                this.oDInsulationField = value;
                this.RaisePropertyChanged("ODInsulation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public thickness ODScreen {
            get {
                return this.oDScreenField;
            }
            set {
                this.oDScreenField = value;
                this.RaisePropertyChanged("ODScreen");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public thickness ODCore {
            get {
                return this.oDCoreField;
            }
            set {
                this.oDCoreField = value;
                this.RaisePropertyChanged("ODCore");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public thickness ODNeutral {
            get {
                return this.oDNeutralField;
            }
            set {
                this.oDNeutralField = value;
                this.RaisePropertyChanged("ODNeutral");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public equipmentCatalogRef CNMaterial {
            get {
                return this.cNMaterialField;
            }
            set {
                this.cNMaterialField = value;
                this.RaisePropertyChanged("CNMaterial");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public conductorSize CNStrandSize {
            get {
                return this.cNStrandSizeField;
            }
            set {
                this.cNStrandSizeField = value;
                this.RaisePropertyChanged("CNStrandSize");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=13)]
        public string CNStrandCount {
            get {
                return this.cNStrandCountField;
            }
            set {
                this.cNStrandCountField = value;
                this.RaisePropertyChanged("CNStrandCount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public bool isJacketed {
            get {
                return this.isJacketedField;
            }
            set {
                this.isJacketedField = value;
                this.RaisePropertyChanged("isJacketed");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isJacketedSpecified {
            get {
                return this.isJacketedFieldSpecified;
            }
            set {
                this.isJacketedFieldSpecified = value;
                this.RaisePropertyChanged("isJacketedSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public thickness ODJacket {
            get {
                return this.oDJacketField;
            }
            set {
                this.oDJacketField = value;
                this.RaisePropertyChanged("ODJacket");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public resistancePerUnitLength rAC {
            get {
                return this.rACField;
            }
            set {
                this.rACField = value;
                this.RaisePropertyChanged("rAC");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public capacitancePerUnitLength capacitance {
            get {
                return this.capacitanceField;
            }
            set {
                this.capacitanceField = value;
                this.RaisePropertyChanged("capacitance");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public float coefficientOfFriction {
            get {
                return this.coefficientOfFrictionField;
            }
            set {
                this.coefficientOfFrictionField = value;
                this.RaisePropertyChanged("coefficientOfFriction");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool coefficientOfFrictionSpecified {
            get {
                return this.coefficientOfFrictionFieldSpecified;
            }
            set {
                this.coefficientOfFrictionFieldSpecified = value;
                this.RaisePropertyChanged("coefficientOfFrictionSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public weightPerLength weightPerLength {
            get {
                return this.weightPerLengthField;
            }
            set {
                this.weightPerLengthField = value;
                this.RaisePropertyChanged("weightPerLength");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public weight maximumPullingTension {
            get {
                return this.maximumPullingTensionField;
            }
            set {
                this.maximumPullingTensionField = value;
                this.RaisePropertyChanged("maximumPullingTension");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public length minimumBendingRadius {
            get {
                return this.minimumBendingRadiusField;
            }
            set {
                this.minimumBendingRadiusField = value;
                this.RaisePropertyChanged("minimumBendingRadius");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class breakerEntry : mspElectricalDefinition {
        
        private voltage ratedVoltageField;
        
        private apparentPower ratedPowerField;
        
        private current ratedCurrentField;
        
        private voltage bILField;
        
        private frequency frequencyField;
        
        private string numberPhasesField;
        
        private bool isGangedField;
        
        private bool isGangedFieldSpecified;
        
        private current interruptingRatingField;
        
        private seconds inTransitTimeField;
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public seconds inTransitTime {
            get {
                return this.inTransitTimeField;
            }
            set {
                this.inTransitTimeField = value;
                this.RaisePropertyChanged("inTransitTime");
            }
        }
    }
}
