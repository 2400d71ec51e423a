/*
 * Sends SMS to an HTTP gateway keyed by an API id, always expects a JSON reply and turns the
 * numeric error code it returns into readable English text. A send succeeds only when the reply
 * parses as JSON and carries no error code. A reply that is not JSON is reported as a parse error.
 */
using System;
using System.Net;
using System.IO;
using Newtonsoft.Json;

namespace BelneLin.SMS;

public class SmsMailingVoxClient : BaseHttpSmsClient
{
    public SmsMailingVoxClient()
    {
    }

    public SmsMailingVoxClient(SmsParams parameters, IWebProxy webProxy) : base(parameters, webProxy)
    {
    }

    /// <summary>
    /// Fixed endpoint; requestParameters supplies the form body sent to it by the base class.
    /// </summary>
    public override string Url => "https://v3.mailingvox.com/api/envoyer/sms";

    /// <summary>
    /// The French field names are what the gateway expects: the key, the recipients and the
    /// message; the sender field is appended last, and only when set.
    /// </summary>
    protected override string requestParameters(SmsParams parameters,
                                                string    recipient,
                                                string    text)
    {
        // Each value is escaped with Uri.EscapeDataString, which throws ArgumentNullException if
        // ApiId, recipient or text is null.
        var requestString = $"key={Uri.EscapeDataString(parameters.ApiId)}&" +
                            $"destinataires={Uri.EscapeDataString(recipient)}&" +
                            $"message={Uri.EscapeDataString(text)}";
        // An empty Sender leaves out the sender field entirely, so the gateway applies its own
        // default.
        if (!string.IsNullOrEmpty(parameters.Sender))
        {
            requestString += $"&expediteur={Uri.EscapeDataString(parameters.Sender)}";
        }

        return requestString;
    }

    /// <summary>
    /// The reply is read as JSON only if its first character is "{"; the erreurs field decides the
    /// outcome.
    /// </summary>
    protected override bool processResponse(string response,
                                            out string     error)
    {
        // JsonTextReader throws on malformed JSON, so a body that starts with "{" but is invalid
        // raises an exception rather than returning false.
        if (response.StartsWith("{"))
        {
            var obj = JsonSerializer.Create().Deserialize<JsonResponse>(
                new JsonTextReader(new StringReader(response)));

            if (obj == null)
            {
                error = "Parse error";
                return false;
            }

            // Any non-empty erreurs value means failure; e.g. {"erreurs":"4"} returns false with
            // "No valid recipient entered", while {"id":"123"} returns true with an empty error.
            if (!string.IsNullOrEmpty(obj.erreurs))
            {
                error = errorCodeDescription(obj.erreurs);
                return false;
            }

            error = string.Empty;
            return true;
        }

        // Covers every reply that does not start with "{", including an empty body.
        error = "Parse error";
        return false;
    }

    /// <summary>
    /// Maps a code string to text by exact match; codes 13, 14 and 15 share one message, and any
    /// code not listed, such as "5" or " 4" with a space, gives "Unknown error: " followed by the
    /// code.
    /// </summary>
    private string errorCodeDescription(string errorCode) =>
            errorCode switch
            {
                "1"  => "Message type not specified or incorrect (‘type’ parameter)",
                "2"  => "The message is empty",
                "3"  => "The message contains more than 160 characters (70 in unicode)",
                "4"  => "No valid recipient entered",
                "6"  => "Invalid recipient number",
                "7"  => "Your account does not have an SMS package",
                "8"  => "SMS | Sender can only contain 11 characters",
                "9"  => "The system has encountered an error. Please contact us",
                "10" => "You do not have enough SMS messages to send",
                "11" => "Sending messages is disabled for the demo",
                "12" => "Your account has been suspended. Contact us for more information",
                "13" or
                "14" or
                "15" => "Your sending limit has been reached. Contact us for more information",
                "16" => "The ‘smslongnbr’ parameter is not consistent with the size of the message sent",
                "17" => "The sender is not authorised",
                "18" => "EMAIL | The subject is too short",
                "19" => "EMAIL | The reply e-mail is invalid",
                "20" => "EMAIL | The sender name is too short",
                "21" => "Invalid token. Contact us for more information",
                "22" => "Message duration not authorised. Contact us for more information",
                "23" => "No valid variable date has been found in your list of recipients",
                "24" => "Your campaign has not been validated because the word ‘STOP’ is missing from your message. As a reminder, in order to comply with the CNIL's legal obligations, you must include an unsubscribe message. You can click on ‘Modify the campaign’ and tick the STOP box at the bottom of the message",
                "25" => "Scaling: blank start date",
                "26" => "Scaling: blank end date",
                "27" => "Scaling: start date later than end date",
                "28" => "Scaling: no slots available",
                "29" => "The word ‘virtual’ can cause anomalies in the routing of your messages.\r\n" +
                        "We recommend that you use a synonym or another spelling (Virtual for example).\r\n" +
                        "We are in the process of rectifying this issue, and apologise for any inconvenience caused",
                "30" => "Unrecognised API key",
                "36" => "You cannot have emojis in your message",
                "38" => "You must add a ‘Stop’ message to your SMS/MMS",
                "40" => "An attachment does not belong to you",
                "41" => "An attachment is invalid",
                "45" => "This product is not activated",
                "50" => "The time zone specified is invalid",
                "51" => "The date has already passed after the time zone has been calculated",
                "52" => "You have reached the maximum limit of 50 draft campaigns. If you would like to add more, please contact us",
                "53" => "We limit the number of attachments per email campaign to 5",
                "61" => "We have detected a link in the content of your message. Please contact our customer service department to confirm that it has been sent",
                "62" => "Your sending limit has been reached",
                "63" => "You have exceeded your api request limit",
                "65" => "Maintenance is scheduled for this time slot",
                "66" => "We have preventively blocked this campaign because it has similar characteristics to a campaign that has already been sent (content, recipients, etc.). Please contact us for further information",
                "67" => "The sender name cannot contain an email address",
                "99" => "Your account is suspended",
                "100" => "Unauthorised IP",

                _ => $"Unknown error: {errorCode}"
            };

    /// <summary>
    /// Two string fields filled by Newtonsoft.Json by name; erreurs holds the error code as text
    /// and id is not read.
    /// </summary>
    public class JsonResponse
    {
        public string id { get; set; }
        public string erreurs { get; set; }
    }
}
