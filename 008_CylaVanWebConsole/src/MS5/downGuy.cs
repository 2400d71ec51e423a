namespace CylaVan.WebConsole.MS5
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class downGuy : mspAsset
    {
        private objectID materialManagementAssemblyIDField;

        private anchor[] anchorsField;

        private guyType guyTypeField;

        private bool guyTypeFieldSpecified;

        private guyAgainst guyAgainstField;

        private bool guyAgainstFieldSpecified;

        private downGuyWire[] downGuyWiresField;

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

        [System.Xml.Serialization.XmlArrayAttribute(Order = 1)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public anchor[] anchors
        {
            get
            {
                return this.anchorsField;
            }
            set
            {
                this.anchorsField = value;
                this.RaisePropertyChanged("anchors");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public guyType guyType
        {
            get
            {
                return this.guyTypeField;
            }
            set
            {
                this.guyTypeField = value;
                this.RaisePropertyChanged("guyType");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool guyTypeSpecified
        {
            get
            {
                return this.guyTypeFieldSpecified;
            }
            set
            {
                this.guyTypeFieldSpecified = value;
                this.RaisePropertyChanged("guyTypeSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public guyAgainst guyAgainst
        {
            get
            {
                return this.guyAgainstField;
            }
            set
            {
                this.guyAgainstField = value;
                this.RaisePropertyChanged("guyAgainst");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool guyAgainstSpecified
        {
            get
            {
                return this.guyAgainstFieldSpecified;
            }
            set
            {
                this.guyAgainstFieldSpecified = value;
                this.RaisePropertyChanged("guyAgainstSpecified");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 4)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public downGuyWire[] downGuyWires
        {
            get
            {
                return this.downGuyWiresField;
            }
            set
            {
                this.downGuyWiresField = value;
                this.RaisePropertyChanged("downGuyWires");
            }
        }
    }
}
