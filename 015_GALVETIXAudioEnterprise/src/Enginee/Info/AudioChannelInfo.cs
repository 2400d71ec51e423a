/*
 * Holds one channel of a session: its numeric id, its codec, the time window it covers, its stored
 * parameters and the byte range of its channel section. TnaAudioWriter sets StartDuration when the
 * channel opens and extends Duration as frames carrying it are written. TnaEnginee writes this
 * data as a channel section, or fills Id, Codec, timing, parameters and byte range when reading
 * one back. The copy constructor attaches an existing channel's description to another session.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace GALVETIX.Audio.Enterprise.Enginee.Info
{
  public class AudioChannelInfo
  {
    private AudioSessionInfo m_session = null;
    private UInt16 m_id = 0;
    private AudioCodecInfo m_codec = null;

    private TimeSpan m_startDuration = TimeSpan.Zero;
    private TimeSpan m_duration = TimeSpan.Zero;
    private List<Parameters.Channel.ChannelParameter> m_parameters = new List<Parameters.Channel.ChannelParameter>();

    private long m_blockOffset = 0;
    private int m_blockLength = 0;

    public AudioChannelInfo(AudioSessionInfo session, ushort id, AudioCodecInfo codec)
    {
      m_session = session;
      m_id = id;
      m_codec = codec;
    }

    /// <summary>
    /// Copies id, codec, timing and parameters from source. BlockOffset and BlockLength are not
    /// copied and stay zero until this channel's section is written or read. The parameters go into
    /// this instance's own list, so adding or removing entries later does not affect source.
    /// </summary>
    public AudioChannelInfo(AudioSessionInfo session, AudioChannelInfo source)
    {
      m_session = session;

      m_id = source.m_id;
      m_codec = source.m_codec;

      m_startDuration = source.m_startDuration;
      m_duration = source.m_duration;
      m_parameters.AddRange(source.m_parameters);
    }

    #region managed properties

    public AudioSessionInfo Session
    {
      get { return m_session; }
    }

    public UInt16 Id
    {
      get { return m_id; }
      internal set { m_id = value; }
    }

    public AudioCodecInfo Codec
    {
      get { return m_codec; }
      internal set { m_codec = value; }
    }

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

    public List<Parameters.Channel.ChannelParameter> Parameters
    {
      get { return m_parameters; }
    }

    /// <summary>
    /// Scans the list in order and returns the Value of the first parameter whose Id matches. It
    /// returns null when none matches; if ids repeat, later entries are never reached.
    /// </summary>
    public object GetParameter(Parameters.Channel.ChannelParameters id)
    {
      foreach (var param in m_parameters)
      {
        if (param.Id == id)
        {
          return param.Value;
        }
      }

      return null;
    }

    #endregion

    #region unmanaged properties

    /// <summary>
    /// This is the stream position of this channel's section header, set by
    /// TnaEnginee.WriteChannelInfo or ReadChannelInfo.
    /// </summary>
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

    #endregion

    public void Dump(TextWriter writer)
    {
      writer.WriteLine();
      writer.WriteLine("CHANNEL " + m_id.ToString());
      writer.WriteLine("Location: " + m_blockOffset.ToString() + ":" + m_blockLength.ToString());

      writer.WriteLine("Start Duration: " + m_startDuration.ToString());
      writer.WriteLine("Duration: " + m_duration.ToString());

      writer.WriteLine("Codec: " + m_codec.FullName);

      foreach (var param in m_parameters)
      {
        param.Dump(writer);
      }
    }
  }
}
