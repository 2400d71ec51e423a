/*
 * Holds one mono channel or two stereo channels of encoded audio bytes, together with the codec
 * that produced them and an audio type, and supports copying, slicing, joining, re-encoding,
 * volume changes and binary round-tripping. Mono keeps its bytes in m_data1 only, while stereo
 * keeps the left channel in m_data1 and the right in m_data2, and m_stereo decides which public
 * accessors expose them. Joining goes through Append and appendEx, which first convert incoming
 * bytes to this object's codec with changeCodecEx. Serialize writes a versioned layout that
 * Deserialize reads back, and Deserialize also accepts an older layout without a version byte.
 */
using System;
using System.Linq;
using System.IO;

namespace GALVETIX.Audio
{
   /// <summary>
   /// Информация об Аудио данных (формат и данные)
   /// </summary>
   public class AudioDataInfo
   {
      /// <summary>
      /// Written as the first byte. Deserialize takes a first byte equal to this as the sign that a
      /// version byte follows, and otherwise reads the first byte as part of the older header.
      /// </summary>
      private const byte C_VERSION_PREFIX = 0xFF;
      private const byte C_VERSION = 0x01;

      private bool m_stereo;
      private byte[] m_data1;
      private byte[] m_data2;
      private AudioCodecInfo m_codec;

      /// <summary>
      /// Типы аудио данных
      /// </summary>
      public enum AudioTypes 
      {
         /// <summary>
         /// Данные в общем формате 
         /// </summary>
         Voice,
         /// <summary>
         /// Сигналы уведомления
         /// </summary>
         Notification,
         /// <summary>
         /// DTMF сигналы
         /// </summary>
         Tone
      }

      /// <summary>
      /// Инициализирует новый экземпляр класса
      /// </summary>
      /// <param name="codec">Кодек для данных</param>
      /// <param name="data">Аудио данные</param>
      public AudioDataInfo(AudioCodecInfo codec, byte[] data)
      {
         // A null codec becomes StoreMemory for mono data, whereas the stereo and combining
         // constructors fall back to PCM8k.
         if (codec == null)
            codec = AudioCodecInfo.StoreMemory;
         m_codec = codec;
         // The caller's array is stored as is, so the caller and this object share the same bytes.
         m_data1 = data;
         m_data2 = null;
         m_stereo = false;
      }
      /// <summary>
      /// Инициализирует новый экземпляр класса
      /// </summary>
      /// <param name="codec">Кодек для данных</param>
      /// <param name="dataLeft">Аудио данные для левого канала</param>
      /// <param name="dataRight">Аудио данные для правого канала</param>
      public AudioDataInfo(AudioCodecInfo codec, byte[] dataLeft, byte[] dataRight)
      {
         if (codec == null)
            codec = AudioCodecInfo.PCM8k;
         m_codec = codec;
         m_data1 = dataLeft;
         m_data2 = dataRight;
         m_stereo = true;
      }
      /// <summary>
      /// Инициализирует новый экземпляр класса
      /// </summary>
      /// <param name="codec">Кодек для данных</param>
      /// <param name="data">Аудио данные</param>
      public AudioDataInfo(AudioCodecInfo codec, params AudioDataInfo[] data)
      {
         if (codec == null)
            codec = AudioCodecInfo.PCM8k;
         m_codec = codec;
         if (data != null && data.Length > 0)
         {
            // Stereo is chosen before appending if any part is stereo, so Append takes the stereo
            // path. Both channels start null, which passes the sync check on the first part. For
            // example, a mono part of 100 bytes followed by a stereo part of 50+50 bytes in the
            // same codec gives 150 bytes per channel. A null element throws NullReferenceException
            // here.
            m_stereo = Array.Exists(data, (d) => d.m_stereo);
            foreach (AudioDataInfo ad in data)
               Append(ad);
         }
         else
         {
            m_data1 = null;
            m_data2 = null;
            m_stereo = false;
         }
      }
      /// <summary>
      /// Инициализирует новый экземпляр класса
      /// </summary>
      /// <param name="source">Исходные аудио данные</param>
      public AudioDataInfo(AudioDataInfo source)
      {
         // The codec object is shared, but the channel arrays are copied below, so changes to the
         // copy's bytes do not reach the source.
         m_codec = source.m_codec;
         m_stereo = source.m_stereo;
         AudioType = source.AudioType;
         if (source.m_data1 != null)
         {
            m_data1 = new byte[source.m_data1.Length];
            Buffer.BlockCopy(source.m_data1, 0, m_data1, 0, m_data1.Length);
         }
         if (source.m_data2 != null)
         {
            m_data2 = new byte[source.m_data2.Length];
            Buffer.BlockCopy(source.m_data2, 0, m_data2, 0, m_data2.Length);
         }
      }
      /// <summary>
      /// Инициализирует новый экземпляр класса
      /// </summary>
      public AudioDataInfo(BinaryReader reader)
      {
         // Every field, including the codec and the stereo flag, is set only from the stream.
         Deserialize(reader);
      }

