namespace CylaVan.WebConsole.MS5
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDomainsByDomainNamesResponse", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetDomainsByDomainNamesResponse
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/response")]
        public MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public domain[] ArrayOfDomain;
        
        public GetDomainsByDomainNamesResponse()
        {
        }
        
        public GetDomainsByDomainNamesResponse(MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader, domain[] ArrayOfDomain)
        {
            this.MultiSpeakResponseMsgHeader = MultiSpeakResponseMsgHeader;
            this.ArrayOfDomain = ArrayOfDomain;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastLocationTrackingLogs", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetLastLocationTrackingLogsRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/request")]
        public MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        public string lastReceived;
        
        public GetLastLocationTrackingLogsRequest()
        {
        }
        
        public GetLastLocationTrackingLogsRequest(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string lastReceived)
        {
            this.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            this.lastReceived = lastReceived;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastLocationTrackingLogsResponse", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetLastLocationTrackingLogsResponse
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/response")]
        public MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("LTLog", Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public locationTrackingLog[] ArrayOfLTLog;
        
        public GetLastLocationTrackingLogsResponse()
        {
        }
        
        public GetLastLocationTrackingLogsResponse(MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader, locationTrackingLog[] ArrayOfLTLog)
        {
            this.MultiSpeakResponseMsgHeader = MultiSpeakResponseMsgHeader;
            this.ArrayOfLTLog = ArrayOfLTLog;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastLocationTrackingPositions", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetLastLocationTrackingPositionsRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/request")]
        public MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        public string lastReceived;
        
        public GetLastLocationTrackingPositionsRequest()
        {
        }
        
        public GetLastLocationTrackingPositionsRequest(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string lastReceived)
        {
            this.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            this.lastReceived = lastReceived;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastLocationTrackingPositionsResponse", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetLastLocationTrackingPositionsResponse
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/response")]
        public MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("LTPosition", Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public locationTrackingPosition[] ArrayOfLTPosition;
        
        public GetLastLocationTrackingPositionsResponse()
        {
        }
        
        public GetLastLocationTrackingPositionsResponse(MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader, locationTrackingPosition[] ArrayOfLTPosition)
        {
            this.MultiSpeakResponseMsgHeader = MultiSpeakResponseMsgHeader;
            this.ArrayOfLTPosition = ArrayOfLTPosition;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastLocationTrackingPositionsByResourceIDs", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetLastLocationTrackingPositionsByResourceIDsRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/request")]
        public MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public objectID[] ArrayOfObjectID;
        
        public GetLastLocationTrackingPositionsByResourceIDsRequest()
        {
        }
        
        public GetLastLocationTrackingPositionsByResourceIDsRequest(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, objectID[] ArrayOfObjectID)
        {
            this.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            this.ArrayOfObjectID = ArrayOfObjectID;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastLocationTrackingPositionsByResourceIDsResponse", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetLastLocationTrackingPositionsByResourceIDsResponse
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/response")]
        public MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("LTPosition", Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public locationTrackingPosition[] ArrayOfLTPosition;
        
        public GetLastLocationTrackingPositionsByResourceIDsResponse()
        {
        }
        
        public GetLastLocationTrackingPositionsByResourceIDsResponse(MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader, locationTrackingPosition[] ArrayOfLTPosition)
        {
            this.MultiSpeakResponseMsgHeader = MultiSpeakResponseMsgHeader;
            this.ArrayOfLTPosition = ArrayOfLTPosition;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLocationTrackingLogs", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetLocationTrackingLogsRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/request")]
        public MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        public System.DateTime startDate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=1)]
        public System.DateTime endDate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=2)]
        public string lastReceived;
        
        public GetLocationTrackingLogsRequest()
        {
        }
        
        public GetLocationTrackingLogsRequest(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, System.DateTime startDate, System.DateTime endDate, string lastReceived)
        {
            this.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            this.startDate = startDate;
            this.endDate = endDate;
            this.lastReceived = lastReceived;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLocationTrackingLogsResponse", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetLocationTrackingLogsResponse
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/response")]
        public MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("LTLog", Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public locationTrackingLog[] ArrayOfLTLog;
        
        public GetLocationTrackingLogsResponse()
        {
        }
        
        public GetLocationTrackingLogsResponse(MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader, locationTrackingLog[] ArrayOfLTLog)
        {
            this.MultiSpeakResponseMsgHeader = MultiSpeakResponseMsgHeader;
            this.ArrayOfLTLog = ArrayOfLTLog;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLocationTrackingLogsByResourceIDs", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetLocationTrackingLogsByResourceIDsRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/request")]
        public MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public objectID[] ArrayOfObjectID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=1)]
        public System.DateTime startDate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=2)]
        public System.DateTime endDate;
        
        public GetLocationTrackingLogsByResourceIDsRequest()
        {
        }
        
        public GetLocationTrackingLogsByResourceIDsRequest(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, objectID[] ArrayOfObjectID, System.DateTime startDate, System.DateTime endDate)
        {
            this.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            this.ArrayOfObjectID = ArrayOfObjectID;
            this.startDate = startDate;
            this.endDate = endDate;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLocationTrackingLogsByResourceIDsResponse", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetLocationTrackingLogsByResourceIDsResponse
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/response")]
        public MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("LTLog", Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public locationTrackingLog[] ArrayOfLTLog;
        
        public GetLocationTrackingLogsByResourceIDsResponse()
        {
        }
        
        public GetLocationTrackingLogsByResourceIDsResponse(MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader, locationTrackingLog[] ArrayOfLTLog)
        {
            this.MultiSpeakResponseMsgHeader = MultiSpeakResponseMsgHeader;
            this.ArrayOfLTLog = ArrayOfLTLog;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLocationTrackingPositionsByResourceIDs", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetLocationTrackingPositionsByResourceIDsRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/request")]
        public MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public objectID[] ArrayOfObjectID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=1)]
        public System.DateTime startDate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=2)]
        public System.DateTime endDate;
        
        public GetLocationTrackingPositionsByResourceIDsRequest()
        {
        }
        
        public GetLocationTrackingPositionsByResourceIDsRequest(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, objectID[] ArrayOfObjectID, System.DateTime startDate, System.DateTime endDate)
        {
            this.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            this.ArrayOfObjectID = ArrayOfObjectID;
            this.startDate = startDate;
            this.endDate = endDate;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLocationTrackingPositionsByResourceIDsResponse", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetLocationTrackingPositionsByResourceIDsResponse
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/response")]
        public MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("LTPosition", Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public locationTrackingPosition[] ArrayOfLTPosition;
        
        public GetLocationTrackingPositionsByResourceIDsResponse()
        {
        }
        
        public GetLocationTrackingPositionsByResourceIDsResponse(MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader, locationTrackingPosition[] ArrayOfLTPosition)
        {
            this.MultiSpeakResponseMsgHeader = MultiSpeakResponseMsgHeader;
            this.ArrayOfLTPosition = ArrayOfLTPosition;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLocationTrackingSupportedResources", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetLocationTrackingSupportedResourcesRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/request")]
        public MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        public string lastReceived;
        
        public GetLocationTrackingSupportedResourcesRequest()
        {
        }
        
        public GetLocationTrackingSupportedResourcesRequest(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, string lastReceived)
        {
            this.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            this.lastReceived = lastReceived;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLocationTrackingSupportedResourcesResponse", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetLocationTrackingSupportedResourcesResponse
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/response")]
        public MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public resource[] ArrayOfResource;
        
        public GetLocationTrackingSupportedResourcesResponse()
        {
        }
        
        public GetLocationTrackingSupportedResourcesResponse(MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader, resource[] ArrayOfResource)
        {
            this.MultiSpeakResponseMsgHeader = MultiSpeakResponseMsgHeader;
            this.ArrayOfResource = ArrayOfResource;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMethods", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetMethodsRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/request")]
        public MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader;
        
        public GetMethodsRequest()
        {
        }
        
        public GetMethodsRequest(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader)
        {
            this.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMethodsResponse", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetMethodsResponse
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/response")]
        public MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("theString", Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public string[] ArrayOfString;
        
        public GetMethodsResponse()
        {
        }
        
        public GetMethodsResponse(MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader, string[] ArrayOfString)
        {
            this.MultiSpeakResponseMsgHeader = MultiSpeakResponseMsgHeader;
            this.ArrayOfString = ArrayOfString;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetObjectRefsByNounAndPrimaryIdentifiers", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetObjectRefsByNounAndPrimaryIdentifiersRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/request")]
        public MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        public System.Xml.XmlQualifiedName noun;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("primaryIdentifier", Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public singleIdentifier[] ArrayOfPrimaryIdentifier;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=2)]
        public string lastReceived;
        
        public GetObjectRefsByNounAndPrimaryIdentifiersRequest()
        {
        }
        
        public GetObjectRefsByNounAndPrimaryIdentifiersRequest(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, System.Xml.XmlQualifiedName noun, singleIdentifier[] ArrayOfPrimaryIdentifier, string lastReceived)
        {
            this.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            this.noun = noun;
            this.ArrayOfPrimaryIdentifier = ArrayOfPrimaryIdentifier;
            this.lastReceived = lastReceived;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetObjectRefsByNounAndPrimaryIdentifiersResponse", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class GetObjectRefsByNounAndPrimaryIdentifiersResponse
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/response")]
        public MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public objectRef[] ArrayOfObjectRef;
        
        public GetObjectRefsByNounAndPrimaryIdentifiersResponse()
        {
        }
        
        public GetObjectRefsByNounAndPrimaryIdentifiersResponse(MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader, objectRef[] ArrayOfObjectRef)
        {
            this.MultiSpeakResponseMsgHeader = MultiSpeakResponseMsgHeader;
            this.ArrayOfObjectRef = ArrayOfObjectRef;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="LinkAttachmentsToObjects", WrapperNamespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped=true)]
    public partial class LinkAttachmentsToObjectsRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.multispeak.org/V5.0/ws/request")]
        public MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.multispeak.org/V5.0/wsdl/LT_Server", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://www.multispeak.org/V5.0/commonArrays", IsNullable=false)]
        public attachmentLinkContainer[] ArrayOfAttachmentLinkContainer;
        
        public LinkAttachmentsToObjectsRequest()
        {
        }
        
        public LinkAttachmentsToObjectsRequest(MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader, attachmentLinkContainer[] ArrayOfAttachmentLinkContainer)
        {
            this.MultiSpeakRequestMsgHeader = MultiSpeakRequestMsgHeader;
            this.ArrayOfAttachmentLinkContainer = ArrayOfAttachmentLinkContainer;
        }
    }
}
