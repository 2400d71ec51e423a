/*
 * Carries one delivery or read status of a chat message for one chat user, implementing
 * IChatStatusContract. The first Map copies a status row and takes the chat ID from the message
 * row. The second Map takes the chat ID as an argument and also resolves ContactOwner from the
 * owning user row. Only the second overload sets ContactOwner.
 */
namespace CylaVan.Objects.Chat.DTOs
{
    using CylaVan.Objects.Chat.DbEntities;
    using CylaVan.Objects.Chat.Enums;
    using CylaVan.Objects.Chat.Others;
    using BelneLin.Helpers;
    using BinarySerializerHelper = BelneLin.Helpers.BinarySerializerHelper;
    using BelneLin.Objects;
    using GALVETIX.Time;
    using System;

    public sealed class ChatMessageStatusDTO : ChatDTOBase, IChatStatusContract
    {
        public override long UID => this.ID;

        [BinarySerializerHelper.BinaryField]
        public long ID { get; set; }

        [BinarySerializerHelper.BinaryField]
        public int ID_Chat { get; set; }

        [BinarySerializerHelper.BinaryField]
        public long ID_ChatMessage { get; set; }

        [BinarySerializerHelper.BinaryField]
        public int ID_ChatUser { get; set; }

        /// <summary>
        /// Private setter, so only Map can fill this. It has no BinaryField attribute.
        /// </summary>
        public ContactInfo ContactOwner { get; private set; }

        [BinarySerializerHelper.BinaryField]
        public DateTimeEx DateTime { get; set; }

        [BinarySerializerHelper.BinaryField]
        public ChatMessageStatusType Status { get; set; }

        [BinarySerializerHelper.BinaryField]
        public string Reason { get; set; }

        /// <summary>
        /// ID_Chat comes from sourceMessage and not from the status row, so both arguments must be
        /// non-null.
        /// </summary>
        public static ChatMessageStatusDTO Map(ChatMessageStatusDbEntity source, ChatMessageDbEntity sourceMessage)
        {
            return new ChatMessageStatusDTO
            {
                ID = source.ID,
                ID_Chat = sourceMessage.ID_Chat,
                ID_ChatMessage = source.ID_ChatMessage,
                ID_ChatUser = source.ID_ChatUser,
                DateTime = new DateTimeEx(source.DateTime),
                Status = source.Status,
                Reason = source.Reason,
            };
        }

        /// <summary>
        /// owner supplies the InitType and InitID passed to the resolver, so it must be non-null.
        /// ContactOwner is whatever the resolver returns.
        /// </summary>
        public static ChatMessageStatusDTO Map(IContactResolver contactResolver, ChatMessageStatusDbEntity source, int ID_Chat, ChatUserDbEntity owner)
        {
            return new ChatMessageStatusDTO
            {
                ID = source.ID,
                ID_Chat = ID_Chat,
                ID_ChatMessage = source.ID_ChatMessage,
                ID_ChatUser = source.ID_ChatUser,
                ContactOwner = contactResolver.GetContactOrDefault((ContactTypes)owner.InitType, owner.InitID),
                DateTime = new DateTimeEx(source.DateTime),
                Status = source.Status,
                Reason = source.Reason,
            };
        }
    }
}
