/*
 * Encodes audio to G.729 through one GroovyCodecs G729Encoder per instance.
 */
namespace GALVETIX.Audio.G729
{
	internal class AudioEncoderG729 : AudioEncoder
	{
		public AudioEncoderG729(AudioCodecInfo codec) : base(codec)
		{
			m_encoder = new GroovyCodecs.G729.G729Encoder();
		}
		/// <summary>
		/// The encoder is flushed before the base release runs.
		/// </summary>
		public override void Release()
		{
			m_encoder?.Flush();
			base.Release();
		}

        public override byte[] Encode(byte[] data)
        {
            return m_encoder.Process(data);
        }

		//---------
		private GroovyCodecs.G729.G729Encoder m_encoder;
    }
}
