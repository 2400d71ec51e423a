/*
 * Declares the notification contracts. INotificationManager has Init overloads for outgoing mail,
 * incoming mail and SMS, families of e-mail and SMS send methods, a queue API (PostMessage,
 * ClearSendQueue, ProcessSend, ProcessRecieve), and events for send errors, received messages and
 * sent e-mail. The same parameter types flow between interfaces. SmsParams configures the manager
 * and is also passed to ISmsClient.Update together with an IWebProxy. IncomingEmailProperties
 * feeds both the manager's Init and IReceiveEmail.Update. The remaining enums cover gateways,
 * directions, OAuth providers, and POP3 and SMTP authentication and encryption.
 */
namespace BelneLin.Notifications
{
    using System;
    using System.Collections.Generic;
    using System.Net;

    public enum EmailDirection : int
    {
        Send = 1,
        Receive = 2,
    }

    /// <summary>
    /// None is 1, not 0, so default(GSMGatewayType) has no name. GSM is an alias with the same
    /// value, 5, as Comport_GSM_Modem.
    /// </summary>
    public enum GSMGatewayType : int
    {
        None = 1,
        VianettServiceProvider = 2,
        SmsBroadcast = 3,
        Clickatell = 4,
        Comport_GSM_Modem = 5,
        Gemalto_EHS6T_GSM_Modem_LAN = 6,
        IntelliSoftware = 7,
        MailingVox = 8,
        /// <summary>
        /// SMS handed to a mail-to-SMS service by e-mail.
        /// </summary>
        SMTP = 9,
        GSM = Comport_GSM_Modem,
    }

    /// <summary>
    /// The SendEmailMessageForce overload with an attachment returns an Exception value instead of
    /// void, and its subject defaults to a fixed text. The other send methods return nothing. SMS
    /// send methods take an optional SmsParams that defaults to null.
    /// </summary>
    public interface INotificationManager
    {
        bool AllowSendEmail { get; }
        bool AllowSendSms { get; }
        void Init(BelneLin.Smtp.SmtpProperties smtpProperties);
        void Init(BelneLin.Pop3.IncomingEmailProperties properties);
        void Init(BelneLin.SMS.SmsParams smsParams, GSMGatewayType gatewayType);
        void SendEmailMessageUnsafe(string recipient, string messageText, string subject = null);
        void SendEmailMessageUnsafe(List<string> recipients, string messageText, string subject = null);
        void SendEmailMessageForce(List<string> recipients, string messageText, string subject = null, string sender = null);
        void SendEmailMessage(List<string> recipients, string subject, string body, List<AttachmentInfo> filenames);
        Exception SendEmailMessageForce(List<string> recipients, string messageText, byte[] attach, string attachName, string contentType, string contentSubtype, string subject = "Radio Server Notification");
        void SendSmsMessageUnsafe(string recipient, string messageText, BelneLin.SMS.SmsParams smsProperties = null);
        void SendSmsMessageForce(List<string> recipients, string messageText, BelneLin.SMS.SmsParams smsProperties = null);
        void PostMessage(NotificationMessage message);
        void ClearSendQueue();
        void ProcessSend();
        void ProcessRecieve();
        IWebProxy Proxy { get; set; }

        event NotificationManagerErrorEventHandler SendMessageError;
        event EventHandler<NotificationManagerMessageExeceptionEventArgs> SendMessageDetailedError;
        event NotificationManagerErrorEventHandler RecieveMessageError;
        event NotificationManagerRecieveEventHangler MessageRecieved;
        event NotificationManagerMessageSendedEventHangler EmailMessageSended;
    }

    public delegate void NotificationManagerErrorEventHandler(object sender, NotificationManagerErrorEventArgs e);

    public delegate void NotificationManagerMessageSendedEventHangler(object sender, NotificationManagerMessageSendedEventArgs e);

    public delegate void NotificationManagerRecieveEventHangler(object sender, NotificationManagerRecieveEventArgs e);

    /// <summary>
    /// None is 0 and the other members are single bits from 1 to 16, so channels combine. For
    /// example, SMTP | SMS is 3, and (3 &amp; SMS) != 0 is true.
    /// </summary>
    [Flags]
    public enum NotificationMessageDirection : int
    {
        None = 0,
        SMTP = 1,
        SMS = 2,
        MMS = 4,
        Sound = 8,
        Push = 16,
    }
}

namespace BelneLin.Notifications.OAuth
{
    public enum OAuthProviders : int
    {
        None = 0,
        Gmail = 1,
        Office365 = 2,
    }
}

namespace BelneLin.Notifications.Pop3
{
    using System.Collections.Generic;

    /// <summary>
    /// SetAuthenticator accepts an OAuth BaseAuthenticator. TestConnection returns a MailboxStatus
    /// instead of throwing through its signature.
    /// </summary>
    public interface IReceiveEmail
    {
        void Update(BelneLin.Pop3.IncomingEmailProperties properties);
        List<BelneLin.Pop3.IncomingEmailMessage> GetMessages();
        MailboxStatus TestConnection();
        void SetAuthenticator(BelneLin.Notifications.OAuth.BaseAuthenticator authenticator);
    }

    public enum IncomingEmailProtocol : int
    {
        Pop3 = 1,
        Imap = 2,
    }
}

namespace BelneLin.Pop3
{
    /// <summary>
    /// USER is an alias with the same value, 2, as Login.
    /// </summary>
    public enum Pop3AuthType : int
    {
        Anonymous = 1,
        Login = 2,
        Plain = 3,
        NTLM = 4,
        OAuth2 = 5,
        APOP = 6,
        USER = Login,
    }
}

namespace BelneLin.SMS
{
    using System.Net;

    /// <summary>
    /// SendMessage returns success as bool and hands back the error text through an out parameter.
    /// </summary>
    public interface ISmsClient
    {
        bool IsActive { get; }
        bool SendMessage(string recipient, string text, out string error);
        void Update(SmsParams parameters, IWebProxy webProxy);
    }
}

namespace BelneLin.Smtp
{
    /// <summary>
    /// LOGIN and PLAIN are uppercase aliases with the same values as Login (2) and Plain (3).
    /// </summary>
    public enum SmtpAuthType : int
    {
        Anonymous = 1,
        Login = 2,
        Plain = 3,
        NTLM = 4,
        CramMd5 = 5,
        Auto = 6,
        ClearText = 7,
        OAuth2 = 8,
        LOGIN = Login,
        PLAIN = Plain,
    }

    /// <summary>
    /// StartTls equals Explicit (1) and Ssl equals Implicit (2), so each pair compares equal.
    /// </summary>
    public enum SmtpEncrypt : int
    {
        None = 0,
        Explicit = 1,
        Implicit = 2,
        StartTls = Explicit,
        Ssl = Implicit,
    }
}
