// MultiSpeak 5.0 schema types that the generated classes of this folder and the MultiSpeak 5
// service (CustomData/MultiSpeak5) name but that were not generated here. The types the service
// builds carry the members it and the LT_Server client use; the others are declared as their
// users need them: a class (derived from the base whose XmlInclude lists it), or an enum where a
// member of that type is an XML attribute or has a "Specified" flag; such an enum has the one
// value Unknown (XmlSerializer needs at least one).
namespace CylaVan.WebConsole.MS5
{
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    using System.Xml.Serialization;

    /// <summary>The LT_Server contract (MultiSpeak 5.0 location tracking).</summary>
    [ServiceContract(Namespace = "http://www.multispeak.org/V5.0/wsdl/LT_Server", ConfigurationName = "LT_ServerSoap")]
    [XmlSerializerFormat(SupportFaults = true)]
    public interface LT_ServerSoap
    {
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetAllDomains", ReplyAction = "*")] GetAllDomainsResponse GetAllDomains(GetAllDomainsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetAllDomains", ReplyAction = "*")] System.Threading.Tasks.Task<GetAllDomainsResponse> GetAllDomainsAsync(GetAllDomainsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetAllLocationTrackingDevices", ReplyAction = "*")] GetAllLocationTrackingDevicesResponse GetAllLocationTrackingDevices(GetAllLocationTrackingDevicesRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetAllLocationTrackingDevices", ReplyAction = "*")] System.Threading.Tasks.Task<GetAllLocationTrackingDevicesResponse> GetAllLocationTrackingDevicesAsync(GetAllLocationTrackingDevicesRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetAttachmentsByObjectRefs", ReplyAction = "*")] GetAttachmentsByObjectRefsResponse GetAttachmentsByObjectRefs(GetAttachmentsByObjectRefsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetAttachmentsByObjectRefs", ReplyAction = "*")] System.Threading.Tasks.Task<GetAttachmentsByObjectRefsResponse> GetAttachmentsByObjectRefsAsync(GetAttachmentsByObjectRefsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetDomainNames", ReplyAction = "*")] GetDomainNamesResponse GetDomainNames(GetDomainNamesRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetDomainNames", ReplyAction = "*")] System.Threading.Tasks.Task<GetDomainNamesResponse> GetDomainNamesAsync(GetDomainNamesRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetDomainsByDomainNames", ReplyAction = "*")] GetDomainsByDomainNamesResponse GetDomainsByDomainNames(GetDomainsByDomainNamesRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetDomainsByDomainNames", ReplyAction = "*")] System.Threading.Tasks.Task<GetDomainsByDomainNamesResponse> GetDomainsByDomainNamesAsync(GetDomainsByDomainNamesRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetLastLocationTrackingLogs", ReplyAction = "*")] GetLastLocationTrackingLogsResponse GetLastLocationTrackingLogs(GetLastLocationTrackingLogsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetLastLocationTrackingLogs", ReplyAction = "*")] System.Threading.Tasks.Task<GetLastLocationTrackingLogsResponse> GetLastLocationTrackingLogsAsync(GetLastLocationTrackingLogsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetLastLocationTrackingPositions", ReplyAction = "*")] GetLastLocationTrackingPositionsResponse GetLastLocationTrackingPositions(GetLastLocationTrackingPositionsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetLastLocationTrackingPositions", ReplyAction = "*")] System.Threading.Tasks.Task<GetLastLocationTrackingPositionsResponse> GetLastLocationTrackingPositionsAsync(GetLastLocationTrackingPositionsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetLastLocationTrackingPositionsByResourceIDs", ReplyAction = "*")] GetLastLocationTrackingPositionsByResourceIDsResponse GetLastLocationTrackingPositionsByResourceIDs(GetLastLocationTrackingPositionsByResourceIDsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetLastLocationTrackingPositionsByResourceIDs", ReplyAction = "*")] System.Threading.Tasks.Task<GetLastLocationTrackingPositionsByResourceIDsResponse> GetLastLocationTrackingPositionsByResourceIDsAsync(GetLastLocationTrackingPositionsByResourceIDsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetLocationTrackingLogs", ReplyAction = "*")] GetLocationTrackingLogsResponse GetLocationTrackingLogs(GetLocationTrackingLogsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetLocationTrackingLogs", ReplyAction = "*")] System.Threading.Tasks.Task<GetLocationTrackingLogsResponse> GetLocationTrackingLogsAsync(GetLocationTrackingLogsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetLocationTrackingLogsByResourceIDs", ReplyAction = "*")] GetLocationTrackingLogsByResourceIDsResponse GetLocationTrackingLogsByResourceIDs(GetLocationTrackingLogsByResourceIDsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetLocationTrackingLogsByResourceIDs", ReplyAction = "*")] System.Threading.Tasks.Task<GetLocationTrackingLogsByResourceIDsResponse> GetLocationTrackingLogsByResourceIDsAsync(GetLocationTrackingLogsByResourceIDsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetLocationTrackingPositionsByResourceIDs", ReplyAction = "*")] GetLocationTrackingPositionsByResourceIDsResponse GetLocationTrackingPositionsByResourceIDs(GetLocationTrackingPositionsByResourceIDsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetLocationTrackingPositionsByResourceIDs", ReplyAction = "*")] System.Threading.Tasks.Task<GetLocationTrackingPositionsByResourceIDsResponse> GetLocationTrackingPositionsByResourceIDsAsync(GetLocationTrackingPositionsByResourceIDsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetLocationTrackingSupportedResources", ReplyAction = "*")] GetLocationTrackingSupportedResourcesResponse GetLocationTrackingSupportedResources(GetLocationTrackingSupportedResourcesRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetLocationTrackingSupportedResources", ReplyAction = "*")] System.Threading.Tasks.Task<GetLocationTrackingSupportedResourcesResponse> GetLocationTrackingSupportedResourcesAsync(GetLocationTrackingSupportedResourcesRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetMethods", ReplyAction = "*")] GetMethodsResponse GetMethods(GetMethodsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetMethods", ReplyAction = "*")] System.Threading.Tasks.Task<GetMethodsResponse> GetMethodsAsync(GetMethodsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetObjectRefsByNounAndPrimaryIdentifiers", ReplyAction = "*")] GetObjectRefsByNounAndPrimaryIdentifiersResponse GetObjectRefsByNounAndPrimaryIdentifiers(GetObjectRefsByNounAndPrimaryIdentifiersRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/GetObjectRefsByNounAndPrimaryIdentifiers", ReplyAction = "*")] System.Threading.Tasks.Task<GetObjectRefsByNounAndPrimaryIdentifiersResponse> GetObjectRefsByNounAndPrimaryIdentifiersAsync(GetObjectRefsByNounAndPrimaryIdentifiersRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/LinkAttachmentsToObjects", ReplyAction = "*")] LinkAttachmentsToObjectsResponse LinkAttachmentsToObjects(LinkAttachmentsToObjectsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/LinkAttachmentsToObjects", ReplyAction = "*")] System.Threading.Tasks.Task<LinkAttachmentsToObjectsResponse> LinkAttachmentsToObjectsAsync(LinkAttachmentsToObjectsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/PingURL", ReplyAction = "*")] PingURLResponse PingURL(PingURLRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/PingURL", ReplyAction = "*")] System.Threading.Tasks.Task<PingURLResponse> PingURLAsync(PingURLRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/UnlinkAttachmentsFromObjects", ReplyAction = "*")] UnlinkAttachmentsFromObjectsResponse UnlinkAttachmentsFromObjects(UnlinkAttachmentsFromObjectsRequest request);
        [OperationContract(Action = "http://www.multispeak.org/V5.0/wsdl/LT_Server/UnlinkAttachmentsFromObjects", ReplyAction = "*")] System.Threading.Tasks.Task<UnlinkAttachmentsFromObjectsResponse> UnlinkAttachmentsFromObjectsAsync(UnlinkAttachmentsFromObjectsRequest request);
    }

    public abstract partial class mspExtensible : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    [XmlType(Namespace = "http://www.multispeak.org/V5.0/ws/request")]
    public partial class MultiSpeakRequestMsgHeader
    {
        [XmlElement(Order = 0)] public MultiSpeakVersion MultiSpeakVersion { get; set; }
        [XmlElement(Order = 1)] public Caller Caller { get; set; }
    }

    [XmlType(Namespace = "http://www.multispeak.org/V5.0/commonTypes")]
    public partial class MultiSpeakVersion
    {
        [XmlElement(Order = 0)] public string MajorVersion { get; set; }
        [XmlElement(Order = 1)] public string MinorVersion { get; set; }
        [XmlElement(Order = 2)] public string Build { get; set; }
        [XmlElement(Order = 3)] public BuildDescriptor BuildString { get; set; }
    }

    [XmlType(Namespace = "http://www.multispeak.org/V5.0/commonTypes")]
    public partial class replyCodeIdentifier
    {
        [XmlElement(Order = 0)] public replyCodeCategory replyCodeCategory { get; set; }
        [XmlElement(Order = 1)] public string index { get; set; }
    }

    [XmlType(Namespace = "http://www.multispeak.org/V5.0/commonTypes")]
    public partial class replyCodeCategory
    {
        [XmlText] public replyCodeCategoryKind Value { get; set; }
    }

    [XmlType(Namespace = "http://www.multispeak.org/V5.0/enumerations")]
    public enum replyCodeCategoryKind { [XmlEnum("0")] Item0 }

    [XmlType(Namespace = "http://www.multispeak.org/V5.0/commonTypes")]
    public partial class singleIdentifier
    {
        [XmlText] public string Value { get; set; }
    }

    [XmlType(Namespace = "http://www.multispeak.org/V5.0/commonTypes")]
    public partial class objectID
    {
        [XmlElement(Order = 0)] public singleIdentifier primaryIdentifier { get; set; }
    }

    [XmlType(Namespace = "http://www.multispeak.org/V5.0")]
    public partial class locationTrackingPosition : mspReferable
    {
        [XmlElement(Order = 2)] public DateTime GMTTime { get; set; }
        [XmlElement(Order = 3)] public locationTrackingDeviceRef LTDeviceRef { get; set; }
        [XmlElement(Order = 4)] public GPSLocation GPSLocation { get; set; }
        [XmlElement(Order = 5)] public speed speed { get; set; }
        [XmlElement(Order = 6)] public double heading { get; set; }
        [XmlIgnore] public bool headingSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.multispeak.org/V5.0/commonTypes")]
    public partial class GPSLocation
    {
        [XmlElement(Order = 0)] public double latitude { get; set; }
        [XmlElement(Order = 1)] public double longitude { get; set; }
        [XmlElement(Order = 2)] public altitude altitude { get; set; }
    }

    [XmlType(Namespace = "http://www.multispeak.org/V5.0/commonTypes")]
    public partial class altitude
    {
        [XmlAttribute] public lengthUnits heightUnits { get; set; }
        [XmlIgnore] public bool heightUnitsSpecified { get; set; }
        [XmlText] public double Value { get; set; }
    }

    [XmlType(Namespace = "http://www.multispeak.org/V5.0/commonTypes")]
    public partial class speed
    {
        [XmlAttribute] public speedUnits units { get; set; }
        [XmlIgnore] public bool unitsSpecified { get; set; }
        [XmlText] public double Value { get; set; }
    }

    [XmlType(Namespace = "http://www.multispeak.org/V5.0/enumerations")]
    public enum speedUnits { kmPerHour }

    [XmlType(Namespace = "http://www.multispeak.org/V5.0/enumerations")]
    public enum lengthUnits { Meters }

    [MessageContract(WrapperName = "PingURL", WrapperNamespace = "http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped = true)]
    public partial class PingURLRequest
    {
        [MessageHeader(Namespace = "http://www.multispeak.org/V5.0/ws/request")] public MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader;
    }

    [MessageContract(WrapperName = "PingURLResponse", WrapperNamespace = "http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped = true)]
    public partial class PingURLResponse
    {
        [MessageHeader(Namespace = "http://www.multispeak.org/V5.0/ws/response")] public MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader;
    }

    [MessageContract(WrapperName = "LinkAttachmentsToObjectsResponse", WrapperNamespace = "http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped = true)]
    public partial class LinkAttachmentsToObjectsResponse
    {
        [MessageHeader(Namespace = "http://www.multispeak.org/V5.0/ws/response")] public MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader;
    }

    [MessageContract(WrapperName = "UnlinkAttachmentsFromObjects", WrapperNamespace = "http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped = true)]
    public partial class UnlinkAttachmentsFromObjectsRequest
    {
        [MessageHeader(Namespace = "http://www.multispeak.org/V5.0/ws/request")] public MultiSpeakRequestMsgHeader MultiSpeakRequestMsgHeader;
        [MessageBodyMember(Namespace = "http://www.multispeak.org/V5.0/wsdl/LT_Server", Order = 0)] public attachmentUnlinkContainer[] ArrayOfAttachmentUnlinkContainer;
    }

    [MessageContract(WrapperName = "UnlinkAttachmentsFromObjectsResponse", WrapperNamespace = "http://www.multispeak.org/V5.0/wsdl/LT_Server", IsWrapped = true)]
    public partial class UnlinkAttachmentsFromObjectsResponse
    {
        [MessageHeader(Namespace = "http://www.multispeak.org/V5.0/ws/response")] public MultiSpeakResponseMsgHeader MultiSpeakResponseMsgHeader;
    }

    public partial class ability : mspObject { }
    public partial class account : mspObject { }
    public enum accountability { Unknown }
    public partial class accumulatedValue : mspObject { }
    public partial class actionChoice { }
    public enum actionCodeKind { Unknown }
    public partial class agreement : mspObject { }
    public partial class apparentPower { }
    public partial class assembly : mspReferable { }
    public partial class assetDetails { }
    public partial class assetHistoryEvent : mspReferable { }
    public partial class assetHistoryEventsReferable : mspReferable { }
    public partial class assetLocation { }
    public partial class assetLocationHistoryItem { }
    public partial class assetLocationReferable : mspReferable { }
    public partial class assetsReferable : mspReferable { }
    public partial class assetStatus { }
    public partial class assetType { }
    public partial class assignmentDetails { }
    public partial class associatedMetersList : mspReferable { }
    public partial class attachment : mspObject { }
    public partial class attachmentLinkContainer : mspReferable { }
    public partial class attachmentUnlinkContainer : mspReferable { }
    public enum baseType { Unknown }
    public partial class Bay { }
    public partial class billedUsage : mspReferable { }
    public partial class billingAccountLoad : mspReferable { }
    public partial class billingData : mspReferable { }
    public partial class billingDetail : mspReferable { }
    public partial class billingStatusInformation { }
    public partial class budgetAccount { }
    public partial class bufferedObjectCollection : mspReferable { }
    public partial class cableOutage : mspObject { }
    public enum calculationMethodKind { Unknown }
    public enum capacitanceUnits { Unknown }
    public partial class capacitor : mspObject { }
    public partial class capacitorBankSwitch { }
    public partial class capacitorBankSwitchesReferable : mspReferable { }
    public enum capacitorConnectionCode { Unknown }
    public partial class capacitorPhaseUnit { }
    public partial class CDDeviceExchange : mspReferable { }
    public partial class CDState : mspReferable { }
    public partial class CDStateChange : mspReferable { }
    public partial class chargeableDevice : mspObject { }
    public partial class chargeableDevicesReferable : mspReferable { }
    public partial class CIMObjectList { }
    public partial class clearanceCertificate : mspObject { }
    public partial class clearanceInstance : mspObject { }
    public partial class clearanceInstanceRequest : mspObject { }
    public partial class clearanceTag : mspObject { }
    public enum clockPosition { Unknown }
    public partial class codedName { }
    public partial class communicationsAddress { }
    public partial class conductance { }
    public partial class conduit : mspObject { }
    public partial class configurationGroup : mspObject { }
    public partial class ConformLoadSchedule { }
    public partial class connectDisconnectEvent : mspReferable { }
    public partial class connectDisconnectList : mspReferable { }
    public partial class connectivity : mspReferable { }
    public partial class connectivityCollectionChanges : mspReferable { }
    public partial class constituentUnit { }
    public enum constructionLevelKind { Unknown }
    public partial class constructionReferenceType { }
    public partial class contactInfo { }
    public partial class contactInfoReferable : mspReferable { }
    public partial class contactRequest : mspReferable { }
    public partial class contactRequestStatusReferable : mspReferable { }
    public partial class content : mspObject { }
    public partial class contentModelGroup { }
    public partial class CoordinateSystemInformation { }
    public partial class CPPSchedule : mspObject { }
    public partial class CPR : mspObject { }
    public partial class CPRAllocation { }
    public partial class CPRCollectionChanges : mspReferable { }
    public enum currencyCode { Unknown }
    public partial class current { }
    public partial class customer : mspObject { }
    public partial class customerCollectionChanges : mspReferable { }
    public partial class customerOutageHistory : mspReferable { }
    public partial class customersAttachedToDevice : mspObject { }
    public enum cutActionKind { Unknown }
    public partial class dateTypeReferable : mspReferable { }
    public enum degreeUnits { Unknown }
    public partial class demandReset : mspReferable { }
    public partial class demandResetCancel : mspReferable { }
    public partial class demandResetEvent : mspReferable { }
    public partial class demandResponseEvent : mspReferable { }
    public partial class demandResponseEventStatus : mspObject { }
    public partial class demandResponseParameters : mspObject { }
    public partial class design : mspObject { }
    public partial class designSubmission : mspReferable { }
    public partial class deviceList { }
    public partial class discardedOutage : mspReferable { }
    public partial class domain : mspObject { }
    public partial class DRProgram : mspObject { }
    public partial class DRProgramCollectionChanges : mspReferable { }
    public partial class DRProgramEnrollment : mspObject { }
    public partial class duration { }
    public partial class electricConnectivityModel : mspObject { }
    public partial class electricLocationFields { }
    public partial class electricLocationFieldsReferable : mspReferable { }
    public partial class electricMeter : mspObject { }
    public partial class electricNameplate { }
    public partial class electricOutage : mspObject { }
    public partial class electricServicePoint : mspElectricUsagePoint { }
    public partial class electricTopologyElement : mspObject { }
    public partial class endDeviceEvent : mspReferable { }
    public partial class endDeviceEventList : mspReferable { }
    public partial class endDeviceEventReset : mspReferable { }
    public partial class endDeviceState : mspReferable { }
    public partial class endDeviceStateChange : mspReferable { }
    public partial class equipmentCatalogRef { }
    public partial class equipmentCollectionChanges : mspReferable { }
    public partial class equivalentSource : mspElectricPoint { }
    public partial class errorObject { }
    public partial class eventMonitoringItem : mspReferable { }
    public partial class eventMonitoringItems : mspReferable { }
    public partial class extensions { }
    public partial class extensionsItem { }
    public partial class feeder : mspObject { }
    public partial class feederWithImpedance : mspObject { }
    public partial class formattedBlockMetaData { }
    public partial class formattedBlockTemplate : mspObject { }
    public partial class frequency { }
    public partial class gasConnectivityModel : mspObject { }
    public partial class gasOutage : mspObject { }
    public partial class gasTopologyElement : mspObject { }
    public enum gearDriveSize { Unknown }
    public partial class genericLineFeature : mspObject { }
    public partial class genericPointFeature : mspPointObject { }
    public partial class genericPolygonFeature : mspObject { }
    public partial class graphicSymbol : mspObject { }
    public partial class guy { }
    public enum guyAgainst { Unknown }
    public enum guyType { Unknown }
    public enum guyWireKind { Unknown }
    public enum guyWireSizeUnitKind { Unknown }
    public partial class height { }
    public partial class highlightDisplayObject : mspReferable { }
    public partial class historyComment : mspReferable { }
    public partial class impedance { }
    public partial class impedances { }
    public partial class incidentEvaluation : mspReferable { }
    public partial class incidentReport : mspObject { }
    public partial class instrumentTransformers { }
    public enum internalPipeDiameter { Unknown }
    public partial class internetOutage : mspObject { }
    public partial class intervalChannel { }
    public partial class laborCategory : mspObject { }
    public partial class laborCategoryCollectionChanges : mspReferable { }
    public partial class lead { }
    public enum lineConstructionEntryKind { Unknown }
    public enum lineDischargeClass { Unknown }
    public partial class lineRole { }
    public partial class LMDeviceExchange : mspReferable { }
    public enum loadConnection { Unknown }
    public partial class LoadCurve { }
    public partial class loadCycleTierStructure : mspReferable { }
    public enum loadDistribution { Unknown }
    public partial class loadFlowResult : mspResultsBase { }
    public enum loadInterruptibleType { Unknown }
    public partial class loadManagementDevice : mspPointObject { }
    public partial class loadManagementDeviceCollectionChanges : mspReferable { }
    public partial class loadManagementEvent : mspReferable { }
    public enum loadMixConnection { Unknown }
    public partial class locationContact : mspObject { }
    public partial class locationInformation { }
    public partial class locationOutageStatusReferable : mspReferable { }
    public partial class locationTrackingEvent : mspReferable { }
    public partial class locationTrackingLog : mspReferable { }
    public enum machineType { Unknown }
    public enum material { Unknown }
    public partial class materialItem : mspObject { }
    public partial class materialItemCollectionChanges : mspReferable { }
    public partial class materialManagementAssemblyCollectionChanges : mspReferable { }
    public partial class measurement : mspObject { }
    public partial class measurementDevice : mspPointObject { }
    public enum measurementSystem { Unknown }
    public enum mechanicalForm { Unknown }
    public enum MessageContext { Unknown }
    public partial class messageResultLevel { }
    public partial class meter : mspReferable { }
    public partial class meterBaseExchange : mspReferable { }
    public partial class meterCollectionChanges : mspReferable { }
    public partial class meterConfigurationStatus : mspReferable { }
    public partial class meterConnectionStatusReferable : mspReferable { }
    public partial class meterGroup : mspObject { }
    public partial class meterGroups : mspReferable { }
    public partial class meterHistoryEvent : mspReferable { }
    public partial class meterID { }
    public partial class meterReading : mspReferable { }
    public partial class meters : mspReferable { }
    public partial class metersAffectedByOutage : mspReferable { }
    public partial class meterTopology : mspReferable { }
    public partial class module : mspObject { }
    public partial class money { }
    public enum motorStatusKind { Unknown }
    public partial class mountingType { }
    public abstract partial class mspAsset : mspObject { }
    public partial class mspAssetHistoryEvent : mspReferable { }
    public abstract partial class mspConnectivityLine : mspObject { }
    public partial class mspConnectivityModel : mspObject { }
    public abstract partial class mspConnectivityPoint : mspPointObject { }
    public partial class mspContactRequest : mspReferable { }
    public abstract partial class mspDevice : mspObject { }
    public abstract partial class mspElectricalDefinition : mspObject { }
    public abstract partial class mspEvent : mspReferable { }
    public partial class mspGenericExchange : mspReferable { }
    public partial class mspLineObject : mspObject { }
    public abstract partial class mspMeter : mspObject { }
    public partial class mspMultiGeometryObject : mspObject { }
    public partial class mspOutage : mspObject { }
    public partial class mspPerson : mspObject { }
    public enum mspPhase { Unknown }
    public partial class mspPolygonObject : mspObject { }
    public abstract partial class mspPropaneUsagePoint : mspPointObject { }
    public partial class mspServiceDeviceExchange : mspReferable { }
    public partial class mspTopologyElement : mspObject { }
    public abstract partial class mspUsagePoint : mspPointObject { }
    public partial class mspWaterUsagePoint : mspPointObject { }
    public abstract partial class mspWork : mspObject { }
    public enum NEMAFrameKind { Unknown }
    public partial class networkModelRef { }
    public partial class NonConformLoadSchedule { }
    public partial class objectDeletion : mspReferable { }
    public partial class objectDeletionRequest : mspReferable { }
    public partial class objectRef { }
    public partial class objectRefChange : mspReferable { }
    public partial class organizationRole { }
    public partial class otherOutage : mspObject { }
    public partial class otherSpatialFeatures : mspReferable { }
    public partial class otherSpatialFeaturesCollectionChanges : mspReferable { }
    public partial class outageContact : mspReferable { }
    public partial class outageContactRequest : mspReferable { }
    public partial class outageCustomer : mspReferable { }
    public partial class outageETOR : mspReferable { }
    public partial class outageHistoryEvent : mspReferable { }
    public partial class outageInstance { }
    public partial class outageLocationReferable : mspReferable { }
    public partial class outageLocationStatusReferable : mspReferable { }
    public partial class outagePriorityLocation : mspReferable { }
    public partial class outageReason { }
    public partial class outageReasonItem { }
    public partial class outageReasonList : mspReferable { }
    public partial class outageRef { }
    public partial class outageRefReferable : mspReferable { }
    public partial class outageRemarkReferable : mspReferable { }
    public partial class outages : mspReferable { }
    public partial class outageSplit : mspObject { }
    public partial class outageStatusReferable : mspReferable { }
    public partial class outageWork : mspObject { }
    public partial class outageWorkUpdate : mspReferable { }
    public partial class PANAddressingGroup : mspReferable { }
    public partial class PANCommission : mspObject { }
    public partial class PANDeviceGroup : mspObject { }
    public partial class PANDeviceRef { }
    public partial class PANGroupNamesReferable : mspReferable { }
    public partial class PANRegistration : mspObject { }
    public partial class parcel : mspObject { }
    public partial class payableItem : mspObject { }
    public partial class paymentTransaction : mspReferable { }
    public enum phaseAssociation { Unknown }
    public enum phaseCode { Unknown }
    public enum pmEventCode { Unknown }
    public partial class pointSubscriptionList : mspReferable { }
    public partial class PointType { }
    public partial class pole : mspPointObject { }
    public partial class poleCollectionChanges : mspReferable { }
    public partial class PolygonType { }
    public enum position { Unknown }
    public partial class powerFactorManagementEvent : mspReferable { }
    public partial class powerSystemDevice : mspPointObject { }
    public partial class ppmBalanceAdjustment : mspObject { }
    public partial class ppmLocation : mspObject { }
    public partial class ppmStatus : mspReferable { }
    public partial class ppmTransaction : mspObject { }
    public partial class premises : mspPointObject { }
    public partial class premisesDisplay : mspObject { }
    public partial class premisesDisplayBillingMessage : mspObject { }
    public partial class premisesDisplayCapabilitySetting : mspReferable { }
    public partial class premisesDisplayExchange : mspReferable { }
    public partial class premisesDisplayGroup : mspObject { }
    public partial class premisesDisplayGroupNamesReferable : mspReferable { }
    public partial class premisesDisplayMessageStatus : mspReferable { }
    public partial class premisesDisplayMessageType { }
    public enum pressureCompensationType { Unknown }
    public enum pressureUnits { Unknown }
    public partial class presumedElementStatesReferable : mspReferable { }
    public partial class priceTierStructure : mspReferable { }
    public partial class pricingEvent : mspReferable { }
    public partial class primaryCabinet : mspPointObject { }
    public partial class profileObject : mspReferable { }
    public partial class pushPole : mspObject { }
    public enum quantityType { Unknown }
    public partial class reactance { }
    public partial class ReactiveCapabilityCurve { }
    public partial class reactivePower { }
    public partial class readingSchedule : mspObject { }
    public partial class readingSchedulingResult { }
    public partial class readingType : mspObject { }
    public partial class readingValue { }
    public enum realPowerUnits { Unknown }
    public partial class recurringPaymentConfiguration : mspObject { }
    public enum regulatorBankConnectionKind { Unknown }
    public enum regulatorWindingType { Unknown }
    public enum requestByType { Unknown }
    public enum requestedNumberKind { Unknown }
    public partial class requestingPerson : mspObject { }
    public partial class requiredAbilityItem { }
    public partial class resistance { }
    public enum resistivityUnits { Unknown }
    public partial class responsiblePerson : mspObject { }
    public enum resultsKind { Unknown }
    public partial class riser : mspPointObject { }
    public partial class SCADAAnalog : mspObject { }
    public partial class SCADAControl : mspReferable { }
    public partial class SCADAPointType { }
    public partial class SCADAStatus : mspReferable { }
    public partial class schedule : mspObject { }
    public partial class seconds { }
    public partial class serviceAgreement : mspObject { }
    public partial class serviceLocation : mspPointObject { }
    public partial class serviceLocationCollectionChanges : mspReferable { }
    public partial class serviceLocationsAffectedByOutage : mspReferable { }
    public partial class serviceOrder : mspObject { }
    public partial class servicePointCollectionChanges : mspReferable { }
    public partial class servicePointID { }
    public partial class servicePointOutageDurations : mspReferable { }
    public partial class servicePointOutageHistory : mspReferable { }
    public partial class servicePoints : mspReferable { }
    public partial class servicePointsAffectedByOutage : mspReferable { }
    public partial class servicePointStatus { }
    public partial class servicePointStatusReferable : mspReferable { }
    public partial class serviceType { }
    public partial class setOutageReasonsReferable : mspReferable { }
    public enum sizeUnits { Unknown }
    public partial class skill : mspObject { }
    public partial class spanGuy : mspObject { }
    public partial class spatialDetailsCollectionChanges : mspReferable { }
    public partial class spatialDetailsReferable : mspReferable { }
    public partial class spatialFeaturesCollectionChanges : mspReferable { }
    public partial class spatialFeaturesReferable : mspReferable { }
    public partial class spatialFeatureType { }
    public partial class station : mspObject { }
    public partial class streetLightCollectionChanges : mspReferable { }
    public partial class substationLoadControlStatus : mspReferable { }
    public partial class substationRef { }
    public partial class subUnit { }
    public partial class supplementalNote { }
    public partial class surgeArrestorCollectionChanges : mspReferable { }
    public partial class susceptance { }
    public partial class switchingOrder : mspObject { }
    public partial class switchingSchedule : mspObject { }
    public partial class switchingStepWork : mspObject { }
    public enum SynchronousMachineOperatingMode { Unknown }
    public enum SynchronousMachineType { Unknown }
    public partial class tariff : mspObject { }
    public partial class telecomOutage : mspObject { }
    public partial class telephoneNumber { }
    public enum temperatureCompensationType { Unknown }
    public partial class temperatureTierStructure : mspReferable { }
    public enum temperatureUnits { Unknown }
    public partial class tender : mspObject { }
    public enum thermalCoefficientOfResistanceUnits { Unknown }
    public partial class thermostatConfiguration : mspReferable { }
    public partial class thermostatConfigurationReferable : mspReferable { }
    public partial class thermostatCurrentConfiguration : mspReferable { }
    public partial class thermostatSchedule : mspReferable { }
    public partial class thermostatScheduleConfirmation : mspReferable { }
    public enum thicknessUnits { Unknown }
    public partial class thresholdMonitoringItem : mspObject { }
    public partial class thresholdNotificationItem : mspObject { }
    public partial class timePeriod { }
    public partial class topologyElementCollectionChanges : mspReferable { }
    public partial class topologyElements : mspReferable { }
    public partial class TOUSchedule : mspObject { }
    public partial class transformer : mspObject { }
    public partial class transformerBankCollectionChanges : mspReferable { }
    public partial class transformerRatings { }
    public partial class usage : mspReferable { }
    public partial class variantType { }
    public partial class verifiedElementStatesReferable : mspReferable { }
    public partial class viewDefinition : mspReferable { }
    public partial class voiceRecording : mspObject { }
    public partial class voltage { }
    public partial class VoltageLevel { }
    public partial class waterConnectivityModel : mspObject { }
    public partial class waterMeter : mspObject { }
    public partial class waterNameplate { }
    public partial class waterOutage : mspObject { }
    public partial class waterServicePoint : mspPointObject { }
    public partial class waterTopologyElement : mspObject { }
    public partial class workAssignmentChange : mspReferable { }
    public partial class worker : mspObject { }
    public partial class workHistoryEvent : mspReferable { }
    public partial class workHistoryReferable : mspReferable { }
    public partial class workItemAttachmentContainer : mspReferable { }
    public partial class workItemDeletion : mspReferable { }
    public partial class workItemDeletionRequest : mspReferable { }
    public partial class workItemRef { }
    public partial class workItemSummary : mspReferable { }
    public partial class workOrderSelection : mspReferable { }
    public partial class workOrderUpdate : mspReferable { }
    public partial class workProgress : mspReferable { }
    public partial class workProgressItem : mspReferable { }
    public partial class workReference { }
    public partial class workRequest : mspObject { }
    public partial class workRequestResult : mspReferable { }
    public partial class workRequestStatusReferable : mspReferable { }
    public partial class workSchedule { }
    public partial class workScheduleChange : mspReferable { }
    public partial class workType : mspObject { }
    public partial class ZsmImpedanceEntry : mspObject { }
}
