/*
 * Chat user DTO that adds a hand-written ContactInfo after the base class's binary fields,
 * preceded by a presence byte. Map caches one instance per combination of user ID, InitType and
 * InitID. Creation parses InitID into contact ID, tenant and database, and fails on unparsable
 * IDs.
 */
namespace CylaVan.Objects.Chat.DTOs
{
    using CylaVan.Objects.Chat.DbEntities;
    using BelneLin.Helpers;
    using BinarySerializerHelper = BelneLin.Helpers.BinarySerializerHelper;
    using BelneLin.Objects;
    using System;
    using System.Collections.Concurrent;
    using System.IO;

    public sealed class ChatUserDTO : ChatDTOBase
    {
        public override long UID => this.ID;

        [BinarySerializerHelper.BinaryField]
        public int ID { get; set; }

        public ContactInfo ContactInfo { get; set; }

        public override void BinarySerialize(BinaryWriter binaryWriter)
        {
            base.BinarySerialize(binaryWriter);
            // Flag 0 means a contact follows and 1 means null. BinaryDeserialize reads the flag in
            // the same position, after the base fields.
            binaryWriter.Write(this.ContactInfo == null ? (byte)1 : (byte)0);
            if (this.ContactInfo != null)
            {
                this.ContactInfo.Serialize(binaryWriter);
            }
        }

        public override void BinaryDeserialize(BinaryReader binaryReader)
        {
            base.BinaryDeserialize(binaryReader);
            if (binaryReader.ReadByte() == 0)
            {
                this.ContactInfo = new ContactInfo(binaryReader);
            }
        }

        public static ChatUserDTO Map(ChatUserDbEntity source)
        {
            // Equal keys return the same shared instance, so a change to one returned DTO is
            // visible to later callers. Under concurrency GetOrAdd may run Create more than once,
            // but only one result is stored.
            return memo.GetOrAdd((source.ID, source.InitType, source.InitID), (key) => Create(source));
        }

        private static ConcurrentDictionary<(int, int, string), ChatUserDTO> memo = new();

        private static ChatUserDTO Create(ChatUserDbEntity source)
        {
            // An unparsable InitID throws ArgumentOutOfRangeException out of Map, and nothing is
            // cached for that key.
            if (!ContactInfo.TryParseFullId(source.InitID, out int id, out Guid IDTenant, out int IDDatabase))
            {
                throw new ArgumentOutOfRangeException(nameof(source.InitID));
            }
            return new ChatUserDTO
            {
                ID = source.ID,
                ContactInfo = new ContactInfo((ContactTypes)source.InitType, id, IDTenant, IDDatabase)
            };
        }
    }
}
