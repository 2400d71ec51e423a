namespace CylaVan.WebConsole.MS5 {
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class securityLightCollectionChanges : mspReferable {
        
        private securityLight[] changedSecurityLightsField;
        
        private securityLight[] createdSecurityLightsField;
        
        private objectDeletion[] deletedSecurityLightsField;

        [System.Xml.Serialization.XmlArray(Order=0)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public securityLight[] changedSecurityLights {
            get {
                return this.changedSecurityLightsField;
            }
            set {
                this.changedSecurityLightsField = value;
                this.RaisePropertyChanged("changedSecurityLights");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=1)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public securityLight[] createdSecurityLights {
            get {
                return this.createdSecurityLightsField;
            }
            set {
                this.createdSecurityLightsField = value;
                this.RaisePropertyChanged("createdSecurityLights");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=2)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public objectDeletion[] deletedSecurityLights {
            get {
                return this.deletedSecurityLightsField;
            }
            set {
                this.deletedSecurityLightsField = value;
                this.RaisePropertyChanged("deletedSecurityLights");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class schedulingResult : mspReferable {
        
        private scheduledItem[] scheduledItemField;

        [System.Xml.Serialization.XmlElementAttribute("scheduledItem", Order=0)]
        public scheduledItem[] scheduledItem {
            get {
                return this.scheduledItemField;
            }
            set {
                this.scheduledItemField = value;
                this.RaisePropertyChanged("scheduledItem");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class scheduledItem : mspExtensible {
        
        private workItemRef workItemRefField;
        
        private workSchedule workScheduleField;
        
        private assignmentDetails assignmentDetailsField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public workItemRef workItemRef {
            get {
                return this.workItemRefField;
            }
            set {
                this.workItemRefField = value;
                this.RaisePropertyChanged("workItemRef");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public workSchedule workSchedule {
            get {
                return this.workScheduleField;
            }
            set {
                this.workScheduleField = value;
                this.RaisePropertyChanged("workSchedule");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public assignmentDetails assignmentDetails {
            get {
                return this.assignmentDetailsField;
            }
            set {
                this.assignmentDetailsField = value;
                this.RaisePropertyChanged("assignmentDetails");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class SCADAPointCollectionChanges : mspReferable {
        
        private SCADAPoint[] changedSCADAPointsField;
        
        private SCADAPoint[] createdSCADAPointsField;
        
        private objectDeletion[] deletedSCADAPointsField;

        [System.Xml.Serialization.XmlArray(Order=0)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public SCADAPoint[] changedSCADAPoints {
            get {
                return this.changedSCADAPointsField;
            }
            set {
                this.changedSCADAPointsField = value;
                this.RaisePropertyChanged("changedSCADAPoints");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=1)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public SCADAPoint[] createdSCADAPoints {
            get {
                return this.createdSCADAPointsField;
            }
            set {
                this.createdSCADAPointsField = value;
                this.RaisePropertyChanged("createdSCADAPoints");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=2)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public objectDeletion[] deletedSCADAPoints {
            get {
                return this.deletedSCADAPointsField;
            }
            set {
                this.deletedSCADAPointsField = value;
                this.RaisePropertyChanged("deletedSCADAPoints");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class returnedCatalogEntries : mspReferable {
        
        private conductorEntry[] conductorEntriesField;
        
        private concentricNeutralCableEntry[] concentricNeutralCableEntriesField;
        
        private tapeShieldCableEntry[] tapeShieldCableEntriesField;
        
        private lineConstructionEntry[] lineConstructionEntriesField;
        
        private secondaryConductorEntry[] secondaryConductorEntriesField;
        
        private materialAttributes[] materialAttributesEntriesField;
        
        private lineEnvironmentalAttributes[] lineEnvironmentalAttributesEntriesField;
        
        private ROWAttributes[] rOWAttributesEntriesField;
        
        private material[] materialEntriesField;
        
        private transformerEntry[] transformerEntriesField;
        
        private regulatorEntry[] regulatorEntriesField;
        
        private breakerEntry[] breakerEntriesField;
        
        private fuseEntry[] fuseEntriesField;
        
        private recloserEntry[] recloserEntriesField;
        
        private sectionalizerEntry[] sectionalizerEntriesField;
        
        private switchEntry[] switchEntriesField;
        
        private loadMixEntry[] loadMixEntriesField;
        
        private ZsmImpedanceEntry[] zsmImpedanceEntriesField;
        
        private inductionMachineEntry[] inductionMachineEntriesField;
        
        private synchronousMachineEntry[] synchronousMachineEntriesField;

        [System.Xml.Serialization.XmlArray(Order=0)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public conductorEntry[] conductorEntries {
            get {
                return this.conductorEntriesField;
            }
            set {
                this.conductorEntriesField = value;
                this.RaisePropertyChanged("conductorEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=1)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public concentricNeutralCableEntry[] concentricNeutralCableEntries {
            get {
                return this.concentricNeutralCableEntriesField;
            }
            set {
                this.concentricNeutralCableEntriesField = value;
                this.RaisePropertyChanged("concentricNeutralCableEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=2)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public tapeShieldCableEntry[] tapeShieldCableEntries {
            get {
                return this.tapeShieldCableEntriesField;
            }
            set {
                this.tapeShieldCableEntriesField = value;
                this.RaisePropertyChanged("tapeShieldCableEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=3)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public lineConstructionEntry[] lineConstructionEntries {
            get {
                return this.lineConstructionEntriesField;
            }
            set {
                this.lineConstructionEntriesField = value;
                this.RaisePropertyChanged("lineConstructionEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=4)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public secondaryConductorEntry[] secondaryConductorEntries {
            get {
                return this.secondaryConductorEntriesField;
            }
            set {
                this.secondaryConductorEntriesField = value;
                this.RaisePropertyChanged("secondaryConductorEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=5)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public materialAttributes[] materialAttributesEntries {
            get {
                return this.materialAttributesEntriesField;
            }
            set {
                this.materialAttributesEntriesField = value;
                this.RaisePropertyChanged("materialAttributesEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=6)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public lineEnvironmentalAttributes[] lineEnvironmentalAttributesEntries {
            get {
                return this.lineEnvironmentalAttributesEntriesField;
            }
            set {
                this.lineEnvironmentalAttributesEntriesField = value;
                this.RaisePropertyChanged("lineEnvironmentalAttributesEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=7)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public ROWAttributes[] ROWAttributesEntries {
            get {
                return this.rOWAttributesEntriesField;
            }
            set {
                this.rOWAttributesEntriesField = value;
                this.RaisePropertyChanged("ROWAttributesEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=8)]
        public material[] materialEntries {
            get {
                return this.materialEntriesField;
            }
            set {
                this.materialEntriesField = value;
                this.RaisePropertyChanged("materialEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=9)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public transformerEntry[] transformerEntries {
            get {
                return this.transformerEntriesField;
            }
            set {
                this.transformerEntriesField = value;
                this.RaisePropertyChanged("transformerEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=10)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public regulatorEntry[] regulatorEntries {
            get {
                return this.regulatorEntriesField;
            }
            set {
                this.regulatorEntriesField = value;
                this.RaisePropertyChanged("regulatorEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=11)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public breakerEntry[] breakerEntries {
            get {
                return this.breakerEntriesField;
            }
            set {
                this.breakerEntriesField = value;
                this.RaisePropertyChanged("breakerEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=12)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public fuseEntry[] fuseEntries {
            get {
                return this.fuseEntriesField;
            }
            set {
                this.fuseEntriesField = value;
                this.RaisePropertyChanged("fuseEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=13)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public recloserEntry[] recloserEntries {
            get {
                return this.recloserEntriesField;
            }
            set {
                this.recloserEntriesField = value;
                this.RaisePropertyChanged("recloserEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=14)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public sectionalizerEntry[] sectionalizerEntries {
            get {
                return this.sectionalizerEntriesField;
            }
            set {
                this.sectionalizerEntriesField = value;
                this.RaisePropertyChanged("sectionalizerEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=15)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public switchEntry[] switchEntries {
            get {
                return this.switchEntriesField;
            }
            set {
                this.switchEntriesField = value;
                this.RaisePropertyChanged("switchEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=16)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public loadMixEntry[] loadMixEntries {
            get {
                return this.loadMixEntriesField;
            }
            set {
                this.loadMixEntriesField = value;
                this.RaisePropertyChanged("loadMixEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=17)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public ZsmImpedanceEntry[] ZsmImpedanceEntries {
            get {
                return this.zsmImpedanceEntriesField;
            }
            set {
                this.zsmImpedanceEntriesField = value;
                this.RaisePropertyChanged("ZsmImpedanceEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=18)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public inductionMachineEntry[] inductionMachineEntries {
            get {
                return this.inductionMachineEntriesField;
            }
            set {
                this.inductionMachineEntriesField = value;
                this.RaisePropertyChanged("inductionMachineEntries");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=19)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public synchronousMachineEntry[] synchronousMachineEntries {
            get {
                return this.synchronousMachineEntriesField;
            }
            set {
                this.synchronousMachineEntriesField = value;
                this.RaisePropertyChanged("synchronousMachineEntries");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class restoredOutage : mspReferable {
        
        private outageRef outageRefField;
        
        private System.DateTime eventTimeField;
        
        private bool callBackCustomersThatCalledField;
        
        private outageReasonList outageCauseField;
        
        private string dispatcherResponsibleField;
        
        private supplementalNote[] supplementalNotesField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public outageRef outageRef {
            get {
                return this.outageRefField;
            }
            set {
                this.outageRefField = value;
                this.RaisePropertyChanged("outageRef");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime eventTime {
            get {
                return this.eventTimeField;
            }
            set {
                this.eventTimeField = value;
                this.RaisePropertyChanged("eventTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool callBackCustomersThatCalled {
            get {
                return this.callBackCustomersThatCalledField;
            }
            set {
                this.callBackCustomersThatCalledField = value;
                this.RaisePropertyChanged("callBackCustomersThatCalled");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public outageReasonList outageCause {
            get {
                return this.outageCauseField;
            }
            set {
                this.outageCauseField = value;
                this.RaisePropertyChanged("outageCause");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string dispatcherResponsible {
            get {
                return this.dispatcherResponsibleField;
            }
            set {
                this.dispatcherResponsibleField = value;
                this.RaisePropertyChanged("dispatcherResponsible");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=5)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public supplementalNote[] supplementalNotes {
            get {
                return this.supplementalNotesField;
            }
            set {
                this.supplementalNotesField = value;
                this.RaisePropertyChanged("supplementalNotes");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class requestedNumber : mspReferable {
        
        private objectID primaryNumberField;
        
        private string secondaryNumberField;
        
        private requestedNumberType numberTypeField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public objectID primaryNumber {
            get {
                return this.primaryNumberField;
            }
            set {
                this.primaryNumberField = value;
                this.RaisePropertyChanged("primaryNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string secondaryNumber {
            get {
                return this.secondaryNumberField;
            }
            set {
                this.secondaryNumberField = value;
                this.RaisePropertyChanged("secondaryNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public requestedNumberType numberType {
            get {
                return this.numberTypeField;
            }
            set {
                this.numberTypeField = value;
                this.RaisePropertyChanged("numberType");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public partial class requestedNumberType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string otherKindField;
        
        private requestedNumberKind valueField;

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
        public requestedNumberKind Value {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class readingScheduleResult : mspReferable {
        
        private objectID readingScheduleIDField;
        
        private readingSchedulingResult resultField;
        
        private string reasonField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public objectID readingScheduleID {
            get {
                return this.readingScheduleIDField;
            }
            set {
                this.readingScheduleIDField = value;
                this.RaisePropertyChanged("readingScheduleID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public readingSchedulingResult result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
                this.RaisePropertyChanged("result");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
                this.RaisePropertyChanged("reason");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class readingObject : mspReferable {
        
        private source[] sourceListField;
        
        private meterReading[] readingListField;

        [System.Xml.Serialization.XmlArray(Order=0)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public source[] sourceList {
            get {
                return this.sourceListField;
            }
            set {
                this.sourceListField = value;
                this.RaisePropertyChanged("sourceList");
            }
        }
        
        [System.Xml.Serialization.XmlArray(Order=1)]
        [System.Xml.Serialization.XmlArrayItem(IsNullable=false)]
        public meterReading[] readingList {
            get {
                return this.readingListField;
            }
            set {
                this.readingListField = value;
                this.RaisePropertyChanged("readingList");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class source : object, System.ComponentModel.INotifyPropertyChanged {
        
        private uint sourceIDField;
        
        private bool sourceIDFieldSpecified;
        
        private quantityType quantityTypeField;
        
        private bool quantityTypeFieldSpecified;
        
        private uomKind uomField;
        
        private bool uomFieldSpecified;
        
        private accountability accountabilityField;

        private bool accountabilityFieldSpecified;
        
        private phaseAssociation phaseField;
        
        private bool phaseFieldSpecified;
        
        private string harmonicField;
        
        private transformerRatio transformerRatioField;
        
        private displayFormat displayFormatField;
        
        private bool multiplierAppliedField;
        
        private bool multiplierAppliedFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public uint sourceID {
            get {
                return this.sourceIDField;
            }
            set {
                this.sourceIDField = value;
                this.RaisePropertyChanged("sourceID");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sourceIDSpecified {
            get {
                return this.sourceIDFieldSpecified;
            }
            set {
                this.sourceIDFieldSpecified = value;
                this.RaisePropertyChanged("sourceIDSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public quantityType quantityType {
            get {
                return this.quantityTypeField;
            }
            set {
                this.quantityTypeField = value;
                this.RaisePropertyChanged("quantityType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool quantityTypeSpecified {
            get {
                return this.quantityTypeFieldSpecified;
            }
            set {
                this.quantityTypeFieldSpecified = value;
                this.RaisePropertyChanged("quantityTypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public uomKind uom {
            get {
                return this.uomField;
            }
            set {
                this.uomField = value;
                this.RaisePropertyChanged("uom");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool uomSpecified {
            get {
                return this.uomFieldSpecified;
            }
            set {
                this.uomFieldSpecified = value;
                this.RaisePropertyChanged("uomSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public accountability accountability {
            get {
                return this.accountabilityField;
            }
            set {
                this.accountabilityField = value;
                this.RaisePropertyChanged("accountability");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool accountabilitySpecified {
            get {
                return this.accountabilityFieldSpecified;
            }
            set {
                this.accountabilityFieldSpecified = value;
                this.RaisePropertyChanged("accountabilitySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public phaseAssociation phase {
            get {
                return this.phaseField;
            }
            set {
                this.phaseField = value;
                this.RaisePropertyChanged("phase");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool phaseSpecified {
            get {
                return this.phaseFieldSpecified;
            }
            set {
                this.phaseFieldSpecified = value;
                this.RaisePropertyChanged("phaseSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string harmonic {
            get {
                return this.harmonicField;
            }
            set {
                this.harmonicField = value;
                this.RaisePropertyChanged("harmonic");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public transformerRatio transformerRatio {
            get {
                return this.transformerRatioField;
            }
            set {
                this.transformerRatioField = value;
                this.RaisePropertyChanged("transformerRatio");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public displayFormat displayFormat {
            get {
                return this.displayFormatField;
            }
            set {
                this.displayFormatField = value;
                this.RaisePropertyChanged("displayFormat");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool multiplierApplied {
            get {
                return this.multiplierAppliedField;
            }
            set {
                this.multiplierAppliedField = value;
                this.RaisePropertyChanged("multiplierApplied");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool multiplierAppliedSpecified {
            get {
                return this.multiplierAppliedFieldSpecified;
            }
            set {
                this.multiplierAppliedFieldSpecified = value;
                this.RaisePropertyChanged("multiplierAppliedSpecified");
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
    public partial class transformerRatio : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool appliedField;
        
        private bool appliedFieldSpecified;
        
        private double ctField;
        
        private bool ctFieldSpecified;
        
        private double ptField;
        
        private bool ptFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool applied {
            get {
                return this.appliedField;
            }
            set {
                this.appliedField = value;
                this.RaisePropertyChanged("applied");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool appliedSpecified {
            get {
                return this.appliedFieldSpecified;
            }
            set {
                this.appliedFieldSpecified = value;
                this.RaisePropertyChanged("appliedSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public double ct {
            get {
                return this.ctField;
            }
            set {
                this.ctField = value;
                this.RaisePropertyChanged("ct");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ctSpecified {
            get {
                return this.ctFieldSpecified;
            }
            set {
                this.ctFieldSpecified = value;
                this.RaisePropertyChanged("ctSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public double pt {
            get {
                return this.ptField;
            }
            set {
                this.ptField = value;
                this.RaisePropertyChanged("pt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ptSpecified {
            get {
                return this.ptFieldSpecified;
            }
            set {
                this.ptFieldSpecified = value;
                this.RaisePropertyChanged("ptSpecified");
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
    public partial class displayFormat : mspExtensible {
        
        private bool supressLeadingZeroField;
        
        private bool supressLeadingZeroFieldSpecified;
        
        private byte numberOfDigitsField;
        
        private bool numberOfDigitsFieldSpecified;
        
        private byte precisionField;
        
        private bool precisionFieldSpecified;
        
        private double displayMultiplierField;

        private bool displayMultiplierFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool supressLeadingZero {
            get {
                return this.supressLeadingZeroField;
            }
            set {
                this.supressLeadingZeroField = value;
                this.RaisePropertyChanged("supressLeadingZero");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool supressLeadingZeroSpecified {
            get {
                return this.supressLeadingZeroFieldSpecified;
            }
            set {
                this.supressLeadingZeroFieldSpecified = value;
                this.RaisePropertyChanged("supressLeadingZeroSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public byte numberOfDigits {
            get {
                return this.numberOfDigitsField;
            }
            set {
                this.numberOfDigitsField = value;
                this.RaisePropertyChanged("numberOfDigits");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numberOfDigitsSpecified {
            get {
                return this.numberOfDigitsFieldSpecified;
            }
            set {
                this.numberOfDigitsFieldSpecified = value;
                this.RaisePropertyChanged("numberOfDigitsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public byte precision {
            get {
                return this.precisionField;
            }
            set {
                this.precisionField = value;
                this.RaisePropertyChanged("precision");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool precisionSpecified {
            get {
                return this.precisionFieldSpecified;
            }
            set {
                this.precisionFieldSpecified = value;
                this.RaisePropertyChanged("precisionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public double displayMultiplier {
            get {
                return this.displayMultiplierField;
            }
            set {
                this.displayMultiplierField = value;
                this.RaisePropertyChanged("displayMultiplier");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool displayMultiplierSpecified {
            get {
                return this.displayMultiplierFieldSpecified;
            }
            set {
                this.displayMultiplierFieldSpecified = value;
                this.RaisePropertyChanged("displayMultiplierSpecified");
            }
        }
    }
}
