using System;
using System.Net;
using BelneLin.Notifications;

namespace BelneLin.SMS;

/// <summary>
/// An SMS gateway reached by an HTTPS form post: the subclass builds the form from the
/// parameters and reads the gateway's answer.
/// </summary>
public abstract class BaseHttpSmsClient : BaseHttpClient, ISmsClient
{
    protected BaseHttpSmsClient() { }

    protected BaseHttpSmsClient(SmsParams parameters, IWebProxy webProxy) : base(parameters, webProxy) { }

    public virtual bool IsActive => true;

    public virtual bool SendMessage(string recipient, string text, out string error)
    {
        return Post(this, requestParameters(m_smsParams, recipient, text), out error);
    }

    protected abstract string requestParameters(SmsParams parameters, string recipient, string text);

    /// <summary>
    /// Posts the form to client.Url and hands the answer to processResponse; a transport failure
    /// comes back as the error text.
    /// </summary>
    internal static bool Post(BaseHttpClient client, string form, out string error)
    {
        try
        {
            using (var web = new WebClient { Proxy = client.WebProxy })
            {
                web.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                return client.ProcessResponse(web.UploadString(client.Url, form), out error);
            }
        }
        catch (WebException ex)
        {
            error = ex.Message;
            return false;
        }
    }

    public static ISmsClient CreateSmsClient(GSMGatewayType type, SmsParams parameters, IWebProxy webProxy)
    {
        switch (type)
        {
            case GSMGatewayType.VianettServiceProvider: return new SmsVianettClient(parameters, webProxy);
            case GSMGatewayType.SmsBroadcast: return new SmsBroadcastClient(parameters, webProxy);
            case GSMGatewayType.Clickatell: return new SmsClickatellClient(parameters, webProxy);
            case GSMGatewayType.IntelliSoftware: return new IntelliSoftwareClient(parameters, webProxy);
            case GSMGatewayType.MailingVox: return new SmsMailingVoxClient(parameters, webProxy);
            default: return new NullSmsClient();
        }
    }
}

/// <summary>
/// An MMS gateway reached by an HTTPS form post; the media goes base64-encoded.
/// </summary>
public abstract class BaseHttpMmsClient : BaseHttpClient
{
    protected BaseHttpMmsClient() { }

    protected BaseHttpMmsClient(SmsParams parameters, IWebProxy webProxy) : base(parameters, webProxy) { }

    public virtual bool SendMessage(long recipient, string text, byte[] data, out string error)
    {
        return BaseHttpSmsClient.Post(this, requestParameters(m_smsParams, recipient, text, Uri.EscapeDataString(Convert.ToBase64String(data ?? new byte[0]))), out error);
    }

    protected abstract string requestParameters(SmsParams parameters, long recipient, string text, string mmsData);

    /// <summary>
    /// Only Vianett carries MMS; any other gateway gets the client that refuses.
    /// </summary>
    public static BaseHttpMmsClient CreateMmsClient(GSMGatewayType type, SmsParams parameters, IWebProxy webProxy)
    {
        return type == GSMGatewayType.VianettServiceProvider ? new MmsVianetClient(parameters, webProxy) : new NullMmsClient();
    }
}
