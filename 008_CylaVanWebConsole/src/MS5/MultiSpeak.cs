namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class thermostat : mspAsset {

        private string deviceTypeField;

        private module[] moduleListField;

        private utilityInfo utilityInfoField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string deviceType {
            get {
                return this.deviceTypeField;
            }
            set {
                this.deviceTypeField = value;
                this.RaisePropertyChanged("deviceType");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public module[] moduleList {
            get {
                return this.moduleListField;
            }
            set {
                this.moduleListField = value;
                this.RaisePropertyChanged("moduleList");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public utilityInfo utilityInfo {
            get {
                return this.utilityInfoField;
            }
            set {
                this.utilityInfoField = value;
                this.RaisePropertyChanged("utilityInfo");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/commonTypes")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class utilityInfo : mspExtensible {

        private string ownerField;

        private objectID serviceLocationIDField;

        private servicePointID servicePointIDField;

        private objectID accountIDField;

        private objectID customerIDField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public objectID serviceLocationID {
            get {
                return this.serviceLocationIDField;
            }
            set {
                this.serviceLocationIDField = value;
                this.RaisePropertyChanged("serviceLocationID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public servicePointID servicePointID {
            get {
                return this.servicePointIDField;
            }
            set {
                this.servicePointIDField = value;
                this.RaisePropertyChanged("servicePointID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public objectID accountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
                this.RaisePropertyChanged("accountID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public objectID customerID {
            get {
                return this.customerIDField;
            }
            set {
                this.customerIDField = value;
                this.RaisePropertyChanged("customerID");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class surgeArrestor : mspAsset {

        private voltage ratedVoltageField;

        private voltage continuousOperatingVoltageField;

        private current nominalDischargeCurrentField;

        private lineDischargeClass lineDischargeClassField;

        private bool lineDischargeClassFieldSpecified;

        private voltage impulseWithstandField;

        private length creepageDistanceField;

        private length flashOverDistanceField;

        private current leakageCurrentField;

        private objectID materialManagementAssemblyIDField;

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
        public voltage continuousOperatingVoltage {
            get {
                return this.continuousOperatingVoltageField;
            }
            set {
                this.continuousOperatingVoltageField = value;
                this.RaisePropertyChanged("continuousOperatingVoltage");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public current nominalDischargeCurrent {
            get {
                return this.nominalDischargeCurrentField;
            }
            set {
                this.nominalDischargeCurrentField = value;
                this.RaisePropertyChanged("nominalDischargeCurrent");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public lineDischargeClass lineDischargeClass {
            get {
                return this.lineDischargeClassField;
            }
            set {
                this.lineDischargeClassField = value;
                this.RaisePropertyChanged("lineDischargeClass");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lineDischargeClassSpecified {
            get {
                return this.lineDischargeClassFieldSpecified;
            }
            set {
                this.lineDischargeClassFieldSpecified = value;
                this.RaisePropertyChanged("lineDischargeClassSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public voltage impulseWithstand {
            get {
                return this.impulseWithstandField;
            }
            set {
                this.impulseWithstandField = value;
                this.RaisePropertyChanged("impulseWithstand");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public length creepageDistance {
            get {
                return this.creepageDistanceField;
            }
            set {
                this.creepageDistanceField = value;
                this.RaisePropertyChanged("creepageDistance");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public length flashOverDistance {
            get {
                return this.flashOverDistanceField;
            }
            set {
                this.flashOverDistanceField = value;
                this.RaisePropertyChanged("flashOverDistance");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public current leakageCurrent {
            get {
                return this.leakageCurrentField;
            }
            set {
                this.leakageCurrentField = value;
                this.RaisePropertyChanged("leakageCurrent");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/commonTypes")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class length : System.ComponentModel.INotifyPropertyChanged {

        private lengthUnits unitsField;

        private bool unitsFieldSpecified;

        private float valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public lengthUnits units {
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class substation : mspAsset {

        private PolygonType gMLPolygonField;

        private PointType gMLLocationField;

        private genericAnnotationFeature[] annotationListField;

        private voltage busVoltsField;

        private voltage nominalVoltsField;

        private VoltageLevel[] voltageLevelsField;

        private feeder[] feedersField;

        private objectRef[] contentsItemsField;

        private Bay[] baysField;

        private objectRef regionIDField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PolygonType GMLPolygon {
            get {
                return this.gMLPolygonField;
            }
            set {
                this.gMLPolygonField = value;
                this.RaisePropertyChanged("GMLPolygon");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public PointType GMLLocation {
            get {
                return this.gMLLocationField;
            }
            set {
                this.gMLLocationField = value;
                this.RaisePropertyChanged("GMLLocation");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public genericAnnotationFeature[] annotationList {
            get {
                return this.annotationListField;
            }
            set {
                this.annotationListField = value;
                this.RaisePropertyChanged("annotationList");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public voltage busVolts {
            get {
                return this.busVoltsField;
            }
            set {
                this.busVoltsField = value;
                this.RaisePropertyChanged("busVolts");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public voltage nominalVolts {
            get {
                return this.nominalVoltsField;
            }
            set {
                this.nominalVoltsField = value;
                this.RaisePropertyChanged("nominalVolts");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=5)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public VoltageLevel[] voltageLevels {
            get {
                return this.voltageLevelsField;
            }
            set {
                this.voltageLevelsField = value;
                this.RaisePropertyChanged("voltageLevels");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=6)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public feeder[] feeders {
            get {
                return this.feedersField;
            }
            set {
                this.feedersField = value;
                this.RaisePropertyChanged("feeders");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=7)]
        [System.Xml.Serialization.XmlArrayItemAttribute("contentsItem", Namespace="http://www.multispeak.org/V5.0/commonTypes", IsNullable=false)]
        public objectRef[] contentsItems {
            get {
                return this.contentsItemsField;
            }
            set {
                this.contentsItemsField = value;
                this.RaisePropertyChanged("contentsItems");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=8)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Bay[] bays {
            get {
                return this.baysField;
            }
            set {
                this.baysField = value;
                this.RaisePropertyChanged("bays");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public objectRef regionID {
            get {
                return this.regionIDField;
            }
            set {
                this.regionIDField = value;
                this.RaisePropertyChanged("regionID");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class genericAnnotationFeature : mspPointObject {

        private string annotationField;

        private string featureTypeField;

        private float scaleField;

        private bool scaleFieldSpecified;

        private string styleNameField;

        private string featureSubtypeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string annotation {
            get {
                return this.annotationField;
            }
            set {
                this.annotationField = value;
                this.RaisePropertyChanged("annotation");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string featureType {
            get {
                return this.featureTypeField;
            }
            set {
                this.featureTypeField = value;
                this.RaisePropertyChanged("featureType");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public float scale {
            get {
                return this.scaleField;
            }
            set {
                this.scaleField = value;
                this.RaisePropertyChanged("scale");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool scaleSpecified {
            get {
                return this.scaleFieldSpecified;
            }
            set {
                this.scaleFieldSpecified = value;
                this.RaisePropertyChanged("scaleSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string styleName {
            get {
                return this.styleNameField;
            }
            set {
                this.styleNameField = value;
                this.RaisePropertyChanged("styleName");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string featureSubtype {
            get {
                return this.featureSubtypeField;
            }
            set {
                this.featureSubtypeField = value;
                this.RaisePropertyChanged("featureSubtype");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(secondaryJunctionBox))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCADAPoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(riser))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(primaryCabinet))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(serviceLocation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(premises))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(powerSystemDevice))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(pole))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspConnectivityPoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspUsagePoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspWaterUsagePoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(waterServicePoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspPropaneUsagePoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(propaneServicePoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspOtherUsagePoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(otherServicePoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspGasUsagePoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(gasServicePoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspElectricUsagePoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(electricServicePoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(electricMeteringPoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspElectricPoint))]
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(measurementDevice))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(loadManagementDevice))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(genericPointFeature))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(genericAnnotationFeature))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public abstract partial class mspPointObject : mspObject {

        private PointType gMLLocationField;

        private GPSLocation gPSLocationField;

        private string gridLocationField;

        private angleInDegrees rotationField;

        private locationInformation locationInformationField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PointType GMLLocation {
            get {
                return this.gMLLocationField;
            }
            set {
                this.gMLLocationField = value;
                this.RaisePropertyChanged("GMLLocation");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public GPSLocation GPSLocation {
            get {
                return this.gPSLocationField;
            }
            set {
                this.gPSLocationField = value;
                this.RaisePropertyChanged("GPSLocation");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string gridLocation {
            get {
                return this.gridLocationField;
            }
            set {
                this.gridLocationField = value;
                this.RaisePropertyChanged("gridLocation");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public angleInDegrees rotation {
            get {
                return this.rotationField;
            }
            set {
                this.rotationField = value;
                this.RaisePropertyChanged("rotation");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public locationInformation locationInformation {
            get {
                return this.locationInformationField;
            }
            set {
                this.locationInformationField = value;
                this.RaisePropertyChanged("locationInformation");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/commonTypes")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class angleInDegrees : System.ComponentModel.INotifyPropertyChanged {

        private degreeUnits unitsField;

        private bool unitsFieldSpecified;

        private float valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public degreeUnits units {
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class secondaryJunctionBox : mspPointObject {

        private string junctionBoxTypeField;

        private assetData assetDataField;

        private objectID materialManagementAssemblyIDField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string junctionBoxType {
            get {
                return this.junctionBoxTypeField;
            }
            set {
                this.junctionBoxTypeField = value;
                this.RaisePropertyChanged("junctionBoxType");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class assetData : mspExtensible {

        private assetType assetTypeField;

        private assetStatus assetStatusField;

        private assetDetails assetDetailsField;

        private actionChoice actionChoiceField;

        private assetHistoryEvent[] assetHistoryEventsField;

        private assetLocation assetLocationField;

        private assetLocationHistoryItem[] assetLocationHistoryItemsField;

        private organizationAssociation[] organizationAssociationsField;

        private attachment[] attachmentsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public assetType assetType {
            get {
                return this.assetTypeField;
            }
            set {
                this.assetTypeField = value;
                this.RaisePropertyChanged("assetType");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public assetStatus assetStatus {
            get {
                return this.assetStatusField;
            }
            set {
                this.assetStatusField = value;
                this.RaisePropertyChanged("assetStatus");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public assetDetails assetDetails {
            get {
                return this.assetDetailsField;
            }
            set {
                this.assetDetailsField = value;
                this.RaisePropertyChanged("assetDetails");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public actionChoice actionChoice {
            get {
                return this.actionChoiceField;
            }
            set {
                this.actionChoiceField = value;
                this.RaisePropertyChanged("actionChoice");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public assetHistoryEvent[] assetHistoryEvents {
            get {
                return this.assetHistoryEventsField;
            }
            set {
                this.assetHistoryEventsField = value;
                this.RaisePropertyChanged("assetHistoryEvents");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public assetLocation assetLocation {
            get {
                return this.assetLocationField;
            }
            set {
                this.assetLocationField = value;
                this.RaisePropertyChanged("assetLocation");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=6)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public assetLocationHistoryItem[] assetLocationHistoryItems {
            get {
                return this.assetLocationHistoryItemsField;
            }
            set {
                this.assetLocationHistoryItemsField = value;
                this.RaisePropertyChanged("assetLocationHistoryItems");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=7)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public organizationAssociation[] organizationAssociations {
            get {
                return this.organizationAssociationsField;
            }
            set {
                this.organizationAssociationsField = value;
                this.RaisePropertyChanged("organizationAssociations");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=8)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public attachment[] attachments {
            get {
                return this.attachmentsField;
            }
            set {
                this.attachmentsField = value;
                this.RaisePropertyChanged("attachments");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class SCADAPoint : mspPointObject {

        private SCADAPointType sCADAPointTypeField;

        private objectID spatialFeatureIDField;

        private spatialFeatureType spatialFeatureTypeField;

        private string descriptionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SCADAPointType SCADAPointType {
            get {
                return this.sCADAPointTypeField;
            }
            set {
                this.sCADAPointTypeField = value;
                this.RaisePropertyChanged("SCADAPointType");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public objectID spatialFeatureID {
            get {
                return this.spatialFeatureIDField;
            }
            set {
                this.spatialFeatureIDField = value;
                this.RaisePropertyChanged("spatialFeatureID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public spatialFeatureType spatialFeatureType {
            get {
                return this.spatialFeatureTypeField;
            }
            set {
                this.spatialFeatureTypeField = value;
                this.RaisePropertyChanged("spatialFeatureType");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("description");
            }
        }
    }
}
