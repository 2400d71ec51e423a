/*
 * Builds the DTO for one chat as seen by a given user, from the chat row and every user link in
 * that chat. Map splits the links into the user's own link and those of the other participants.
 * Per-user settings come from the own link: archive, pin, mute and the after/end message IDs.
 * GetCompanion picks the contact shown as the other party, and Map falls back to that contact's
 * caption when the chat has no name. When the resolver knows no such contact, GetCompanion builds
 * a placeholder instead. Companion and ID_FirstUnreadMessage carry no BinaryField attribute.
 */
namespace CylaVan.Objects.Chat.DTOs
{
    using CylaVan.Objects.Chat.DbEntities;
    using CylaVan.Objects.Chat.Others;
    using BelneLin.Helpers;
    using BinarySerializerHelper = BelneLin.Helpers.BinarySerializerHelper;
    using BelneLin.Objects;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public sealed class ChatDTO : ChatDTOBase
    {
        /// <summary>
        /// Used when the resolver finds no contact and the raw ID cannot be parsed; {0} is the raw
        /// ID string itself.
        /// </summary>
        private const string UNKNOWN_CONTACT_NAME_PATTERN = "Unknown Contact [RawID - '{0}']";

        /// <summary>
        /// Used when the raw ID parses but the resolver still finds no contact; {0} is the parsed
        /// numeric ID.
        /// </summary>
        private const string DELETED_CONTACT_NAME_PATTERN = "Deleted Contact [ID - {0}]";

        public override long UID => this.ID;

        [BinarySerializerHelper.BinaryField]
        public int ID { get; set; }

        [BinarySerializerHelper.BinaryField]
        public string Name { get; set; }

        [BinarySerializerHelper.BinaryField]
        public bool IsArchive { get; set; }

        [BinarySerializerHelper.BinaryField]
        public int Pin { get; set; }

        [BinarySerializerHelper.BinaryField]
        public long? ID_AfterMessage { get; set; }

        [BinarySerializerHelper.BinaryField]
        public long? ID_EndMessage { get; set; }

        [BinarySerializerHelper.BinaryField]
        public long ID_LastMessage { get; set; }

        [BinarySerializerHelper.BinaryField]
        public bool IsMute { get; set; }

        [BinarySerializerHelper.BinaryField]
        public int UnreadCount { get; set; }

        /// <summary>
        /// A chat counts as read-only as soon as the user's own link records an end message ID.
        /// </summary>
        public bool IsReadonly => this.ID_EndMessage.HasValue;

        public ContactInfo Companion { get; set; }

        public long ID_FirstUnreadMessage { get; set; }

        public static ChatDTO Map(IContactResolver contactResolver, DTOCacheManager cacheManager, int idUser, ChatDbEntity source, List<(ChatUserDbEntity, ChatUserLinkDbEntity)> links, long idLastMessage, long idFirstUnreadMessage, int unreadCount)
        {
            // Key true groups the links that belong to idUser, and key false groups those of every
            // other participant.
            ILookup<bool, (ChatUserDbEntity, ChatUserLinkDbEntity)> lookup = links.ToLookup(i => i.Item2.ID_ChatUser == idUser);
            (ChatUserDbEntity, ChatUserLinkDbEntity) tuple = ((IEnumerable<(ChatUserDbEntity, ChatUserLinkDbEntity)>)lookup.FirstOrDefault(i => i.Key) ?? Enumerable.Empty<(ChatUserDbEntity, ChatUserLinkDbEntity)>()).FirstOrDefault();
            ContactInfo contactInfo = ChatDTO.GetCompanion(contactResolver, lookup, tuple);
            return new ChatDTO
            {
                ID = source.ID,
                Name = (string.IsNullOrEmpty(source.Name) ? contactInfo?.Caption : source.Name),
                Companion = contactInfo,
                IsArchive = (tuple.Item2 is { IsArchive: true }),
                Pin = tuple.Item2?.Pin ?? 0,
                IsMute = (tuple.Item2 is { IsMute: true }),
                ID_LastMessage = idLastMessage,
                ID_FirstUnreadMessage = idFirstUnreadMessage,
                UnreadCount = unreadCount,
                ID_AfterMessage = tuple.Item2?.ID_AfterMessage,
                ID_EndMessage = tuple.Item2?.ID_EndMessage
            };
        }

        /// <summary>
        /// Sets only ID; every other field keeps its default.
        /// </summary>
        public static ChatDTO Map(ChatDbEntity source)
        {
            return new ChatDTO
            {
                ID = source.ID
            };
        }

        internal static ContactInfo GetCompanion(IContactResolver contactResolver2, ILookup<bool, (ChatUserDbEntity, ChatUserLinkDbEntity)> lookup, (ChatUserDbEntity, ChatUserLinkDbEntity) ownLinkWithUser)
        {
            int num = 0;
            string text = null;
            (ChatUserDbEntity, ChatUserLinkDbEntity) tuple = lookup.Where(i => !i.Key).SelectMany(i => i.Select(j => j)).FirstOrDefault(i => !i.Item2.GroupInitType.HasValue);
            // When no such participant exists, the caller's own link is used, and there the link's
            // group values take precedence over the user row's values.
            if (!(tuple is (null, null)))
            {
                num = tuple.Item2.GroupInitType ?? tuple.Item1.InitType;
                text = tuple.Item2.GroupInitID ?? tuple.Item1.InitID;
            }
            else if (!(ownLinkWithUser is (null, null)))
            {
                num = ownLinkWithUser.Item2.GroupInitType ?? ownLinkWithUser.Item1.InitType;
                text = ownLinkWithUser.Item2.GroupInitID ?? ownLinkWithUser.Item1.InitID;
            }
            // If both tuples are empty, the lookup runs with type 0 and a null ID.
            ContactInfo contactInfo = contactResolver2.GetContactOrDefault((ContactTypes)num, text);
            if (contactInfo == null)
            {
                // With no resolved contact, a parsable ID such as id 42 gives "Deleted Contact [ID
                // - 42]" with its tenant and database. Otherwise the result has ID -1 and the
                // "Unknown Contact" caption.
                if (!ContactInfo.TryParseFullId(text, out int id, out Guid iD_Tenant, out int iD_Database))
                {
                    return new ContactInfo((ContactTypes)num, -1, string.Format(UNKNOWN_CONTACT_NAME_PATTERN, text));
                }
                contactInfo = new ContactInfo((ContactTypes)num, id, iD_Tenant, iD_Database, string.Format(DELETED_CONTACT_NAME_PATTERN, id));
            }
            return contactInfo;
        }
    }
}
