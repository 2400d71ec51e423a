namespace CylaVan.WebConsole.MS5
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class downGuyWire : mspExtensible
    {
        private height attachmentHeightField;

        private guyWireSize guyWireSizeField;

        private guyWireType guyWireTypeField;

        private angleInDegrees rotationField;

        private objectID anchorIDField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public height attachmentHeight
        {
            get
            {
                return this.attachmentHeightField;
            }
            set
            {
                this.attachmentHeightField = value;
                this.RaisePropertyChanged("attachmentHeight");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public guyWireSize guyWireSize
        {
            get
            {
                return this.guyWireSizeField;
            }
            set
            {
                this.guyWireSizeField = value;
                this.RaisePropertyChanged("guyWireSize");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public guyWireType guyWireType
        {
            get
            {
                return this.guyWireTypeField;
            }
            set
            {
                this.guyWireTypeField = value;
                this.RaisePropertyChanged("guyWireType");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public angleInDegrees rotation
        {
            get
            {
                return this.rotationField;
            }
            set
            {
                this.rotationField = value;
                this.RaisePropertyChanged("rotation");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public objectID anchorID
        {
            get
            {
                return this.anchorIDField;
            }
            set
            {
                this.anchorIDField = value;
                this.RaisePropertyChanged("anchorID");
            }
        }
    }
}
