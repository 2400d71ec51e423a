/*
 * SMS client used when the service is inactive: IsActive is false, every send fails with a
 * resource message, and the request and response hooks throw NotSupportedException.
 */
using System;
namespace BelneLin.SMS;

public class NullSmsClient : BaseHttpSmsClient
{
    public override string Url { get; }

    /// <summary>
    /// Returns false without calling the base, so requestParameters and processResponse are not
    /// reached from here.
    /// </summary>
    public override bool SendMessage(string recipient, string text, out string error)
    {
        error = BelneLin.Properties.Resources.Info_ServiceInactive;
        return false;
    }

    public override bool IsActive => false;

    protected override string requestParameters(SmsParams parameters,
                                                string    recipient,
                                                string    text) =>
        throw new NotSupportedException();

    protected override bool processResponse(string response,
                                            out string     error) =>
        throw new NotSupportedException();
}
