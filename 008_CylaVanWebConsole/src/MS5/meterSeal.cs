namespace CylaVan.WebConsole.MS5
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class meterSeal : mspExtensible
    {
        private string sealNumberField;

        private string sealColorField;

        private System.DateTime datePlacedField;

        private bool datePlacedFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string sealNumber
        {
            get
            {
                return this.sealNumberField;
            }
            set
            {
                this.sealNumberField = value;
                this.RaisePropertyChanged("sealNumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string sealColor
        {
            get
            {
                return this.sealColorField;
            }
            set
            {
                this.sealColorField = value;
                this.RaisePropertyChanged("sealColor");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public System.DateTime datePlaced
        {
            get
            {
                return this.datePlacedField;
            }
            set
            {
                this.datePlacedField = value;
                this.RaisePropertyChanged("datePlaced");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datePlacedSpecified
        {
            get
            {
                return this.datePlacedFieldSpecified;
            }
            set
            {
                this.datePlacedFieldSpecified = value;
                this.RaisePropertyChanged("datePlacedSpecified");
            }
        }
    }
}
