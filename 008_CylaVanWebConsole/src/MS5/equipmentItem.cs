namespace CylaVan.WebConsole.MS5
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class equipmentItem : mspAsset
    {
        private string equipmentTypeField;

        private bool isCompanyOwnedField;

        private bool isCompanyOwnedFieldSpecified;

        private locationTrackingDeviceRef lTDeviceRefField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string equipmentType
        {
            get
            {
                return this.equipmentTypeField;
            }
            set
            {
                this.equipmentTypeField = value;
                this.RaisePropertyChanged("equipmentType");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public bool isCompanyOwned
        {
            get
            {
                return this.isCompanyOwnedField;
            }
            set
            {
                this.isCompanyOwnedField = value;
                this.RaisePropertyChanged("isCompanyOwned");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isCompanyOwnedSpecified
        {
            get
            {
                return this.isCompanyOwnedFieldSpecified;
            }
            set
            {
                this.isCompanyOwnedFieldSpecified = value;
                this.RaisePropertyChanged("isCompanyOwnedSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public locationTrackingDeviceRef LTDeviceRef
        {
            get
            {
                return this.lTDeviceRefField;
            }
            set
            {
                this.lTDeviceRefField = value;
                this.RaisePropertyChanged("LTDeviceRef");
            }
        }
    }
}
