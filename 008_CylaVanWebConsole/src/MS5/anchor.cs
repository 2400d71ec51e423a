namespace CylaVan.WebConsole.MS5
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class anchor : mspAsset
    {
        private objectID materialManagementAssemblyIDField;

        private lead leadField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public lead lead
        {
            get
            {
                return this.leadField;
            }
            set
            {
                this.leadField = value;
                this.RaisePropertyChanged("lead");
            }
        }
    }
}
