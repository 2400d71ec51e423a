/*
 * The request asks the server to add one allocation period of a radio user to a device, and says
 * whether existing history should be rewritten. The response reports success and returns a list of
 * extra records. Each record pairs a date with a user name, an action code and a user id. Both
 * sides write their fields in a fixed order, so each Deserialize must read them back in exactly
 * that order.
 */
using BelneLin.Network;
using System.Collections.Generic;
using System.IO;
using GALVETIX.Time;

namespace CylaVan.Objects.Commands.RadioUsers
{
    /// <summary>
    /// Запрос на добавление пропущенных пользователей навигации
    /// </summary>
    public class AddMissedAllocationDataRequest : RequestBase
    {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public AddMissedAllocationDataRequest() { }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="deviceId">Глобальный Ид инструмента</param>
        /// <param name="radioUserId">Ид пользователя</param>
        /// <param name="startDate">Время назначения</param>
        /// <param name="endDate">Время отмены назначения</param>
        /// <param name="rewrite">Нужно ли перезаписать историю если такие пользователи уже есть</param>
        public AddMissedAllocationDataRequest(int deviceId, int radioUserId, DateTimeEx startDate, DateTimeEx endDate, bool rewrite)
        {
            // Copies all five values as given. No check is made here that startDate comes before
            // endDate.
            DeviceId = deviceId;
            RadioUserId = radioUserId;
            StartDate = startDate;
            EndDate = endDate;
            Rewrite = rewrite;
        }

        public int DeviceId { get; set; }
        public int RadioUserId { get; set; }
        public DateTimeEx StartDate { get; set; }
        public DateTimeEx EndDate { get; set; }
        public bool Rewrite { get; set; }

        public override CommandEnum Command => CommandEnum.AddMissedAllocationDataRequest;

        /// <summary>
        /// The wire order is device id (4 bytes), user id (4 bytes), start, end, then one byte for
        /// Rewrite. Both times go through the DateTimeEx helpers, so their encoding must match
        /// ReadDateTimeEx.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(DeviceId);
            writer.Write(RadioUserId);
            DateTimeExExtensions.Write(writer, StartDate);
            DateTimeExExtensions.Write(writer, EndDate);
            writer.Write(Rewrite);
        }

        /// <summary>
        /// Reads in the same order as Serialize. Swapping the two ints or the two dates would
        /// silently mix up ids or periods.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            DeviceId = reader.ReadInt32();
            RadioUserId = reader.ReadInt32();
            StartDate = reader.ReadDateTimeEx();
            EndDate = reader.ReadDateTimeEx();
            Rewrite = reader.ReadBoolean();
        }
    }

    /// <summary>
    /// Success is written first, then an int count, then each record.
    /// </summary>
    public class AddMissedAllocationDataResponse : ResponseBase
    {
        public bool Success { get; set; }
        /// <summary>
        /// The list is get-only, so callers fill it in place and OnDeserialize clears and refills
        /// it.
        /// </summary>
        public List<Data> AdditionalData { get; } = new List<Data>();

        /// <summary>
        /// Класс, представляющий дополнительную информацию
        /// </summary>
        public class Data
        {
            /// <summary>
            /// Конструктор
            /// </summary>
            /// <param name="reader"></param>
            public Data(BinaryReader reader)
            {
                // Delegates to Deserialize, so a record built from a stream and one read into
                // later follow the same field order.
                Deserialize(reader);
            }

            /// <summary>
            /// Конструктор
            /// </summary>
            /// <param name="date">Дата</param>
            /// <param name="radioUser">Имя пользователя</param>
            /// <param name="action">Действие</param>
            /// <param name="radioUserId">Ид пользователя</param>
            public Data(DateTimeEx date, string radioUser, int action, int radioUserId)
            {
                Date = date;
                RadioUser = radioUser;
                Action = action;
                RadioUserId = radioUserId;
            }

            public DateTimeEx Date { get; set; }
            public string RadioUser { get; set; }
            public int Action { get; set; }
            public int RadioUserId { get; set; }

            /// <summary>
            /// RadioUser is written as a length-prefixed string, and BinaryWriter throws
            /// ArgumentNullException on null, so the name must be set before sending.
            /// </summary>
            internal void Serialize(BinaryWriter writer)
            {
                DateTimeExExtensions.Write(writer, Date);
                writer.Write(RadioUser);
                writer.Write(Action);
                writer.Write(RadioUserId);
            }

            internal void Deserialize(BinaryReader reader)
            {
                Date = reader.ReadDateTimeEx();
                RadioUser = reader.ReadString();
                Action = reader.ReadInt32();
                RadioUserId = reader.ReadInt32();
            }
        }
        /// <summary>
        /// For example, Success true with two records gives 1 byte, then the count 2, then two
        /// records.
        /// </summary>
        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(Success);
            writer.Write(AdditionalData.Count);
            foreach (var e in AdditionalData)
            {
                e.Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            Success = reader.ReadBoolean();
            var cnt = reader.ReadInt32();
            // Clearing after the count is read still leaves only the incoming records, even when
            // the same response object is reused.
            AdditionalData.Clear();
            for (var i = 0; i < cnt; i++)
            {
                AdditionalData.Add(new Data(reader));
            }
        }
    }
}
