namespace CylaVan.WebConsole.CustomData.MultiSpeak4
{
    using System.Xml.Serialization;

    /// <summary>MultiSpeak 4.1 base object (of AVLLog and AVLState): its objectID.</summary>
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public abstract partial class mspObject
    {
        [XmlAttributeAttribute()]
        public string objectID { get; set; }
    }

    /// <summary>One position of an AVL log (MultiSpeak 4.1): time of the fix and its GPS data.</summary>
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public partial class AVLState : mspObject
    {
        public System.DateTime GMTTime { get; set; }

        [XmlIgnoreAttribute()]
        public bool GMTTimeSpecified { get; set; }

        public GPS GPS { get; set; }
    }
}
