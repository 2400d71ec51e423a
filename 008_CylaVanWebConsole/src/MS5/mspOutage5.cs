namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class outageReasonReferable : mspReferable {
        
        private outageReasonItem outageReasonItemField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public outageReasonItem outageReasonItem {
            get {
                return this.outageReasonItemField;
            }
            set {
                this.outageReasonItemField = value;
                this.RaisePropertyChanged("outageReasonItem");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class outageReasonCodeList : mspReferable {
        
        private outageRef outageRefField;

        private outageReason outageCauseField;

        private outageReason equipmentFailureField;

        private outageReason voltageLevelField;

        private outageReason weatherConditionField;

        private outageReason systemCharacterizationField;

        private outageReason responsibleSystemField;

        private outageReason outageConditionField;

        private outageReason interruptingDeviceField;

        private outageReason interruptingDeviceInitiationField;

        private outageReason customerResorationField;

        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public outageReason outageCause {
            get {
                return this.outageCauseField;
            }
            set {
                this.outageCauseField = value;
                this.RaisePropertyChanged("outageCause");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public outageReason equipmentFailure {
            get {
                return this.equipmentFailureField;
            }
            set {
                this.equipmentFailureField = value;
                this.RaisePropertyChanged("equipmentFailure");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public outageReason voltageLevel {
            get {
                return this.voltageLevelField;
            }
            set {
                this.voltageLevelField = value;
                this.RaisePropertyChanged("voltageLevel");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public outageReason weatherCondition {
            get {
                return this.weatherConditionField;
            }
            set {
                this.weatherConditionField = value;
                this.RaisePropertyChanged("weatherCondition");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public outageReason systemCharacterization {
            get {
                return this.systemCharacterizationField;
            }
            set {
                this.systemCharacterizationField = value;
                this.RaisePropertyChanged("systemCharacterization");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public outageReason responsibleSystem {
            get {
                return this.responsibleSystemField;
            }
            set {
                this.responsibleSystemField = value;
                this.RaisePropertyChanged("responsibleSystem");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public outageReason outageCondition {
            get {
                return this.outageConditionField;
            }
            set {
                this.outageConditionField = value;
                this.RaisePropertyChanged("outageCondition");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public outageReason interruptingDevice {
            get {
                return this.interruptingDeviceField;
            }
            set {
                this.interruptingDeviceField = value;
                this.RaisePropertyChanged("interruptingDevice");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public outageReason interruptingDeviceInitiation {
            get {
                return this.interruptingDeviceInitiationField;
            }
            set {
                this.interruptingDeviceInitiationField = value;
                this.RaisePropertyChanged("interruptingDeviceInitiation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public outageReason customerResoration {
            get {
                return this.customerResorationField;
            }
            set {
                this.customerResorationField = value;
                this.RaisePropertyChanged("customerResoration");
            }
        }
    }
}
