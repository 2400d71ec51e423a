/*
 * A header extension that holds a version byte followed by an opaque block of any length, carried
 * as-is.
 */
namespace BelneLin.Network.Audio.RtpHeader
{
    /// <summary>
    /// Заголовок R2S для передачи пакета из эфира на сервер
    /// </summary>
    public class RtpHeaderR2S : RtpHeader
    {
        public RtpHeaderR2S()
            : base(RtpHeaderTypes.R2S)
        {
        }

        /// <summary>
        /// Keeps the given array reference, so later changes to that array alter what is
        /// serialized.
        /// </summary>
        public RtpHeaderR2S(byte version, byte[] header)
            : this()
        {
            Version = version;
            Header = header;
        }

        public override int Length
        {
            get
            {
                // One version byte plus the block; a null block gives 1.
                return (Header?.Length ?? 0) + 1;
            }
        }

        public byte[] Header { get; set; }

        public byte Version { get; set; } = 1;

        public override string ToString()
        {
            return $"{base.ToString()} (Version={Version}, Header=0x{Common.ConverterString.ArrayToHex(Header)})";
        }

        public override void Serialize(byte[] data, int offset, int length)
        {
            // Writes Header.Length bytes after the version, matching Length; the length argument
            // is not consulted.
            data[offset] = Version;

            if (Header != null)
            {
                System.Buffer.BlockCopy(Header, 0, data, offset + 1, Header.Length);
            }
        }

        public override void Deserialize(byte[] data, int offset, int length)
        {
            // A length of 1 yields an empty block, not a null one.
            if (length < 1 || offset < 0 || length > data.Length - offset)
                throw new System.ArgumentOutOfRangeException(nameof(length));

            Version = data[offset];

            Header = new byte[length - 1];
            System.Buffer.BlockCopy(data, offset + 1, Header, 0, length - 1);
        }
    }
}
