using GALVETIX.Audio.Dspini;
using System;

namespace GALVETIX.Audio.Filters
{
	/// <summary>
	/// Auto Voice Gain Control.
	/// </summary>
	internal class AudioAutoGainControl : IAudioFilter, IDisposable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AudioAutoGainControl" /> class.
		/// </summary>
		public AudioAutoGainControl()
		{
			m_agc = new AudioAutoGainControlDspini();
		}

		/// <summary>
		/// Release an object.
		/// </summary>
		public void Dispose()
		{
			m_agc?.Dispose();
			m_agc = null;
		}

		/// <summary>
		/// Gets the maximum sample rate in hertz.
		/// </summary>
		public static int MaxSampleRate => 8000;

		/// <summary>
		/// Attenuation level:
		/// 0 - attenuation is disabled.
		/// 32767 - maximum attenuation.
		/// </summary>
		public short Level { get; private set; }

		/// <summary>
		/// Initializes an object before filtering.
		/// </summary>
		/// <param name="level">The attenuation level.</param>
		public void Initialize(short level)
		{
			Level = level;
			m_agc?.Initialize(level);
		}

		/// <summary>
		/// Resets internal data.
		/// </summary>
		public void Reset()
		{
			m_agc?.Reset();
		}

		/// <summary>
		/// Filters the specified data.
		/// </summary>
		/// <param name="sampleRate">The codec sample rate.</param>
		/// <param name="data">The data to filter.</param>
		public void Filter(int sampleRate, byte[] data)
		{
			// Level 0 means attenuation is off, so the data passes through unchanged.
			if (Level == 0)
				return;

			// Filters the buffer in place.
			m_agc?.Filter(sampleRate, data);
		}
		
		
		///--------------
		private GALVETIX.Audio.Dspini.AudioAutoGainControlDspini m_agc;
	}
}
