using System.ServiceModel;
using CylaVan.WebConsole.CustomData.MultiSpeak4;

namespace CylaVan.WebConsole
{
    /// <summary>
    /// The MultiSpeak 4.1 AVL_Server SOAP contract that AVLService serves (the operations it
    /// implements, with the message contracts of AVLService.asmx.cs).
    /// </summary>
    [ServiceContract(Namespace = "http://www.multispeak.org/Version_4.1_Release", Name = "AVL_ServerSoap")]
    public interface IAVL_ServerSoap
    {
        [OperationContract(Action = "http://www.multispeak.org/Version_4.1_Release/PingURL", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        PingURLResponse PingURL(PingURLRequest request);

        [OperationContract(Action = "http://www.multispeak.org/Version_4.1_Release/GetMethods", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetMethodsResponse GetMethods(GetMethodsRequest request);

        [OperationContract(Action = "http://www.multispeak.org/Version_4.1_Release/GetLastAVLPositionByAVLID", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetLastAVLPositionByAVLIDResponse GetLastAVLPositionByAVLID(GetLastAVLPositionByAVLIDRequest request);
    }
}
