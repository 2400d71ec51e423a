/*
 * Describes one data section of a stream: the time span its frames cover and the bytes it
 * occupies. TnaAudioWriter sets StartDuration and grows Duration as frames are written. TnaEnginee
 * records BlockOffset and BlockLength when it writes, patches or reads the section header.
 */
using System;
using System.IO;

namespace GALVETIX.Audio.Enterprise.Enginee.Info
{
  public class AudioBlockInfo
  {
    private TimeSpan m_startDuration = TimeSpan.Zero;
    private TimeSpan m_duration = TimeSpan.Zero;
    /// <summary>
    /// This is the stream position of the section's type tag. BlockLength counts bytes from there
    /// to the section end, header included.
    /// </summary>
    private long m_blockOffset = 0;
    private int m_blockLength = 0;

    public TimeSpan StartDuration
    {
      get { return m_startDuration; }
      set { m_startDuration = value; }
    }

    public TimeSpan Duration
    {
      get { return m_duration; }
      set { m_duration = value; }
    }

    internal long BlockOffset
    {
      get { return m_blockOffset; }
      set { m_blockOffset = value; }
    }

    internal int BlockLength
    {
      get { return m_blockLength; }
      set { m_blockLength = value; }
    }

    public void Dump(TextWriter writer)
    {
      writer.WriteLine();
      writer.WriteLine("DATA");
      // Prints the location as offset:length in bytes, for example "Location: 120:4096".
      writer.WriteLine("Location: " + m_blockOffset.ToString() + ":" + m_blockLength.ToString());
      writer.WriteLine("Start Duration: " + m_startDuration.ToString());
      writer.WriteLine("Duration: " + m_duration.ToString());
    }
  }
}
