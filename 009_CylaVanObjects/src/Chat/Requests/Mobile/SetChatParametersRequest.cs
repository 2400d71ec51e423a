/*
 * Carries settings for one chat as readonly fields. Archive, pin, mute and the after-message id
 * are nullable, so null is kept distinct from false or zero. The clear flag is a plain bool.
 */
using BelneLin.Objects;
using System;

namespace CylaVan.Objects.Chat.Requests.Mobile
{
    internal sealed class SetChatParametersRequest : ChatHardAPIRequestBase
    {
        public readonly int ID_Chat;

        public readonly bool? IsArchive;
        public readonly int? Pin;
        public readonly bool? IsMute;

        public readonly bool IsClear;
        public readonly long? ID_AfterMessage;


        /// <summary>
        /// Same as the session constructor below, except that it always starts a new session Guid.
        /// Both constructors assign the fields separately, so any new field must be set in both.
        /// </summary>
        public SetChatParametersRequest(ContactInfo client, int clientSessionId, int idChat, bool? isArchive, int? pin, bool? isMute, bool isClear, long? idAfterMessage, object payload = null)
            : base(Guid.NewGuid(), client, clientSessionId, payload)
        {
            ID_Chat = idChat;
            IsArchive = isArchive;
            Pin = pin;
            IsMute = isMute;
            IsClear = isClear;
            ID_AfterMessage = idAfterMessage;
        }

        public SetChatParametersRequest(Guid session, ContactInfo client, int clientSessionId, int idChat, bool? isArchive, int? pin, bool? isMute, bool isClear, long? idAfterMessage, object payload = null)
            : base(session, client, clientSessionId, payload)
        {
            ID_Chat = idChat;
            IsArchive = isArchive;
            Pin = pin;
            IsMute = isMute;
            IsClear = isClear;
            ID_AfterMessage = idAfterMessage;
        }
    }
}
