/*
 * Stands in for header types without a dedicated class: it keeps only the type code, reports zero
 * length and carries no body.
 */
namespace BelneLin.Network.Audio.RtpHeader
{
    /// <summary>
    /// Заголовок для данных неизвестного формата
    /// </summary>
    public class RtpHeaderUnknown : RtpHeader
    {
        public RtpHeaderUnknown(RtpHeaderTypes type)
            : base(type)
        {
        }

        public override int Length
        {
            get { return 0; }
        }

        public override void Serialize(byte[] data, int offset, int length)
        {
        }

        /// <summary>
        /// The incoming body is skipped, so serializing this header again writes no body bytes.
        /// </summary>
        public override void Deserialize(byte[] data, int offset, int length)
        {
        }
    }
}
