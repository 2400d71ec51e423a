namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0", IncludeInSchema=false)]
    public enum ItemsChoiceType {
        
        /// <remarks/>
        DSTinEffect,
        
        /// <remarks/>
        clockBackward,
        
        /// <remarks/>
        clockForward,
        
        /// <remarks/>
        configChanged,
        
        /// <remarks/>
        invalid,
        
        /// <remarks/>
        longInterval,
        
        /// <remarks/>
        manuallyEntered,
        
        /// <remarks/>
        manuallyModified,
        
        /// <remarks/>
        overflow,
        
        /// <remarks/>
        partialInterval,
        
        /// <remarks/>
        recorderStopped,
        
        /// <remarks/>
        testData,
    }
}
