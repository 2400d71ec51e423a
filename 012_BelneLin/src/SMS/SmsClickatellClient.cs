/*
 * Sends SMS to an HTTP gateway keyed by an API id and accepts either a JSON or an XML reply. The
 * first character of the reply picks the parser. Each branch maps the reply to a success flag and
 * an error string. Anything that is neither JSON nor an XML acceptance with a description ends as
 * "Unknown error".
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Newtonsoft.Json;

namespace BelneLin.SMS;

public class SmsClickatellClient : BaseHttpSmsClient
{
    public SmsClickatellClient()
    {
    }

    public SmsClickatellClient(SmsParams parameters, IWebProxy webProxy) : base(parameters, webProxy)
    {
    }

    public override string Url => "https://platform.clickatell.com/messages/http/send";

    protected override string requestParameters(SmsParams parameters,
                                                string    recipient,
                                                string    text)
    {
        // Uses ApiId, not UserName and Password; from is added only when Sender is non-empty.
        var requestString = $"apiKey={Uri.EscapeDataString(parameters.ApiId)}&" +
                            $"to={Uri.EscapeDataString(recipient)}&" +
                            $"content={Uri.EscapeDataString(text)}";
        // Clickatell don't require a sender to be set
        if (!string.IsNullOrEmpty(parameters.Sender))
        {
            requestString += $"&from={Uri.EscapeDataString(parameters.Sender)}";
        }
        return requestString;
    }

    protected override bool processResponse(string response,
                                            out string     error)
    {
        // A reply starting with "{" is read as JSON; e.g. {"errorDescription":"Invalid"} returns
        // false with "Invalid", while {"messages":[...]} with no errorDescription returns true.
        if (response.StartsWith("{"))
        {
            // JsonTextReader throws on malformed JSON, so a body that starts with "{" but is
            // invalid raises an exception.
            var obj = JsonSerializer.Create().Deserialize<JsonResponse>(
                new JsonTextReader(new StringReader(response)));

            if (obj == null)
            {
                error = "Parse error";
                return false;
            }

            // Only the top-level errorDescription is checked; per-message errors in messages do
            // not make the send fail.
            if (!string.IsNullOrEmpty(obj.errorDescription))
            {
                error = obj.errorDescription;
                return false;
            }

            error = string.Empty;
            return true;
        }

        // LoadXml throws XmlException on a malformed body.
        if (response.StartsWith("<"))
        {
            var doc = new XmlDocument();
            doc.LoadXml(response);

            var root = doc.DocumentElement;
            // The "//" path finds an Accepted element at any depth below a Message element.
            var accepted = root.SelectSingleNode("//Message/Accepted");
            if (accepted == null)
            {
                error = "Parse error";
                return false;
            }

            if (accepted.InnerText == "true")
            {
                error = string.Empty;
                return true;
            }

            // This path looks only at a direct child of the root, so an ErrorDescription nested
            // deeper is missed and the method falls through to "Unknown error".
            var errorNode = root.SelectSingleNode("ErrorDescription");
            if (errorNode != null && !string.IsNullOrEmpty(errorNode.InnerText))
            {
                error = errorNode.InnerText;
                return false;
            }
        }

        // Reached for a reply that starts with neither "{" nor "<", or for XML not accepted that
        // has no usable ErrorDescription.
        error = "Unknown error";
        return false;
    }

    /// <summary>
    /// Property names are lower-camel so Newtonsoft.Json maps the reply's fields to them by name.
    /// </summary>
    public class JsonResponse
    {
        public int? errorCode { get; set; }
        public string error { get; set; }
        public string errorDescription { get; set; }
        public List<message> messages { get; set; }
    }

    /// <summary>
    /// Describes one entry of JsonResponse.messages; processResponse does not read it.
    /// </summary>
    public class message
    {
        public string apiMessageId { get; set; }
        public bool accepted { get; set; }
        public string to { get; set; }
        public int? errorCode { get; set; }
        public string error { get; set; }
        public string errorDescription { get; set; }
    }
}
