using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using BelneLin.Notifications.OAuth;
using BelneLin.Notifications.Pop3;
using BelneLin.Pop3;
using BelneLin.Smtp;

namespace BelneLin.Smtp
{
    /// <summary>
    /// Outgoing mail settings.
    /// </summary>
    public class SmtpProperties
    {
        public SmtpProperties() { }

        public SmtpProperties(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public string Sender { get; set; } = string.Empty;
        public string SmtpServer { get; set; } = string.Empty;
        public int SmtpPort { get; set; } = 587;
        public string SmtpLogin { get; set; } = string.Empty;
        public string SmtpPassword { get; set; } = string.Empty;
        public SmtpAuthType AuthType { get; set; } = SmtpAuthType.Login;
        public SmtpEncrypt Encrypt { get; set; } = SmtpEncrypt.Explicit;

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Sender ?? string.Empty);
            writer.Write(SmtpServer ?? string.Empty);
            writer.Write(SmtpPort);
            writer.Write(SmtpLogin ?? string.Empty);
            writer.Write(SmtpPassword ?? string.Empty);
            writer.Write((int)AuthType);
            writer.Write((int)Encrypt);
        }

        public void Deserialize(BinaryReader reader)
        {
            Sender = reader.ReadString();
            SmtpServer = reader.ReadString();
            SmtpPort = reader.ReadInt32();
            SmtpLogin = reader.ReadString();
            SmtpPassword = reader.ReadString();
            AuthType = (SmtpAuthType)reader.ReadInt32();
            Encrypt = (SmtpEncrypt)reader.ReadInt32();
        }
    }
}

namespace BelneLin.Pop3
{
    /// <summary>
    /// Incoming mail settings (POP3 or IMAP).
    /// </summary>
    public class IncomingEmailProperties
    {
        public IncomingEmailProperties() { }

