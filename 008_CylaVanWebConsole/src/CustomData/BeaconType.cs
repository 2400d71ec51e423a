namespace CylaVan.WebConsole.CustomData {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dispatch.example/")]
    public enum BeaconType {
        /// <remarks/>
        KTerm,
        /// <remarks/>
        iBeacon,
    }
}
