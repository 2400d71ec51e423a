namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/cpsm")]
    public enum ControlAreaType {
        
        /// <remarks/>
        AGC,
        
        /// <remarks/>
        Forecast,
        
        /// <remarks/>
        Interchange,
        
        /// <remarks/>
        Other,
    }
}
