namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(virtualNodeSection))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(trafficLight))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(streetLight))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(securityLight))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspMotorGenerator))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(synchronousMachine))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(inductionMachine))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspBankObject))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(transformerBank))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(regulatorBank))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspSwitchingBank))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(switchingDeviceBank))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(overcurrentDeviceBank))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(capacitorBank))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(equivalentSource))]
    public abstract partial class mspElectricPoint : mspConnectivityPoint {
        
        private phaseCode phaseCodeField;

        private bool phaseCodeFieldSpecified;

        private loadGroup loadField;
        
        private objectID equipmentContainerIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public phaseCode phaseCode {
            get {
                return this.phaseCodeField;
            }
            set {
                this.phaseCodeField = value;
                this.RaisePropertyChanged("phaseCode");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public loadGroup load {
            get {
                return this.loadField;
            }
            set {
                this.loadField = value;
                this.RaisePropertyChanged("load");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public objectID equipmentContainerID {
            get {
                return this.equipmentContainerIDField;
            }
            set {
                this.equipmentContainerIDField = value;
                this.RaisePropertyChanged("equipmentContainerID");
            }
        }
    }
    

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class loadGroup : mspObject {
        
        private string billRefField;

        private loadSection[] loadSectionsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string billRef {
            get {
                return this.billRefField;
            }
            set {
                this.billRefField = value;
                this.RaisePropertyChanged("billRef");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public loadSection[] loadSections {
            get {
                return this.loadSectionsField;
            }
            set {
                this.loadSectionsField = value;
                this.RaisePropertyChanged("loadSections");
            }
        }
    }
    

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class loadSection : mspExtensible {
        
        private equipmentCatalogRef loadMixField;
        
        private string loadGroupField;
        
        private string loadClassField;
        
        private string loadZoneField;
        
        private loadDistribution loadDistributionField;
        
        private bool loadDistributionFieldSpecified;
        
        private float loadGrowthField;
        
        private bool loadGrowthFieldSpecified;
        
        private loadInterruptibleType interruptibleTypeField;
        
        private bool interruptibleTypeFieldSpecified;
        
        private allocatedLoad[] allocatedField;
        
        private LoadCurve loadCurveField;
        
        private objectID loadGroupIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public equipmentCatalogRef loadMix {
            get {
                return this.loadMixField;
            }
            set {
                this.loadMixField = value;
                this.RaisePropertyChanged("loadMix");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string loadGroup {
            get {
                return this.loadGroupField;
            }
            set {
                this.loadGroupField = value;
                this.RaisePropertyChanged("loadGroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string loadClass {
            get {
                return this.loadClassField;
            }
            set {
                this.loadClassField = value;
                this.RaisePropertyChanged("loadClass");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string loadZone {
            get {
                return this.loadZoneField;
            }
            set {
                this.loadZoneField = value;
                this.RaisePropertyChanged("loadZone");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public loadDistribution loadDistribution {
            get {
                return this.loadDistributionField;
            }
            set {
                this.loadDistributionField = value;
                this.RaisePropertyChanged("loadDistribution");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool loadDistributionSpecified {
            get {
                return this.loadDistributionFieldSpecified;
            }
            set {
                this.loadDistributionFieldSpecified = value;
                this.RaisePropertyChanged("loadDistributionSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public float loadGrowth {
            get {
                return this.loadGrowthField;
            }
            set {
                this.loadGrowthField = value;
                this.RaisePropertyChanged("loadGrowth");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool loadGrowthSpecified {
            get {
                return this.loadGrowthFieldSpecified;
            }
            set {
                this.loadGrowthFieldSpecified = value;
                this.RaisePropertyChanged("loadGrowthSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public loadInterruptibleType interruptibleType {
            get {
                return this.interruptibleTypeField;
            }
            set {
                this.interruptibleTypeField = value;
                this.RaisePropertyChanged("interruptibleType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool interruptibleTypeSpecified {
            get {
                return this.interruptibleTypeFieldSpecified;
            }
            set {
                this.interruptibleTypeFieldSpecified = value;
                this.RaisePropertyChanged("interruptibleTypeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=7)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://www.multispeak.org/V5.0/commonTypes", IsNullable=false)]
        public allocatedLoad[] allocated {
            get {
                return this.allocatedField;
            }
            set {
                this.allocatedField = value;
                this.RaisePropertyChanged("allocated");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public LoadCurve loadCurve {
            get {
                return this.loadCurveField;
            }
            set {
                this.loadCurveField = value;
                this.RaisePropertyChanged("loadCurve");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public objectID loadGroupID {
            get {
                return this.loadGroupIDField;
            }
            set {
                this.loadGroupIDField = value;
                this.RaisePropertyChanged("loadGroupID");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/commonTypes")]
    public partial class allocatedLoad : mspExtensible {
        
        private phaseCode phaseCodeField;
        
        private bool phaseCodeFieldSpecified;
        
        private realPower realPowerField;
        
        private reactivePower reactivePowerField;
        
        private string numberOfCustomersField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public phaseCode phaseCode {
            get {
                return this.phaseCodeField;
            }
            set {
                this.phaseCodeField = value;
                this.RaisePropertyChanged("phaseCode");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public realPower realPower {
            get {
                return this.realPowerField;
            }
            set {
                this.realPowerField = value;
                this.RaisePropertyChanged("realPower");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public reactivePower reactivePower {
            get {
                return this.reactivePowerField;
            }
            set {
                this.reactivePowerField = value;
                this.RaisePropertyChanged("reactivePower");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3, DataType="integer")]
        public string numberOfCustomers {
            get {
                return this.numberOfCustomersField;
            }
            set {
                this.numberOfCustomersField = value;
                this.RaisePropertyChanged("numberOfCustomers");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/commonTypes")]
    public partial class realPower : object, System.ComponentModel.INotifyPropertyChanged {
        
        private realPowerUnits unitsField;
        
        private bool unitsFieldSpecified;
        
        private float valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public realPowerUnits units {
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

        /// <remarks/>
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class virtualNodeSection : mspElectricPoint {
        private bool isAllocatedField;
        
        private bool isAllocatedFieldSpecified;
        
        private bool isRequiredField;
        
        private bool isRequiredFieldSpecified;
        
        private string circuitLevelField;
        
        private bool isMultiParentField;
        
        private bool isMultiParentFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool isAllocated {
            get {
                return this.isAllocatedField;
            }
            set {
                this.isAllocatedField = value;
                this.RaisePropertyChanged("isAllocated");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isAllocatedSpecified {
            get {
                return this.isAllocatedFieldSpecified;
            }
            set {
                this.isAllocatedFieldSpecified = value;
                this.RaisePropertyChanged("isAllocatedSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool isRequired {
            get {
                return this.isRequiredField;
            }
            set {
                this.isRequiredField = value;
                this.RaisePropertyChanged("isRequired");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isRequiredSpecified {
            get {
                return this.isRequiredFieldSpecified;
            }
            set {
                this.isRequiredFieldSpecified = value;
                this.RaisePropertyChanged("isRequiredSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2, DataType="integer")]
        public string circuitLevel {
            get {
                return this.circuitLevelField;
            }
            set {
                this.circuitLevelField = value;
                this.RaisePropertyChanged("circuitLevel");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool isMultiParent {
            get {
                return this.isMultiParentField;
            }
            set {
                this.isMultiParentField = value;
                this.RaisePropertyChanged("isMultiParent");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isMultiParentSpecified {
            get {
                return this.isMultiParentFieldSpecified;
            }
            set {
                this.isMultiParentFieldSpecified = value;
                this.RaisePropertyChanged("isMultiParentSpecified");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class trafficLight : mspElectricPoint {
        
        private objectID transformerBankIDField;

        private streetLocation streetLocationField;
        
        private string ownerField;
        
        private assetData assetDataField;
        
        private objectID materialManagementAssemblyIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public objectID transformerBankID {
            get {
                return this.transformerBankIDField;
            }
            set {
                this.transformerBankIDField = value;
                this.RaisePropertyChanged("transformerBankID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public streetLocation streetLocation {
            get {
                return this.streetLocationField;
            }
            set {
                this.streetLocationField = value;
                this.RaisePropertyChanged("streetLocation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string owner {
            get {
                return this.ownerField;
            }
            set {
                this.ownerField = value;
                this.RaisePropertyChanged("owner");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public assetData assetData {
            get {
                return this.assetDataField;
            }
            set {
                this.assetDataField = value;
                this.RaisePropertyChanged("assetData");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public objectID materialManagementAssemblyID {
            get {
                return this.materialManagementAssemblyIDField;
            }
            set {
                this.materialManagementAssemblyIDField = value;
                this.RaisePropertyChanged("materialManagementAssemblyID");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class streetLocation : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string streetField;
        
        private string crossStreetField;
        
        private string cityField;
        
        private string countyField;
        
        private string stateField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string street {
            get {
                return this.streetField;
            }
            set {
                this.streetField = value;
                this.RaisePropertyChanged("street");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string crossStreet {
            get {
                return this.crossStreetField;
            }
            set {
                this.crossStreetField = value;
                this.RaisePropertyChanged("crossStreet");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string city {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
                this.RaisePropertyChanged("city");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string county {
            get {
                return this.countyField;
            }
            set {
                this.countyField = value;
                this.RaisePropertyChanged("county");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
                this.RaisePropertyChanged("state");
            }
        }

        /// <remarks/>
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class streetLight : mspElectricPoint {
        private string lightTypeField;
        
        private realPower wattageField;
        
        private float brightnessField;
        
        private bool brightnessFieldSpecified;
        
        private objectID transformerBankIDField;
        
        private assetData assetDataField;
        
        private objectID materialManagementAssemblyIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string lightType {
            get {
                return this.lightTypeField;
            }
            set {
                this.lightTypeField = value;
                this.RaisePropertyChanged("lightType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public realPower wattage {
            get {
                return this.wattageField;
            }
            set {
                this.wattageField = value;
                this.RaisePropertyChanged("wattage");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public float brightness {
            get {
                return this.brightnessField;
            }
            set {
                this.brightnessField = value;
                this.RaisePropertyChanged("brightness");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool brightnessSpecified {
            get {
                return this.brightnessFieldSpecified;
            }
            set {
                this.brightnessFieldSpecified = value;
                this.RaisePropertyChanged("brightnessSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public objectID transformerBankID {
            get {
                return this.transformerBankIDField;
            }
            set {
                this.transformerBankIDField = value;
                this.RaisePropertyChanged("transformerBankID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public assetData assetData {
            get {
                return this.assetDataField;
            }
            set {
                this.assetDataField = value;
                this.RaisePropertyChanged("assetData");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public objectID materialManagementAssemblyID {
            get {
                return this.materialManagementAssemblyIDField;
            }
            set {
                this.materialManagementAssemblyIDField = value;
                this.RaisePropertyChanged("materialManagementAssemblyID");
            }
        }
    }
}
