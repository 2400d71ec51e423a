namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(synchronousMachine))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(inductionMachine))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract partial class mspMotorGenerator : mspElectricPoint {
        
        private equipmentCatalogRef eaEquipmentField;

        private voltage ratedVoltageField;

        private assetData assetDataField;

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
        public voltage ratedVoltage {
            get {
                return this.ratedVoltageField;
            }
            set {
                this.ratedVoltageField = value;
                this.RaisePropertyChanged("ratedVoltage");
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
}
