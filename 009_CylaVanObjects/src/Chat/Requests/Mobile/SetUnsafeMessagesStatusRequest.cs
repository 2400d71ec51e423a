/*
 * Carries a status and a reason for a single message in one chat, unlike SetMessagesStatusRequest,
 * which takes a list of message ids.
 */
using CylaVan.Objects.Chat.Enums;
using BelneLin.Objects;
using System;

namespace CylaVan.Objects.Chat.Requests.Mobile
{
    internal sealed class SetUnsafeMessagesStatusRequest : ChatHardAPIRequestBase
    {
        public readonly int ID_Chat;
        public readonly long ID_Message;
        public readonly ChatMessageStatusType Status;
        public readonly string Reason;

        /// <summary>
        /// Always starts a new session Guid. It repeats the field assignments of the session
        /// constructor below instead of chaining to it, so new fields must be set in both.
        /// </summary>
        public SetUnsafeMessagesStatusRequest(ContactInfo client, int clientSessionId, int idChat, long idMessage, ChatMessageStatusType status, string reason, object payload = null)
            : base(Guid.NewGuid(), client, clientSessionId, payload)
        {
            ID_Chat = idChat;
            ID_Message = idMessage;
            Status = status;
            Reason = reason;
        }

        public SetUnsafeMessagesStatusRequest(Guid session, ContactInfo client, int clientSessionId, int idChat, long idMessage, ChatMessageStatusType status, string reason, object payload = null)
            : base(session, client, clientSessionId, payload)
        {
            ID_Chat = idChat;
            ID_Message = idMessage;
            Status = status;
            Reason = reason;
        }
    }
}
