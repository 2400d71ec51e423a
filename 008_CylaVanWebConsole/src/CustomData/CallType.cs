namespace CylaVan.WebConsole.CustomData {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dispatch.example/")]
    public enum CallType {
        /// <remarks/>
        Individual = 1,
        /// <remarks/>
        Group = 2,
    }
}
