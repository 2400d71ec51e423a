/*
 * Sends email, SMS and MMS notifications and polls an incoming mailbox. Messages given to
 * PostMessage wait in a locked queue until ProcessSend drains it and routes each message by its
 * Direction flags to the SMTP wrapper, the SMS client or the MMS client; the direct send methods
 * bypass the queue. Methods named Unsafe throw on failure, while the Force variants and queue
 * processing report failures through SendMessageError or SendMessageDetailedError, and some also
 * return the exception. The Init overloads set up the SMTP, incoming and SMS/MMS clients and
 * should run first, since until then the SMS and MMS slots hold null-object clients and there is
 * no incoming client.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using GALVETIX.Time;
using System.IO;
using System.Text.RegularExpressions;
using GALVETIX.Lock;
using BelneLin.Smtp;
using BelneLin.Pop3;
using BelneLin.Notifications.Pop3;
using BelneLin.SMS;
using System.Net;
using BelneLin.Common;
using BelneLin.Properties;

namespace BelneLin.Notifications
{
    public class NotificationManager : INotificationManager
    {
        #region Fields
        /// <summary>
        /// Shared by PostMessage and ClearSendQueue on the caller side and ProcessSend on the
        /// consumer side; each of them touches the queue only inside LockManager.Lock on the queue
        /// object itself.
        /// </summary>
        private readonly Queue<NotificationMessage> m_pendingMessages = new Queue<NotificationMessage>();
        /// <summary>
        /// Created once and never replaced. Init(SmtpProperties) reconfigures this same instance,
        /// and AllowSendEmail reads its IsActive.
        /// </summary>
        private readonly SmtpClientWrapper m_smtpClient = new SmtpClientWrapper();
        /// <summary>
        /// Null until Init(IncomingEmailProperties) runs; while it is null, ProcessRecieve polls
        /// nothing and reports no error.
        /// </summary>
        private IReceiveEmail m_incomingClient;
        /// <summary>
        /// Starts as NullSmsClient. Init(SmsParams, GSMGatewayType) replaces it either with the
        /// shared GSM modem client or with one built by the HTTP factory.
        /// </summary>
        private ISmsClient m_smsClient = new NullSmsClient();
        private BaseHttpMmsClient m_mmsClient = new NullMmsClient();
        /// <summary>
        /// Text of the last incoming-mail failure, kept so that a repeating error is reported only
        /// once. A successful poll or a new incoming Init resets it to empty.
        /// </summary>
        private string m_incomingError = String.Empty;
        #endregion

        #region NotificationManager Members
        public NotificationManager() { }

        public bool AllowSendEmail => m_smtpClient?.IsActive ?? false;
        public bool AllowSendSms => m_smsClient?.IsActive ?? false;
        public void PostMessage(NotificationMessage message)
        {
            using (GALVETIX.Lock.LockManager.Lock(m_pendingMessages))
            {
                m_pendingMessages.Enqueue(message);
            }
        }

        /// <summary>
        /// Rejects a null, empty or whitespace-only address with InvalidOperationException, then
        /// wraps it in a one-item list for the list overload.
        /// </summary>
        public void SendEmailMessageUnsafe(string recipient, string messageText, string subject = "Radio Server Notification")
        {
            if (String.IsNullOrWhiteSpace(recipient))
            {
                throw new InvalidOperationException();
            }
            SendEmailMessageUnsafe(new List<string>() { recipient }, messageText, subject);
        }

        /// <summary>
        /// Blocking send that throws on a null or empty list, on an inactive SMTP wrapper, and on
        /// anything SendMessage throws. EmailMessageSended is raised only after SendMessage
        /// returns, so a failed send never produces the event.
        /// </summary>
        public void SendEmailMessageUnsafe(List<String> recipients, string messageText, string subject = "Radio Server Notification")
        {
            if (recipients == null || recipients.Count == 0)
            {
                throw new InvalidOperationException();
            }

            if (m_smtpClient == null || !m_smtpClient.IsActive)
            {
                throw new Exception(Properties.Resources.Info_ServiceInactive);
            }
            NotificationMessage message = new NotificationMessage();
            // The caller's list is stored by reference, so event handlers see the very list object
            // the caller passed.
            message.SmtpRecipients = recipients;
            message.Subject = subject;
            message.MessageText = messageText;
            
            m_smtpClient.SendMessage(message.SmtpRecipients, message.Subject, message.MessageText);
            OnEmailMessageSended(new NotificationManagerMessageSendedEventArgs(message));
        }

        /// <summary>
        /// Never throws from sending. A null or empty list returns quietly, and any exception from
        /// the wrapper goes to SendMessageDetailedError together with the message built so far. The
        /// optional sender is passed to the wrapper but is not recorded on the message object.
        /// </summary>
        public void SendEmailMessageForce(List<string> recipients, string messageText, string subject = "Radio Server Notification", string sender = null)
        {
            if (recipients == null || recipients.Count == 0)
            {
                return;
            }
            NotificationMessage message = new NotificationMessage();
            try
            {
                message.SmtpRecipients = recipients;
                message.Subject = subject;
                message.MessageText = messageText;
                
                m_smtpClient.SendMessage(message.SmtpRecipients, message.Subject, message.MessageText, sender);
                OnEmailMessageSended(new NotificationManagerMessageSendedEventArgs(message));
            }
            catch (Exception ex)
            {
                this.OnSendMessageDetailedError(new NotificationManagerMessageExeceptionEventArgs(message, ex));
            }
        }

        /// <summary>
        /// Uses the same reporting pattern as SendEmailMessageForce. The attachment list goes only
        /// to the wrapper, so the message passed to the events has no AttachmentInfos.
        /// </summary>
        public void SendEmailMessage(List<String> recipients, string subject, string body,List<AttachmentInfo> filenames)
        {
            if (recipients == null || recipients.Count == 0)
            {
                return;
            }
            NotificationMessage message = new NotificationMessage();
            try
            {
                message.SmtpRecipients = recipients;
                message.Subject = subject;
                message.MessageText = body;

                m_smtpClient.SendMessage(recipients, subject, body, filenames);
                OnEmailMessageSended(new NotificationManagerMessageSendedEventArgs(message));
            }
            catch (Exception ex)
            {
                this.OnSendMessageDetailedError(new NotificationManagerMessageExeceptionEventArgs(message, ex));
            }
        }

        /// <summary>
        /// Returns the error from TrySendMessage; EmailMessageSended is raised only when that error
        /// is null.
        /// </summary>
        public Exception SendEmailMessageForce(List<string> recipients, string messageText, byte[] attach, string attachName, string contentType, string contentSubtype, string subject = "Radio Server Notification")
        {
            // A null or empty list returns null, the same value as a successful send, so the
            // return value alone cannot tell "nothing to send" from "delivered".
            if (recipients == null || recipients.Count == 0)
            {
                return null;
            }
            NotificationMessage message = new NotificationMessage();
            try
            {
                message.SmtpRecipients = recipients;
                message.Subject = subject;
                message.MessageText = messageText;

                // TrySendMessage returns its failure as a value. Such an error goes back to the
                // caller but not to SendMessageDetailedError, which only sees exceptions thrown
                // out of this block.
                Exception ex= m_smtpClient.TrySendMessage(message.SmtpRecipients, message.Subject, message.MessageText, attach, attachName, contentType, contentSubtype);

                // Raised only when the send returned no error.
                if (ex == null)
                    OnEmailMessageSended(new NotificationManagerMessageSendedEventArgs(message));
                return ex;
            }
            catch (Exception ex)
            {
                // An exception thrown by an EmailMessageSended handler is caught here too, so one
                // call can raise both the sent event and the error event.
                this.OnSendMessageDetailedError(new NotificationManagerMessageExeceptionEventArgs(message, ex));
                return ex;
            }
        }
        /// <summary>
        /// Отправляет сообщение без вложения  -  блокирующий метод 
        /// </summary>
        public Exception SendEmailMessageForce(List<string> recipients, string messageText, string subject = "Radio Server Notification")
        {
            // A call with exactly three arguments binds to this overload rather than to the void
            // one with an optional sender, because C# prefers the candidate that needs no default
            // arguments. Empty input again returns null.
            if (recipients == null || recipients.Count == 0)
            {
                return null;
            }
            NotificationMessage message = new NotificationMessage();
            try
            {
                message.SmtpRecipients = recipients;
                message.Subject = subject;
                message.MessageText = messageText;

                Exception ex = m_smtpClient.TrySendMessage(message.SmtpRecipients, message.Subject, message.MessageText, null);

                if (ex == null)
                    OnEmailMessageSended(new NotificationManagerMessageSendedEventArgs(message));
                return ex;
            }
            catch (Exception ex)
            {
                this.OnSendMessageDetailedError(new NotificationManagerMessageExeceptionEventArgs(message, ex));
                return ex;
            }
        }
        /// <summary>
        /// Sends to each recipient independently. A failure for one recipient, whether returned by
        /// the client or thrown, raises SendMessageError with the recipient as given, and the loop
        /// continues. When smsProperties is supplied, the client is updated with it and the current
        /// Proxy before every recipient, not once per call.
        /// </summary>
        public void SendSmsMessageForce(List<string> recipients, string messageText, SmsParams smsProperties = null)
        {
            foreach (string recipient in recipients)
            {
                try
                {
                    // Если заданы нестандартные параметры SMS-шлюза - обновляем
                    if (smsProperties != null)
                    {
                        m_smsClient.Update(smsProperties, this.Proxy);
                    }

                    String error;
                    // Keeps only digits and plus signs, so "+7 (912) 345-67-89" becomes
                    // "+79123456789".
                    string phone = Regex.Replace(recipient, @"[^\d+]", "");
                    if (!m_smsClient.SendMessage(phone, messageText, out error))
                    {
                        var ea = new NotificationManagerErrorEventArgs(recipient, NotificationMessageDirection.SMS, error, messageText);
                        OnSendMessageError(ea);
                    }
                }
                catch (Exception ex)
                {
                    var ea = new NotificationManagerErrorEventArgs(recipient, NotificationMessageDirection.SMS, ex.Message, messageText);
                    OnSendMessageError(ea);
                }
            }
        }

        /// <summary>
        /// Blocking single-number send. A false result from the client becomes an exception
        /// carrying the client's error text, and exceptions from Update or SendMessage propagate
        /// unchanged.
        /// </summary>
        public void SendSmsMessageUnsafe(string recipient, string messageText, SmsParams smsProperties = null)
        {
            if (m_smsClient == null) throw new Exception(Properties.Resources.Info_ServiceInactive);

            // Если заданы нестандартные параметры SMS-шлюза - обновляем
            if (smsProperties != null)
            {
                m_smsClient.Update(smsProperties, this.Proxy);
            }
            String error;
            string phone = Regex.Replace(recipient, @"[^\d+]", "");
            if (!m_smsClient.SendMessage(phone, messageText, out error))
            {
                throw new Exception(error);
            }
        }

        /// <summary>
        /// Drops every pending message without sending it and without raising any event.
        /// </summary>
        public void ClearSendQueue()
        {
            using (GALVETIX.Lock.LockManager.Lock(m_pendingMessages))
            {
                m_pendingMessages.Clear();
            }
        }

        /// <summary>
        /// Drains the queue until it is empty, so messages posted while it runs are sent in the
        /// same call. The lock is held only for each dequeue, which lets PostMessage proceed while
        /// a send is in progress. Direction is a flag set, so one message can go through SMTP, SMS
        /// and MMS in turn, each in its own try block.
        /// </summary>
        public void ProcessSend()
        {
            // Пока есть новые сообщения - обрабатываем
            while (true)
            // Проверяем - есть ли сообщения для отправки
            {
                NotificationMessage message = null;

                // Blocking queue
                using (GALVETIX.Lock.LockManager.Lock(m_pendingMessages))
                {
                    if (m_pendingMessages.Count > 0)
                    {
                        message = m_pendingMessages.Dequeue();
                    }
                }
                // An empty queue ends the call.
                if (message == null) break;
                {
                    bool hasTransport = false;
                    bool hasException = false;

                    string error = String.Empty;

                    if (message.Direction.HasFlag(NotificationMessageDirection.SMTP)) // Электронная почта
                    {
                        try
                        {
                            // hasTransport is set before the call, so a thrown exception still
                            // counts as an attempted transport. sendEmailMessage reports its own
                            // SMTP failures through SendMessageDetailedError, so this catch only
                            // sees exceptions that escape it.
                            hasTransport = true;
                            sendEmailMessage(message);
                        }
                        catch (Exception ex)
                        {
                            hasException = true;
                            error += Environment.NewLine + "SMTP: " + ex.Message;
                        }
                    }
                    if (message.Direction.HasFlag(NotificationMessageDirection.SMS)) // SMS
                    {
                        try
                        {
                            hasTransport = true;
                            // Per-recipient SMS failures raise SendMessageError inside
                            // SendSmsMessageForce. This catch gets only what escapes it, for
                            // example a null SmsRecipients list failing the list copy.
                            sendSmsMessage(message);
                        }
                        catch (Exception ex)
                        {
                            hasException = true;
                            error += Environment.NewLine + "SMS: " + ex.Message;
                        }
                    }
                    if (message.Direction.HasFlag(NotificationMessageDirection.MMS)) // MMS
                    {
                        try
                        {
                            hasTransport = true;
                            sendMmsMessage(message);
                        }
                        catch (Exception ex)
                        {
                            hasException = true;
                            error += Environment.NewLine + "MMS: " + ex.Message;
                        }
                    }

                    // A message whose Direction has none of the three flags, such as None, is
                    // dequeued and dropped with a single detailed error.
                    if (!hasTransport)
                    {
                        OnSendMessageDetailedError(new NotificationManagerMessageExeceptionEventArgs(message, new Exception(Resources.Info_MessageQueuedButNotSend)));
                    }
                    else if (hasException)
                    {
                        // Failures are combined into one report: the resource text, a colon, then
                        // entries such as "SMS: ..." and "MMS: ...", each starting on a new line.
                        OnSendMessageDetailedError(new NotificationManagerMessageExeceptionEventArgs(message, new Exception(Resources.Info_MessageQueuedButNotSend + ":" + error)));
                    }
                }
            } // while (true)
        }

        /// <summary>
        /// Polls the incoming client once and raises MessageRecieved for each message, in the order
        /// returned. Any exception ends the poll, and RecieveMessageError plus a log entry follow
        /// only when the error text differs from the last failure. For example, the same error on
        /// three polls in a row gives one event, and a successful poll in between re-arms
        /// reporting.
        /// </summary>
        public void ProcessRecieve()
        {
            try
            {
                if (m_incomingClient != null)
                {
                    var messages = m_incomingClient.GetMessages();

                    for (int i = 0; i < messages.Count; i++)
                    {
                        OnMessageRecieved(new NotificationManagerRecieveEventArgs(messages[i]));
                    }
                }
                m_incomingError = String.Empty;
            }
            catch (Exception exception)
            {
                if (m_incomingError != exception.Message)
                {
                    OnRecieveMessageError(new NotificationManagerErrorEventArgs(String.Empty, NotificationMessageDirection.None, exception.Message, String.Empty));
                    GALVETIX.Logger.Settings.Logger.WriteLog(exception);
                }
                m_incomingError = exception.Message;
            }
        }

        /// <summary>
        /// Прокси или null (если нет прокси)
        /// </summary>
        public IWebProxy Proxy { get; set; }

        public void Init(BelneLin.Smtp.SmtpProperties smtpProperties)
        {
            // Reconfigures the existing wrapper; AllowSendEmail then follows its IsActive.
            m_smtpClient.UpdateSmtpClient(smtpProperties);
        }

        public void Init(BelneLin.Pop3.IncomingEmailProperties properties)
        {
            // Chooses the incoming client by protocol and replaces any previous one. Clearing
            // m_incomingError makes the next failure get reported even if its text matches the old
            // one.
            m_incomingClient = IncomingEmailFactory.GetIncomingEmailWrapper(properties.Protocol);
            m_incomingClient.Update(properties);
            m_incomingError = String.Empty;
        }

        /// <summary>
        /// For the two GSM modem types, the shared GsmStatic client is reused when it exists. Every
        /// other case, including a modem type with no shared client, goes to the HTTP factory. The
        /// MMS client is rebuilt from the factory in every case, and Proxy is passed as it stands
        /// at this call, so set Proxy before Init.
        /// </summary>
        public void Init(SmsParams smsParams, GSMGatewayType gatewayType)
        {
            // Если GSM модемный тип и есть статическая инстанция - используем её
            if (((gatewayType == GSMGatewayType.Comport_GSM_Modem)
                || (gatewayType == GSMGatewayType.Gemalto_EHS6T_GSM_Modem_LAN))
                && GsmStatic.GsmClient != null)
            {
                m_smsClient = GsmStatic.GsmClient;
            }
            else
            {
                m_smsClient = BaseHttpSmsClient.CreateSmsClient(gatewayType, smsParams, this.Proxy);
            }
            m_mmsClient = BaseHttpMmsClient.CreateMmsClient(gatewayType, smsParams, this.Proxy);
        }
        #endregion

        #region Internal Members

        private void sendEmailMessage(NotificationMessage message)
        {
            try
            {
                // Sends with the message's AttachmentInfos. Failures go to
                // SendMessageDetailedError and are not rethrown, so the SMTP catch in ProcessSend
                // normally sees nothing.
                m_smtpClient.SendMessage(message.SmtpRecipients, message.Subject, message.MessageText, message.AttachmentInfos);

                OnEmailMessageSended(new NotificationManagerMessageSendedEventArgs(message));
            }
            catch (Exception ex)
            {
                this.OnSendMessageDetailedError(new NotificationManagerMessageExeceptionEventArgs(message, ex));
            }
        }

        private void sendSmsMessage(NotificationMessage message)
        {
            // Copies the recipient list and sends without smsProperties, so the client keeps the
            // settings from Init.
            var phones = new List<string>(message.SmsRecipients);
            SendSmsMessageForce(phones, message.MessageText);
        }

        /// <summary>
        /// Waits for the attachment file to become writable, then sends it to each phone
        /// separately; a failure for one phone raises SendMessageError for that phone. If the wait
        /// or anything outside the per-phone block throws, one error is raised listing all
        /// recipients joined by ", ".
        /// </summary>
        private void sendMmsMessage(NotificationMessage message)
        {
            try
            {
                // Ждем когда файл запишется
                waitFile(message.AttachFile);
                foreach (String phone in message.SmsRecipients)
                {
                    // Unlike the SMS path, every non-digit is removed, including the plus, so "+7
                    // 912 345-67-89" gives 79123456789. A number with no digits, or one too large
                    // for a long, fails TryParse and gets the invalid-phone error.
                    string match = Regex.Replace(phone, @"[^\d]", "");
                    long longPhone = 0;
                    if (long.TryParse(match, out longPhone))
                    {
                        try
                        {
                            String eror;
                            // The file is read again for each phone inside this try, so a read
                            // failure is reported per recipient.
                            byte[] audio = readAudioFile(message.AttachFile);
                            if (!m_mmsClient.SendMessage(longPhone, message.MessageText, audio, out eror))
                            {
                                throw new Exception(eror);
                            }
                        }
                        catch (Exception ex)
                        {
                            var e1 = new NotificationManagerErrorEventArgs(phone, NotificationMessageDirection.MMS, ex.Message, message.MessageText);
                            OnSendMessageError(e1);
                        }
                    }
                    else
                    {
                        var e = new NotificationManagerErrorEventArgs(phone, NotificationMessageDirection.MMS, Properties.Resources.Error_InvalidPhone, message.MessageText);
                        OnSendMessageError(e);
                    }
                }
            }
            catch (Exception ex)
            {
                var e = new NotificationManagerErrorEventArgs(message.GetSmsRecipientsString(), NotificationMessageDirection.MMS, ex.Message, message.MessageText);
                OnSendMessageError(e);
            }
        }

        /// <summary>
        /// Probes the file by opening it for writing and closing it at once, retrying every 500 ms.
        /// An IOException after more than 10 seconds is rethrown, which allows roughly twenty
        /// attempts; other exception types escape on the first try. File.OpenWrite opens or creates
        /// the file, so a missing file is created empty instead of being waited for.
        /// </summary>
        private void waitFile(string file)
        {
            DateTimeEx startTime = GALVETIX.Time.DateTimeEx.Now;
            while (true)
            {
                try
                {
                    File.OpenWrite(file).Close();
                    break;
                }
                catch (IOException)
                {
                    if ((GALVETIX.Time.DateTimeEx.Now - startTime).TotalSeconds > 10)
                    {
                        throw;
                    }
                }
                ThreadManager.Sleep(500);
            }
        }

        private byte[] readAudioFile(string file)
        {
            // Loads the whole file into a buffer sized from the stream length cast to int.
            using (FileStream fs = File.OpenRead(file))
            {
                // Копируем содержимое файла в память
                int length = (int)fs.Length;
                byte[] buff = new byte[length];
                fs.Read(buff, 0, length);
                return buff;
            }
        }
        #endregion

        #region Events
        public event EventHandler<NotificationManagerMessageExeceptionEventArgs> SendMessageDetailedError;
        /// <summary>
        /// The raise helpers are protected so that a subclass can raise the same events.
        /// </summary>
        protected void OnSendMessageDetailedError(NotificationManagerMessageExeceptionEventArgs args)
        {
            SendMessageDetailedError?.Invoke(this, args);
        }

        /// <summary>
        /// The remaining events use explicit add/remove accessors over private delegate fields,
        /// which the matching On... methods invoke.
        /// </summary>
        private NotificationManagerErrorEventHandler e_sendMessageError;
        public event NotificationManagerErrorEventHandler SendMessageError
        {
            add
            {
                e_sendMessageError += value;
            }
            remove
            {
                e_sendMessageError -= value;
            }
        }

        protected void OnSendMessageError(NotificationManagerErrorEventArgs args)
        {
            if (e_sendMessageError != null)
            {
                e_sendMessageError(this, args);
            }
        }

        private NotificationManagerErrorEventHandler e_recieveMessageError;
        public event NotificationManagerErrorEventHandler RecieveMessageError
        {
            add
            {
                e_recieveMessageError += value;
            }
            remove
            {
                e_recieveMessageError -= value;
            }
        }

        protected void OnRecieveMessageError(NotificationManagerErrorEventArgs args)
        {
            if (e_recieveMessageError != null)
            {
                e_recieveMessageError(this, args);
            }
        }

        private NotificationManagerRecieveEventHangler e_messageRecieved;
        public event NotificationManagerRecieveEventHangler MessageRecieved
        {
            add
            {
                e_messageRecieved += value;
            }
            remove
            {
                e_messageRecieved -= value;
            }
        }

        protected void OnMessageRecieved(NotificationManagerRecieveEventArgs args)
        {
            if (e_messageRecieved != null)
            {
                e_messageRecieved(this, args);
            }
        }

        private NotificationManagerMessageSendedEventHangler e_emailMessageSended;
        public event NotificationManagerMessageSendedEventHangler EmailMessageSended
        {
            add
            {
                e_emailMessageSended += value;
            }
            remove
            {
                e_emailMessageSended -= value;
            }
        }
        protected void OnEmailMessageSended(NotificationManagerMessageSendedEventArgs e)
        {
            // The delegate is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot leave a null delegate to invoke.
            NotificationManagerMessageSendedEventHangler handler = e_emailMessageSended;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion
    }
}
