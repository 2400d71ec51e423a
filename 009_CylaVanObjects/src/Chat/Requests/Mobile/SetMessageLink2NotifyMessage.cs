/*
 * Pairs a message id with a notify-message id in a mobile chat request.
 */
using BelneLin.Objects;
using System;

namespace CylaVan.Objects.Chat.Requests.Mobile
{
    internal sealed class SetMessageLink2NotifyMessage : ChatHardAPIRequestBase
    {
        public readonly long ID_Message;
        public readonly long ID_NotifyMessage;


        /// <summary>
        /// Starts a new session Guid and chains to the session constructor, which sets both ids.
        /// </summary>
        public SetMessageLink2NotifyMessage(ContactInfo client, int clientSessionId, long idMessage, long idNotifyMessage, object payload = null)
            : this(Guid.NewGuid(), client, clientSessionId, idMessage, idNotifyMessage, payload)
        { }

        public SetMessageLink2NotifyMessage(Guid session, ContactInfo client, int clientSessionId, long idMessage, long idNotifyMessage, object payload = null)
            : base(session, client, clientSessionId, payload)
        {
            ID_Message = idMessage;
            ID_NotifyMessage = idNotifyMessage;
        }
    }
}
