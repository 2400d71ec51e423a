namespace CylaVan.WebConsole.CustomData.MultiSpeak4 {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/Version_4.1_Release")]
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
