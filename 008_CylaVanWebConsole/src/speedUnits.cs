namespace CylaVan.WebConsole {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    public enum speedUnits {
        /// <remarks/>
        mph,
        /// <remarks/>
        nmph,
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("feet per second")]
        feetpersecond,
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("km per hour")]
        kmperhour,
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("km per second")]
        kmpersecond,
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("m per second")]
        mpersecond,
        /// <remarks/>
        Other,
        /// <remarks/>
        Unknown,
    }
}
