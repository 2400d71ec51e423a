/*
 * Carries a command code with a binary payload, a string payload or both, plus an id for the
 * command and an id it can refer to. Public constructors give a new CurrentId, an empty OriginalId
 * and IsResponse false, while the internal constructor sets every field. GetString and GetInfo
 * turn the two payloads into one delimited string and back.
 */
using System;
using GALVETIX.Common.Helpers;

namespace GALVETIX.Common.Mmf
{
    public class MmfCommand
    {
        public int CommandEnum { get; set; }

        public byte[] Data { get; set; }

        public string DataStr { get; set; }

        public Guid CurrentId { get; internal set; }

        public Guid OriginalId { get; set; }

        public bool IsResponse { get; set; }

        public Exception Error { get; set; }

        /// <summary>
        /// Leaves every property at its default, so CurrentId is Guid.Empty.
        /// </summary>
        internal MmfCommand()
        {
        }

        internal MmfCommand(int commandEnum, byte[] data, string dataStr, Guid originalId, bool isResponse, Exception error)
        {
            CommandEnum = commandEnum;
            this.Data = data;
            DataStr = dataStr;
            CurrentId = Guid.NewGuid();
            OriginalId = originalId;
            IsResponse = isResponse;
            Error = error;
        }

        private MmfCommand(int commandEnum)
        {
            CommandEnum = commandEnum;
            CurrentId = Guid.NewGuid();
            OriginalId = Guid.Empty;
            IsResponse = false;
        }

        public MmfCommand(int commandEnum, string dataStr)
            : this(commandEnum)
        {
            DataStr = dataStr;
        }

        public MmfCommand(int commandEnum, byte[] data)
            : this(commandEnum)
        {
            this.Data = data;
        }

        /// <summary>
        /// Chains through the string constructor to the private one, so only one CurrentId is
        /// created.
        /// </summary>
        public MmfCommand(int commandEnum, string dataStr, byte[] data)
            : this(commandEnum, dataStr)
        {
            this.Data = data;
        }

        [Obsolete]
        internal string GetString()
        {
            // Data is written as hex. Null Data and a null or empty DataStr both become empty text
            // on their side of the delimiter.
            return (this.Data == null ? string.Empty : BinaryHelper.ByteArrayToHexStr(this.Data)) + "<BytesAndStrDelimiter>" + (string.IsNullOrEmpty(this.DataStr) ? string.Empty : this.DataStr);
        }

        [Obsolete]
        internal static void GetInfo(string input, out byte[] data, out string dataStr)
        {
            var resultStrArr = StringHelper.Split(input, "<BytesAndStrDelimiter>");

            // Input without exactly one delimiter gives null data and empty text. An empty hex
            // part also gives null data, as GetString writes for null Data.
            if (resultStrArr.Length == 2)
            {
                data = string.IsNullOrEmpty(resultStrArr[0]) ? null : BinaryHelper.HexStrToByteArray(resultStrArr[0]);
                dataStr = string.IsNullOrEmpty(resultStrArr[1]) ? string.Empty : resultStrArr[1];
            }
            else
            {
                data = null;
                dataStr = string.Empty;
            }
        }
    }
}
