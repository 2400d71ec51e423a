namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class assetContainer : mspReferable {
        
        private object itemField;
        
        [System.Xml.Serialization.XmlElementAttribute("concreteAssets", typeof(concreteAssets), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("genericAssets", typeof(assets), Order=0)]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class concreteAssets : mspExtensible {
        
        private ACLineSegment[] aCLineSegmentsField;
        
        private anchor[] anchorsField;
        
        private breaker[] breakersField;
        
        private capacitor[] capacitorsField;
        
        private capacitorBank[] capacitorBanksField;
        
        private capacitorBankSwitch[] capacitorBankSwitchesField;
        
        private CDDevice[] cDDevicesField;
        
        private conduit[] conduitsField;
        
        private elbow[] elbowsField;
        
        private electricMeter[] electricMetersField;
        
        private equipmentItem[] equipmentField;
        
        private fuse[] fusesField;
        
        private gasMeter[] gasMetersField;
        
        private guy[] guysField;
        
        private inductionMachine[] inductionMachinesField;
        
        private loadManagementDevice[] loadManagementDevicesField;
        
        private locationTrackingDevice locationTrackingDeviceField;
        
        private measurementDevice[] measurementDevicesField;
        
        private meterBase[] meterBasesField;
        
        private module[] modulesField;
        
        private otherMeter[] otherMetersField;
        
        private overcurrentDeviceBank[] overcurrentDeviceBanksField;
        
        private parcel[] parcelsField;
        
        private pole[] polesField;
        
        private powerMonitor[] powerMonitorsField;
        
        private powerSystemDevice[] powerSystemDevicesField;
        
        private premisesDisplay[] premisesDisplaysField;
        
        private primaryCabinet[] primaryCabinetsField;
        
        private propaneMeter[] propaneMetersField;
        
        private recloser[] reclosersField;
        
        private regulator[] regulatorsField;
        
        private regulatorBank[] regulatorBanksField;
        
        private riser[] risersField;
        
        private secondaryJunctionBox[] secondaryJunctionBoxesField;
        
        private sectionalizer[] sectionalizersField;
        
        private securityLight[] securityLightsField;
        
        private streetLight[] streetLightsField;
        
        private substation[] substationsField;
        
        private surgeArrestor[] surgeArrestorsField;
        
        private @switch[] switchesField;
        
        private switchingDeviceBank[] switchingDeviceBanksField;
        
        private synchronousMachine[] synchronousMachinesField;
        
        private trafficLight[] trafficLightsField;
        
        private transformer[] transformersField;
        
        private transformerBank[] transformerBanksField;
        
        private equipmentItem[] vehiclesField;
        
        private waterMeter[] waterMetersField;
        
        private CIMObjectList cIMObjectListField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ACLineSegment[] ACLineSegments {
            get {
                return this.aCLineSegmentsField;
            }
            set {
                this.aCLineSegmentsField = value;
                this.RaisePropertyChanged("ACLineSegments");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public anchor[] anchors {
            get {
                return this.anchorsField;
            }
            set {
                this.anchorsField = value;
                this.RaisePropertyChanged("anchors");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public breaker[] breakers {
            get {
                return this.breakersField;
            }
            set {
                this.breakersField = value;
                this.RaisePropertyChanged("breakers");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public capacitor[] capacitors {
            get {
                return this.capacitorsField;
            }
            set {
                this.capacitorsField = value;
                this.RaisePropertyChanged("capacitors");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public capacitorBank[] capacitorBanks {
            get {
                return this.capacitorBanksField;
            }
            set {
                this.capacitorBanksField = value;
                this.RaisePropertyChanged("capacitorBanks");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=5)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public capacitorBankSwitch[] capacitorBankSwitches {
            get {
                return this.capacitorBankSwitchesField;
            }
            set {
                this.capacitorBankSwitchesField = value;
                this.RaisePropertyChanged("capacitorBankSwitches");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=6)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public CDDevice[] CDDevices {
            get {
                return this.cDDevicesField;
            }
            set {
                this.cDDevicesField = value;
                this.RaisePropertyChanged("CDDevices");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=7)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public conduit[] conduits {
            get {
                return this.conduitsField;
            }
            set {
                this.conduitsField = value;
                this.RaisePropertyChanged("conduits");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=8)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public elbow[] elbows {
            get {
                return this.elbowsField;
            }
            set {
                this.elbowsField = value;
                this.RaisePropertyChanged("elbows");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=9)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public electricMeter[] electricMeters {
            get {
                return this.electricMetersField;
            }
            set {
                this.electricMetersField = value;
                this.RaisePropertyChanged("electricMeters");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=10)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public equipmentItem[] equipment {
            get {
                return this.equipmentField;
            }
            set {
                this.equipmentField = value;
                this.RaisePropertyChanged("equipment");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=11)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public fuse[] fuses {
            get {
                return this.fusesField;
            }
            set {
                this.fusesField = value;
                this.RaisePropertyChanged("fuses");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=12)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public gasMeter[] gasMeters {
            get {
                return this.gasMetersField;
            }
            set {
                this.gasMetersField = value;
                this.RaisePropertyChanged("gasMeters");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=13)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public guy[] guys {
            get {
                return this.guysField;
            }
            set {
                this.guysField = value;
                this.RaisePropertyChanged("guys");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=14)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public inductionMachine[] inductionMachines {
            get {
                return this.inductionMachinesField;
            }
            set {
                this.inductionMachinesField = value;
                this.RaisePropertyChanged("inductionMachines");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=15)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public loadManagementDevice[] loadManagementDevices {
            get {
                return this.loadManagementDevicesField;
            }
            set {
                this.loadManagementDevicesField = value;
                this.RaisePropertyChanged("loadManagementDevices");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public locationTrackingDevice locationTrackingDevice {
            get {
                return this.locationTrackingDeviceField;
            }
            set {
                this.locationTrackingDeviceField = value;
                this.RaisePropertyChanged("locationTrackingDevice");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=17)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public measurementDevice[] measurementDevices {
            get {
                return this.measurementDevicesField;
            }
            set {
                this.measurementDevicesField = value;
                this.RaisePropertyChanged("measurementDevices");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=18)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public meterBase[] meterBases {
            get {
                return this.meterBasesField;
            }
            set {
                this.meterBasesField = value;
                this.RaisePropertyChanged("meterBases");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=19)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public module[] modules {
            get {
                return this.modulesField;
            }
            set {
                this.modulesField = value;
                this.RaisePropertyChanged("modules");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=20)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public otherMeter[] otherMeters {
            get {
                return this.otherMetersField;
            }
            set {
                this.otherMetersField = value;
                this.RaisePropertyChanged("otherMeters");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=21)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public overcurrentDeviceBank[] overcurrentDeviceBanks {
            get {
                return this.overcurrentDeviceBanksField;
            }
            set {
                this.overcurrentDeviceBanksField = value;
                this.RaisePropertyChanged("overcurrentDeviceBanks");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=22)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public parcel[] parcels {
            get {
                return this.parcelsField;
            }
            set {
                this.parcelsField = value;
                this.RaisePropertyChanged("parcels");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=23)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public pole[] poles {
            get {
                return this.polesField;
            }
            set {
                this.polesField = value;
                this.RaisePropertyChanged("poles");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=24)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public powerMonitor[] powerMonitors {
            get {
                return this.powerMonitorsField;
            }
            set {
                this.powerMonitorsField = value;
                this.RaisePropertyChanged("powerMonitors");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=25)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public powerSystemDevice[] powerSystemDevices {
            get {
                return this.powerSystemDevicesField;
            }
            set {
                this.powerSystemDevicesField = value;
                this.RaisePropertyChanged("powerSystemDevices");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=26)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public premisesDisplay[] premisesDisplays {
            get {
                return this.premisesDisplaysField;
            }
            set {
                this.premisesDisplaysField = value;
                this.RaisePropertyChanged("premisesDisplays");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=27)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public primaryCabinet[] primaryCabinets {
            get {
                return this.primaryCabinetsField;
            }
            set {
                this.primaryCabinetsField = value;
                this.RaisePropertyChanged("primaryCabinets");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=28)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public propaneMeter[] propaneMeters {
            get {
                return this.propaneMetersField;
            }
            set {
                this.propaneMetersField = value;
                this.RaisePropertyChanged("propaneMeters");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=29)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public recloser[] reclosers {
            get {
                return this.reclosersField;
            }
            set {
                this.reclosersField = value;
                this.RaisePropertyChanged("reclosers");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=30)]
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
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=31)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public regulatorBank[] regulatorBanks {
            get {
                return this.regulatorBanksField;
            }
            set {
                this.regulatorBanksField = value;
                this.RaisePropertyChanged("regulatorBanks");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=32)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public riser[] risers {
            get {
                return this.risersField;
            }
            set {
                this.risersField = value;
                this.RaisePropertyChanged("risers");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=33)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public secondaryJunctionBox[] secondaryJunctionBoxes {
            get {
                return this.secondaryJunctionBoxesField;
            }
            set {
                this.secondaryJunctionBoxesField = value;
                this.RaisePropertyChanged("secondaryJunctionBoxes");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=34)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public sectionalizer[] sectionalizers {
            get {
                return this.sectionalizersField;
            }
            set {
                this.sectionalizersField = value;
                this.RaisePropertyChanged("sectionalizers");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=35)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public securityLight[] securityLights {
            get {
                return this.securityLightsField;
            }
            set {
                this.securityLightsField = value;
                this.RaisePropertyChanged("securityLights");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=36)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public streetLight[] streetLights {
            get {
                return this.streetLightsField;
            }
            set {
                this.streetLightsField = value;
                this.RaisePropertyChanged("streetLights");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=37)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public substation[] substations {
            get {
                return this.substationsField;
            }
            set {
                this.substationsField = value;
                this.RaisePropertyChanged("substations");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=38)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public surgeArrestor[] surgeArrestors {
            get {
                return this.surgeArrestorsField;
            }
            set {
                this.surgeArrestorsField = value;
                this.RaisePropertyChanged("surgeArrestors");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=39)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public @switch[] switches {
            get {
                return this.switchesField;
            }
            set {
                this.switchesField = value;
                this.RaisePropertyChanged("switches");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=40)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public switchingDeviceBank[] switchingDeviceBanks {
            get {
                return this.switchingDeviceBanksField;
            }
            set {
                this.switchingDeviceBanksField = value;
                this.RaisePropertyChanged("switchingDeviceBanks");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=41)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public synchronousMachine[] synchronousMachines {
            get {
                return this.synchronousMachinesField;
            }
            set {
                this.synchronousMachinesField = value;
                this.RaisePropertyChanged("synchronousMachines");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=42)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public trafficLight[] trafficLights {
            get {
                return this.trafficLightsField;
            }
            set {
                this.trafficLightsField = value;
                this.RaisePropertyChanged("trafficLights");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=43)]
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
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=44)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public transformerBank[] transformerBanks {
            get {
                return this.transformerBanksField;
            }
            set {
                this.transformerBanksField = value;
                this.RaisePropertyChanged("transformerBanks");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=45)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public equipmentItem[] vehicles {
            get {
                return this.vehiclesField;
            }
            set {
                this.vehiclesField = value;
                this.RaisePropertyChanged("vehicles");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=46)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public waterMeter[] waterMeters {
            get {
                return this.waterMetersField;
            }
            set {
                this.waterMetersField = value;
                this.RaisePropertyChanged("waterMeters");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=47)]
        public CIMObjectList CIMObjectList {
            get {
                return this.cIMObjectListField;
            }
            set {
                this.cIMObjectListField = value;
                this.RaisePropertyChanged("CIMObjectList");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class assets : object, System.ComponentModel.INotifyPropertyChanged {
        
        private asset[] assetField;
        
        [System.Xml.Serialization.XmlElementAttribute("asset", Order=0)]
        public asset[] asset {
            get {
                return this.assetField;
            }
            set {
                this.assetField = value;
                this.RaisePropertyChanged("asset");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class assetCollectionChanges : mspReferable {
        
        private assetContainer changedAssetContainerField;
        
        private assetContainer createdAssetContainerField;
        
        private objectDeletion[] deletedAssetContainerField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public assetContainer changedAssetContainer {
            get {
                return this.changedAssetContainerField;
            }
            set {
                this.changedAssetContainerField = value;
                this.RaisePropertyChanged("changedAssetContainer");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public assetContainer createdAssetContainer {
            get {
                return this.createdAssetContainerField;
            }
            set {
                this.createdAssetContainerField = value;
                this.RaisePropertyChanged("createdAssetContainer");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public objectDeletion[] deletedAssetContainer {
            get {
                return this.deletedAssetContainerField;
            }
            set {
                this.deletedAssetContainerField = value;
                this.RaisePropertyChanged("deletedAssetContainer");
            }
        }
    }
}
