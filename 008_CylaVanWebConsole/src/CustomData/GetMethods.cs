using System.Diagnostics;
using System.Xml.Serialization;
using System.ServiceModel;
using System.CodeDom.Compiler;

namespace CylaVan.WebConsole.CustomData
{
    [MessageContract(WrapperName = "GetMethods",
                     WrapperNamespace = "http://www.multispeak.org/Version_4.1_Release",
                     IsWrapped = true)]
    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class GetMethodsRequest
    {
    }

    [MessageContract(WrapperName = "GetMethodsResponse",
                     WrapperNamespace = "http://www.multispeak.org/Version_4.1_Release",
                     IsWrapped = true)]
    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class GetMethodsResponse
    {

        [MessageBodyMember(Namespace = "http://www.multispeak.org/Version_4.1_Release",
                          Order = 0)]
        public string[] GetMethodsResult;

        public GetMethodsResponse()
        {
        }

        public GetMethodsResponse(string[] GetMethodsResult)
        {
            this.GetMethodsResult = GetMethodsResult;
        }
    }
}
