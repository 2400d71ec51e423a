/*
 * Models one frame of audio: a time slot in a session, given by offset and duration, with one
 * payload per channel. AudioFrameDataInfo pairs a channel and its codec with raw bytes.
 * AudioFrameInfo collects these entries in Data, which TnaEnginee.WriteFrame serializes and
 * ReadFrame fills.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace GALVETIX.Audio.Enterprise.Enginee.Info
{
  public class AudioFrameDataInfo
  {
    private AudioChannelInfo m_channel = null;
    private AudioCodecInfo m_codec = null;
    private byte[] m_data = null;

    public AudioFrameDataInfo(AudioChannelInfo channel, AudioCodecInfo codec, byte[] data)
    {
      m_channel = channel;
      m_codec = codec;
      m_data = data;
    }

    public AudioChannelInfo Channel
    {
      get { return m_channel; }
    }

    public AudioCodecInfo Codec
    {
      get { return m_codec; }
    }

    public byte[] Data
    {
      get { return m_data; }
    }
  }

  public class AudioFrameInfo
  {
    AudioSessionInfo m_session;

    TimeSpan m_offset = TimeSpan.Zero;
    TimeSpan m_duration = TimeSpan.FromMilliseconds(60);

    List<AudioFrameDataInfo> m_data = new List<AudioFrameDataInfo>();

    /// <summary>
    /// The offset and duration given here are the only ones the frame keeps; TnaAudioWriter adds
    /// Duration to its running session time.
    /// </summary>
    public AudioFrameInfo(AudioSessionInfo session, TimeSpan offset, TimeSpan duration)
    {
      m_session = session;
      m_offset = offset;
      m_duration = duration;
    }

    public AudioSessionInfo Session
    {
      get { return m_session; }
    }

    public TimeSpan Offset
    {
      get { return m_offset; }
    }

    public TimeSpan Duration
    {
      get { return m_duration; }
    }

    public List<AudioFrameDataInfo> Data
    {
      get { return m_data; }
    }

    public void Dump(TextWriter writer)
    {
      writer.Write("FRAME:");
      foreach (var data in m_data)
      {
        // Prints one pair per payload, channel id then byte count, so a two-channel frame looks
        // like "FRAME: 1:160 2:160".
        writer.Write(" " + data.Channel.Id.ToString() + ":" + data.Data.Length.ToString());
      }
      writer.WriteLine();
    }
  }
}
