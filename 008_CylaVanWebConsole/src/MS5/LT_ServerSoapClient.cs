namespace CylaVan.WebConsole.MS5 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Security.Permissions;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml; 
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LT_ServerSoapClient : System.ServiceModel.ClientBase<LT_ServerSoap>, LT_ServerSoap {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="LT_ServerSoapClient"/> class.
        /// </summary>
        public LT_ServerSoapClient() {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="LT_ServerSoapClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint configuration name</param>
        public LT_ServerSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="LT_ServerSoapClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint configuration name</param>
        /// <param name="remoteAddress">The remote address</param>
        public LT_ServerSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="LT_ServerSoapClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint configuration name</param>
        /// <param name="remoteAddress">The remote address</param>
        public LT_ServerSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="LT_ServerSoapClient"/> class.
        /// </summary>
        /// <param name="binding">The binding</param>
        /// <param name="remoteAddress">The remote address</param>
        public LT_ServerSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllDomainsResponse LT_ServerSoap.GetAllDomains(GetAllDomainsRequest request) {
            return base.Channel.GetAllDomains(request);
        }
        
        /// <remarks/>
        public MultiSpeakResponseMsgHeader GetAllDomains(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string lastReceived, out domain[] ArrayOfDomain) {
            GetAllDomainsRequest inValue = new GetAllDomainsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.lastReceived = lastReceived;
            GetAllDomainsResponse retVal = ((LT_ServerSoap)(this)).GetAllDomains(inValue);
            ArrayOfDomain = retVal.ArrayOfDomain;
            return retVal.MultiSpeakResponseMsgHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllDomainsResponse> LT_ServerSoap.GetAllDomainsAsync(GetAllDomainsRequest request) {
            return base.Channel.GetAllDomainsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetAllDomainsResponse> GetAllDomainsAsync(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string lastReceived) {
            GetAllDomainsRequest inValue = new GetAllDomainsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.lastReceived = lastReceived;
            return ((LT_ServerSoap)(this)).GetAllDomainsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllLocationTrackingDevicesResponse LT_ServerSoap.GetAllLocationTrackingDevices(GetAllLocationTrackingDevicesRequest request) {
            return base.Channel.GetAllLocationTrackingDevices(request);
        }
        
        /// <remarks/>
        public MultiSpeakResponseMsgHeader GetAllLocationTrackingDevices(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string lastReceived, out locationTrackingDevice[] ArrayOfLTDevice) {
            GetAllLocationTrackingDevicesRequest inValue = new GetAllLocationTrackingDevicesRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.lastReceived = lastReceived;
            GetAllLocationTrackingDevicesResponse retVal = ((LT_ServerSoap)(this)).GetAllLocationTrackingDevices(inValue);
            ArrayOfLTDevice = retVal.ArrayOfLTDevice;
            return retVal.MultiSpeakResponseMsgHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllLocationTrackingDevicesResponse> LT_ServerSoap.GetAllLocationTrackingDevicesAsync(GetAllLocationTrackingDevicesRequest request) {
            return base.Channel.GetAllLocationTrackingDevicesAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetAllLocationTrackingDevicesResponse> GetAllLocationTrackingDevicesAsync(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string lastReceived) {
            GetAllLocationTrackingDevicesRequest inValue = new GetAllLocationTrackingDevicesRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.lastReceived = lastReceived;
            return ((LT_ServerSoap)(this)).GetAllLocationTrackingDevicesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAttachmentsByObjectRefsResponse LT_ServerSoap.GetAttachmentsByObjectRefs(GetAttachmentsByObjectRefsRequest request) {
            return base.Channel.GetAttachmentsByObjectRefs(request);
        }
        
        /// <remarks/>
        public MultiSpeakResponseMsgHeader GetAttachmentsByObjectRefs(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, objectRef[] ArrayOfObjectRef, out attachmentLinkContainer[] ArrayOfAttachmentLinkContainer) {
            GetAttachmentsByObjectRefsRequest inValue = new GetAttachmentsByObjectRefsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.ArrayOfObjectRef = ArrayOfObjectRef;
            GetAttachmentsByObjectRefsResponse retVal = ((LT_ServerSoap)(this)).GetAttachmentsByObjectRefs(inValue);
            ArrayOfAttachmentLinkContainer = retVal.ArrayOfAttachmentLinkContainer;
            return retVal.MultiSpeakResponseMsgHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAttachmentsByObjectRefsResponse> LT_ServerSoap.GetAttachmentsByObjectRefsAsync(GetAttachmentsByObjectRefsRequest request) {
            return base.Channel.GetAttachmentsByObjectRefsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetAttachmentsByObjectRefsResponse> GetAttachmentsByObjectRefsAsync(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, objectRef[] ArrayOfObjectRef) {
            GetAttachmentsByObjectRefsRequest inValue = new GetAttachmentsByObjectRefsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.ArrayOfObjectRef = ArrayOfObjectRef;
            return ((LT_ServerSoap)(this)).GetAttachmentsByObjectRefsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDomainNamesResponse LT_ServerSoap.GetDomainNames(GetDomainNamesRequest request) {
            return base.Channel.GetDomainNames(request);
        }
        
        /// <remarks/>
        public MultiSpeakResponseMsgHeader GetDomainNames(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, out string[] ArrayOfString) {
            GetDomainNamesRequest inValue = new GetDomainNamesRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            GetDomainNamesResponse retVal = ((LT_ServerSoap)(this)).GetDomainNames(inValue);
            ArrayOfString = retVal.ArrayOfString;
            return retVal.MultiSpeakResponseMsgHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDomainNamesResponse> LT_ServerSoap.GetDomainNamesAsync(GetDomainNamesRequest request) {
            return base.Channel.GetDomainNamesAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetDomainNamesResponse> GetDomainNamesAsync(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader) {
            GetDomainNamesRequest inValue = new GetDomainNamesRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            return ((LT_ServerSoap)(this)).GetDomainNamesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDomainsByDomainNamesResponse LT_ServerSoap.GetDomainsByDomainNames(GetDomainsByDomainNamesRequest request) {
            return base.Channel.GetDomainsByDomainNames(request);
        }
        
        /// <remarks/>
        public MultiSpeakResponseMsgHeader GetDomainsByDomainNames(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string[] ArrayOfString, out domain[] ArrayOfDomain) {
            GetDomainsByDomainNamesRequest inValue = new GetDomainsByDomainNamesRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.ArrayOfString = ArrayOfString;
            GetDomainsByDomainNamesResponse retVal = ((LT_ServerSoap)(this)).GetDomainsByDomainNames(inValue);
            ArrayOfDomain = retVal.ArrayOfDomain;
            return retVal.MultiSpeakResponseMsgHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDomainsByDomainNamesResponse> LT_ServerSoap.GetDomainsByDomainNamesAsync(GetDomainsByDomainNamesRequest request) {
            return base.Channel.GetDomainsByDomainNamesAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetDomainsByDomainNamesResponse> GetDomainsByDomainNamesAsync(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string[] ArrayOfString) {
            GetDomainsByDomainNamesRequest inValue = new GetDomainsByDomainNamesRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.ArrayOfString = ArrayOfString;
            return ((LT_ServerSoap)(this)).GetDomainsByDomainNamesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLastLocationTrackingLogsResponse LT_ServerSoap.GetLastLocationTrackingLogs(GetLastLocationTrackingLogsRequest request) {
            return base.Channel.GetLastLocationTrackingLogs(request);
        }
        
        /// <remarks/>
        public MultiSpeakResponseMsgHeader GetLastLocationTrackingLogs(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string lastReceived, out locationTrackingLog[] ArrayOfLTLog) {
            GetLastLocationTrackingLogsRequest inValue = new GetLastLocationTrackingLogsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.lastReceived = lastReceived;
            GetLastLocationTrackingLogsResponse retVal = ((LT_ServerSoap)(this)).GetLastLocationTrackingLogs(inValue);
            ArrayOfLTLog = retVal.ArrayOfLTLog;
            return retVal.MultiSpeakResponseMsgHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetLastLocationTrackingLogsResponse> LT_ServerSoap.GetLastLocationTrackingLogsAsync(GetLastLocationTrackingLogsRequest request) {
            return base.Channel.GetLastLocationTrackingLogsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetLastLocationTrackingLogsResponse> GetLastLocationTrackingLogsAsync(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string lastReceived) {
            GetLastLocationTrackingLogsRequest inValue = new GetLastLocationTrackingLogsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.lastReceived = lastReceived;
            return ((LT_ServerSoap)(this)).GetLastLocationTrackingLogsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLastLocationTrackingPositionsResponse LT_ServerSoap.GetLastLocationTrackingPositions(GetLastLocationTrackingPositionsRequest request) {
            return base.Channel.GetLastLocationTrackingPositions(request);
        }
        
        /// <remarks/>
        public MultiSpeakResponseMsgHeader GetLastLocationTrackingPositions(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string lastReceived, out locationTrackingPosition[] ArrayOfLTPosition) {
            GetLastLocationTrackingPositionsRequest inValue = new GetLastLocationTrackingPositionsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.lastReceived = lastReceived;
            GetLastLocationTrackingPositionsResponse retVal = ((LT_ServerSoap)(this)).GetLastLocationTrackingPositions(inValue);
            ArrayOfLTPosition = retVal.ArrayOfLTPosition;
            return retVal.MultiSpeakResponseMsgHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetLastLocationTrackingPositionsResponse> LT_ServerSoap.GetLastLocationTrackingPositionsAsync(GetLastLocationTrackingPositionsRequest request) {
            return base.Channel.GetLastLocationTrackingPositionsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetLastLocationTrackingPositionsResponse> GetLastLocationTrackingPositionsAsync(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string lastReceived) {
            GetLastLocationTrackingPositionsRequest inValue = new GetLastLocationTrackingPositionsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.lastReceived = lastReceived;
            return ((LT_ServerSoap)(this)).GetLastLocationTrackingPositionsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLastLocationTrackingPositionsByResourceIDsResponse LT_ServerSoap.GetLastLocationTrackingPositionsByResourceIDs(GetLastLocationTrackingPositionsByResourceIDsRequest request) {
            return base.Channel.GetLastLocationTrackingPositionsByResourceIDs(request);
        }
        
        /// <remarks/>
        public MultiSpeakResponseMsgHeader GetLastLocationTrackingPositionsByResourceIDs(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, objectID[] ArrayOfObjectID, out locationTrackingPosition[] ArrayOfLTPosition) {
            GetLastLocationTrackingPositionsByResourceIDsRequest inValue = new GetLastLocationTrackingPositionsByResourceIDsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.ArrayOfObjectID = ArrayOfObjectID;
            GetLastLocationTrackingPositionsByResourceIDsResponse retVal = ((LT_ServerSoap)(this)).GetLastLocationTrackingPositionsByResourceIDs(inValue);
            ArrayOfLTPosition = retVal.ArrayOfLTPosition;
            return retVal.MultiSpeakResponseMsgHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetLastLocationTrackingPositionsByResourceIDsResponse> LT_ServerSoap.GetLastLocationTrackingPositionsByResourceIDsAsync(GetLastLocationTrackingPositionsByResourceIDsRequest request) {
            return base.Channel.GetLastLocationTrackingPositionsByResourceIDsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetLastLocationTrackingPositionsByResourceIDsResponse> GetLastLocationTrackingPositionsByResourceIDsAsync(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, objectID[] ArrayOfObjectID) {
            GetLastLocationTrackingPositionsByResourceIDsRequest inValue = new GetLastLocationTrackingPositionsByResourceIDsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.ArrayOfObjectID = ArrayOfObjectID;
            return ((LT_ServerSoap)(this)).GetLastLocationTrackingPositionsByResourceIDsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLocationTrackingLogsResponse LT_ServerSoap.GetLocationTrackingLogs(GetLocationTrackingLogsRequest request) {
            return base.Channel.GetLocationTrackingLogs(request);
        }
        
        /// <remarks/>
        public MultiSpeakResponseMsgHeader GetLocationTrackingLogs(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, System.DateTime startDate, System.DateTime endDate, string lastReceived, out locationTrackingLog[] ArrayOfLTLog) {
            GetLocationTrackingLogsRequest inValue = new GetLocationTrackingLogsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.startDate = startDate;
            inValue.endDate = endDate;
            inValue.lastReceived = lastReceived;
            GetLocationTrackingLogsResponse retVal = ((LT_ServerSoap)(this)).GetLocationTrackingLogs(inValue);
            ArrayOfLTLog = retVal.ArrayOfLTLog;
            return retVal.MultiSpeakResponseMsgHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetLocationTrackingLogsResponse> LT_ServerSoap.GetLocationTrackingLogsAsync(GetLocationTrackingLogsRequest request) {
            return base.Channel.GetLocationTrackingLogsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetLocationTrackingLogsResponse> GetLocationTrackingLogsAsync(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, System.DateTime startDate, System.DateTime endDate, string lastReceived) {
            GetLocationTrackingLogsRequest inValue = new GetLocationTrackingLogsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.startDate = startDate;
            inValue.endDate = endDate;
            inValue.lastReceived = lastReceived;
            return ((LT_ServerSoap)(this)).GetLocationTrackingLogsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLocationTrackingLogsByResourceIDsResponse LT_ServerSoap.GetLocationTrackingLogsByResourceIDs(GetLocationTrackingLogsByResourceIDsRequest request) {
            return base.Channel.GetLocationTrackingLogsByResourceIDs(request);
        }
        
        /// <remarks/>
        public MultiSpeakResponseMsgHeader GetLocationTrackingLogsByResourceIDs(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, objectID[] ArrayOfObjectID, System.DateTime startDate, System.DateTime endDate, out locationTrackingLog[] ArrayOfLTLog) {
            GetLocationTrackingLogsByResourceIDsRequest inValue = new GetLocationTrackingLogsByResourceIDsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.ArrayOfObjectID = ArrayOfObjectID;
            inValue.startDate = startDate;
            inValue.endDate = endDate;
            GetLocationTrackingLogsByResourceIDsResponse retVal = ((LT_ServerSoap)(this)).GetLocationTrackingLogsByResourceIDs(inValue);
            ArrayOfLTLog = retVal.ArrayOfLTLog;
            return retVal.MultiSpeakResponseMsgHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetLocationTrackingLogsByResourceIDsResponse> LT_ServerSoap.GetLocationTrackingLogsByResourceIDsAsync(GetLocationTrackingLogsByResourceIDsRequest request) {
            return base.Channel.GetLocationTrackingLogsByResourceIDsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetLocationTrackingLogsByResourceIDsResponse> GetLocationTrackingLogsByResourceIDsAsync(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, objectID[] ArrayOfObjectID, System.DateTime startDate, System.DateTime endDate) {
            GetLocationTrackingLogsByResourceIDsRequest inValue = new GetLocationTrackingLogsByResourceIDsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.ArrayOfObjectID = ArrayOfObjectID;
            inValue.startDate = startDate;
            inValue.endDate = endDate;
            return ((LT_ServerSoap)(this)).GetLocationTrackingLogsByResourceIDsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLocationTrackingPositionsByResourceIDsResponse LT_ServerSoap.GetLocationTrackingPositionsByResourceIDs(GetLocationTrackingPositionsByResourceIDsRequest request) {
            return base.Channel.GetLocationTrackingPositionsByResourceIDs(request);
        }
        
        /// <remarks/>
        public MultiSpeakResponseMsgHeader GetLocationTrackingPositionsByResourceIDs(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, objectID[] ArrayOfObjectID, System.DateTime startDate, System.DateTime endDate, out locationTrackingPosition[] ArrayOfLTPosition) {
            GetLocationTrackingPositionsByResourceIDsRequest inValue = new GetLocationTrackingPositionsByResourceIDsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.ArrayOfObjectID = ArrayOfObjectID;
            inValue.startDate = startDate;
            inValue.endDate = endDate;
            GetLocationTrackingPositionsByResourceIDsResponse retVal = ((LT_ServerSoap)(this)).GetLocationTrackingPositionsByResourceIDs(inValue);
            ArrayOfLTPosition = retVal.ArrayOfLTPosition;
            return retVal.MultiSpeakResponseMsgHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetLocationTrackingPositionsByResourceIDsResponse> LT_ServerSoap.GetLocationTrackingPositionsByResourceIDsAsync(GetLocationTrackingPositionsByResourceIDsRequest request) {
            return base.Channel.GetLocationTrackingPositionsByResourceIDsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetLocationTrackingPositionsByResourceIDsResponse> GetLocationTrackingPositionsByResourceIDsAsync(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, objectID[] ArrayOfObjectID, System.DateTime startDate, System.DateTime endDate) {
            GetLocationTrackingPositionsByResourceIDsRequest inValue = new GetLocationTrackingPositionsByResourceIDsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.ArrayOfObjectID = ArrayOfObjectID;
            inValue.startDate = startDate;
            inValue.endDate = endDate;
            return ((LT_ServerSoap)(this)).GetLocationTrackingPositionsByResourceIDsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLocationTrackingSupportedResourcesResponse LT_ServerSoap.GetLocationTrackingSupportedResources(GetLocationTrackingSupportedResourcesRequest request) {
            return base.Channel.GetLocationTrackingSupportedResources(request);
        }
        
        /// <remarks/>
        public MultiSpeakResponseMsgHeader GetLocationTrackingSupportedResources(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string lastReceived, out resource[] ArrayOfResource) {
            GetLocationTrackingSupportedResourcesRequest inValue = new GetLocationTrackingSupportedResourcesRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.lastReceived = lastReceived;
            GetLocationTrackingSupportedResourcesResponse retVal = ((LT_ServerSoap)(this)).GetLocationTrackingSupportedResources(inValue);
            ArrayOfResource = retVal.ArrayOfResource;
            return retVal.MultiSpeakResponseMsgHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetLocationTrackingSupportedResourcesResponse> LT_ServerSoap.GetLocationTrackingSupportedResourcesAsync(GetLocationTrackingSupportedResourcesRequest request) {
            return base.Channel.GetLocationTrackingSupportedResourcesAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetLocationTrackingSupportedResourcesResponse> GetLocationTrackingSupportedResourcesAsync(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string lastReceived) {
            GetLocationTrackingSupportedResourcesRequest inValue = new GetLocationTrackingSupportedResourcesRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.lastReceived = lastReceived;
            return ((LT_ServerSoap)(this)).GetLocationTrackingSupportedResourcesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetMethodsResponse LT_ServerSoap.GetMethods(GetMethodsRequest request) {
            return base.Channel.GetMethods(request);
        }
        
        /// <remarks/>
        public MultiSpeakResponseMsgHeader GetMethods(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, out string[] ArrayOfString) {
            GetMethodsRequest inValue = new GetMethodsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            GetMethodsResponse retVal = ((LT_ServerSoap)(this)).GetMethods(inValue);
            ArrayOfString = retVal.ArrayOfString;
            return retVal.MultiSpeakResponseMsgHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetMethodsResponse> LT_ServerSoap.GetMethodsAsync(GetMethodsRequest request) {
            return base.Channel.GetMethodsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetMethodsResponse> GetMethodsAsync(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader) {
            GetMethodsRequest inValue = new GetMethodsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            return ((LT_ServerSoap)(this)).GetMethodsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetObjectRefsByNounAndPrimaryIdentifiersResponse LT_ServerSoap.GetObjectRefsByNounAndPrimaryIdentifiers(GetObjectRefsByNounAndPrimaryIdentifiersRequest request) {
            return base.Channel.GetObjectRefsByNounAndPrimaryIdentifiers(request);
        }
        
        /// <remarks/>
        public MultiSpeakResponseMsgHeader GetObjectRefsByNounAndPrimaryIdentifiers(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, System.Xml.XmlQualifiedName noun, singleIdentifier[] ArrayOfPrimaryIdentifier, string lastReceived, out objectRef[] ArrayOfObjectRef) {
            GetObjectRefsByNounAndPrimaryIdentifiersRequest inValue = new GetObjectRefsByNounAndPrimaryIdentifiersRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.noun = noun;
            inValue.ArrayOfPrimaryIdentifier = ArrayOfPrimaryIdentifier;
            inValue.lastReceived = lastReceived;
            GetObjectRefsByNounAndPrimaryIdentifiersResponse retVal = ((LT_ServerSoap)(this)).GetObjectRefsByNounAndPrimaryIdentifiers(inValue);
            ArrayOfObjectRef = retVal.ArrayOfObjectRef;
            return retVal.MultiSpeakResponseMsgHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetObjectRefsByNounAndPrimaryIdentifiersResponse> LT_ServerSoap.GetObjectRefsByNounAndPrimaryIdentifiersAsync(GetObjectRefsByNounAndPrimaryIdentifiersRequest request) {
            return base.Channel.GetObjectRefsByNounAndPrimaryIdentifiersAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetObjectRefsByNounAndPrimaryIdentifiersResponse> GetObjectRefsByNounAndPrimaryIdentifiersAsync(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, System.Xml.XmlQualifiedName noun, singleIdentifier[] ArrayOfPrimaryIdentifier, string lastReceived) {
            GetObjectRefsByNounAndPrimaryIdentifiersRequest inValue = new GetObjectRefsByNounAndPrimaryIdentifiersRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.noun = noun;
            inValue.ArrayOfPrimaryIdentifier = ArrayOfPrimaryIdentifier;
            inValue.lastReceived = lastReceived;
            return ((LT_ServerSoap)(this)).GetObjectRefsByNounAndPrimaryIdentifiersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LinkAttachmentsToObjectsResponse LT_ServerSoap.LinkAttachmentsToObjects(LinkAttachmentsToObjectsRequest request) {
            return base.Channel.LinkAttachmentsToObjects(request);
        }
        
        /// <remarks/>
        public MultiSpeakResponseMsgHeader LinkAttachmentsToObjects(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, attachmentLinkContainer[] ArrayOfAttachmentLinkContainer) {
            LinkAttachmentsToObjectsRequest inValue = new LinkAttachmentsToObjectsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.ArrayOfAttachmentLinkContainer = ArrayOfAttachmentLinkContainer;
            LinkAttachmentsToObjectsResponse retVal = ((LT_ServerSoap)(this)).LinkAttachmentsToObjects(inValue);
            return retVal.MultiSpeakResponseMsgHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<LinkAttachmentsToObjectsResponse> LT_ServerSoap.LinkAttachmentsToObjectsAsync(LinkAttachmentsToObjectsRequest request) {
            return base.Channel.LinkAttachmentsToObjectsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<LinkAttachmentsToObjectsResponse> LinkAttachmentsToObjectsAsync(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, attachmentLinkContainer[] ArrayOfAttachmentLinkContainer) {
            LinkAttachmentsToObjectsRequest inValue = new LinkAttachmentsToObjectsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.ArrayOfAttachmentLinkContainer = ArrayOfAttachmentLinkContainer;
            return ((LT_ServerSoap)(this)).LinkAttachmentsToObjectsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PingURLResponse LT_ServerSoap.PingURL(PingURLRequest request) {
            return base.Channel.PingURL(request);
        }
        
        /// <remarks/>
        public MultiSpeakResponseMsgHeader PingURL(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader) {
            PingURLRequest inValue = new PingURLRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            PingURLResponse retVal = ((LT_ServerSoap)(this)).PingURL(inValue);
            return retVal.MultiSpeakResponseMsgHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PingURLResponse> LT_ServerSoap.PingURLAsync(PingURLRequest request) {
            return base.Channel.PingURLAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<PingURLResponse> PingURLAsync(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader) {
            PingURLRequest inValue = new PingURLRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            return ((LT_ServerSoap)(this)).PingURLAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UnlinkAttachmentsFromObjectsResponse LT_ServerSoap.UnlinkAttachmentsFromObjects(UnlinkAttachmentsFromObjectsRequest request) {
            return base.Channel.UnlinkAttachmentsFromObjects(request);
        }
        
        /// <remarks/>
        public MultiSpeakResponseMsgHeader UnlinkAttachmentsFromObjects(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, attachmentUnlinkContainer[] ArrayOfAttachmentUnlinkContainer) {
            UnlinkAttachmentsFromObjectsRequest inValue = new UnlinkAttachmentsFromObjectsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.ArrayOfAttachmentUnlinkContainer = ArrayOfAttachmentUnlinkContainer;
            UnlinkAttachmentsFromObjectsResponse retVal = ((LT_ServerSoap)(this)).UnlinkAttachmentsFromObjects(inValue);
            return retVal.MultiSpeakResponseMsgHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UnlinkAttachmentsFromObjectsResponse> LT_ServerSoap.UnlinkAttachmentsFromObjectsAsync(UnlinkAttachmentsFromObjectsRequest request) {
            return base.Channel.UnlinkAttachmentsFromObjectsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<UnlinkAttachmentsFromObjectsResponse> UnlinkAttachmentsFromObjectsAsync(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, attachmentUnlinkContainer[] ArrayOfAttachmentUnlinkContainer) {
            UnlinkAttachmentsFromObjectsRequest inValue = new UnlinkAttachmentsFromObjectsRequest();
            inValue.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            inValue.ArrayOfAttachmentUnlinkContainer = ArrayOfAttachmentUnlinkContainer;
            return ((LT_ServerSoap)(this)).UnlinkAttachmentsFromObjectsAsync(inValue);
        }
    }
}
