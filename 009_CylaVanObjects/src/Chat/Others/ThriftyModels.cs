using CylaVan.Objects.Chat.Enums;

namespace CylaVan.Objects.Chat.Others
{
    public enum ChatMessageClientStatusType : byte
    {
        /// <summary>
        /// Later members are numbered implicitly: Sending is 1 and Seen is 7. Inserting a member
        /// shifts every value after it.
        /// </summary>
        Unknown=0,
        // Полного статуса нет в чате, пользователь только отправил
        Sending,
        // В чате только прешел оправленный с чужого инструмента
        Received,
        // Доставлено одному из присутствующих в чате
        SomeOneDelivered,
        // Доставлено всем
        Delivered,
        // Доставленно с ошибкой
        Error,
        // кто-то из присутствующих в чате прочитал
        SomeOneSeen,
        // Все присутствующие ив чате прочитали
        Seen
    }

    /// <summary>
    /// Exposes a chat user ID and that user's message status.
    /// </summary>
    public interface IChatStatusContract
    {
        int ID_ChatUser { get; }

        ChatMessageStatusType Status { get; }
    }
}
