namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public enum CDReasonCodeKind {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        PPMBalanceNegative,
        
        /// <remarks/>
        PPMBalancePositive,
        
        /// <remarks/>
        NonPayment,
        
        /// <remarks/>
        ServiceInactive,
        
        /// <remarks/>
        PaymentAgreement,
        
        /// <remarks/>
        PaymentReceived,
        
        /// <remarks/>
        NewCustomer,
        
        /// <remarks/>
        ServiceRestored,
        
        /// <remarks/>
        ServiceReconnected,
        
        /// <remarks/>
        Other,
    }
}
