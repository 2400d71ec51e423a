using System.Collections.Generic;

namespace BelneLin.Network.Web
{
    /// <summary>
    /// An HTTP request received on a command port: method, target, headers and body.
    /// </summary>
    public class HttpRequest
    {
        public HttpMethods Method { get; set; }
        public string Target { get; set; } = string.Empty;
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
        public byte[] Body { get; set; } = new byte[0];
    }
}
