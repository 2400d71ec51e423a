/*
 * Carries one status and a reason text, to be applied to a list of message ids in one chat.
 */
using CylaVan.Objects.Chat.Enums;
using BelneLin.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CylaVan.Objects.Chat.Requests.Mobile
{
    internal sealed class SetMessagesStatusRequest : ChatHardAPIRequestBase
    {
        public readonly int ID_Chat;
        public readonly List<long> IdMessages;
        public readonly ChatMessageStatusType Status;
        public readonly string Reason;


        public SetMessagesStatusRequest(ContactInfo client, int clientSessionId, int idChat, IEnumerable<long> idMessages, ChatMessageStatusType status, string reason, object payload = null)
            : base(Guid.NewGuid(), client, clientSessionId, payload)
        {
            ID_Chat = idChat;
            // ToList copies the ids when the request is built, so later changes to the caller's
            // sequence do not reach the request. A null sequence throws ArgumentNullException
            // here.
            IdMessages = idMessages.ToList();
            Status = status;
            Reason = reason;
        }

        /// <summary>
        /// Mirrors the constructor above but keeps the caller's session; the field assignments are
        /// repeated, so the two must be kept in step.
        /// </summary>
        public SetMessagesStatusRequest(Guid session, ContactInfo client, int clientSessionId, int idChat, IEnumerable<long> idMessages, ChatMessageStatusType status, string reason, object payload = null)
            : base(session, client, clientSessionId, payload)
        {
            ID_Chat = idChat;
            IdMessages = idMessages.ToList();
            Status = status;
            Reason = reason;
        }
    }
}
