namespace CylaVan.Objects.Chat.DTOs
{
    using BelneLin.Helpers;
    using BinarySerializerHelper = BelneLin.Helpers.BinarySerializerHelper;

    /// <summary>
    /// Membership of a user in a chat with the user's own settings for it.
    /// </summary>
    public sealed class ChatUserLinkDTO : ChatDTOBase
    {
        public override long UID => this.ID;

        [BinarySerializerHelper.BinaryField]
        public int ID { get; set; }

        [BinarySerializerHelper.BinaryField]
        public int ID_Chat { get; set; }

        [BinarySerializerHelper.BinaryField]
        public int ID_ChatUser { get; set; }

        [BinarySerializerHelper.BinaryField]
        public bool IsArchive { get; set; }

        [BinarySerializerHelper.BinaryField]
        public int Pin { get; set; }

        [BinarySerializerHelper.BinaryField]
        public bool IsMute { get; set; }
    }
}
