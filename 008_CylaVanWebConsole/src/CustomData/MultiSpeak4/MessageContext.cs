namespace CylaVan.WebConsole.CustomData.MultiSpeak4 {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/Version_4.1_Release")]
    public enum MessageContext {
        
        /// <remarks/>
        Production,
        
        /// <remarks/>
        Testing,
        
        /// <remarks/>
        Development,
        
        /// <remarks/>
        Study,
        
        /// <remarks/>
        Training,
        
        /// <remarks/>
        Other,
    }
}
