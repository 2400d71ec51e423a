/*
 * A one-byte header extension that carries the kind of audio in the packet. The enum value is
 * written as a single byte and read back by a plain cast.
 */
namespace BelneLin.Network.Audio.RtpHeader
{
    /// <summary>
    /// Заголовок, указывающий тип голосового трафика в пакете
    /// </summary>
    public class RtpHeaderAudioType : RtpHeader
    {
        public enum AudioTypes
        {
            Voice = 0,
            Notification = 1,
            Tone = 2
        }

        public RtpHeaderAudioType() : base(RtpHeaderTypes.AudioType)
        {
        }

        public RtpHeaderAudioType(AudioTypes type) : this()
        {
            AudioType = type;
        }

        /// <summary>
        /// Fixed size regardless of value, so Serialize and Deserialize ignore their length
        /// argument.
        /// </summary>
        public override int Length
        {
            get { return 1; }
        }

        /// <summary>
        /// Тип голосового трафика
        /// </summary>
        public AudioTypes AudioType { get; set; }

        public override void Serialize(byte[] data, int offset, int length)
        {
            data[offset] = (byte)AudioType;
        }

        public override void Deserialize(byte[] data, int offset, int length)
        {
            // A byte that matches no member still casts and is kept as an unnamed value.
            AudioType = (AudioTypes)data[offset];
        }
    }
}
