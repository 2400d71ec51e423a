/*
 * Stands in for the real notification manager in debug runs. Every send method formats a text
 * report of what would have been sent into a local StringBuilder; for email only, it then raises
 * EmailMessageSended as if delivery had succeeded. The email paths share LogEmail (single or list
 * recipients) and RaiseEmailSent, while the SMS paths use LogSms and raise no event. PostMessage
 * skips any queue and goes straight to the email event, which leaves ProcessSend, ProcessRecieve
 * and ClearSendQueue with nothing to do. The Init overloads keep no configuration, so they may be
 * called in any order or not at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using BelneLin.Pop3;
using BelneLin.SMS;
using BelneLin.Smtp;

namespace BelneLin.Notifications
{
    /// <summary>
    /// Заглушка для DEBUG-режима. Методы отправки (email, SMS) ничего
    /// не отправляют в реальную сеть. Входящие сообщения игнорируются.
    /// Успешная отправка email имитируется событием EmailMessageSended.
    /// </summary>
    public class DebugNotificationSender : INotificationManager
    {
        // ========================================================================
        //  Свойства
        // ========================================================================

        public bool AllowSendEmail { get; set; } = true;

        /// <summary>
        /// Both flags default to true and are plain settable values, not derived from any client
        /// state.
        /// </summary>
        public bool AllowSendSms { get; set; } = true;

        public IWebProxy Proxy { get; set; }

        // ========================================================================
        //  События — вызывается только EmailMessageSended; события ошибок
        //  и входящих сообщений в DEBUG-режиме не вызываются.
        // ========================================================================
        public event NotificationManagerErrorEventHandler SendMessageError;
        public event EventHandler<NotificationManagerMessageExeceptionEventArgs> SendMessageDetailedError;
        public event NotificationManagerErrorEventHandler RecieveMessageError;
        public event NotificationManagerRecieveEventHangler MessageRecieved;
        public event NotificationManagerMessageSendedEventHangler EmailMessageSended;

        // ========================================================================
        //  Внутренние вспомогательные методы логирования
        // ========================================================================

        private static string Escape(string s) => "\"" + (s ?? "(null)") + "\"";

        /// <summary>
        /// Builds a fixed-width report for one email recipient: a method-name header and footer
        /// framed by rows of 55 equals signs, subject and body quoted through Escape, and a closing
        /// line saying the send was skipped. The recipient is written unquoted, so a null address
        /// leaves the TO field blank.
        /// </summary>
        private static void LogEmail(string methodName,
                                     string recipient,
                                     string messageText,
                                     string subject)
        {
            var sb = new StringBuilder();
            sb.AppendLine(new string('=', 55));
            sb.AppendLine($"  {methodName}");
            sb.AppendLine(new string('=', 55));
            sb.AppendLine($"  TO:     {recipient}");
            sb.AppendLine($"  Subject: {Escape(subject)}");
            // Bodies over 200 characters are cut, so a 250-character text becomes its first 200
            // characters plus "...". A null body makes the comparison false, passes through
            // unchanged, and Escape prints (null).
            var bodyShort = messageText?.Length > 200 ? messageText.Substring(0, 200) + "..." : messageText;
            sb.AppendLine($"  Body:   {Escape(bodyShort)}");
            sb.AppendLine(new string('=', 55));
            sb.AppendLine("  Отправка пропущена (DEBUG-заглушка)");
            sb.AppendLine();
        }

        /// <summary>
        /// Produces the same report as the single-recipient overload, but joins the recipients with
        /// ", " inside brackets; a null sequence is treated as empty and prints [].
        /// </summary>
        private static void LogEmail(string methodName,
                                     IEnumerable<string> recipients,
                                     string messageText,
                                     string subject)
        {
            var sb = new StringBuilder();
            sb.AppendLine(new string('=', 55));
            sb.AppendLine($"  {methodName}");
            sb.AppendLine(new string('=', 55));
            sb.AppendLine($"  TO:     [{string.Join(", ", recipients ?? Array.Empty<string>())}]");
            sb.AppendLine($"  Subject: {Escape(subject)}");
            var bodyShort = messageText?.Length > 200 ? messageText.Substring(0, 200) + "..." : messageText;
            sb.AppendLine($"  Body:   {Escape(bodyShort)}");
            sb.AppendLine(new string('=', 55));
            sb.AppendLine("  Отправка пропущена (DEBUG-заглушка)");
            sb.AppendLine();
        }

        /// <summary>
        /// Builds the SMS report for one phone number. The gateway line falls back to a fixed "not
        /// specified" text when gatewayType is null, which is what both SMS send methods pass.
        /// </summary>
        private static void LogSms(string methodName,
                                   string phoneNumber,
                                   string messageText,
                                   SmsParams smsProperties,
                                   GSMGatewayType? gatewayType)
        {
            var sb = new StringBuilder();
            sb.AppendLine(new string('=', 55));
            sb.AppendLine($"  {methodName}");
            sb.AppendLine(new string('=', 55));
            sb.AppendLine($"  Телефон: {phoneNumber}");
            sb.AppendLine($"  Текст:   {Escape(messageText)}");
            sb.AppendLine($"  Шлюз:    {gatewayType?.ToString() ?? "не указан"}");

            // The gateway block appears only when parameters are given. Within it, the Sender,
            // UserName and ApiId rows are skipped when null or empty, but the password row is
            // always written.
            if (smsProperties != null)
            {
                sb.AppendLine(new string('-', 55));
                sb.AppendLine($"  Параметры SMS-шлюза:");
                if (!string.IsNullOrEmpty(smsProperties.Sender))
                sb.AppendLine($"     Sender: {smsProperties.Sender}");
                if (!string.IsNullOrEmpty(smsProperties.UserName))
                    sb.AppendLine($"     User  : {smsProperties.UserName}");
                // The password itself is never written; it becomes one asterisk per character, so
                // an 8-character password shows as ******** and a null one as an empty value.
                sb.AppendLine($"     Pass  : {new string('*', smsProperties.Password?.Length ?? 0)}");
                if (!string.IsNullOrEmpty(smsProperties.ApiId))
                    sb.AppendLine($"     ApiId : {smsProperties.ApiId}");
            }

            sb.AppendLine(new string('=', 55));
            sb.AppendLine("  Отправка пропущена (DEBUG-заглушка)");
            sb.AppendLine();
        }

        /// <summary>
        /// List variant of the SMS report: the phone numbers are joined with ", " inside brackets,
        /// and the rest is laid out as in the single-number overload.
        /// </summary>
        private static void LogSms(string methodName,
                                   IEnumerable<string> recipients,
                                   string messageText,
                                   SmsParams smsProperties,
                                   GSMGatewayType? gatewayType)
        {
            var sb = new StringBuilder();
            sb.AppendLine(new string('=', 55));
            sb.AppendLine($"  {methodName}");
            sb.AppendLine(new string('=', 55));
            sb.AppendLine($"  Телефоны: [{string.Join(", ", recipients)}]");
            sb.AppendLine($"  Текст:   {Escape(messageText)}");
            sb.AppendLine($"  Шлюз:    {gatewayType?.ToString() ?? "не указан"}");

            if (smsProperties != null)
            {
                sb.AppendLine(new string('-', 55));
                sb.AppendLine($"  Параметры SMS-шлюза:");
                if (!string.IsNullOrEmpty(smsProperties.Sender))
                    sb.AppendLine($"     Sender: {smsProperties.Sender}");
                if (!string.IsNullOrEmpty(smsProperties.UserName))
                    sb.AppendLine($"     User  : {smsProperties.UserName}");
                sb.AppendLine($"     Pass  : {new string('*', smsProperties.Password?.Length ?? 0)}");
                if (!string.IsNullOrEmpty(smsProperties.ApiId))
                    sb.AppendLine($"     ApiId : {smsProperties.ApiId}");
            }

            sb.AppendLine(new string('=', 55));
            sb.AppendLine("  Отправка пропущена (DEBUG-заглушка)");
            sb.AppendLine();
        }

        // ========================================================================
        //  Вспомогательный метод — симулирует «как будто сообщение отправлено»,
        //  чтобы обработчики события EmailMessageSended получили
        //  предсказуемое событие в DEBUG-режиме.
        // ========================================================================
        private void RaiseEmailSent(string subject, string body, IEnumerable<string> recipients)
        {
            // Copies recipients into a new list, so handlers never hold the caller's collection;
            // null becomes an empty list. Subject and body go in unchanged and may be null.
            var evt = new NotificationManagerMessageSendedEventArgs(new NotificationMessage
            {
                Subject  = subject,
                MessageText = body,
                SmtpRecipients = recipients != null ? new List<string>(recipients) : new List<string>()
            });
            // With no subscribers nothing happens. An exception thrown by a handler propagates out
            // of whichever send method called this.
            EmailMessageSended?.Invoke(this, evt);
        }

        // ========================================================================
        //  Методы интерфейса INotificationManager
        // ========================================================================

        public void Init(BelneLin.Smtp.SmtpProperties smtpProperties)
        {
            // Every read goes through ?., so a null argument does not throw.
            string server  = smtpProperties?.SmtpServer;
            int? port      = smtpProperties?.SmtpPort;
            string login   = smtpProperties?.SmtpLogin;
        }

        public void Init(IncomingEmailProperties properties)
        {
        }

        public void Init(SmsParams smsParams, GSMGatewayType gatewayType)
        {
        }

        /// <inheritdoc/>
        public void SendEmailMessageUnsafe(string recipient, string messageText, string subject = null)
        {
            // The single address is wrapped in a one-element array without validation, so a null
            // or blank recipient still raises the event.
            LogEmail("SendEmailMessageUnsafe", recipient, messageText, subject);
            RaiseEmailSent(subject, messageText, new[] { recipient });
        }

        /// <inheritdoc/>
        public void SendEmailMessageUnsafe(List<string> recipients, string messageText, string subject = null)
        {
            LogEmail("SendEmailMessageUnsafe", recipients, messageText, subject);
            RaiseEmailSent(subject, messageText, recipients);
        }


        /// <summary>
        /// The sender argument is accepted but appears neither in the report nor in the event's
        /// message.
        /// </summary>
        public void SendEmailMessageForce(List<string> recipients, string messageText, string subject = null, string sender = null)
        {
            LogEmail("SendEmailMessageForce", recipients, messageText, subject);
            RaiseEmailSent(subject, messageText, recipients);
        }


        public void SendEmailMessage(List<string> recipients, string subject, string body, List<AttachmentInfo> filenames)
        {
            // Note that subject comes before body in this signature. The attachment list is
            // reflected neither in the report nor in the event's message.
            LogEmail("SendEmailMessage", recipients, body, subject);
            RaiseEmailSent(subject, body, recipients);
        }

        public Exception SendEmailMessageForce(List<string> recipients, string messageText, byte[] attach,
                                                string attachName, string contentType, string contentSubtype,
                                                string subject = "Radio Server Notification")
        {
            // The attachment bytes, name and content types are dropped, and the event is raised
            // before the null result is returned.
            LogEmail("SendEmailForce-attach", recipients, messageText, subject);
            RaiseEmailSent(subject, messageText, recipients);
            return null;  // Debug-заглушка всегда «успех»
        }

        public void SendSmsMessageUnsafe(string phoneNumber, string messageText, SmsParams smsProperties = null)
        {
            // SMS sends raise no event and pass a null gateway type, so the report's gateway line
            // always shows the fallback text; smsProperties are only printed.
            LogSms("SendSmsMessageUnsafe", phoneNumber, messageText, smsProperties, null);
        }


        public void SendSmsMessageForce(List<string> recipients, string messageText, SmsParams smsProperties = null)
        {
            // Phone numbers are printed exactly as given, without the digit filtering that
            // NotificationManager applies before sending.
            LogSms("SendSmsMessageForce", recipients, messageText, smsProperties, null);
        }

        /// <inheritdoc/>
        public void PostMessage(NotificationMessage message)
        {
            // Очереди нет: сразу симулируем успешную отправку email через событие.
            RaiseEmailSent(
                message?.Subject,
                message?.MessageText,
                message?.SmtpRecipients?.Cast<string>().ToList() ?? new List<string>());
        }

        public void ClearSendQueue() { }   // нет внутренней очереди
        public void ProcessSend() { }     // нет asynchronous processing
        public void ProcessRecieve() { }  // никогда не приходит входящих
    }
}
