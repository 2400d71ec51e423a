namespace CylaVan.WebConsole.CustomData.MultiSpeak4 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/Version_4.1_Release")]
    public enum lengthUnits {
        
        /// <remarks/>
        Mils,
        
        /// <remarks/>
        Inches,
        
        /// <remarks/>
        Feet,
        
        /// <remarks/>
        Yards,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Thousand feet")]
        Thousandfeet,
        
        /// <remarks/>
        Miles,
        
        /// <remarks/>
        Micrometers,
        
        /// <remarks/>
        Millimeters,
        
        /// <remarks/>
        Decimeters,
        
        /// <remarks/>
        Centimeters,
        
        /// <remarks/>
        Meters,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("100 Meters")]
        Item100Meters,
        
        /// <remarks/>
        Kilometers,
        
        /// <remarks/>
        Other,
        
        /// <remarks/>
        Unknown,
    }
}
