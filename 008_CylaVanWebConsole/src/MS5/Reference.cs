namespace CylaVan.WebConsole.MS5 {
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/commonTypes")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Caller : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string appNameField;
        
        private string appVersionField;
        
        private string companyField;
        
        private string auditIDField;
        
        private string auditPasswordField;
        
        private string systemIDField;
        
        private string passwordField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string AppName {
            get {
                return this.appNameField;
            }
            set {
                this.appNameField = value;
                this.RaisePropertyChanged("AppName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string AppVersion {
            get {
                return this.appVersionField;
            }
            set {
                this.appVersionField = value;
                this.RaisePropertyChanged("AppVersion");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
                this.RaisePropertyChanged("Company");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string AuditID {
            get {
                return this.auditIDField;
            }
            set {
                this.auditIDField = value;
                this.RaisePropertyChanged("AuditID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string AuditPassword {
            get {
                return this.auditPasswordField;
            }
            set {
                this.auditPasswordField = value;
                this.RaisePropertyChanged("AuditPassword");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string SystemID {
            get {
                return this.systemIDField;
            }
            set {
                this.systemIDField = value;
                this.RaisePropertyChanged("SystemID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
                this.RaisePropertyChanged("Password");
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/ws/response")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MultiSpeakResponseMsgHeader : object, System.ComponentModel.INotifyPropertyChanged {
        
        private MultiSpeakVersion multiSpeakVersionField;
        
        private Caller callerField;
        
        private codedName[] codedNamesField;
        
        private CoordinateSystemInformation coordinateSystemInformationField;
        
        private result resultField;
        
        private string defaultRegisteredNameField;
        
        private string defaultSystemNameField;
        
        private string defaultUtilityField;
        
        private currencyCode defaultCurrencyCodeField;
        
        private bool defaultCurrencyCodeFieldSpecified;
        
        private string messageIDField;
        
        private System.DateTime timeStampField;
        
        private System.DateTime messageCreatedTimeStampField;
        
        private bool messageCreatedTimeStampFieldSpecified;
        
        private MessageContext contextField;
        
        private bool contextFieldSpecified;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public MultiSpeakVersion MultiSpeakVersion {
            get {
                return this.multiSpeakVersionField;
            }
            set {
                this.multiSpeakVersionField = value;
                this.RaisePropertyChanged("MultiSpeakVersion");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Caller Caller {
            get {
                return this.callerField;
            }
            set {
                this.callerField = value;
                this.RaisePropertyChanged("Caller");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://www.multispeak.org/V5.0/commonTypes", IsNullable=false)]
        public codedName[] CodedNames {
            get {
                return this.codedNamesField;
            }
            set {
                this.codedNamesField = value;
                this.RaisePropertyChanged("CodedNames");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public CoordinateSystemInformation CoordinateSystemInformation {
            get {
                return this.coordinateSystemInformationField;
            }
            set {
                this.coordinateSystemInformationField = value;
                this.RaisePropertyChanged("CoordinateSystemInformation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public result Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
                this.RaisePropertyChanged("Result");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DefaultRegisteredName {
            get {
                return this.defaultRegisteredNameField;
            }
            set {
                this.defaultRegisteredNameField = value;
                this.RaisePropertyChanged("DefaultRegisteredName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DefaultSystemName {
            get {
                return this.defaultSystemNameField;
            }
            set {
                this.defaultSystemNameField = value;
                this.RaisePropertyChanged("DefaultSystemName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DefaultUtility {
            get {
                return this.defaultUtilityField;
            }
            set {
                this.defaultUtilityField = value;
                this.RaisePropertyChanged("DefaultUtility");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public currencyCode DefaultCurrencyCode {
            get {
                return this.defaultCurrencyCodeField;
            }
            set {
                this.defaultCurrencyCodeField = value;
                this.RaisePropertyChanged("DefaultCurrencyCode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DefaultCurrencyCodeSpecified {
            get {
                return this.defaultCurrencyCodeFieldSpecified;
            }
            set {
                this.defaultCurrencyCodeFieldSpecified = value;
                this.RaisePropertyChanged("DefaultCurrencyCodeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MessageID {
            get {
                return this.messageIDField;
            }
            set {
                this.messageIDField = value;
                this.RaisePropertyChanged("MessageID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime TimeStamp {
            get {
                return this.timeStampField;
            }
            set {
                this.timeStampField = value;
                this.RaisePropertyChanged("TimeStamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime MessageCreatedTimeStamp {
            get {
                return this.messageCreatedTimeStampField;
            }
            set {
                this.messageCreatedTimeStampField = value;
                this.RaisePropertyChanged("MessageCreatedTimeStamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MessageCreatedTimeStampSpecified {
            get {
                return this.messageCreatedTimeStampFieldSpecified;
            }
            set {
                this.messageCreatedTimeStampFieldSpecified = value;
                this.RaisePropertyChanged("MessageCreatedTimeStampSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MessageContext Context {
            get {
                return this.contextField;
            }
            set {
                this.contextField = value;
                this.RaisePropertyChanged("Context");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ContextSpecified {
            get {
                return this.contextFieldSpecified;
            }
            set {
                this.contextFieldSpecified = value;
                this.RaisePropertyChanged("ContextSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
                this.RaisePropertyChanged("AnyAttr");
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetAllDomains", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetAllDomainsRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/request")]
        public CylaVan.WebConsole.MS5.MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        public string lastReceived;
        
        public GetAllDomainsRequest() {
        }
        
        public GetAllDomainsRequest(CylaVan.WebConsole.MS5.MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string lastReceived) {
            this.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            this.lastReceived = lastReceived;
        }
    }
    
    /// <remarks/>
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetAllDomainsResponse", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetAllDomainsResponse {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/response")]
        public CylaVan.WebConsole.MS5.MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public CylaVan.WebConsole.MS5.domain[] ArrayOfDomain;
        
        public GetAllDomainsResponse() {
        }
        
        public GetAllDomainsResponse(CylaVan.WebConsole.MS5.MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader, CylaVan.WebConsole.MS5.domain[] ArrayOfDomain) {
            this.MultiSpeakResponseMsgHeader = MultiSpeakResponseMsgHeader;
            this.ArrayOfDomain = ArrayOfDomain;
        }
    }
    
    /// <remarks/>
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetAllLocationTrackingDevices", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetAllLocationTrackingDevicesRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/request")]
        public CylaVan.WebConsole.MS5.MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        public string lastReceived;
        
        public GetAllLocationTrackingDevicesRequest() {
        }
        
        public GetAllLocationTrackingDevicesRequest(CylaVan.WebConsole.MS5.MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string lastReceived) {
            this.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            this.lastReceived = lastReceived;
        }
    }
    
    /// <remarks/>
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetAllLocationTrackingDevicesResponse", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetAllLocationTrackingDevicesResponse {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/response")]
        public CylaVan.WebConsole.MS5.MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("LTDevice", Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public CylaVan.WebConsole.MS5.locationTrackingDevice[] ArrayOfLTDevice;
        
        public GetAllLocationTrackingDevicesResponse() {
        }
        
        public GetAllLocationTrackingDevicesResponse(CylaVan.WebConsole.MS5.MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader, CylaVan.WebConsole.MS5.locationTrackingDevice[] ArrayOfLTDevice) {
            this.MultiSpeakResponseMsgHeader = MultiSpeakResponseMsgHeader;
            this.ArrayOfLTDevice = ArrayOfLTDevice;
        }
    }
    
    /// <remarks/>
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetAttachmentsByObjectRefs", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetAttachmentsByObjectRefsRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/request")]
        public CylaVan.WebConsole.MS5.MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public CylaVan.WebConsole.MS5.objectRef[] ArrayOfObjectRef;
        
        public GetAttachmentsByObjectRefsRequest() {
        }
        
        public GetAttachmentsByObjectRefsRequest(CylaVan.WebConsole.MS5.MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, CylaVan.WebConsole.MS5.objectRef[] ArrayOfObjectRef) {
            this.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            this.ArrayOfObjectRef = ArrayOfObjectRef;
        }
    }
    
    /// <remarks/>
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetAttachmentsByObjectRefsResponse", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetAttachmentsByObjectRefsResponse {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/response")]
        public CylaVan.WebConsole.MS5.MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public CylaVan.WebConsole.MS5.attachmentLinkContainer[] ArrayOfAttachmentLinkContainer;
        
        public GetAttachmentsByObjectRefsResponse() {
        }
        
        public GetAttachmentsByObjectRefsResponse(CylaVan.WebConsole.MS5.MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader, CylaVan.WebConsole.MS5.attachmentLinkContainer[] ArrayOfAttachmentLinkContainer) {
            this.MultiSpeakResponseMsgHeader = MultiSpeakResponseMsgHeader;
            this.ArrayOfAttachmentLinkContainer = ArrayOfAttachmentLinkContainer;
        }
    }
    
    /// <remarks/>
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetDomainNames", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetDomainNamesRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/request")]
        public CylaVan.WebConsole.MS5.MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader;
        
        public GetDomainNamesRequest() {
        }
        
        public GetDomainNamesRequest(CylaVan.WebConsole.MS5.MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader) {
            this.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
        }
    }
    
    /// <remarks/>
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetDomainNamesResponse", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetDomainNamesResponse {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/response")]
        public CylaVan.WebConsole.MS5.MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("theString", Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public string[] ArrayOfString;
        
        public GetDomainNamesResponse() {
        }
        
        public GetDomainNamesResponse(CylaVan.WebConsole.MS5.MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader, string[] ArrayOfString) {
            this.MultiSpeakResponseMsgHeader = MultiSpeakResponseMsgHeader;
            this.ArrayOfString = ArrayOfString;
        }
    }
    
    /// <remarks/>
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetDomainsByDomainNames", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetDomainsByDomainNamesRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/request")]
        public CylaVan.WebConsole.MS5.MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("theString", Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public string[] ArrayOfString;
        
        public GetDomainsByDomainNamesRequest() {
        }
        
        public GetDomainsByDomainNamesRequest(CylaVan.WebConsole.MS5.MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string[] ArrayOfString) {
            this.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            this.ArrayOfString = ArrayOfString;
        }
    }
}
