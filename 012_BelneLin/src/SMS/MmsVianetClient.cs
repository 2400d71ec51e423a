/*
 * Sends MMS through an HTTP gateway by supplying the endpoint, the form-encoded request and the
 * reading of the gateway's XML reply to the BaseHttpMmsClient pipeline. A reply counts as a
 * success when its root has no errorcode attribute or that attribute is "0".
 */
using System.Net;
using System.Web;
using System.Xml;
using System.Xml.Linq;

namespace BelneLin.SMS;

public class MmsVianetClient : BaseHttpMmsClient
{
    public MmsVianetClient()
    {
    }

    public MmsVianetClient(SmsParams parameters, IWebProxy webProxy) : base(parameters, webProxy)
    {
    }

    public override string Url =>
        "https://ams.smsc.vianett.no/v3/cpa/oldactiveserver/bridgemt.ashx";
    protected override bool processResponse(string response,
                                            out string     error)
    {
        // XElement.Parse throws XmlException if the reply is not well-formed XML, so a non-XML
        // body surfaces as an exception and not as a false result.
        var root = XElement.Parse(response);
        // A missing attribute defaults to "0", so a root with no errorcode is treated as accepted.
        var codes = root.Attribute("errorcode")?.Value ?? "0";
        error = string.Empty;

        // ReSharper disable once UnusedVariable
        var xdoc = new XmlDocument(); xdoc.LoadXml(response);

        if (codes != "0")
        {
            // Value joins all text inside the root, so e.g. a root with errorcode="5" and inner
            // text "bad number" returns false with error "bad number".
            error = root.Value;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Text values are URL-encoded, so characters such as '&amp;' or '+' are escaped in the
    /// query string. mmsData is inserted as given.
    /// </summary>
    protected override string requestParameters(SmsParams parameters,
                                                long      recipient,
                                                string    text,
                                                string    mmsData) =>
        $"username={HttpUtility.UrlEncode(parameters.UserName)}&"+
        $"password={HttpUtility.UrlEncode(parameters.Password)}&"+
        $"message={HttpUtility.UrlEncode(text)}&"+
        $"refno={1}&"+
        $"sourceaddr={HttpUtility.UrlEncode(parameters.Sender)}&"+
        $"destinationaddr={HttpUtility.HtmlEncode(recipient)}&"+
        $"mmsdata={mmsData}";
}
