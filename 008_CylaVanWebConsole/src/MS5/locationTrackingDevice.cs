namespace CylaVan.WebConsole.MS5
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class locationTrackingDevice : mspAsset
    {
        private string lTDIDField;

        private string sourceSystemIDField;

        private string lTCommunicationsAddressField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string LTDID
        {
            get
            {
                return this.lTDIDField;
            }
            set
            {
                this.lTDIDField = value;
                this.RaisePropertyChanged("LTDID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string sourceSystemID
        {
            get
            {
                return this.sourceSystemIDField;
            }
            set
            {
                this.sourceSystemIDField = value;
                this.RaisePropertyChanged("sourceSystemID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string LTCommunicationsAddress
        {
            get
            {
                return this.lTCommunicationsAddressField;
            }
            set
            {
                this.lTCommunicationsAddressField = value;
                this.RaisePropertyChanged("LTCommunicationsAddress");
            }
        }
    }
}
