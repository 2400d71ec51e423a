/*
 * Sends SMS to an HTTP gateway whose reply is a "code|message" text. The reply is split into a
 * private Result. Success means the code text is exactly "200", and the message part becomes the
 * error otherwise.
 */
using System;
using System.Net;

namespace BelneLin.SMS;

public class SmsVianettClient : BaseHttpSmsClient
{
    public SmsVianettClient()
    {
    }

    public SmsVianettClient(SmsParams parameters, IWebProxy webProxy) : base(parameters, webProxy)
    {
    }

    public override string Url => "https://smsc.vianett.no/v3/send";

    protected override string requestParameters(SmsParams parameters,
                                                string    recipient,
                                                string    text) =>
        $"username={Uri.EscapeDataString(parameters.UserName)}&" +
        $"password={Uri.EscapeDataString(parameters.Password)}&" +
        $"src={Uri.EscapeDataString(parameters.Sender)}&" +
        $"dst={Uri.EscapeDataString(recipient)}&" +
        $"msg={Uri.EscapeDataString(text)}";

    protected override bool processResponse(string response,
                                            out string     error)
    {
        // All parsing happens in parseServerResult; this method only moves its outcome into the
        // out parameter.
        var serverResult = parseServerResult(response);

        error = serverResult.Success ? string.Empty : serverResult.ErrorMessage;

        return serverResult.Success;
    }

    private Result parseServerResult(string serverResult)
    {
        // e.g. "200|OK" gives Success true and an empty error; "401|Bad login" gives false and
        // "Bad login"; "200" alone has no pipe and gives false with "Unknown".
        var splitArray = serverResult.Split('|');
        if (splitArray.Length > 1)
        {
            var firstPart = splitArray[0];
            var secondPart = splitArray[1];
            // int.Parse throws FormatException when the part before the first pipe is not a
            // number.
            var resultCode = int.Parse(firstPart);
            return new Result
                   {
                       Success = firstPart == "200",
                       Code = resultCode,
                       ErrorMessage = secondPart
                   };
        }

        // Returned whenever the reply holds no pipe, including an empty reply.
        return new Result
               {
                   Success = false,
                   Code = 0,
                   ErrorMessage = "Unknown"
               };
    }

    /// <summary>
    /// Success is decided by the text "200" and not by Code, so "0200|x" parses to Code 200 yet
    /// fails.
    /// </summary>
    private class Result
    {
        public bool Success;
        public int Code;
        public string ErrorMessage;
    }
}
