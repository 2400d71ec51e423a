namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class securityLight : mspElectricPoint {
        
        private string lightTypeField;

        private realPower wattageField;

        private float brightnessField;

        private bool brightnessFieldSpecified;

        private string sequenceField;

        private string descriptionField;

        private objectID transformerBankIDField;

        private assetData assetDataField;

        private objectID materialManagementAssemblyIDField;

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

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string sequence {
            get {
                return this.sequenceField;
            }
            set {
                this.sequenceField = value;
                this.RaisePropertyChanged("sequence");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("description");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public objectID transformerBankID {
            get {
                return this.transformerBankIDField;
            }
            set {
                this.transformerBankIDField = value;
                this.RaisePropertyChanged("transformerBankID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public assetData assetData {
            get {
                return this.assetDataField;
            }
            set {
                this.assetDataField = value;
                this.RaisePropertyChanged("assetData");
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
    }
}
