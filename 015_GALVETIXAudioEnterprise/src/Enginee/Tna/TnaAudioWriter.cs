/*
 * Writes audio sessions to a seekable stream by driving TnaEnginee. Calls go Open, OpenSession,
 * OpenChannel per channel, WriteFrame per frame, CloseChannel, then CloseSession or Close. These
 * calls share the current session, the open data section and the running time offset. Frames are
 * grouped into data sections of about ten seconds each. Closing a session patches the open
 * section's header, appends one channel section per channel, and then patches the session header
 * with the final length and duration.
 */
using System;
using System.IO;

using GALVETIX.Audio.Enterprise.Enginee.Info;

namespace GALVETIX.Audio.Enterprise.Enginee.Tna
{
  public class TnaAudioWriter : 
    IAudioWriter,
    IDisposable
  {
    /// <summary>
    /// A new data section starts once the current one reaches this length. The check runs before
    /// each frame, so a section can overshoot by up to one frame. For example, with 60 ms frames
    /// 166 frames give 9.96 s, so a 167th frame is added and the section ends at 10.02 s.
    /// </summary>
    static readonly TimeSpan C_BLOCK_DURATION = TimeSpan.FromSeconds(10);

    private Stream m_stream = null;

    private AudioSessionInfo m_session = null;
    private AudioBlockInfo m_block = null;
    /// <summary>
    /// This is the total duration written in the current session. It becomes the session's Duration
    /// and is the time base for channel start and length.
    /// </summary>
    private TimeSpan m_currentOffset = TimeSpan.Zero;

    public void Dispose()
    {
      Close();
    }

    public AudioFileTypes FileType
    {
      get { return AudioFileTypes.Tna; }
    }

    public void Open(Stream stream)
    {
      m_stream = stream;
    }

    /// <summary>
    /// Finishes any open session first, because CloseSession does nothing once the stream field is
    /// cleared. Dispose is still attempted if Close throws, and the field is cleared either way.
    /// </summary>
    public void Close()
    {
      //
      // сохраняем временной сегмент которые остаётся незаписанным
      //
      if (m_session != null)
      {
        CloseSession(m_session);
      }

      if (m_stream != null)
      {
        try
        {
          m_stream.Close();
        }
        finally
        {
          try
          {
            m_stream.Dispose();
          }
          catch { }
          m_stream = null;
        }
      }
    }

    /// <summary>
    /// Closing the previous session first places sessions one after another in the stream. Open
    /// must already have supplied the stream, because the header is written at once, with
    /// placeholders that CloseSession fills.
    /// </summary>
    public void OpenSession(AudioSessionInfo session)
    {
      if (m_session != null)
      {
        CloseSession(m_session);
      }

      m_session = session;
      TnaEnginee.WriteSessionHeader(m_stream, m_session);
    }

    /// <summary>
    /// Returns without effect when no stream is open or when session is not the current one. The
    /// order matters: the open data section is patched first, channel sections go after the last
    /// frame, and only then is the session header patched. UpdateSessionHeader measures the session
    /// length up to the current position.
    /// </summary>
    public void CloseSession(AudioSessionInfo session)
    {
      if (m_stream == null)
      {
        return;
      }
      if (m_session != session)
      {
        return;
      }

      //
      // обновляем запись сессии
      //
      if (m_session != null)
      {
        m_session.Duration = m_currentOffset;
        
        if (m_block != null)
        {
          TnaEnginee.UpdateDataHeader(m_stream, m_session, m_block);
        }

        //
        // записываем информацию о каналах
        //
        foreach (AudioChannelInfo channel in m_session.Channels)
        {
          TnaEnginee.WriteChannelInfo(m_stream, m_session, channel);
        }

        TnaEnginee.UpdateSessionHeader(m_stream, m_session);
      }

      m_session = null;
      m_block = null;
      m_currentOffset = TimeSpan.Zero;
    }

    public void OpenChannel(AudioChannelInfo channel)
    {
      // A channel starts at the current session time, so one opened after 3 s of frames gets
      // StartDuration 3 s. An open session is required, since its Channels list is used directly.
      channel.StartDuration = m_currentOffset;

      m_session.Channels.Add(channel);
    }

    public void CloseChannel(AudioChannelInfo channel)
    {
      // The length runs up to the current session time, for example 5.06 s minus a 2 s start gives
      // 3.06 s.
      channel.Duration = m_currentOffset - channel.StartDuration;
    }

    public void WriteFrame(AudioFrameInfo frame)
    {
      if (m_stream == null)
      {
        return;
      }
      if (m_session == null)
      {
        return;
      }

      //
      // проверяем состояние блока
      //
      if ((m_block != null) &&
          (m_block.Duration >= C_BLOCK_DURATION))
      {
        // The full section's length and duration are patched while the stream still ends at that
        // section's last frame, before the next header is appended.
        TnaEnginee.UpdateDataHeader(m_stream, m_session, m_block);

        m_block = null;
      }

      //
      // если текущий блок не создан - создаём
      //
      if (m_block == null)
      {
        m_block = new AudioBlockInfo();
        // The new section's start time is the frame's own Offset, not the writer's running offset.
        m_block.StartDuration = frame.Offset;

        TnaEnginee.WriteDataHeader(m_stream, m_session, m_block);
        m_session.Data.Add(m_block);
      }

      TnaEnginee.WriteFrame(m_stream, m_session, m_block, frame);

      //
      // обновляем длительность аудиоданных
      //
      m_block.Duration += frame.Duration;
      // Session time advances by each frame's Duration, independent of the Offset the frame
      // carries.
      m_currentOffset += frame.Duration;

      //
      // обновляем длительность каналов, содержащихся во фрейме
      // 
      foreach (AudioFrameDataInfo data in frame.Data)
      {
        // Only channels present in this frame have their end moved to the new session time; absent
        // channels keep their last value.
        data.Channel.Duration = m_currentOffset - data.Channel.StartDuration;
      }
    }
  }
}
