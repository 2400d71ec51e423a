/*
 * Copies a database row linking a chat message to a notify message into a DTO. Its three IDs carry
 * BinaryField, and UID returns the row's own ID.
 */
namespace CylaVan.Objects.Chat.DTOs
{
    using CylaVan.Objects.Chat.DbEntities;
    using BelneLin.Helpers;
    using BinarySerializerHelper = BelneLin.Helpers.BinarySerializerHelper;

    public sealed class ChatMessage2NotifyMessageDTO : ChatDTOBase
    {
        public override long UID => this.ID;

        [BinarySerializerHelper.BinaryField]
        public long ID { get; set; }

        [BinarySerializerHelper.BinaryField]
        public long ID_ChatMessage { get; set; }

        [BinarySerializerHelper.BinaryField]
        public long ID_NotifyMessage { get; set; }

        /// <summary>
        /// Straight field copy with no lookups; source must not be null.
        /// </summary>
        public static ChatMessage2NotifyMessageDTO Map(ChatMessage2NotifyMessageDbEntity source)
        {
            return new ChatMessage2NotifyMessageDTO
            {
                ID = source.ID,
                ID_ChatMessage = source.ID_ChatMessage,
                ID_NotifyMessage = source.ID_NotifyMessage,
            };
        }
    }
}