      /// <summary>
      /// Тип данных
      /// </summary>
      public AudioTypes AudioType { get; set; }
      /// <summary>
      /// Стерео
      /// </summary>
      public bool Stereo
      {
         get
         {
            return m_stereo;
         }
      }
      /// <summary>
      /// Аудио данные
      /// </summary>
      public byte[] Data
      {
         get
         {
            // A stereo object has no single channel, so callers must use DataLeft and DataRight
            // instead.
            if (m_stereo)
               return null;
            return m_data1;
         }
      }
      /// <summary>
      /// Аудио данные для левого канала
      /// </summary>
      public byte[] DataLeft
      {
         get
         {
            if (m_stereo)
               return m_data1;
            return null;
         }
      }
      /// <summary>
      /// Аудио данные для правого канала
      /// </summary>
      public byte[] DataRight
      {
         get
         {
            if (m_stereo)
               return m_data2;
            return null;
         }
      }
      /// <summary>
      /// Кодек, который был использован для создания аудио данных
      /// </summary>
      public AudioCodecInfo Codec
      {
         get
         {
            return m_codec;
         }
      }
      /// <summary>
      /// Длина звучания
      /// </summary>
      public int Length
      {
         get
         {
            // The result is in bytes, not samples. In stereo the longer channel wins: a left
            // channel of 320 bytes and a right of 160 bytes give 320. Time passes this byte count
            // to the codec's GetFrameTime.
            if (m_stereo)
            {
               int len1 = 0;
               if (m_data1 != null)
                  len1 = m_data1.Length;
               int len2 = 0;
               if (m_data2 != null)
                  len2 = m_data2.Length;
               return Math.Max(len1, len2);
            }
            else
            {
               if (m_data1 == null)
                  return 0;
               return m_data1.Length;
            }
         }
      }
      /// <summary>
      /// Время звучания
      /// </summary>
      public TimeSpan Time
      {
         get
         {
            return m_codec.GetFrameTime(Length);
         }
      }
      /// <summary>
      /// Перекодирует (при необходимости) данные в заданный кодек
      /// </summary>
      /// <param name="codec">Новый кодек для данных</param>
      /// <returns>Успешность выполнения операции</returns>
      public bool ChangeCodec(AudioCodecInfo codec)
      {
         // Codecs are compared by reference, so the same codec object means no work is done. Both
         // channels are converted into locals first, so a failure on either one returns false and
         // leaves the object unchanged.
         if (!ReferenceEquals(m_codec, codec))
         {
            byte[] data1 = null;
            byte[] data2 = null;
            if (m_data1 != null)
            {
               data1 = changeCodecEx(m_codec, codec, m_data1);
               if (data1 == null)
                  return false;
            }
            if (m_data2 != null)
            {
               data2 = changeCodecEx(m_codec, codec, m_data2);
               if (data2 == null)
                  return false;
            }

            m_codec = codec;
            m_data1 = data1;
            m_data2 = data2;
         }
         return true;
      }
      private byte[] changeCodecEx(AudioCodecInfo codecOld, AudioCodecInfo codecNew, byte[] data)
      {
         // A null or empty channel is returned as is, so it never counts as a failed conversion.
         if (data == null || data.Length == 0)
            return data;
         // The data is cut into frames of the old codec's frame size, and each frame is recoded
         // for the new codec. The loop only takes whole frames, so with a frame size of 160 and
         // 400 bytes, two frames are converted and the last 80 bytes are dropped. Data shorter
         // than one frame gives an empty array.
         byte[] buffer = new byte[codecOld.GetFrameSize()];
         using (AudioRecoder rdr = new AudioRecoder(codecNew))
         using (MemoryStream ms = new MemoryStream())
         {
            codecOld.GetDecoder();
            for (int i = 0; i <= data.Length - buffer.Length; i += buffer.Length)
            {
               Buffer.BlockCopy(data, i, buffer, 0, buffer.Length);
               byte[] rc = rdr.Recode(codecOld, buffer);
               // Any null or empty frame result aborts the whole conversion with null, which
               // ChangeCodec reports as false.
               if (rc == null || rc.Length == 0)
                  return null;
               ms.Write(rc, 0, rc.Length);
            }
            return ms.ToArray();
         }
      }
      /// <summary>
      /// Изменить громкость
      /// </summary>
      /// <param name="volume">Коэффициент громкости</param>
      public void ChangeVolume(short volume)
      {
         // A factor of zero returns at once and leaves both channels untouched.
         if (volume == 0)
            return;
         if (m_data1 != null)
            AudioHelper.ChangeVolume(m_codec, m_data1, volume);
         if (m_data2 != null)
            AudioHelper.ChangeVolume(m_codec, m_data2, volume);
      }
      /// <summary>
      /// Извлекает фрагмент данных
      /// </summary>
      /// <param name="offset">Позиция фрагмента</param>
      /// <param name="length">Длина фрагмента</param>
      /// <returns>Новые данные</returns>
      public AudioDataInfo Extract(int offset, int length)
      {
         if (m_stereo)
         {
            int len1 = m_data1 == null ? 0 : m_data1.Length;
            // The slice is clamped to the bytes left after the offset. For example, with 1000
            // bytes, offset 900 and length 200, min(100, 200) gives 100 bytes, and an offset past
            // the end gives an empty array.
            len1 = Math.Max(0, Math.Min(len1 - offset, length));
            byte[] data1 = new byte[len1];
            if (len1 > 0)
               Buffer.BlockCopy(m_data1, offset, data1, 0, len1);
            int len2 = m_data2 == null ? 0 : m_data2.Length;
            len2 = Math.Max(0, Math.Min(len2 - offset, length));
            byte[] data2 = new byte[len2];
            if (len2 > 0)
               Buffer.BlockCopy(m_data2, offset, data2, 0, len2);
            // Each channel is clamped on its own, so channels of unequal length can give slices of
            // different sizes. The new object keeps the codec, but its AudioType stays at the
            // default.
            return new AudioDataInfo(m_codec, data1, data2);
         }
         else
         {
            int len = m_data1 == null ? 0 : m_data1.Length;
            len = Math.Max(0, Math.Min(len - offset, length));
            byte[] data = new byte[len];
            if (len > 0)
               Buffer.BlockCopy(m_data1, offset, data, 0, len);
            return new AudioDataInfo(m_codec, data);
         }
      }
      /// <summary>
      /// Добавить данные
      /// </summary>
      /// <param name="data">Данные для добавления</param>
      public void Append(AudioDataInfo data)
      {
         if (m_stereo)
         {
            // Stereo appending needs equal-length channels (or both null) in this object and in
            // the added one, because a mismatch would leave them misaligned. Otherwise
            // InvalidOperationException is thrown.
            if (testChannelsSync() && data.testChannelsSync())
            {
               if (data.Stereo)
               {
                  m_data1 = appendEx(m_data1, data.m_codec, data.m_data1);
                  m_data2 = appendEx(m_data2, data.m_codec, data.m_data2);
               }
               else
               {
                  m_data1 = appendEx(m_data1, data.m_codec, data.m_data1);
                  // A mono source's single channel is appended to both the left and the right
                  // channel.
                  m_data2 = appendEx(m_data2, data.m_codec, data.m_data1);
               }
            }
            else
               throw new InvalidOperationException("The channels are not synchronized");
         }
         else
            m_data1 = appendEx(m_data1, data.m_codec, data.m_data1);
      }
      private bool testChannelsSync()
      {
         if (!m_stereo)
            return true;
         // Channels are in sync when both are null or both have the same byte length, and a mono
         // object always counts as in sync.
         return ((m_data1 == null && m_data2 == null) ||
                  (m_data1 != null && m_data2 != null && m_data1.Length == m_data2.Length));
      }
      private byte[] appendEx(byte[] dataOld, AudioCodecInfo codecAdd, byte[] dataAdd)
      {
         if (dataOld == null && dataAdd == null)
            return null;
         // Added bytes are converted to this object's codec when the codec objects differ. If that
         // conversion returns null, the result holds only the existing bytes.
         if (!ReferenceEquals(m_codec, codecAdd))
            dataAdd = changeCodecEx(codecAdd, m_codec, dataAdd);
         // A new array is always allocated, so the previous arrays are never resized or written
         // to.
         byte[] data = new byte[(dataOld == null ? 0 : dataOld.Length) +
                                (dataAdd == null ? 0 : dataAdd.Length)];
         int pos = 0;
         if (dataOld != null)
         {
            Buffer.BlockCopy(dataOld, 0, data, pos, dataOld.Length);
            pos += dataOld.Length;
         }
         if (dataAdd != null)
         {
            Buffer.BlockCopy(dataAdd, 0, data, pos, dataAdd.Length);
            pos += dataAdd.Length;
         }
         return data;
      }

