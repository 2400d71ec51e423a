/*
 * Describes one message attachment, copied from its database row: name, byte length, hash, state
 * and download manager UID. Every field except Reason carries BinaryField, and UID returns the
 * attachment ID.
 */
namespace CylaVan.Objects.Chat.DTOs
{
    using CylaVan.Objects.Chat.DbEntities;
    using CylaVan.Objects.Chat.Enums;
    using BelneLin.Helpers;
    using BinarySerializerHelper = BelneLin.Helpers.BinarySerializerHelper;
    using System;

    public sealed class ChatMessageAttachmentDTO : ChatDTOBase
    {
        public override long UID => this.ID;

        [BinarySerializerHelper.BinaryField]
        public long ID { get; set; }

        /// <summary>
        /// Filled from Map's idChatMessage argument rather than from the row, so it stays 0 when
        /// the caller omits it. ChatMessageDTO passes the message ID.
        /// </summary>
        [BinarySerializerHelper.BinaryField]
        [Obsolete]
        public long ID_ChatMessage { get; set; }

        [BinarySerializerHelper.BinaryField]
        public string Name { get; set; }

        [BinarySerializerHelper.BinaryField]
        public ChatMessageAttachmentState State { get; set; }

        [BinarySerializerHelper.BinaryField]
        public long Length { get; set; }

        [BinarySerializerHelper.BinaryField]
        public string Hash { get; set; }

        [BinarySerializerHelper.BinaryField]
        public string DownloadManager_UID { get; set; }

        /// <summary>
        /// Not set by Map and not marked for binary serialization.
        /// </summary>
        public string Reason { get; set; }

        public static ChatMessageAttachmentDTO Map(ChatMessageAttachmentDbEntity source, long idChatMessage = 0)
        {
            return new ChatMessageAttachmentDTO
            {
                ID = source.ID,
                ID_ChatMessage = idChatMessage,
                Name = source.Name,
                Length = source.Length,
                Hash = source.Hash,
                State = source.State,
                DownloadManager_UID = source.DownloadManager_UID,
            };
        }
    }
}
