namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(electricServicePoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(electricMeteringPoint))]
    public abstract partial class mspElectricUsagePoint : mspUsagePoint {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class electricMeteringPoint : mspElectricUsagePoint {
        
        private electricMeter[] electricMetersField;
        
        private instrumentTransformers instrumentTransformersField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public instrumentTransformers instrumentTransformers {
            get {
                return this.instrumentTransformersField;
            }
            set {
                this.instrumentTransformersField = value;
                this.RaisePropertyChanged("instrumentTransformers");
            }
        }
    }
}
