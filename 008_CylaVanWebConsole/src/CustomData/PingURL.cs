/*
 * Defines the wrapped SOAP request and response messages for a PingURL call. The request has no
 * body members, so it is sent as an empty PingURL wrapper element. The response carries an array
 * of errorObject entries inside a PingURLResponse wrapper.
 */
namespace CylaVan.WebConsole.CustomData
{
    using System.ServiceModel;

    [MessageContract(WrapperName = "PingURL",
                     WrapperNamespace = "http://www.multispeak.org/Version_4.1_Release",
                     IsWrapped = true)]
    public class PingURLRequest
    {
    }

    [MessageContract(WrapperName = "PingURLResponse",
                     WrapperNamespace = "http://www.multispeak.org/Version_4.1_Release",
                     IsWrapped = true)]
    public class PingURLResponse
    {

        /// <summary>
        /// The array may be null or empty. Each entry is serialized as an errorObject.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.multispeak.org/Version_4.1_Release",
                          Order = 0)]
        public errorObject[] PingURLResult;

        public PingURLResponse()
        {
        }

        public PingURLResponse(errorObject[] PingURLResult)
        {
            this.PingURLResult = PingURLResult;
        }
    }
}
