using System;

namespace GALVETIX.Audio.Speech
{
    /// <summary>
    /// Represents the arguments of a transcripted text event.
    /// </summary>
	public class SrtDataEventArgs : EventArgs
	{
		/// <summary>
		/// Initialize a new instance of this object.
		/// </summary>
		/// <param name="data">The text data.</param>
		/// <param name="ssrc">The source identity.</param>
		/// <param name="seqNumber">The sequence number.</param>
		/// <param name="timestamp">The sample index timestamp.</param>
		public SrtDataEventArgs(SrtDataInfo data, uint ssrc, ushort seqNumber, uint timestamp)
		{
			m_data = data;
			m_ssrc = ssrc;
			m_seqNumber = seqNumber;
			m_timestamp = timestamp;
		}

		/// <summary>
		/// Gets the text data.
		/// </summary>
		public SrtDataInfo Data => m_data;
		/// <summary>
		/// Gets the sequence number.
		/// </summary>
		public ushort SeqNumber => m_seqNumber;
		/// <summary>
		/// Gets the sample index timestamp.
		/// </summary>
		public uint Timestamp => m_timestamp;
		/// <summary>
		/// Gets the source identity.
		/// </summary>
		public uint SSRC => m_ssrc;

		//--------------
		private SrtDataInfo m_data;
		/// <summary>
		/// This is the per-source counter from the transcriptor, so it wraps after 65535.
		/// </summary>
		private ushort m_seqNumber;
		private uint m_timestamp;
		private uint m_ssrc;
	}
}
