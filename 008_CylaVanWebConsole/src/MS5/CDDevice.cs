namespace CylaVan.WebConsole.MS5
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class CDDevice : mspDevice
    {
        private servicePointID servicePointIDField;

        private meterID meterIDField;

        private voltage ratedVoltageField;

        private current ratedCurrentField;

        private string aMRVendorField;

        private string aMRDeviceTypeField;

        private objectID materialManagementAssemblyIDField;

        private module[] modulesField;

        private communicationsAddress communicationsAddressField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public servicePointID servicePointID
        {
            get
            {
                return this.servicePointIDField;
            }
            set
            {
                this.servicePointIDField = value;
                this.RaisePropertyChanged("servicePointID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public meterID meterID
        {
            get
            {
                return this.meterIDField;
            }
            set
            {
                this.meterIDField = value;
                this.RaisePropertyChanged("meterID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public voltage ratedVoltage
        {
            get
            {
                return this.ratedVoltageField;
            }
            set
            {
                this.ratedVoltageField = value;
                this.RaisePropertyChanged("ratedVoltage");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public current ratedCurrent
        {
            get
            {
                return this.ratedCurrentField;
            }
            set
            {
                this.ratedCurrentField = value;
                this.RaisePropertyChanged("ratedCurrent");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string AMRVendor
        {
            get
            {
                return this.aMRVendorField;
            }
            set
            {
                this.aMRVendorField = value;
                this.RaisePropertyChanged("AMRVendor");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public string AMRDeviceType
        {
            get
            {
                return this.aMRDeviceTypeField;
            }
            set
            {
                this.aMRDeviceTypeField = value;
                this.RaisePropertyChanged("AMRDeviceType");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public objectID materialManagementAssemblyID
        {
            get
            {
                return this.materialManagementAssemblyIDField;
            }
            set
            {
                this.materialManagementAssemblyIDField = value;
                this.RaisePropertyChanged("materialManagementAssemblyID");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 7)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public module[] modules
        {
            get
            {
                return this.modulesField;
            }
            set
            {
                this.modulesField = value;
                this.RaisePropertyChanged("modules");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public communicationsAddress communicationsAddress
        {
            get
            {
                return this.communicationsAddressField;
            }
            set
            {
                this.communicationsAddressField = value;
                this.RaisePropertyChanged("communicationsAddress");
            }
        }
    }
}
