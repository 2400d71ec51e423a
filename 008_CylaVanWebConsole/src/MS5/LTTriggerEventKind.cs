namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public enum LTTriggerEventKind {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        PowerOn,
        
        /// <remarks/>
        PowerOff,
        
        /// <remarks/>
        Moving,
        
        /// <remarks/>
        Stop,
        
        /// <remarks/>
        PTOOn,
        
        /// <remarks/>
        PTOOff,
        
        /// <remarks/>
        Alert,
        
        /// <remarks/>
        TroubleLight,
        
        /// <remarks/>
        Diagnostic,
        
        /// <remarks/>
        Other,
    }
}
