namespace CylaVan.WebConsole.CustomData.MultiSpeak4 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/Version_4.1_Release")]
    public enum extType {
        
        /// <remarks/>
        anySimpleType,
        
        /// <remarks/>
        anyType,
        
        /// <remarks/>
        anyURI,
        
        /// <remarks/>
        base64Binary,
        
        /// <remarks/>
        boolean,
        
        /// <remarks/>
        @byte,
        
        /// <remarks/>
        date,
        
        /// <remarks/>
        dateTime,
        
        /// <remarks/>
        @decimal,
        
        /// <remarks/>
        @double,
        
        /// <remarks/>
        duration,
        
        /// <remarks/>
        ENTITIES,
        
        /// <remarks/>
        ENTITY,
        
        /// <remarks/>
        @float,
        
        /// <remarks/>
        gDay,
        
        /// <remarks/>
        gMonth,
        
        /// <remarks/>
        gMonthDay,
        
        /// <remarks/>
        gYear,
        
        /// <remarks/>
        gYearMonth,
        
        /// <remarks/>
        hexBinary,
        
        /// <remarks/>
        ID,
        
        /// <remarks/>
        IDREF,
        
        /// <remarks/>
        IDREFS,
        
        /// <remarks/>
        @int,
        
        /// <remarks/>
        integer,
        
        /// <remarks/>
        language,
        
        /// <remarks/>
        @long,
        
        /// <remarks/>
        Name,
        
        /// <remarks/>
        NCName,
        
        /// <remarks/>
        negativeInteger,
        
        /// <remarks/>
        NMTOKEN,
        
        /// <remarks/>
        NMTOKENS,
        
        /// <remarks/>
        nonNegativeInteger,
        
        /// <remarks/>
        nonPositiveInteger,
        
        /// <remarks/>
        normalizedString,
        
        /// <remarks/>
        NOTATION,
        
        /// <remarks/>
        positiveInteger,
        
        /// <remarks/>
        QName,
        
        /// <remarks/>
        @short,
        
        /// <remarks/>
        @string,
        
        /// <remarks/>
        time,
        
        /// <remarks/>
        token,
        
        /// <remarks/>
        unsignedByte,
        
        /// <remarks/>
        unsignedInt,
        
        /// <remarks/>
        unsignedLong,
        
        /// <remarks/>
        unsignedShort,
    }
}