        public IncomingEmailProperties(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public IncomingEmailProtocol Protocol { get; set; } = IncomingEmailProtocol.Pop3;
        public string Server { get; set; } = string.Empty;
        public int Port { get; set; } = 995;
        public string Login { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public Pop3AuthType AuthType { get; set; } = Pop3AuthType.Login;
        public bool UseSsl { get; set; } = true;

        public void Serialize(BinaryWriter writer)
        {
            writer.Write((int)Protocol);
            writer.Write(Server ?? string.Empty);
            writer.Write(Port);
            writer.Write(Login ?? string.Empty);
            writer.Write(Password ?? string.Empty);
            writer.Write((int)AuthType);
            writer.Write(UseSsl);
        }

        public void Deserialize(BinaryReader reader)
        {
            Protocol = (IncomingEmailProtocol)reader.ReadInt32();
            Server = reader.ReadString();
            Port = reader.ReadInt32();
            Login = reader.ReadString();
            Password = reader.ReadString();
            AuthType = (Pop3AuthType)reader.ReadInt32();
            UseSsl = reader.ReadBoolean();
        }
    }

    public class IncomingEmailMessage
    {
        public string From { get; set; } = string.Empty;
        public List<string> To { get; } = new List<string>();
        public string Subject { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
        public DateTime Date { get; set; }

        internal static IncomingEmailMessage Parse(string raw)
        {
            MailMessage mail = Dart.Mail.MessageParser.Parse(raw, out DateTime date);
            var message = new IncomingEmailMessage { From = mail.From?.Address ?? string.Empty, Subject = mail.Subject, Text = mail.Body, Date = date };
            foreach (MailAddress to in mail.To)
                message.To.Add(to.Address);
            return message;
        }
    }
}

namespace BelneLin.Notifications.OAuth
{
    /// <summary>
    /// Supplies the OAuth2 access token a mail login uses instead of a password.
    /// </summary>
    public abstract class BaseAuthenticator
    {
        public abstract string GetAccessToken();
    }
}

namespace BelneLin.Notifications.Pop3
{
    /// <summary>
    /// Result of a mailbox connection test.
    /// </summary>
    public class MailboxStatus
    {
        public bool Connected { get; set; }
        public int MessageCount { get; set; }
        public string Error { get; set; } = string.Empty;
    }

    /// <summary>
    /// Reads a mailbox through Dart.Mail: every POP3 message is taken and deleted, every unseen
    /// IMAP message is taken (and so marked seen).
    /// </summary>
    internal class MailReceiver : IReceiveEmail
    {
        private IncomingEmailProperties m_properties = new IncomingEmailProperties();
        private BaseAuthenticator m_authenticator;

        public void Update(IncomingEmailProperties properties) => m_properties = properties;

        public void SetAuthenticator(BaseAuthenticator authenticator) => m_authenticator = authenticator;

        public List<IncomingEmailMessage> GetMessages()
        {
            var messages = new List<IncomingEmailMessage>();
            if (m_properties.Protocol == IncomingEmailProtocol.Imap)
            {
                using (var imap = new Dart.Mail.Imap { Session = Session() })
                {
                    imap.Connect();
                    foreach (int number in imap.SearchUnseen())
                        messages.Add(IncomingEmailMessage.Parse(imap.Retrieve(number)));
                    imap.Close();
                }
            }
            else
            {
                using (var pop = new Dart.Mail.Pop { Session = Session() })
                {
                    int count = pop.Connect();
                    for (int number = 1; number <= count; number++)
                    {
                        messages.Add(IncomingEmailMessage.Parse(pop.Retrieve(number)));
                        pop.Delete(number);
                    }
                    pop.Close();
                }
            }
            return messages;
        }

        public MailboxStatus TestConnection()
        {
            try
            {
                if (m_properties.Protocol == IncomingEmailProtocol.Imap)
                {
                    using (var imap = new Dart.Mail.Imap { Session = Session() })
                    {
                        imap.Connect();
                        var status = new MailboxStatus { Connected = true, MessageCount = imap.SearchUnseen().Count };
                        imap.Close();
                        return status;
                    }
                }
                using (var pop = new Dart.Mail.Pop { Session = Session() })
                {
                    var status = new MailboxStatus { Connected = true, MessageCount = pop.Connect() };
                    pop.Close();
                    return status;
                }
            }
            catch (Exception ex)
            {
                return new MailboxStatus { Error = ex.Message };
            }
        }

        private Dart.Mail.MailSession Session()
        {
            var authentication = Notifications.EmailAuthenticationConverter.Convert(m_properties.AuthType);
            return new Dart.Mail.MailSession
            {
                RemoteHost = m_properties.Server,
                RemotePort = m_properties.Port,
                Username = m_properties.Login,
                Password = authentication == Dart.Mail.Authentication.OAuth2 && m_authenticator != null ? m_authenticator.GetAccessToken() : m_properties.Password,
                Authentication = authentication,
                Security = m_properties.UseSsl ? Dart.Mail.Security.Implicit : Dart.Mail.Security.None,
            };
        }
    }

    public static class IncomingEmailFactory
    {
        public static IReceiveEmail GetIncomingEmailWrapper(IncomingEmailProtocol protocol)
        {
            var receiver = new MailReceiver();
            receiver.Update(new IncomingEmailProperties { Protocol = protocol });
            return receiver;
        }
    }
}

namespace BelneLin.Notifications
{
    /// <summary>
    /// Sends mail through Dart.Mail with the current SmtpProperties; active once a server is set.
    /// </summary>
    public class SmtpClientWrapper
    {
        private SmtpProperties m_properties;

        public bool IsActive => !string.IsNullOrEmpty(m_properties?.SmtpServer);

        public void UpdateSmtpClient(SmtpProperties properties) => m_properties = properties;

        public void SendMessage(List<string> recipients, string subject, string text, string sender = null)
        {
            using (MailMessage message = CreateMessage(recipients, subject, text, sender))
                Send(message);
        }

        public void SendMessage(List<string> recipients, string subject, string text, List<AttachmentInfo> attachments)
        {
            using (MailMessage message = CreateMessage(recipients, subject, text, null))
            {
                foreach (AttachmentInfo info in attachments ?? new List<AttachmentInfo>())
                    message.Attachments.Add(new Attachment(info.Filepath) { Name = info.Filename });
                Send(message);
            }
        }

        /// <summary>
        /// Returns the error instead of throwing; null when the message went out.
        /// </summary>
        public Exception TrySendMessage(List<string> recipients, string subject, string text, byte[] attach,
            string attachName = null, string contentType = "application", string contentSubtype = "octet-stream")
        {
            try
            {
                using (MailMessage message = CreateMessage(recipients, subject, text, null))
                {
                    if (attach != null)
                        message.Attachments.Add(new Attachment(new MemoryStream(attach), attachName ?? "attachment", contentType + "/" + contentSubtype));
                    Send(message);
                }
                return null;
            }
            catch (Exception ex)
            {
                return ex;
            }
        }

        private MailMessage CreateMessage(List<string> recipients, string subject, string text, string sender)
        {
            if (!IsActive)
                throw new InvalidOperationException(Properties.Resources.Info_ServiceInactive);
            var message = new MailMessage { From = new MailAddress(string.IsNullOrEmpty(sender) ? m_properties.Sender : sender), Subject = subject ?? string.Empty, Body = text ?? string.Empty };
            foreach (string recipient in recipients)
                message.To.Add(recipient);
            return message;
        }

        private void Send(MailMessage message)
        {
            using (var smtp = new Dart.Mail.Smtp())
            {
                smtp.Session = new Dart.Mail.MailSession
                {
                    RemoteHost = m_properties.SmtpServer,
                    RemotePort = m_properties.SmtpPort,
                    Username = m_properties.SmtpLogin,
                    Password = m_properties.SmtpPassword,
                    Authentication = EmailAuthenticationConverter.Convert(m_properties.AuthType),
                    Security = (Dart.Mail.Security)(int)m_properties.Encrypt,
                };
                smtp.Send(message);
            }
        }
    }
}
