/*
 * A one-byte header extension that packs two boolean options as bits.
 */
namespace BelneLin.Network.Audio.RtpHeader
{
    /// <summary>
    /// Заголовок с опциями RTP
    /// </summary>
    public class RtpHeaderOptions : RtpHeader
    {
        public RtpHeaderOptions() : base(RtpHeaderTypes.Options)
        {
        }

        public override int Length
        {
            get { return 1;}
        }

        public bool Interruptable { get; set; }
        public bool Emergency { get; set; }

        public override string ToString()
        {
            return $"{base.ToString()} (Interruptable={Interruptable}, Emergency={Emergency})";
        }

        public override void Serialize(byte[] data, int offset, int length)
        {
            byte options = 0;

            // Bit 0 is Interruptable and bit 1 is Emergency; example: both set gives 0x03, and all
            // other bits are written as zero.
            if (Interruptable) options |= 0x01;
            if (Emergency) options |= 0x02;

            data[offset] = options;
        }

        public override void Deserialize(byte[] data, int offset, int length)
        {
            // Bits other than the two flags are ignored when reading.
            byte options = data[offset];
            Interruptable = (options & 0x01) != 0;
            Emergency = (options & 0x02) != 0;
        }
    }
}
