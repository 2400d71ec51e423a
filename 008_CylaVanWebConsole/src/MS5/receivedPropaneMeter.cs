namespace CylaVan.WebConsole.MS5
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class receivedPropaneMeter : mspMeter
    {
        private propaneNameplate propaneNameplateField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public propaneNameplate propaneNameplate
        {
            get
            {
                return this.propaneNameplateField;
            }
            set
            {
                this.propaneNameplateField = value;
                this.RaisePropertyChanged("propaneNameplate");
            }
        }
    }
}
