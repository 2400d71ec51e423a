/*
 * A two-byte header extension with a signed signal-strength value in big-endian byte order.
 */
namespace BelneLin.Network.Audio.RtpHeader
{
    /// <summary>
    /// Заголовок RSSI
    /// </summary>
    public class RtpHeaderRssi : RtpHeader
    {
        public RtpHeaderRssi() : base(RtpHeaderTypes.Rssi)
        {
        }

        public RtpHeaderRssi(short rssi) : this()
        {
            RSSI = rssi;
        }

        public override int Length
        {
            get { return 2; }
        }

        public short RSSI { get; set; }

        public override string ToString()
        {
            return $"{base.ToString()} (RSSI={RSSI})";
        }

        public override void Serialize(byte[] data, int offset, int length)
        {
            // Signed 16-bit, so negative readings keep their sign across the round trip.
            Common.ConverterBinaryBE.WriteInt16(data, offset, RSSI);
        }

        public override void Deserialize(byte[] data, int offset, int length)
        {
            RSSI = Common.ConverterBinaryBE.ReadInt16(data, offset);
        }
    }
}
