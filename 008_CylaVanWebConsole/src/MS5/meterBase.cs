namespace CylaVan.WebConsole.MS5
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class meterBase : mspAsset
    {
        private meterID meterIDField;

        private objectID serviceLocationIDField;

        private objectID electricServicePointIDField;

        private objectID premisesIDField;

        private string formField;

        private string classField;

        private baseType baseTypeField;

        private bool baseTypeFieldSpecified;

        private electricMeter electricMeterField;

        private objectID materialManagementAssemblyIDField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public objectID serviceLocationID
        {
            get
            {
                return this.serviceLocationIDField;
            }
            set
            {
                this.serviceLocationIDField = value;
                this.RaisePropertyChanged("serviceLocationID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public objectID electricServicePointID
        {
            get
            {
                return this.electricServicePointIDField;
            }
            set
            {
                this.electricServicePointIDField = value;
                this.RaisePropertyChanged("electricServicePointID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public objectID premisesID
        {
            get
            {
                return this.premisesIDField;
            }
            set
            {
                this.premisesIDField = value;
                this.RaisePropertyChanged("premisesID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string form
        {
            get
            {
                return this.formField;
            }
            set
            {
                this.formField = value;
                this.RaisePropertyChanged("form");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public string @class
        {
            get
            {
                return this.classField;
            }
            set
            {
                this.classField = value;
                this.RaisePropertyChanged("class");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public baseType baseType
        {
            get
            {
                return this.baseTypeField;
            }
            set
            {
                this.baseTypeField = value;
                this.RaisePropertyChanged("baseType");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool baseTypeSpecified
        {
            get
            {
                return this.baseTypeFieldSpecified;
            }
            set
            {
                this.baseTypeFieldSpecified = value;
                this.RaisePropertyChanged("baseTypeSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public electricMeter electricMeter
        {
            get
            {
                return this.electricMeterField;
            }
            set
            {
                this.electricMeterField = value;
                this.RaisePropertyChanged("electricMeter");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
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
    }
}
