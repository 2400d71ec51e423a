namespace CylaVan.WebConsole.MS5 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(propaneNameplate))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class gasNameplate : mspExtensible {
        
        private mechanicalForm mechanicalFormField;
        
        private bool mechanicalFormFieldSpecified;
        
        private measurementSystem measurementSystemField;
        
        private bool measurementSystemFieldSpecified;
        
        private gasPressure gasPressureField;
        
        private gasFlow gasFlowField;
        
        private gearDriveSize gearDriveSizeField;
        
        private bool gearDriveSizeFieldSpecified;
        
        private internalPipeDiameter internalPipeDiameterField;
        
        private bool internalPipeDiameterFieldSpecified;
        
        private temperatureCompensationType temperatureCompensationTypeField;
        
        private bool temperatureCompensationTypeFieldSpecified;
        
        private pressureCompensationType pressureCompensationTypeField;
        
        private bool pressureCompensationTypeFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public mechanicalForm mechanicalForm {
            get {
                return this.mechanicalFormField;
            }
            set {
                this.mechanicalFormField = value;
                this.RaisePropertyChanged("mechanicalForm");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool mechanicalFormSpecified {
            get {
                return this.mechanicalFormFieldSpecified;
            }
            set {
                this.mechanicalFormFieldSpecified = value;
                this.RaisePropertyChanged("mechanicalFormSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public measurementSystem measurementSystem {
            get {
                return this.measurementSystemField;
            }
            set {
                this.measurementSystemField = value;
                this.RaisePropertyChanged("measurementSystem");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool measurementSystemSpecified {
            get {
                return this.measurementSystemFieldSpecified;
            }
            set {
                this.measurementSystemFieldSpecified = value;
                this.RaisePropertyChanged("measurementSystemSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public gasPressure gasPressure {
            get {
                return this.gasPressureField;
            }
            set {
                this.gasPressureField = value;
                this.RaisePropertyChanged("gasPressure");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public gasFlow gasFlow {
            get {
                return this.gasFlowField;
            }
            set {
                this.gasFlowField = value;
                this.RaisePropertyChanged("gasFlow");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public gearDriveSize gearDriveSize {
            get {
                return this.gearDriveSizeField;
            }
            set {
                this.gearDriveSizeField = value;
                this.RaisePropertyChanged("gearDriveSize");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool gearDriveSizeSpecified {
            get {
                return this.gearDriveSizeFieldSpecified;
            }
            set {
                this.gearDriveSizeFieldSpecified = value;
                this.RaisePropertyChanged("gearDriveSizeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public internalPipeDiameter internalPipeDiameter {
            get {
                return this.internalPipeDiameterField;
            }
            set {
                this.internalPipeDiameterField = value;
                this.RaisePropertyChanged("internalPipeDiameter");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool internalPipeDiameterSpecified {
            get {
                return this.internalPipeDiameterFieldSpecified;
            }
            set {
                this.internalPipeDiameterFieldSpecified = value;
                this.RaisePropertyChanged("internalPipeDiameterSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public temperatureCompensationType temperatureCompensationType {
            get {
                return this.temperatureCompensationTypeField;
            }
            set {
                this.temperatureCompensationTypeField = value;
                this.RaisePropertyChanged("temperatureCompensationType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool temperatureCompensationTypeSpecified {
            get {
                return this.temperatureCompensationTypeFieldSpecified;
            }
            set {
                this.temperatureCompensationTypeFieldSpecified = value;
                this.RaisePropertyChanged("temperatureCompensationTypeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public pressureCompensationType pressureCompensationType {
            get {
                return this.pressureCompensationTypeField;
            }
            set {
                this.pressureCompensationTypeField = value;
                this.RaisePropertyChanged("pressureCompensationType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pressureCompensationTypeSpecified {
            get {
                return this.pressureCompensationTypeFieldSpecified;
            }
            set {
                this.pressureCompensationTypeFieldSpecified = value;
                this.RaisePropertyChanged("pressureCompensationTypeSpecified");
            }
        }
    }
}
