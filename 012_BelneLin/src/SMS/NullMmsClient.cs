/*
 * MMS client used when no MMS service is configured: SendMessage fails at once with a fixed
 * message, and the request and response hooks throw NotSupportedException.
 */
using System;
namespace BelneLin.SMS;

public class NullMmsClient : BaseHttpMmsClient
{
    /// <summary>
    /// Overrides the send without calling the base, so the throwing hooks below are not reached
    /// through this method.
    /// </summary>
    public override bool SendMessage(long recipient, string text, byte[] data, out string error)
    {
        error = "Cannot send MMS. Check MMS settings";
        return false;
    }

    public override string Url { get; }

    protected override bool processResponse(string response,
                                            out string     error) =>
        throw new NotSupportedException();

    protected override string requestParameters(SmsParams parameters,
                                                long      recipient,
                                                string    text,
                                                string    mmsData) =>
        throw new NotSupportedException();
}
