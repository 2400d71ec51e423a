/*
 * Reads and writes a flat sequence of stream sections: session headers, data sections holding
 * frames, and channel descriptions. Each section starts with a 4-byte type tag and a 4-byte
 * length. Writers first put zeros in length and duration fields and later seek back to patch them,
 * so the stream must be seekable and the Update methods must run while the position is at the
 * section end. ReadSessions walks the tags, attaching data and channel sections to the most recent
 * session, and ReadBlockFrames then decodes the frames of one data section. Fixed-size integers
 * use BitConverter's machine byte order; frame fields use a 7-bit variable-length encoding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using GALVETIX.Audio.Enterprise.Enginee.Info;

using GALVETIX.Time;

namespace GALVETIX.Audio.Enterprise.Enginee.Tna
{
  /*!
  * \ingroup Audio_Enginee_Tna
  * \brief Класс низкоуровневого драйвера для работы с TNA файлами. 
  * 
  * <p>Статический класс, который содержит низкоуровневые функции для записи и чтения 
  * TNA файлов, а именно:
  * <ul>
  * <li> Сохранение аудио данных в Tna файл.
  * <li> Итерация всех записей в Tna файле.
  * </ul>
  */
  public static class TnaEnginee
  {
    //! Текущая версия формата записи
    public const ushort C_VERSION = 3;

    //! Заголовок секции сессии
    public const uint C_HEADER_SESSION = 0x544E4153;
    //! Заголовок секции данных
    public const uint C_HEADER_DATA = 0x544E4144;
    //! Заголовок секции канала
    public const uint C_HEADER_CHANNEL = 0x544E4143;

    #region control functions

    /// <summary>
    /// Emits the value 7 bits at a time, low bits first, and sets the top bit on every byte except
    /// the last. For example, 300 becomes 0xAC 0x02: 300 &amp; 0x7F is 44, plus 0x80 gives 0xAC,
    /// then 300 &gt;&gt; 7 is 2. Zero still writes one byte, because the test comes after the body.
    /// </summary>
    private static void writeUIntVar(Stream stream, uint value)
    {
      do
      {
        byte val = (byte)(value & 0x7F);
        if (value != val)
        {
          val |= 0x80;
        }
        stream.WriteByte(val);

        value >>= 7;
      } while (value != 0);
    }

    /// <summary>
    /// Reverses writeUIntVar by ORing each byte's low 7 bits in at shifts of 0, 7, 14 and so on,
    /// until a byte without the top bit arrives. Reading 0xAC 0x02 gives 44 | (2 &lt;&lt; 7) = 300.
    /// A stream that ends mid-number throws EndOfStreamException.
    /// </summary>
    private static uint readUIntVar(UInt16 version, Stream stream)
    {
      uint result = 0;
      int pos = 0;
      byte val;

      do
      {
        int read = stream.ReadByte();
        if (read < 0)
        {
          throw new EndOfStreamException("Stream ended inside a variable-length integer.");
        }
        val = (byte)read;
        result |= (uint)(val & 0x7F) << pos;
        pos += 7;
      } while ((val & 0x80) != 0);

      return result;
    }

    /// <summary>
    /// Writes the 4 bytes BitConverter produces in machine byte order; readUInt32 reverses this.
    /// </summary>
    private static void writeUInt32(Stream stream, uint value)
    {
      stream.Write(BitConverter.GetBytes(value), 0, 4);
    }

    private static uint readUInt32(UInt16 version, Stream stream)
    {
      byte[] tmp = new byte[4];
      stream.Read(tmp, 0, tmp.Length);

      return BitConverter.ToUInt32(tmp, 0);
    }

    private static void writeUInt16(Stream stream, UInt16 value)
    {
      stream.Write(BitConverter.GetBytes(value), 0, 2);
    }

    private static UInt16 readUInt16(UInt16 version, Stream stream)
    {
      byte[] tmp = new byte[2];
      stream.Read(tmp, 0, tmp.Length);

      return BitConverter.ToUInt16(tmp, 0);
    }

    /// <summary>
    /// Packs the UTC time into 8 bytes: the year as two bytes, low byte first, then month, day,
    /// hour, minute, second and hundredths of a second. A time ending in .678 s stores 67, so the
    /// last millisecond digit is lost. DateTimeEx.MinValue is written as zero bytes, which
    /// readDateTime maps back.
    /// </summary>
    private static void writeDateTime(Stream stream, DateTimeEx value)
    {
      byte[] tmp = new byte[8];
      if (value != DateTimeEx.MinValue)
      {
        tmp[0] = (byte)(value.UtcDateTime.Year & 0xFF);
        tmp[1] = (byte)((value.UtcDateTime.Year >> 8) & 0xFF);
        tmp[2] = (byte)value.UtcDateTime.Month;
        tmp[3] = (byte)value.UtcDateTime.Day;

        tmp[4] = (byte)value.UtcDateTime.Hour;
        tmp[5] = (byte)value.UtcDateTime.Minute;
        tmp[6] = (byte)value.UtcDateTime.Second;
        tmp[7] = (byte)(value.UtcDateTime.Millisecond / 10);
      }
      stream.Write(tmp, 0, tmp.Length);
    }

    /// <summary>
    /// A zero year means no time was stored. Hundredths scale back to milliseconds, so 67 gives
    /// 670. Files of version 3 and later are read as UTC, older ones as local time.
    /// </summary>
    private static DateTimeEx readDateTime(UInt16 version, Stream stream)
    {
      byte[] tmp = new byte[8];
      stream.Read(tmp, 0, tmp.Length);

      int year = (short)BitConverter.ToUInt16(tmp, 0);
      if (year == 0)
      {
        return DateTimeEx.MinValue;
      }

      return new DateTimeEx(year, tmp[2], tmp[3], tmp[4], tmp[5], tmp[6], tmp[7] * 10, version >= 3 ? DateTimeExKind.Utc : DateTimeExKind.Local);
    }

    private static void writeParameter(Stream stream, ParameterInfo param)
    {
      param.Serialize(stream);
    }

    /// <summary>
    /// Parameter layout is defined by ParameterInfo. Reading passes the file version to
    /// Deserialize, while writing passes none to Serialize.
    /// </summary>
    private static void readParameter(UInt16 version, Stream stream, ParameterInfo param)
    {
      param.Deserialize(stream, version);
    }

    #endregion

    #region TNA session and block functions

    /// <summary>
    /// Записывает общую информацию о сессии
    /// </summary>
    /// <param name="stream"></param>
    /// <param name="session"></param>
    public static void WriteSessionHeader(Stream stream, AudioSessionInfo session)
    {
      // The current format version is always stamped on the session, replacing whatever it held.
      session.Version = C_VERSION;
      // Offsets from this position are: tag at 0, header length at 4, version at 8, total session
      // length at 10, duration at 14, start time at 18, frame size at 26, and parameter count at
      // 28.
      session.BlockOffset = stream.Position;

      //
      // тип записи
      writeUInt32(stream, C_HEADER_SESSION);
      // длина записи
      writeUInt32(stream, 0);

      //
      // версия формата
      writeUInt16(stream, session.Version);
      // длина секции
      writeUInt32(stream, 0);
      // длительность в 10 мсек интервалах
      writeUInt32(stream, 0);
      // время старта записи
      writeDateTime(stream, session.StartTime);
      // длина буфера в мсек
      writeUInt16(stream, session.FrameSizeMs);

      //
      // кол-во параметров
      var sessionParameters = session.Parameters.Where(p => !p.IsRuntime).ToArray();
      // Only parameters not marked IsRuntime are stored, with a 16-bit count ahead of them.
      writeUInt16(stream, (ushort)sessionParameters.Length);
      foreach (var param in sessionParameters)
      {
        writeParameter(stream, param);
      }

      //
      // обновляем информацию о размере секции
      long pos = stream.Position;

      // The header length runs from the tag through the last parameter. It is patched at offset 4,
      // then the position is restored so later sections follow the header.
      session.BlockLength = (int)(pos - session.BlockOffset);

      stream.Seek(session.BlockOffset + 4, SeekOrigin.Begin);
      writeUInt32(stream, (uint)session.BlockLength);

      stream.Seek(pos, SeekOrigin.Begin);
    }

    /// <summary>
    /// Обновляет информацию о размере сессии
    /// </summary>
    /// <param name="stream"></param>
    public static void UpdateSessionHeader(Stream stream, AudioSessionInfo session)
    {
      // Must be called with the position at the session's end, because the total length is
      // measured from the session header to here and includes every data and channel section after
      // it. Duration is stored in truncated 10 ms units, so 12.345 s becomes 1234.
      long pos = stream.Position;

      uint len = (uint)(pos - session.BlockOffset);

      // обновляем длину сессии
      stream.Seek(session.BlockOffset + 10, SeekOrigin.Begin);
      writeUInt32(stream, len);
      // обновляем длительность
      writeUInt32(stream, (uint)(session.Duration.TotalMilliseconds / 10));

      session.TotalLength = (int)len;

      stream.Seek(pos, SeekOrigin.Begin);
    }

    /// <summary>
    /// Прочитать информацию о сессии
    /// </summary>
    /// <param name="stream"></param>
    /// <param name="session"></param>
    public static void ReadSessionHeader(Stream stream, AudioSessionInfo session)
    {
      // The tag is read and discarded, since ReadSessions has already dispatched on it. The stored
      // header length, not what was parsed, decides where the next section begins.
      session.BlockOffset = stream.Position;

      // секция всего сегмента
      readUInt32(0, stream);
      session.BlockLength = (int)readUInt32(0, stream);

      // версия формата
      session.Version = readUInt16(0, stream);

      // Newer versions are rejected before any field whose layout depends on the version is read.
      if (session.Version > C_VERSION)
      {
        throw new Exception("Unsupported file version");
      }

      session.TotalLength = (int)readUInt32(session.Version, stream);
      // Stored 10 ms units scale back to time, so 1234 gives 12.34 s.
      session.Duration = TimeSpan.FromMilliseconds(readUInt32(session.Version, stream) * 10);
      session.StartTime = readDateTime(session.Version, stream);
      session.FrameSizeMs = readUInt16(session.Version, stream);

      int count = readUInt16(session.Version, stream);
      for (int i = 0; i < count; i++)
      {
        // Each parameter starts as a placeholder with id None and a null value, and Deserialize
        // then fills it.
        var param = new Info.Parameters.Session.SessionParameter(Info.Parameters.Session.SessionParameters.None, null);
        readParameter(session.Version, stream, param);

        session.Parameters.Add(param);
      }

      // переходим к следующей секции
      stream.Seek(session.BlockOffset + session.BlockLength, SeekOrigin.Begin);
    }

    /// <summary>
    /// Записывает общую информацию о секции данных
    /// </summary>
    /// <param name="stream"></param>
    /// <param name="session"></param>
    /// <param name="block"></param>
    public static void WriteDataHeader(Stream stream, AudioSessionInfo session, AudioBlockInfo block)
    {
      // Writes a 16-byte header: the tag, a zero length at 4, the start offset in 10 ms units at
      // 8, and a zero frame duration at 12. Frames are appended directly after it, and
      // UpdateDataHeader later fills the zeros.
      block.BlockOffset = stream.Position;


      // тип записи
      writeUInt32(stream, C_HEADER_DATA);
      // длина записи
      writeUInt32(stream, 0);
      // смещение данных в 10мсек интервалах
      writeUInt32(stream, (uint)(block.StartDuration.TotalMilliseconds / 10));
      // длительность всех фреймов в секции в 10 мсек интервалах
      writeUInt32(stream, 0);
    }
    /// <summary>
    /// Обновляет информацию о размере блока
    /// </summary>
    /// <param name="stream"></param>
    /// <param name="session"></param>
    /// <param name="block"></param>
    public static void UpdateDataHeader(Stream stream, AudioSessionInfo session, AudioBlockInfo block)
    {
      // The length is measured from the header to the current position, so this must run while the
      // stream sits just after the section's last frame. The writer calls it before opening a new
      // section and when closing the session.
      long offset = stream.Position;

      block.BlockLength = (int)(offset - block.BlockOffset);

      // обновляем длину 
      stream.Seek(block.BlockOffset + 4, SeekOrigin.Begin);
      writeUInt32(stream, (uint)block.BlockLength);

      // длительность фреймов в секции в 10 мсек интервалах
      stream.Seek(block.BlockOffset + 12, SeekOrigin.Begin);
      writeUInt32(stream, (uint)(block.Duration.TotalMilliseconds / 10));

      // переходим обратно в конец секции
      stream.Seek(offset, SeekOrigin.Begin);
    }

    /// <summary>
    /// Чтение информация о блоке данных
    /// </summary>
    /// <param name="stream"></param>
    /// <param name="session"></param>
    /// <param name="block"></param>
    public static void ReadDataHeader(Stream stream, AudioSessionInfo session, AudioBlockInfo block)
    {
      // Reads only the 16-byte header and then jumps to the section end. ReadBlockFrames decodes
      // the frames later, starting from BlockOffset.
      block.BlockOffset = stream.Position;

      // тип записи
      readUInt32(0, stream);
      // длина секции
      block.BlockLength = (int)readUInt32(0, stream);
      // смещение в 10 мсек интервалах
      block.StartDuration = TimeSpan.FromMilliseconds(readUInt32(session.Version, stream) * 10);
      // длительность в 10 мсек интервалах
      block.Duration = TimeSpan.FromMilliseconds(readUInt32(session.Version, stream) * 10);

      // A zero length would make the seek below land on this same header again, so ReadSessions
      // would never advance.
      if (block.BlockLength == 0)
      {
        throw new Exception("Invalid file structure");
      }

      // переходим к следующей секции
      stream.Seek(block.BlockOffset + block.BlockLength, SeekOrigin.Begin);
    }

    #endregion

    #region TNA channel functions

    /// <summary>
    /// Записывает общую информацию о канале
    /// </summary>
    /// <param name="stream"></param>
    /// <param name="session"></param>
    /// <param name="channel"></param>
    public static void WriteChannelInfo(Stream stream, AudioSessionInfo session, AudioChannelInfo channel)
    {
      // Layout from BlockOffset: tag, length at 4, channel id at 8 (2 bytes), codec id at 10 (1
      // byte), start at 11 and duration at 15 in 10 ms units, then the parameter count and
      // parameters. The section is complete once written, so its length is patched immediately.
      channel.BlockOffset = stream.Position;

      // тип записи
      writeUInt32(stream, C_HEADER_CHANNEL);
      // длина записи
      writeUInt32(stream, 0);
      // идентификатор канала
      writeUInt16(stream, channel.Id);
      // кодек канала
      stream.WriteByte(channel.Codec.Id);
      // смещение канала в 10 мсек интервалах
      writeUInt32(stream, (uint)(channel.StartDuration.TotalMilliseconds / 10));
      // длительность канала в 10 мсек интервалах
      writeUInt32(stream, (uint)(channel.Duration.TotalMilliseconds / 10));

      //
      // кол-во параметров
      var channelParameters = channel.Parameters.Where(p => !p.IsRuntime).ToArray();
      writeUInt16(stream, (ushort)channelParameters.Length);
      foreach (var param in channelParameters)
      {
        writeParameter(stream, param);
      }

      //
      // обновляем информацию о размере секции
      long pos = stream.Position;

      channel.BlockLength = (int)(pos - channel.BlockOffset);

      stream.Seek(channel.BlockOffset + 4, SeekOrigin.Begin);
      writeUInt32(stream, (uint)channel.BlockLength);

      stream.Seek(pos, SeekOrigin.Begin);
    }

    /// <summary>
    /// Чтение информация о канале
    /// </summary>
    /// <param name="stream"></param>
    /// <param name="session"></param>
    /// <param name="channel"></param>
    public static void ReadChannelInfo(Stream stream, AudioSessionInfo session, AudioChannelInfo channel)
    {
      // The codec is looked up from its single stored byte. After the parameters, the stream seeks
      // by the stored length, so any extra bytes in the section are skipped.
      channel.BlockOffset = stream.Position;

      //
      // тип записи
      readUInt32(0, stream);
      // длина записи
      channel.BlockLength = (int)readUInt32(0, stream);
      // идентификатор канала
      channel.Id = readUInt16(session.Version, stream);
      // кодек канала
      channel.Codec = AudioCodecInfo.GetCodec((byte)stream.ReadByte());
      // смещение канала в 10 мсек интервалах
      channel.StartDuration = TimeSpan.FromMilliseconds(readUInt32(session.Version, stream) * 10);
      // длительность канала в 10 мсек интервалах
      channel.Duration = TimeSpan.FromMilliseconds(readUInt32(session.Version, stream) * 10);

      // кол-во параметров
      int count = readUInt16(session.Version, stream);
      for (int i = 0; i < count; i++)
      {
        var param = new Info.Parameters.Channel.ChannelParameter(Info.Parameters.Channel.ChannelParameters.None, null);
        readParameter(session.Version, stream, param);

        channel.Parameters.Add(param);
      }

      // переходим к следующей секции
      stream.Seek(channel.BlockOffset + channel.BlockLength, SeekOrigin.Begin);
    }

    #endregion

    #region TNA frame functions

    /// <summary>
    /// A frame is a varint channel count followed, per channel, by a varint id, a varint byte
    /// length and the raw bytes. For example, one channel with id 1 and 160 bytes takes 1 + 1 + 2 +
    /// 160 bytes, since 160 needs two varint bytes. No frame time is stored.
    /// </summary>
    public static void WriteFrame(Stream stream, AudioSessionInfo session, AudioBlockInfo block, AudioFrameInfo frame)
    {
      //
      // записываем данные всех каналов фрейма
      writeUIntVar(stream, (uint)frame.Data.Count);

      foreach (AudioFrameDataInfo data in frame.Data)
      {
        writeUIntVar(stream, data.Channel.Id);
        writeUIntVar(stream, (uint)data.Data.Length);
        stream.Write(data.Data, 0, data.Data.Length);
      }
    }

    /// <summary>
    /// From version 2 on, every payload length is read from the file. In older files, only
    /// variable-length codecs store a length, and fixed codecs get their size from the session
    /// frame size.
    /// </summary>
    public static void ReadFrame(Stream stream, AudioSessionInfo session, AudioBlockInfo block, AudioFrameInfo frame)
    {
      int count = (int)readUIntVar(session.Version, stream);
      for (int i = 0; i < count; i++)
      {
        uint channelId = readUIntVar(session.Version, stream);

        // The channel comes from the session's list, which ReadSessions fills from channel
        // sections. TnaAudioWriter writes those sections after the data, so the whole file must be
        // scanned before frames are decoded.
        AudioChannelInfo channel = session.Channels.Find(item => item.Id == channelId);

        int length;
        if (session.Version >= 2)
        {
          length = (int)readUIntVar(session.Version, stream);
        }
        else if (channel.Codec.IsVariableLength)
        {
          length = (int)readUIntVar(session.Version, stream);
        }
        else
        {
          length = channel.Codec.GetFrameSize((int)session.FrameSizeMs);
        }

        // A length above int range turns negative after the cast. Such a length, or one running
        // past the stream end, stops the read before a buffer is allocated.
        if ((length < 0) || (length > stream.Length - stream.Position))
        {
          throw new Exception("Invalid file structure");
        }

        byte[] data = new byte[length];
        stream.Read(data, 0, data.Length);

        frame.Data.Add(new AudioFrameDataInfo(channel, channel.Codec, data));
      }
    }

    /// <summary>
    /// Seeks past the 16-byte data header and decodes frames until the section's stored end. Each
    /// frame's offset is the section start plus its index times FrameSizeMs, so a 20 s start with
    /// 60 ms frames gives 20.00, 20.06 and 20.12 s. Any exception ends the loop, and the frames
    /// read so far are returned.
    /// </summary>
    public static List<AudioFrameInfo> ReadBlockFrames(Stream stream, AudioSessionInfo session, AudioBlockInfo block)
    {
      // пропускаем заголовок
      stream.Seek(block.BlockOffset + 16, SeekOrigin.Begin);

      List<AudioFrameInfo> fames = new List<AudioFrameInfo>();
      TimeSpan frameTime = block.StartDuration;

      while (stream.Position < (block.BlockOffset + block.BlockLength))
      {
        try
        {
          var frame = new AudioFrameInfo(session, frameTime, TimeSpan.FromMilliseconds(session.FrameSizeMs));

          // читаем фрейм
          ReadFrame(stream, session, block, frame);

          fames.Add(frame);

          frameTime = frameTime + TimeSpan.FromMilliseconds(session.FrameSizeMs);
        }
        catch
        {
          break;
        }
      }

      return fames;
    }

    #endregion

    #region common functions

    /// <summary>
    /// Jumps past the section at the current position using its length field. Lengths under 8 are
    /// raised to 8, so the position always moves past the tag and length and ReadSessions cannot
    /// loop on the same offset.
    /// </summary>
    public static void SkipBlock(Stream stream)
    {
      long pos = stream.Position;

      readUInt32(0, stream);
      uint len = readUInt32(0, stream);

      stream.Seek(pos + Math.Max(len, 8u), SeekOrigin.Begin);
    }

    /// <summary>
    /// Peeks each 4-byte tag and steps back, so the section reader sees the header from its start,
    /// then dispatches on the tag. Data and channel sections belong to the last session header
    /// seen. Sections before any session header, and unknown tags, are skipped. The loop ends when
    /// the position reaches the stream length.
    /// </summary>
    public static List<AudioSessionInfo> ReadSessions(Stream stream)
    {
      List<AudioSessionInfo> result = new List<AudioSessionInfo>();

      AudioSessionInfo session = null;

      do
      {
        uint type = readUInt32(0, stream);
        stream.Seek(-4, SeekOrigin.Current);

        switch (type)
        {
          case C_HEADER_SESSION:

            session = new AudioSessionInfo();
            ReadSessionHeader(stream, session);

            result.Add(session);

            break;

          case C_HEADER_DATA:

            if (session == null)
            {
              SkipBlock(stream);
              break;
            }

            AudioBlockInfo block = new AudioBlockInfo();
            ReadDataHeader(stream, session, block);

            session.Data.Add(block);

            break;

          case C_HEADER_CHANNEL:

            if (session == null)
            {
              SkipBlock(stream);
              break;
            }

            // The id and codec are placeholders that ReadChannelInfo replaces.
            AudioChannelInfo channel = new AudioChannelInfo(session, 0, null);
            ReadChannelInfo(stream, session, channel);

            session.Channels.Add(channel);

            break;

          default:

            SkipBlock(stream);
            break;
        }
      } while (stream.Position < stream.Length);

      return result;
    }

    /// <summary>
    /// ReadSessions scans the whole stream first, then ReadBlockFrames seeks back to each data
    /// section. The output is each session, then each of its data sections followed by one line per
    /// frame.
    /// </summary>
    public static void Dump(Stream stream, TextWriter writer)
    {
      foreach (AudioSessionInfo session in ReadSessions(stream))
      {
        session.Dump(writer);

        foreach (AudioBlockInfo block in session.Data)
        {
          block.Dump(writer);

          foreach (AudioFrameInfo frame in ReadBlockFrames(stream, session, block))
          {
            frame.Dump(writer);
          }
        }
      }
    }

    #endregion

  }
}
