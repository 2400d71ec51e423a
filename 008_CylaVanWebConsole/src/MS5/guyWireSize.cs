namespace CylaVan.WebConsole.MS5
{
    using System.ComponentModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class guyWireSize : INotifyPropertyChanged
    {
        private guyWireSizeUnitKind sizeUnitsField;

        private string otherSizeUnitField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public guyWireSizeUnitKind sizeUnits
        {
            get
            {
                return this.sizeUnitsField;
            }
            set
            {
                this.sizeUnitsField = value;
                this.RaisePropertyChanged("sizeUnits");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string otherSizeUnit
        {
            get
            {
                return this.otherSizeUnitField;
            }
            set
            {
                this.otherSizeUnitField = value;
                this.RaisePropertyChanged("otherSizeUnit");
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
