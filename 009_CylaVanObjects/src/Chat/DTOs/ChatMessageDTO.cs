/*
 * Builds a message DTO from its row, its attachment rows and its status rows. Both Map overloads
 * choose statuses the same way: if the caller's own status is present, Statuses holds only that
 * one, otherwise it holds the mapped statuses of the other users. The second overload also
 * resolves contacts for the sender and for each status owner. Neither overload fills Chat.
 */
namespace CylaVan.Objects.Chat.DTOs
{
    using CylaVan.Objects.Chat.DbEntities;
    using CylaVan.Objects.Chat.Others;
    using BelneLin.Helpers;
    using BinarySerializerHelper = BelneLin.Helpers.BinarySerializerHelper;
    using BelneLin.Objects;
    using GALVETIX.Time;
    using System.Collections.Generic;
    using System.Linq;

    public sealed class ChatMessageDTO : ChatDTOBase
    {
        public override long UID => this.ID;

        [BinarySerializerHelper.BinaryField]
        public long ID { get; set; }

        [BinarySerializerHelper.BinaryField]
        public int ID_Chat { get; set; }

        [BinarySerializerHelper.BinaryField]
        public int ID_ChatUser { get; set; }

        [BinarySerializerHelper.BinaryField]
        public long? ID_ChatMessage_Replay { get; set; }

        [BinarySerializerHelper.BinaryField]
        public DateTimeEx DateTime { get; set; }

        [BinarySerializerHelper.BinaryField]
        public string Subject { get; set; }

        [BinarySerializerHelper.BinaryField]
        public string Message { get; set; }

        /// <summary>
        /// Starts as an empty list so a DTO built without Map never has null collections.
        /// </summary>
        [BinarySerializerHelper.BinaryField]
        public List<ChatMessageStatusDTO> Statuses { get; set; } = new();

        [BinarySerializerHelper.BinaryField]
        public List<ChatMessageAttachmentDTO> Attachments { get; set; } = new();

        public ContactInfo Sender { get; set; }

        public ChatDTO Chat { get; set; }

        /// <summary>
        /// Reply message ID, with 0 standing for no reply.
        /// </summary>
        public long ID_ReplayMessage => this.ID_ChatMessage_Replay ?? 0;

        /// <summary>
        /// When ownStatusEntity is null, theirStatus must be non-null because it is enumerated.
        /// Each status takes its chat ID from source.
        /// </summary>
        public static ChatMessageDTO Map(ChatMessageDbEntity source, List<ChatMessageAttachmentDbEntity> attachment, ChatMessageStatusDbEntity ownStatusEntity, List<ChatMessageStatusDbEntity> theirStatus)
        {
            return new ChatMessageDTO
            {
                ID = source.ID,
                ID_Chat = source.ID_Chat,
                ID_ChatUser = source.ID_ChatUser,
                ID_ChatMessage_Replay = source.ID_ChatMessage_Replay,
                Statuses = ownStatusEntity == null ? theirStatus.Select(i => ChatMessageStatusDTO.Map(i, source)).ToList() : new List<ChatMessageStatusDTO>() { ChatMessageStatusDTO.Map(ownStatusEntity, source) },
                DateTime = new DateTimeEx(source.DateTime),
                Subject = source.Subject,
                Message = source.Message,
                Attachments = attachment.Select(i => ChatMessageAttachmentDTO.Map(i, source.ID)).ToList(),
            };
        }

        /// <summary>
        /// clientStatus equal to (null, null) means the caller has no status, so theirStatus is
        /// mapped instead. Sender takes whatever the resolver returns for the sender row's InitType
        /// and InitID; sender must not be null.
        /// </summary>
        public static ChatMessageDTO Map(IContactResolver contactResolver, ChatMessageDbEntity source, ChatUserDbEntity sender, IEnumerable<ChatMessageAttachmentDbEntity> attachments, (ChatMessageStatusDbEntity, ChatUserDbEntity) clientStatus, List<(ChatMessageStatusDbEntity, ChatUserDbEntity)> theirStatus)
        {
            return new ChatMessageDTO
            {
                ID = source.ID,
                ID_Chat = source.ID_Chat,
                ID_ChatUser = source.ID_ChatUser,
                ID_ChatMessage_Replay = source.ID_ChatMessage_Replay,
                Statuses = clientStatus is (null, null) ? theirStatus.Select(i => ChatMessageStatusDTO.Map(contactResolver, i.Item1, source.ID_Chat, i.Item2)).ToList() : new List<ChatMessageStatusDTO>() { ChatMessageStatusDTO.Map(contactResolver, clientStatus.Item1, source.ID_Chat, clientStatus.Item2) },
                DateTime = new DateTimeEx(source.DateTime),
                Subject = source.Subject,
                Message = source.Message,
                Attachments = attachments.Select(i => ChatMessageAttachmentDTO.Map(i, source.ID)).ToList(),
                Sender = contactResolver.GetContactOrDefault((ContactTypes)sender.InitType, sender.InitID)
            };
        }
    }
}
