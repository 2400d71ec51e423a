namespace CylaVan.WebConsole.CustomData.MultiSpeak4 {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/Version_4.1_Release")]
    public enum MessageHeaderCSUnits {
        
        /// <remarks/>
        feet,
        
        /// <remarks/>
        meters,
        
        /// <remarks/>
        USSurveyFeet,
        
        /// <remarks/>
        other,
    }
}
