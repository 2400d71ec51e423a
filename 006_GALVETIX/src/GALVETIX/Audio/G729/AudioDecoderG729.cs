/*
 * Decodes G.729 audio by passing each byte array to one GroovyCodecs G729Decoder, created in the
 * constructor and returning its output.
 */
namespace GALVETIX.Audio.G729
{
	internal class AudioDecoderG729 : AudioDecoder
	{
		public AudioDecoderG729(AudioCodecInfo codec) : base(codec)
		{
			m_decoder = new GroovyCodecs.G729.G729Decoder();
		}

		public override byte[] Decode(byte[] data)
		{
			return m_decoder.Process(data);
		}

		//--------------
		private GroovyCodecs.G729.G729Decoder m_decoder;
	}
}
