#pragma warning disable 1591

namespace CylaVan.WebConsole.MS5 {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class outageReportingCode : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string reportingBodyField;
        
        private string reportingGroupingField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string reportingBody {
            get {
                return this.reportingBodyField;
            }
            set {
                this.reportingBodyField = value;
                this.RaisePropertyChanged("reportingBody");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string reportingGrouping {
            get {
                return this.reportingGroupingField;
            }
            set {
                this.reportingGroupingField = value;
                this.RaisePropertyChanged("reportingGrouping");
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class outageMerge : mspObject {
        
        private System.DateTime timeStampField;
        
        private outageRef[] deletedOutagesField;
        
        private string mergeReasonField;
        
        private mergedOutage mergedOutageField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.DateTime timeStamp {
            get {
                return this.timeStampField;
            }
            set {
                this.timeStampField = value;
                this.RaisePropertyChanged("timeStamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("deletedOutage", IsNullable=false)]
        public outageRef[] deletedOutages {
            get {
                return this.deletedOutagesField;
            }
            set {
                this.deletedOutagesField = value;
                this.RaisePropertyChanged("deletedOutages");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mergeReason {
            get {
                return this.mergeReasonField;
            }
            set {
                this.mergeReasonField = value;
                this.RaisePropertyChanged("mergeReason");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public mergedOutage mergedOutage {
            get {
                return this.mergedOutageField;
            }
            set {
                this.mergedOutageField = value;
                this.RaisePropertyChanged("mergedOutage");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class mergedOutage : object, System.ComponentModel.INotifyPropertyChanged {
        
        private mspOutage itemField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cableOutage", typeof(cableOutage), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("electricOutage", typeof(electricOutage), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("gasOutage", typeof(gasOutage), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("internetOutage", typeof(internetOutage), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("otherOutage", typeof(otherOutage), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("telecomOutage", typeof(telecomOutage), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("waterOutage", typeof(waterOutage), Order=0)]
        public mspOutage Item {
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class meterExchanges : mspObject {
        
        private electricMeterExchange[] electricMeterExchangesField;
        
        private gasMeterExchange[] gasMeterExchangesField;
        
        private waterMeterExchange[] waterMeterExchangesField;
        
        private propaneMeterExchange[] propaneMeterExchangesField;
        
        private otherMeterExchange[] otherMeterExchangesField;
        
        private ppmMeterExchange[] ppmMeterExchangesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public electricMeterExchange[] electricMeterExchanges {
            get {
                return this.electricMeterExchangesField;
            }
            set {
                this.electricMeterExchangesField = value;
                this.RaisePropertyChanged("electricMeterExchanges");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public gasMeterExchange[] gasMeterExchanges {
            get {
                return this.gasMeterExchangesField;
            }
            set {
                this.gasMeterExchangesField = value;
                this.RaisePropertyChanged("gasMeterExchanges");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public waterMeterExchange[] waterMeterExchanges {
            get {
                return this.waterMeterExchangesField;
            }
            set {
                this.waterMeterExchangesField = value;
                this.RaisePropertyChanged("waterMeterExchanges");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public propaneMeterExchange[] propaneMeterExchanges {
            get {
                return this.propaneMeterExchangesField;
            }
            set {
                this.propaneMeterExchangesField = value;
                this.RaisePropertyChanged("propaneMeterExchanges");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public otherMeterExchange[] otherMeterExchanges {
            get {
                return this.otherMeterExchangesField;
            }
            set {
                this.otherMeterExchangesField = value;
                this.RaisePropertyChanged("otherMeterExchanges");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=5)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ppmMeterExchange[] ppmMeterExchanges {
            get {
                return this.ppmMeterExchangesField;
            }
            set {
                this.ppmMeterExchangesField = value;
                this.RaisePropertyChanged("ppmMeterExchanges");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class electricMeterExchange : mspMeterExchange {
        
        private electricMeter existingMeterField;
        
        private electricMeter replacementMeterField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public electricMeter existingMeter {
            get {
                return this.existingMeterField;
            }
            set {
                this.existingMeterField = value;
                this.RaisePropertyChanged("existingMeter");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public electricMeter replacementMeter {
            get {
                return this.replacementMeterField;
            }
            set {
                this.replacementMeterField = value;
                this.RaisePropertyChanged("replacementMeter");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(waterMeterExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(propaneMeterExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ppmMeterExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(otherMeterExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(gasMeterExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(electricMeterExchange))]
    public abstract class mspMeterExchange : mspEvent {
        
        private objectID serviceLocationIDField;
        
        private servicePointID servicePointIDField;
        
        private meterReading outMeterReadingField;
        
        private meterReading inMeterReadingField;
        
        private System.DateTime lastReadDateField;
        
        private bool lastReadDateFieldSpecified;
        
        private meterReading lastReadingField;
        
        private consumptionItem[] averageConsumptionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public meterReading outMeterReading {
            get {
                return this.outMeterReadingField;
            }
            set {
                this.outMeterReadingField = value;
                this.RaisePropertyChanged("outMeterReading");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public meterReading inMeterReading {
            get {
                return this.inMeterReadingField;
            }
            set {
                this.inMeterReadingField = value;
                this.RaisePropertyChanged("inMeterReading");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public System.DateTime lastReadDate {
            get {
                return this.lastReadDateField;
            }
            set {
                this.lastReadDateField = value;
                this.RaisePropertyChanged("lastReadDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lastReadDateSpecified {
            get {
                return this.lastReadDateFieldSpecified;
            }
            set {
                this.lastReadDateFieldSpecified = value;
                this.RaisePropertyChanged("lastReadDateSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public meterReading lastReading {
            get {
                return this.lastReadingField;
            }
            set {
                this.lastReadingField = value;
                this.RaisePropertyChanged("lastReading");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=6)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public consumptionItem[] averageConsumption {
            get {
                return this.averageConsumptionField;
            }
            set {
                this.averageConsumptionField = value;
                this.RaisePropertyChanged("averageConsumption");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class consumptionItem : mspExtensible {
        
        private readingValue readingValueField;
        
        private timePeriod periodOfUseField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public readingValue readingValue {
            get {
                return this.readingValueField;
            }
            set {
                this.readingValueField = value;
                this.RaisePropertyChanged("readingValue");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public timePeriod periodOfUse {
            get {
                return this.periodOfUseField;
            }
            set {
                this.periodOfUseField = value;
                this.RaisePropertyChanged("periodOfUse");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class waterMeterExchange : mspMeterExchange {
        
        private waterMeter existingMeterField;
        
        private waterMeter replacementMeterField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public waterMeter existingMeter {
            get {
                return this.existingMeterField;
            }
            set {
                this.existingMeterField = value;
                this.RaisePropertyChanged("existingMeter");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public waterMeter replacementMeter {
            get {
                return this.replacementMeterField;
            }
            set {
                this.replacementMeterField = value;
                this.RaisePropertyChanged("replacementMeter");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class propaneMeterExchange : mspMeterExchange {
        
        private propaneMeter existingMeterField;
        
        private propaneMeter replacementMeterField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public propaneMeter existingMeter {
            get {
                return this.existingMeterField;
            }
            set {
                this.existingMeterField = value;
                this.RaisePropertyChanged("existingMeter");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public propaneMeter replacementMeter {
            get {
                return this.replacementMeterField;
            }
            set {
                this.replacementMeterField = value;
                this.RaisePropertyChanged("replacementMeter");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class ppmMeterExchange : mspMeterExchange {
        
        private objectID ppmLocationIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public objectID ppmLocationID {
            get {
                return this.ppmLocationIDField;
            }
            set {
                this.ppmLocationIDField = value;
                this.RaisePropertyChanged("ppmLocationID");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class otherMeterExchange : mspMeterExchange {
        
        private otherMeter existingMeterField;
        
        private otherMeter replacementMeterField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public otherMeter existingMeter {
            get {
                return this.existingMeterField;
            }
            set {
                this.existingMeterField = value;
                this.RaisePropertyChanged("existingMeter");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public otherMeter replacementMeter {
            get {
                return this.replacementMeterField;
            }
            set {
                this.replacementMeterField = value;
                this.RaisePropertyChanged("replacementMeter");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class gasMeterExchange : mspMeterExchange {
        
        private gasMeter existingMeterField;
        
        private gasMeter replacementMeterField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public gasMeter existingMeter {
            get {
                return this.existingMeterField;
            }
            set {
                this.existingMeterField = value;
                this.RaisePropertyChanged("existingMeter");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public gasMeter replacementMeter {
            get {
                return this.replacementMeterField;
            }
            set {
                this.replacementMeterField = value;
                this.RaisePropertyChanged("replacementMeter");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(shortCircuitAnalysisResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(loadFlowResult))]
    public abstract class mspResultsBase : mspObject {
        
        private resultsType resultsTypeField;
        
        private string sourceField;
        
        private substationRef substationRefField;
        
        private objectRef feederRefField;
        
        private networkModelRef networkModelRefField;
        
        private networkModelRef parentIDField;
        
        private phaseCode phaseCodeField;
        
        private bool phaseCodeFieldSpecified;
        
        private loadConnection loadConnectionField;
        
        private bool loadConnectionFieldSpecified;
        
        private objectRef equipmentRefField;
        
        private length distanceFromSourceField;
        
        private length sectionLengthField;
        
        private voltage baseVoltageAField;
        
        private voltage baseVoltageBField;
        
        private voltage baseVoltageCField;
        
        private voltage baseVoltageBalancedField;
        
        private apparentPower basePowerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public resultsType resultsType {
            get {
                return this.resultsTypeField;
            }
            set {
                this.resultsTypeField = value;
                this.RaisePropertyChanged("resultsType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
                this.RaisePropertyChanged("source");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public substationRef substationRef {
            get {
                return this.substationRefField;
            }
            set {
                this.substationRefField = value;
                this.RaisePropertyChanged("substationRef");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public objectRef feederRef {
            get {
                return this.feederRefField;
            }
            set {
                this.feederRefField = value;
                this.RaisePropertyChanged("feederRef");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public networkModelRef networkModelRef {
            get {
                return this.networkModelRefField;
            }
            set {
                this.networkModelRefField = value;
                this.RaisePropertyChanged("networkModelRef");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public networkModelRef parentID {
            get {
                return this.parentIDField;
            }
            set {
                this.parentIDField = value;
                this.RaisePropertyChanged("parentID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public loadConnection loadConnection {
            get {
                return this.loadConnectionField;
            }
            set {
                this.loadConnectionField = value;
                this.RaisePropertyChanged("loadConnection");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool loadConnectionSpecified {
            get {
                return this.loadConnectionFieldSpecified;
            }
            set {
                this.loadConnectionFieldSpecified = value;
                this.RaisePropertyChanged("loadConnectionSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public objectRef equipmentRef {
            get {
                return this.equipmentRefField;
            }
            set {
                this.equipmentRefField = value;
                this.RaisePropertyChanged("equipmentRef");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public length distanceFromSource {
            get {
                return this.distanceFromSourceField;
            }
            set {
                this.distanceFromSourceField = value;
                this.RaisePropertyChanged("distanceFromSource");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public length sectionLength {
            get {
                return this.sectionLengthField;
            }
            set {
                this.sectionLengthField = value;
                this.RaisePropertyChanged("sectionLength");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public voltage baseVoltageA {
            get {
                return this.baseVoltageAField;
            }
            set {
                this.baseVoltageAField = value;
                this.RaisePropertyChanged("baseVoltageA");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public voltage baseVoltageB {
            get {
                return this.baseVoltageBField;
            }
            set {
                this.baseVoltageBField = value;
                this.RaisePropertyChanged("baseVoltageB");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public voltage baseVoltageC {
            get {
                return this.baseVoltageCField;
            }
            set {
                this.baseVoltageCField = value;
                this.RaisePropertyChanged("baseVoltageC");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public voltage baseVoltageBalanced {
            get {
                return this.baseVoltageBalancedField;
            }
            set {
                this.baseVoltageBalancedField = value;
                this.RaisePropertyChanged("baseVoltageBalanced");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public apparentPower basePower {
            get {
                return this.basePowerField;
            }
            set {
                this.basePowerField = value;
                this.RaisePropertyChanged("basePower");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public class resultsType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string otherKindField;
        
        private resultsKind valueField;
        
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
        public resultsKind Value {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class shortCircuitAnalysisResult : mspResultsBase {
        
        private complexImpedance faultImpedanceField;
        
        private current minimumLGFaultField;
        
        private current maximumLGFaultField;
        
        private current maximumLLFaultField;
        
        private current maximumLLGFaultField;
        
        private current maximumLLLGFaultField;
        
        private impedance positiveSequenceZField;
        
        private impedance negativeSequenceZField;
        
        private impedance zeroSequenceZField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public complexImpedance faultImpedance {
            get {
                return this.faultImpedanceField;
            }
            set {
                this.faultImpedanceField = value;
                this.RaisePropertyChanged("faultImpedance");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public current minimumLGFault {
            get {
                return this.minimumLGFaultField;
            }
            set {
                this.minimumLGFaultField = value;
                this.RaisePropertyChanged("minimumLGFault");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public current maximumLGFault {
            get {
                return this.maximumLGFaultField;
            }
            set {
                this.maximumLGFaultField = value;
                this.RaisePropertyChanged("maximumLGFault");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public current maximumLLFault {
            get {
                return this.maximumLLFaultField;
            }
            set {
                this.maximumLLFaultField = value;
                this.RaisePropertyChanged("maximumLLFault");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public current maximumLLGFault {
            get {
                return this.maximumLLGFaultField;
            }
            set {
                this.maximumLLGFaultField = value;
                this.RaisePropertyChanged("maximumLLGFault");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public current maximumLLLGFault {
            get {
                return this.maximumLLLGFaultField;
            }
            set {
                this.maximumLLLGFaultField = value;
                this.RaisePropertyChanged("maximumLLLGFault");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public impedance positiveSequenceZ {
            get {
                return this.positiveSequenceZField;
            }
            set {
                this.positiveSequenceZField = value;
                this.RaisePropertyChanged("positiveSequenceZ");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public impedance negativeSequenceZ {
            get {
                return this.negativeSequenceZField;
            }
            set {
                this.negativeSequenceZField = value;
                this.RaisePropertyChanged("negativeSequenceZ");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public impedance zeroSequenceZ {
            get {
                return this.zeroSequenceZField;
            }
            set {
                this.zeroSequenceZField = value;
                this.RaisePropertyChanged("zeroSequenceZ");
            }
        }
    }
}
#pragma warning restore 1591