      /// <summary>
      /// Сериализует данные
      /// </summary>
      public void Serialize(BinaryWriter writer)
      {
         // Layout: prefix byte, version, type as one byte, codec Id, stereo flag, then the left
         // channel as an Int32 length and its bytes. The right channel follows only when the flag
         // is set.
         writer.Write(C_VERSION_PREFIX);
         writer.Write(C_VERSION);
         writer.Write((byte)AudioType);
         writer.Write(m_codec.Id);
         writer.Write(m_stereo);
         if (m_data1 == null)
            writer.Write(-1);
         else
         {
            writer.Write(m_data1.Length);
            writer.Write(m_data1);
         }
         if (m_stereo)
         {
            if (m_data2 == null)
               writer.Write(-1);
            else
            {
               writer.Write(m_data2.Length);
               writer.Write(m_data2);
            }
         }
      }
      /// <summary>
      /// Десериализует данные
      /// </summary>
      public void Deserialize(BinaryReader reader)
      {
         byte cm = reader.ReadByte();
         byte ver = 0;
         if (cm == C_VERSION_PREFIX)
            ver = reader.ReadByte();
         // Without the prefix, the older layout is assumed. A first byte of 0x08 or more is itself
         // the codec id, and the type becomes Voice. A smaller first byte is the type, and the
         // codec id byte follows it.
         if (ver == 0x00)
         {
            if (cm >= 0x08)
            {
               AudioType = AudioTypes.Voice;
               m_codec = AudioCodecInfo.GetCodec(cm);
            }
            else
            {
               AudioType = (AudioTypes)cm;
               m_codec = AudioCodecInfo.GetCodec(reader.ReadByte());
            }
         }
         else
         {
            // Versioned layout: the type byte and then the codec byte come after the prefix and
            // the version.
            AudioType = (AudioTypes)reader.ReadByte();
            m_codec = AudioCodecInfo.GetCodec(reader.ReadByte());
         }
         m_stereo = reader.ReadBoolean();
         int len = reader.ReadInt32();
         // Any negative length restores a null channel, which matches the minus one that Serialize
         // writes.
         if (len < 0)
            m_data1 = null;
         else
            m_data1 = reader.ReadBytes(len);
         if (m_stereo)
         {
            // The right channel is read only for stereo data. For mono it keeps whatever value it
            // held before this call.
            len = reader.ReadInt32();
            if (len < 0)
               m_data2 = null;
            else
               m_data2 = reader.ReadBytes(len);
         }
      }
   }
}
