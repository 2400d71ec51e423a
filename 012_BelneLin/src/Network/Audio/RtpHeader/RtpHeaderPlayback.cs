namespace BelneLin.Network.Audio.RtpHeader
{
    /// <summary>
    /// Заголовок для экономии пакетов при передаче плейбэка архива микрофона
    /// </summary>
    public class RtpHeaderPlayback : RtpHeader
    {
        public RtpHeaderPlayback() : base(RtpHeaderTypes.Playback)
        {
        }

        /// <summary>
        /// The body is empty, and the entry's presence in the packet is the whole signal.
        /// </summary>
        public override int Length
        {
            get { return 0; }
        }

        public override void Serialize(byte[] data, int offset, int length)
        {
        }

        public override void Deserialize(byte[] data, int offset, int length)
        {
        }
    }
}
