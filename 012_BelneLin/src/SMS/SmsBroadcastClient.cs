/*
 * Sends SMS to an HTTP gateway, building a form-encoded query from SmsParams and treating any
 * reply that begins with "OK" as success; any other reply text is returned unchanged as the error.
 */
using System;
using System.Net;
namespace BelneLin.SMS;

public class SmsBroadcastClient : BaseHttpSmsClient
{
    private const byte C_MAX_SPLIT = 5; // maximum number to split a long message into

    public SmsBroadcastClient()
    {
    }

    public SmsBroadcastClient(SmsParams parameters, IWebProxy webProxy) : base(parameters, webProxy)
    {
    }
    
    public override string Url => "https://api.smsbroadcast.com.au/api-adv.php";

    /// <summary>
    /// Every value goes through Uri.EscapeDataString, which throws ArgumentNullException if a
    /// parameter has been set to null.
    /// </summary>
    protected override string requestParameters(SmsParams parameters, string recipient, string text) =>
        $"username={Uri.EscapeDataString(parameters.UserName)}&" +
        $"password={Uri.EscapeDataString(parameters.Password)}&" +
        $"to={Uri.EscapeDataString(recipient)}&" +
        $"from={Uri.EscapeDataString(parameters.Sender)}&" +
        $"message={Uri.EscapeDataString(text)}&" +
        $"maxsplit={C_MAX_SPLIT}";

    protected override bool processResponse(string response, out string error)
    {
        // StartsWith here is culture-sensitive and case-sensitive, so "ok" is not accepted.
        if (response.StartsWith("OK"))
        {
            error = string.Empty;
            return true;
        }

        error = response;
        return false;
    }
}
