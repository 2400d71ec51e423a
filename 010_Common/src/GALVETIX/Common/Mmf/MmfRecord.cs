/*
 * Holds one record (id, creation time, confirm flag, own and previous Guid, text message, binary
 * data) and converts it to and from bytes. Pack writes two 4-byte lengths, then the delimited text
 * from GetString as UTF-8, then Data. Unpack checks those lengths, decodes the text through
 * GetObject and then attaches the data. GetObject returns null instead of throwing on text it
 * cannot parse.
 */
using GALVETIX.Common.Helpers;
using GALVETIX.Time;
using System;
using System.Text;

namespace GALVETIX.Common.Mmf
{
    public class MmfRecord : ICloneable
    {
        public int Id { get; set; }

        public DateTimeEx RecordDate { get; set; }

        public bool IsConfirmOnly { get; set; }

        public Guid OwnGuid { get; set; }

        public Guid PrevGuid { get; set; }

        public string Message { get; set; }

        public byte[] Data { get; set; }

        internal MmfRecord()
        {
        }

        /// <summary>
        /// Replaces null data with an empty array so Pack can read Data.Length. The public
        /// constructors stamp RecordDate with DateTimeEx.Now.
        /// </summary>
        private MmfRecord(int id, DateTimeEx datetime, bool isConfirmOnly, Guid ownGuid, Guid prevGuid, string message, byte[] data)
        {
            this.Id = id;
            this.RecordDate = datetime;
            this.IsConfirmOnly = isConfirmOnly;
            this.OwnGuid = ownGuid;
            this.PrevGuid = prevGuid;
            this.Message = message;
            this.Data = data == null ? new byte[] { } : data;
        }

        public MmfRecord(int id, bool isConfirmOnly, Guid ownGuid, Guid prevGuid, string message)
            : this(id, DateTimeEx.Now, isConfirmOnly, ownGuid, prevGuid, message, null)
        {
        }

        public MmfRecord(int id, bool isConfirmOnly, Guid ownGuid, Guid prevGuid, byte[] data)
            : this(id, DateTimeEx.Now, isConfirmOnly, ownGuid, prevGuid, string.Empty, data)
        {
        }

        public MmfRecord(int id, bool isConfirmOnly, Guid ownGuid, Guid prevGuid, string message, byte[] data)
            : this(id, DateTimeEx.Now, isConfirmOnly, ownGuid, prevGuid, message, data)
        {
        }

        public byte[] Pack()
        {
            var stringBytes = Encoding.UTF8.GetBytes(this.GetString());
            // Eight header bytes plus both bodies: a 20-byte UTF-8 string and 3 data bytes give 31
            // bytes, with the string at offset 8 and the data at offset 28.
            var result = new byte[stringBytes.Length + this.Data.Length + 8];

            var stringLength = BitConverter.GetBytes(stringBytes.Length);
            var dataLength = BitConverter.GetBytes(Data.Length);

            for (var i = 0; i < 4; i++)
            {
                result[i] = stringLength[i];
                result[i + 4] = dataLength[i];
            }

            for (var j = 0; j < stringBytes.Length; j++)
            {
                result[j + 8] = stringBytes[j];
            }

            for (var j = 0; j < this.Data.Length; j++)
            {
                result[j + 8 + stringBytes.Length] = this.Data[j];
            }

            return result;
        }

        public static MmfRecord Unpack(byte[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            if (value.Length < 8)
            {
                throw new ArgumentException("Record header is incomplete", nameof(value));
            }

            var stringLength = BitConverter.ToInt32(value, 0);
            var dataLength = BitConverter.ToInt32(value, 4);

            // Each length is compared with the space left after the header and the string rather
            // than summed, so large values cannot overflow. Bytes past the two bodies are ignored.
            if (stringLength < 0 || dataLength < 0 || stringLength > value.Length - 8 || dataLength > value.Length - 8 - stringLength)
            {
                throw new ArgumentException("Record lengths do not match the record size", nameof(value));
            }

            var stringBytes = Encoding.UTF8.GetString(value, 8, stringLength);
            var data = new byte[dataLength];
            for (var i = 0; i < dataLength; i++)
            {
                data[i] = value[i + 8 + stringLength];
            }

            var obj = GetObject(stringBytes);
            obj.Data = data;
            return obj;
        }

        public string GetString()
        {
            // Fields are joined in a fixed order that GetObject reads back by position, with
            // Message last.
            return this.Id + "<DelimiterInner><DelimiterInnerEnd>" + ConvertHelper.ConvertToString(RecordDate, false) + "<DelimiterInner><DelimiterInnerEnd>" + this.IsConfirmOnly + "<DelimiterInner><DelimiterInnerEnd>" + this.OwnGuid + "<DelimiterInner><DelimiterInnerEnd>" + this.PrevGuid + "<DelimiterInner><DelimiterInnerEnd>" + this.Message;
        }

        public static MmfRecord GetObject(string record)
        {
            try
            {
                var flatObject = StringHelper.Split(record, "<DelimiterInner><DelimiterInnerEnd>");
                var prevGuid = Guid.Empty;
                var ownGuid = Guid.NewGuid();
                // TryParse keeps a malformed Guid from failing the whole parse. A bad id or too
                // few parts throws, and the catch turns that into null.
                Guid.TryParse(flatObject[3], out ownGuid);
                Guid.TryParse(flatObject[4], out prevGuid);
                // Data is passed as null, so the record starts with an empty array. Unpack then
                // sets the real data.
                return new MmfRecord(int.Parse(flatObject[0]), ConvertHelper.ConvertToDate(flatObject[1], DateTimeEx.Now), ConvertHelper.ConvertToBool(flatObject[2]), ownGuid, prevGuid, flatObject[5], null);
            }
            catch
            {
                return null;
            }
        }

        public object Clone()
        {
            // This is a shallow copy, so the clone shares the original's Data array.
            return this.MemberwiseClone();
        }
    }
}
