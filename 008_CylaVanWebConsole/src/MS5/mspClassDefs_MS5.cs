#pragma warning disable 1591

namespace CylaVan.WebConsole.MS5 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/commonTypes")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class complexImpedance : object, System.ComponentModel.INotifyPropertyChanged {
        
        private float rField;
        
        private bool rFieldSpecified;
        
        private float xField;
        
        private bool xFieldSpecified;
        
        private zUnits unitsField;
        
        private bool unitsFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public float r {
            get {
                return this.rField;
            }
            set {
                this.rField = value;
                this.RaisePropertyChanged("r");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rSpecified {
            get {
                return this.rFieldSpecified;
            }
            set {
                this.rFieldSpecified = value;
                this.RaisePropertyChanged("rSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float x {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
                this.RaisePropertyChanged("x");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool xSpecified {
            get {
                return this.xFieldSpecified;
            }
            set {
                this.xFieldSpecified = value;
                this.RaisePropertyChanged("xSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public zUnits units {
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
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace CylaVan.WebConsole.MS5 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(transformerBank))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(regulatorBank))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspSwitchingBank))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(switchingDeviceBank))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(overcurrentDeviceBank))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(capacitorBank))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class mspBankObject : mspElectricPoint {
        
        private bool isGroundedField;
        
        private bool isGroundedFieldSpecified;
        
        private complexImpedance groundingImpedanceField;
        
        private assetData assetDataField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool isGrounded {
            get {
                return this.isGroundedField;
            }
            set {
                this.isGroundedField = value;
                this.RaisePropertyChanged("isGrounded");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isGroundedSpecified {
            get {
                return this.isGroundedFieldSpecified;
            }
            set {
                this.isGroundedFieldSpecified = value;
                this.RaisePropertyChanged("isGroundedSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public complexImpedance groundingImpedance {
            get {
                return this.groundingImpedanceField;
            }
            set {
                this.groundingImpedanceField = value;
                this.RaisePropertyChanged("groundingImpedance");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public assetData assetData {
            get {
                return this.assetDataField;
            }
            set {
                this.assetDataField = value;
                this.RaisePropertyChanged("assetData");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class transformerBank : mspBankObject {
        
        private windingCode windingCodeField;
        
        private mspPhase centerTapPhaseField;
        
        private bool centerTapPhaseFieldSpecified;
        
        private string descriptionField;
        
        private mountingType mountingField;
        
        private objectRef tertiarySectionIDField;
        
        private string secondaryProtectionField;
        
        private string primaryProtectionField;
        
        private objectID materialManagementAssemblyIDField;
        
        private electricLocationFields electricLocationFieldsField;
        
        private transformerRatings bankRatingsField;
        
        private transformer[] transformersField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public windingCode windingCode {
            get {
                return this.windingCodeField;
            }
            set {
                this.windingCodeField = value;
                this.RaisePropertyChanged("windingCode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public mspPhase centerTapPhase {
            get {
                return this.centerTapPhaseField;
            }
            set {
                this.centerTapPhaseField = value;
                this.RaisePropertyChanged("centerTapPhase");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool centerTapPhaseSpecified {
            get {
                return this.centerTapPhaseFieldSpecified;
            }
            set {
                this.centerTapPhaseFieldSpecified = value;
                this.RaisePropertyChanged("centerTapPhaseSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("description");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public mountingType mounting {
            get {
                return this.mountingField;
            }
            set {
                this.mountingField = value;
                this.RaisePropertyChanged("mounting");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public objectRef tertiarySectionID {
            get {
                return this.tertiarySectionIDField;
            }
            set {
                this.tertiarySectionIDField = value;
                this.RaisePropertyChanged("tertiarySectionID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string secondaryProtection {
            get {
                return this.secondaryProtectionField;
            }
            set {
                this.secondaryProtectionField = value;
                this.RaisePropertyChanged("secondaryProtection");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string primaryProtection {
            get {
                return this.primaryProtectionField;
            }
            set {
                this.primaryProtectionField = value;
                this.RaisePropertyChanged("primaryProtection");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public objectID materialManagementAssemblyID {
            get {
                return this.materialManagementAssemblyIDField;
            }
            set {
                this.materialManagementAssemblyIDField = value;
                this.RaisePropertyChanged("materialManagementAssemblyID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public electricLocationFields electricLocationFields {
            get {
                return this.electricLocationFieldsField;
            }
            set {
                this.electricLocationFieldsField = value;
                this.RaisePropertyChanged("electricLocationFields");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public transformerRatings bankRatings {
            get {
                return this.bankRatingsField;
            }
            set {
                this.bankRatingsField = value;
                this.RaisePropertyChanged("bankRatings");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order=10)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public transformer[] transformers {
            get {
                return this.transformersField;
            }
            set {
                this.transformersField = value;
                this.RaisePropertyChanged("transformers");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class windingCode : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string otherKindField;
        
        private windingCodeKind valueField;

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
        public windingCodeKind Value {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class regulatorBank : mspBankObject {
        
        private objectID materialManagementAssemblyIDField;
        
        private mspPhase controlPhaseField;
        
        private bool controlPhaseFieldSpecified;
        
        private regulator[] regulatorsField;
        
        private regulatorBankConnectionCode regulatorBankConnectionCodeField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public objectID materialManagementAssemblyID {
            get {
                return this.materialManagementAssemblyIDField;
            }
            set {
                this.materialManagementAssemblyIDField = value;
                this.RaisePropertyChanged("materialManagementAssemblyID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public mspPhase controlPhase {
            get {
                return this.controlPhaseField;
            }
            set {
                this.controlPhaseField = value;
                this.RaisePropertyChanged("controlPhase");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool controlPhaseSpecified {
            get {
                return this.controlPhaseFieldSpecified;
            }
            set {
                this.controlPhaseFieldSpecified = value;
                this.RaisePropertyChanged("controlPhaseSpecified");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public regulator[] regulators {
            get {
                return this.regulatorsField;
            }
            set {
                this.regulatorsField = value;
                this.RaisePropertyChanged("regulators");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public regulatorBankConnectionCode regulatorBankConnectionCode {
            get {
                return this.regulatorBankConnectionCodeField;
            }
            set {
                this.regulatorBankConnectionCodeField = value;
                this.RaisePropertyChanged("regulatorBankConnectionCode");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class regulator : mspAsset {
        
        private equipmentCatalogRef eaEquipmentField;
        
        private phaseCode phaseCodeField;
        
        private bool phaseCodeFieldSpecified;
        
        private voltage vOutField;
        
        private voltage voltageBandwidthField;
        
        private seconds initialDelayField;
        
        private seconds subsequentDelayField;
        
        private voltage ldcRField;
        
        private voltage ldcXField;
        
        private voltage fhHiField;
        
        private voltage fhLoField;
        
        private voltage reverseFlowRField;
        
        private voltage reverseFlowXField;
        
        private objectID materialManagementAssemblyIDField;
        
        private objectID regulatorBankIDField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public equipmentCatalogRef eaEquipment {
            get {
                return this.eaEquipmentField;
            }
            set {
                this.eaEquipmentField = value;
                this.RaisePropertyChanged("eaEquipment");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public phaseCode phaseCode {
            get {
                return this.phaseCodeField;
            }
            set {
                this.phaseCodeField = value;
                this.RaisePropertyChanged("phaseCode");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool phaseCodeSpecified {
            get {
                return this.phaseCodeFieldSpecified;
            }
            set {
                this.phaseCodeFieldSpecified = value;
                this.RaisePropertyChanged("phaseCodeSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public voltage vOut {
            get {
                return this.vOutField;
            }
            set {
                this.vOutField = value;
                this.RaisePropertyChanged("vOut");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public voltage voltageBandwidth {
            get {
                return this.voltageBandwidthField;
            }
            set {
                this.voltageBandwidthField = value;
                this.RaisePropertyChanged("voltageBandwidth");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public seconds initialDelay {
            get {
                return this.initialDelayField;
            }
            set {
                this.initialDelayField = value;
                this.RaisePropertyChanged("initialDelay");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public seconds subsequentDelay {
            get {
                return this.subsequentDelayField;
            }
            set {
                this.subsequentDelayField = value;
                this.RaisePropertyChanged("subsequentDelay");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public voltage ldcR {
            get {
                return this.ldcRField;
            }
            set {
                this.ldcRField = value;
                this.RaisePropertyChanged("ldcR");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public voltage ldcX {
            get {
                return this.ldcXField;
            }
            set {
                this.ldcXField = value;
                this.RaisePropertyChanged("ldcX");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public voltage fhHi {
            get {
                return this.fhHiField;
            }
            set {
                this.fhHiField = value;
                this.RaisePropertyChanged("fhHi");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public voltage fhLo {
            get {
                return this.fhLoField;
            }
            set {
                this.fhLoField = value;
                this.RaisePropertyChanged("fhLo");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public voltage reverseFlowR {
            get {
                return this.reverseFlowRField;
            }
            set {
                this.reverseFlowRField = value;
                this.RaisePropertyChanged("reverseFlowR");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public voltage reverseFlowX {
            get {
                return this.reverseFlowXField;
            }
            set {
                this.reverseFlowXField = value;
                this.RaisePropertyChanged("reverseFlowX");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public objectID materialManagementAssemblyID {
            get {
                return this.materialManagementAssemblyIDField;
            }
            set {
                this.materialManagementAssemblyIDField = value;
                this.RaisePropertyChanged("materialManagementAssemblyID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public objectID regulatorBankID {
            get {
                return this.regulatorBankIDField;
            }
            set {
                this.regulatorBankIDField = value;
                this.RaisePropertyChanged("regulatorBankID");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class regulatorBankConnectionCode : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string otherKindField;
        
        private regulatorBankConnectionKind valueField;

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
        public regulatorBankConnectionKind Value {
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(switchingDeviceBank))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(overcurrentDeviceBank))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class mspSwitchingBank : mspBankObject {
        
        private bool isGangedField;
        
        private bool isGangedFieldSpecified;
        
        private bool isRemotelyOperableField;
        
        private bool isRemotelyOperableFieldSpecified;
        
        private objectRef partnerField;
        
        private bool ldPointField;
        
        private bool ldPointFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public objectRef partner {
            get {
                return this.partnerField;
            }
            set {
                this.partnerField = value;
                this.RaisePropertyChanged("partner");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool ldPoint {
            get {
                return this.ldPointField;
            }
            set {
                this.ldPointField = value;
                this.RaisePropertyChanged("ldPoint");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ldPointSpecified {
            get {
                return this.ldPointFieldSpecified;
            }
            set {
                this.ldPointFieldSpecified = value;
                this.RaisePropertyChanged("ldPointSpecified");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class switchingDeviceBank : mspSwitchingBank {
        
        private objectID materialManagementAssemblyIDField;
        
        private switchingDevice[] switchingDeviceListField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public objectID materialManagementAssemblyID {
            get {
                return this.materialManagementAssemblyIDField;
            }
            set {
                this.materialManagementAssemblyIDField = value;
                this.RaisePropertyChanged("materialManagementAssemblyID");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public switchingDevice[] switchingDeviceList {
            get {
                return this.switchingDeviceListField;
            }
            set {
                this.switchingDeviceListField = value;
                this.RaisePropertyChanged("switchingDeviceList");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class switchingDevice : object, System.ComponentModel.INotifyPropertyChanged {
        
        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("breaker", typeof(breaker), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("cut", typeof(cut), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("elbow", typeof(elbow), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("extensions", typeof(extensions), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("extensionsList", typeof(extensionsList), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("fuse", typeof(fuse), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("jumper", typeof(jumper), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("recloser", typeof(recloser), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("sectionalizer", typeof(sectionalizer), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("switch", typeof(@switch), Order=0)]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class breaker : mspOverCurrentDevice {
        
        private current phaseTripRatingField;
        
        private breakerImpedances breakerImpedancesField;
        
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
                this.RaisePropertyChanged("phaseTripRating");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public breakerImpedances breakerImpedances {
            get {
                return this.breakerImpedancesField;
            }
            set {
                this.breakerImpedancesField = value;
                this.RaisePropertyChanged("breakerImpedances");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public objectID materialManagementAssemblyID {
            get {
                return this.materialManagementAssemblyIDField;
            }
            set {
                this.materialManagementAssemblyIDField = value;
                this.RaisePropertyChanged("materialManagementAssemblyID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public objectID overcurrentDeviceBankID {
            get {
                return this.overcurrentDeviceBankIDField;
            }
            set {
                this.overcurrentDeviceBankIDField = value;
                this.RaisePropertyChanged("overcurrentDeviceBankID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public objectID switchingDeviceBankID {
            get {
                return this.switchingDeviceBankIDField;
            }
            set {
                this.switchingDeviceBankIDField = value;
                this.RaisePropertyChanged("switchingDeviceBankID");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class breakerImpedances : object, System.ComponentModel.INotifyPropertyChanged {
        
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
                this.RaisePropertyChanged("r");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public reactance x {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
                this.RaisePropertyChanged("x");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public resistance r0 {
            get {
                return this.r0Field;
            }
            set {
                this.r0Field = value;
                this.RaisePropertyChanged("r0");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public reactance x0 {
            get {
                return this.x0Field;
            }
            set {
                this.x0Field = value;
                this.RaisePropertyChanged("x0");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public susceptance b {
            get {
                return this.bField;
            }
            set {
                this.bField = value;
                this.RaisePropertyChanged("b");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public susceptance b0 {
            get {
                return this.b0Field;
            }
            set {
                this.b0Field = value;
                this.RaisePropertyChanged("b0");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public conductance g {
            get {
                return this.gField;
            }
            set {
                this.gField = value;
                this.RaisePropertyChanged("g");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public conductance g0 {
            get {
                return this.g0Field;
            }
            set {
                this.g0Field = value;
                this.RaisePropertyChanged("g0");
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(sectionalizer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(recloser))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(fuse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(breaker))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class mspOverCurrentDevice : mspSwitchingDevice {
        
        private bool bypassExistsField;
        
        private bool bypassExistsFieldSpecified;
        
        private System.DateTime lastServiceField;
        
        private bool lastServiceFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool bypassExists {
            get {
                return this.bypassExistsField;
            }
            set {
                this.bypassExistsField = value;
                this.RaisePropertyChanged("bypassExists");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bypassExistsSpecified {
            get {
                return this.bypassExistsFieldSpecified;
            }
            set {
                this.bypassExistsFieldSpecified = value;
                this.RaisePropertyChanged("bypassExistsSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime lastService {
            get {
                return this.lastServiceField;
            }
            set {
                this.lastServiceField = value;
                this.RaisePropertyChanged("lastService");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lastServiceSpecified {
            get {
                return this.lastServiceFieldSpecified;
            }
            set {
                this.lastServiceFieldSpecified = value;
                this.RaisePropertyChanged("lastServiceSpecified");
            }
        }
    }
}
#pragma warning restore 1591
