#pragma warning disable 1591

namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(@switch))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspOverCurrentDevice))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(sectionalizer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(recloser))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(fuse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(breaker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(jumper))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(elbow))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(cut))]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public abstract partial class mspSwitchingDevice : mspAsset {
        
        private equipmentCatalogRef eaEquipmentField;
        
        private phaseCode phaseCodeField;

        private bool phaseCodeFieldSpecified;

        private position normalPositionField;

        private bool normalPositionFieldSpecified;

        private voltage operatingVoltageField;

        private mountingType mountingField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public equipmentCatalogRef eaEquipment {
            get {
                return this.eaEquipmentField;
            }
            set {
                this.eaEquipmentField = value;
                RaisePropertyChanged("eaEquipment");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public phaseCode phaseCode {
            get {
                return this.phaseCodeField;
            }
            set {
                this.phaseCodeField = value;
                RaisePropertyChanged("phaseCode");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool phaseCodeSpecified {
            get {
                return this.phaseCodeFieldSpecified;
            }
            set {
                this.phaseCodeFieldSpecified = value;
                RaisePropertyChanged("phaseCodeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public position normalPosition {
            get {
                return this.normalPositionField;
            }
            set {
                this.normalPositionField = value;
                RaisePropertyChanged("normalPosition");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool normalPositionSpecified {
            get {
                return this.normalPositionFieldSpecified;
            }
            set {
                this.normalPositionFieldSpecified = value;
                RaisePropertyChanged("normalPositionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public voltage operatingVoltage {
            get {
                return this.operatingVoltageField;
            }
            set {
                this.operatingVoltageField = value;
                RaisePropertyChanged("operatingVoltage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public mountingType mounting {
            get {
                return this.mountingField;
            }
            set {
                this.mountingField = value;
                RaisePropertyChanged("mounting");
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class @switch : mspSwitchingDevice {
        
        private switchImpedances switchImpedancesField;
        
        private objectID materialManagementAssemblyIDField;

        private objectID switchingDeviceBankIDField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public switchImpedances switchImpedances {
            get {
                return this.switchImpedancesField;
            }
            set {
                this.switchImpedancesField = value;
                RaisePropertyChanged("switchImpedances");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public objectID materialManagementAssemblyID {
            get {
                return this.materialManagementAssemblyIDField;
            }
            set {
                this.materialManagementAssemblyIDField = value;
                RaisePropertyChanged("materialManagementAssemblyID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public objectID switchingDeviceBankID {
            get {
                return this.switchingDeviceBankIDField;
            }
            set {
                this.switchingDeviceBankIDField = value;
                RaisePropertyChanged("switchingDeviceBankID");
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class switchImpedances : object, System.ComponentModel.INotifyPropertyChanged {
        
        private resistance rField;
        
        private reactance xField;
        
        private resistance r0Field;
        
        private reactance x0Field;
        
        private susceptance bField;
        
        private susceptance b0Field;
        
        private conductance gField;
        
        private conductance g0Field;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public resistance r {
            get {
                return this.rField;
            }
            set {
                this.rField = value;
                RaisePropertyChanged("r");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public reactance x {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
                RaisePropertyChanged("x");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public resistance r0 {
            get {
                return this.r0Field;
            }
            set {
                this.r0Field = value;
                RaisePropertyChanged("r0");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public reactance x0 {
            get {
                return this.x0Field;
            }
            set {
                this.x0Field = value;
                RaisePropertyChanged("x0");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public susceptance b {
            get {
                return this.bField;
            }
            set {
                this.bField = value;
                RaisePropertyChanged("b");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public susceptance b0 {
            get {
                return this.b0Field;
            }
            set {
                this.b0Field = value;
                RaisePropertyChanged("b0");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public conductance g {
            get {
                return this.gField;
            }
            set {
                this.gField = value;
                RaisePropertyChanged("g");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public conductance g0 {
            get {
                return this.g0Field;
            }
            set {
                this.g0Field = value;
                RaisePropertyChanged("g0");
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

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class jumper : mspSwitchingDevice {
        
        private System.DateTime dateInstalledField;

        private bool dateInstalledFieldSpecified;

        private objectID switchingDeviceBankIDField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.DateTime dateInstalled {
            get {
                return this.dateInstalledField;
            }
            set {
                this.dateInstalledField = value;
                RaisePropertyChanged("dateInstalled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dateInstalledSpecified {
            get {
                return this.dateInstalledFieldSpecified;
            }
            set {
                this.dateInstalledFieldSpecified = value;
                RaisePropertyChanged("dateInstalledSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public objectID switchingDeviceBankID {
            get {
                return this.switchingDeviceBankIDField;
            }
            set {
                this.switchingDeviceBankIDField = value;
                RaisePropertyChanged("switchingDeviceBankID");
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class elbow : mspSwitchingDevice {
        
        private objectID materialManagementAssemblyIDField;

        private objectID switchingDeviceBankIDField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public objectID materialManagementAssemblyID {
            get {
                return this.materialManagementAssemblyIDField;
            }
            set {
                this.materialManagementAssemblyIDField = value;
                RaisePropertyChanged("materialManagementAssemblyID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public objectID switchingDeviceBankID {
            get {
                return this.switchingDeviceBankIDField;
            }
            set {
                this.switchingDeviceBankIDField = value;
                RaisePropertyChanged("switchingDeviceBankID");
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class cut : mspSwitchingDevice {
        
        private networkModelRef lineSectionAffectedField;
        
        private cutAction cutActionField;
        
        private System.DateTime timeOfActionField;

        private bool timeOfActionFieldSpecified;

        private objectID switchingDeviceBankIDField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public networkModelRef lineSectionAffected {
            get {
                return this.lineSectionAffectedField;
            }
            set {
                this.lineSectionAffectedField = value;
                RaisePropertyChanged("lineSectionAffected");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public cutAction cutAction {
            get {
                return this.cutActionField;
            }
            set {
                this.cutActionField = value;
                RaisePropertyChanged("cutAction");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime timeOfAction {
            get {
                return this.timeOfActionField;
            }
            set {
                this.timeOfActionField = value;
                RaisePropertyChanged("timeOfAction");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool timeOfActionSpecified {
            get {
                return this.timeOfActionFieldSpecified;
            }
            set {
                this.timeOfActionFieldSpecified = value;
                RaisePropertyChanged("timeOfActionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public objectID switchingDeviceBankID {
            get {
                return this.switchingDeviceBankIDField;
            }
            set {
                this.switchingDeviceBankIDField = value;
                RaisePropertyChanged("switchingDeviceBankID");
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public partial class cutAction : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string otherKindField;
        
        private cutActionKind valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string otherKind {
            get {
                return this.otherKindField;
            }
            set {
                this.otherKindField = value;
                RaisePropertyChanged("otherKind");
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public cutActionKind Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                RaisePropertyChanged("Value");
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

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class sectionalizer : mspOverCurrentDevice {
        
        private string countsField;
        
        private sectionalizerImpedances sectionalizerImpedancesField;
        
        private objectID materialManagementAssemblyIDField;
        
        private objectID overcurrentDeviceBankIDField;

        private objectID switchingDeviceBankIDField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=0)]
        public string counts {
            get {
                return this.countsField;
            }
            set {
                this.countsField = value;
                RaisePropertyChanged("counts");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public sectionalizerImpedances sectionalizerImpedances {
            get {
                return this.sectionalizerImpedancesField;
            }
            set {
                this.sectionalizerImpedancesField = value;
                RaisePropertyChanged("sectionalizerImpedances");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public objectID materialManagementAssemblyID {
            get {
                return this.materialManagementAssemblyIDField;
            }
            set {
                this.materialManagementAssemblyIDField = value;
                RaisePropertyChanged("materialManagementAssemblyID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public objectID overcurrentDeviceBankID {
            get {
                return this.overcurrentDeviceBankIDField;
            }
            set {
                this.overcurrentDeviceBankIDField = value;
                RaisePropertyChanged("overcurrentDeviceBankID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public objectID switchingDeviceBankID {
            get {
                return this.switchingDeviceBankIDField;
            }
            set {
                this.switchingDeviceBankIDField = value;
                RaisePropertyChanged("switchingDeviceBankID");
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class sectionalizerImpedances : object, System.ComponentModel.INotifyPropertyChanged {
        
        private resistance rField;
        
        private reactance xField;
        
        private resistance r0Field;
        
        private reactance x0Field;
        
        private susceptance bField;
        
        private susceptance b0Field;
        
        private conductance gField;
        
        private conductance g0Field;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public resistance r {
            get {
                return this.rField;
            }
            set {
                this.rField = value;
                RaisePropertyChanged("r");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public reactance x {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
                RaisePropertyChanged("x");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public resistance r0 {
            get {
                return this.r0Field;
            }
            set {
                this.r0Field = value;
                RaisePropertyChanged("r0");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public reactance x0 {
            get {
                return this.x0Field;
            }
            set {
                this.x0Field = value;
                RaisePropertyChanged("x0");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public susceptance b {
            get {
                return this.bField;
            }
            set {
                this.bField = value;
                RaisePropertyChanged("b");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public susceptance b0 {
            get {
                return this.b0Field;
            }
            set {
                this.b0Field = value;
                RaisePropertyChanged("b0");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public conductance g {
            get {
                return this.gField;
            }
            set {
                this.gField = value;
                RaisePropertyChanged("g");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public conductance g0 {
            get {
                return this.g0Field;
            }
            set {
                this.g0Field = value;
                RaisePropertyChanged("g0");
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

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class recloser : mspOverCurrentDevice {
        
        private current phaseTripRatingField;
        
        private current groundTripRatingField;
        
        private bool groundTripNormalEnabledField;

        private bool groundTripNormalEnabledFieldSpecified;

        private recloserImpedances recloserImpedancesField;
        
        private objectID materialManagementAssemblyIDField;
        
        private objectID overcurrentDeviceBankIDField;

        private objectID switchingDeviceBankIDField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public current phaseTripRating {
            get {
                return this.phaseTripRatingField;
            }
            set {
                this.phaseTripRatingField = value;
                RaisePropertyChanged("phaseTripRating");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public current groundTripRating {
            get {
                return this.groundTripRatingField;
            }
            set {
                this.groundTripRatingField = value;
                RaisePropertyChanged("groundTripRating");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool groundTripNormalEnabled {
            get {
                return this.groundTripNormalEnabledField;
            }
            set {
                this.groundTripNormalEnabledField = value;
                RaisePropertyChanged("groundTripNormalEnabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool groundTripNormalEnabledSpecified {
            get {
                return this.groundTripNormalEnabledFieldSpecified;
            }
            set {
                this.groundTripNormalEnabledFieldSpecified = value;
                RaisePropertyChanged("groundTripNormalEnabledSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public recloserImpedances recloserImpedances {
            get {
                return this.recloserImpedancesField;
            }
            set {
                this.recloserImpedancesField = value;
                RaisePropertyChanged("recloserImpedances");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public objectID materialManagementAssemblyID {
            get {
                return this.materialManagementAssemblyIDField;
            }
            set {
                this.materialManagementAssemblyIDField = value;
                RaisePropertyChanged("materialManagementAssemblyID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public objectID overcurrentDeviceBankID {
            get {
                return this.overcurrentDeviceBankIDField;
            }
            set {
                this.overcurrentDeviceBankIDField = value;
                RaisePropertyChanged("overcurrentDeviceBankID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public objectID switchingDeviceBankID {
            get {
                return this.switchingDeviceBankIDField;
            }
            set {
                this.switchingDeviceBankIDField = value;
                RaisePropertyChanged("switchingDeviceBankID");
            }
        }
    }
}

#pragma warning restore 1591
