using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using GALVETIX.Audio.Enterprise.Enginee.Info;
using GALVETIX.Audio.Enterprise.Enginee.Info.Parameters.Session;
using GALVETIX.Time;
using System.Globalization;

namespace GALVETIX.Audio.Enterprise.Enginee.Ogg {
  //#################################################################################################################
  // Реализация класса чтения аудиопотоков из Ogg файлов (обертка кодеков opus)
  //-----------------------------------------------------------------------------------------------------------------
  public class OggAudioReader : IAudioReader, IDisposable {

    //###############################################################################################################
    // Закрытая часть
    //---------------------------------------------------------------------------------------------------------------
    private List<KeyValuePair<AudioSessionInfo,OggStreamInfo>>  m_sessions= new List<KeyValuePair<AudioSessionInfo,OggStreamInfo>>( 1 );
    private BinaryReader                                        m_reader;
    private AudioSessionInfo                                    m_session;
    private OggStreamInfo                                       m_stream;
    /// <summary>
    /// Playback position in whole milliseconds, kept on a frame boundary by the CurrentPosition
    /// setter.
    /// </summary>
    private int                                                 m_positionMs;
    /// <summary>
    /// Frames read ahead of m_positionMs. The first entry must start exactly at the position to be
    /// used.
    /// </summary>
    private List<AudioFrameInfo>                                m_audioCache= new List<AudioFrameInfo>();

    //###############################################################################################################
    // Методы
    //---------------------------------------------------------------------------------------------------------------
    public void Dispose() {

      Close();

    } // Dispose
    //---------------------------------------------------------------------------------------------------------------
    public AudioFileTypes FileType {
      get { return AudioFileTypes.Ogg; }
    } // FileType
    //---------------------------------------------------------------------------------------------------------------
    public void Open( Stream stream ) {

      // Sessions are rebuilt on every Open.
      m_sessions.Clear();

      // Создаем копию потока
      m_reader= new BinaryReader( stream );

      // Читаем потоки из Ogg файла
      foreach ( OggStreamInfo os_info in OggEnginee.ReadStreams( m_reader ) ) {

        // Создаем сессию
        var session= new AudioSessionInfo();
        // Granules are divided by the logical rate as integers before conversion, so duration is
        // cut to whole ms; e.g. at 48000, 480000 granules give 10000 ms.
        session.Duration = TimeSpan.FromMilliseconds( (double)( os_info.GranulePosition* 1000 / os_info.Codec.SampleRateLogical ) );

        // Runt Metadata Version
        ushort runt_version= 3;
        // Runs before the main tag loop so the version is known before any NS_METADATA entry is
        // parsed, whatever the tag order. The first matching tag decides, and an unparsable value
        // falls back to 3.
        foreach ( var tag in os_info.Metadata ) {
          if ( !string.Equals( tag.Key, "NS_METADATA_VERSION", StringComparison.InvariantCultureIgnoreCase ) )
            continue;
          // Runt Metadata Versions
          if ( ushort.TryParse( tag.Value, out runt_version) )
            break;
          runt_version = 3;
          break;
        } // foreach

        // Читаем информацию о файле Ogg (специфическая часть формата контейнера Audio)
        foreach ( var tag in os_info.Metadata ) {
          // Keys are compared upper-cased, so tag names match regardless of case.
          switch ( tag.Key.ToUpper() ) {
            case "DATE": { // yyyy-mm-ddTHH:MM:SS(zzz - TimeShift)
              DateTimeOffset dt;
              // Needs a date, a literal 'T', a time and an offset such as +03:00. A DATE that
              // fails to parse leaves StartTime unset.
              if ( !DateTimeOffset.TryParseExact( tag.Value, "yyyy-MM-dd\\THH:mm:sszzz", CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out dt ) )
                break;
              session.StartTime = new DateTimeEx( dt );
              break;
            } // Date
            case "NS_METADATA": {
              // Each NS_METADATA value is the base64 of one serialized parameter.
              session.Parameters.Add( readParameter( runt_version, tag.Value ) );
              break;
            } // NS_METADATA
          } // switch
        } // foreach

        // Создаем выходной канал
        var channel = new AudioChannelInfo( session, 1, os_info.Codec );
        channel.StartDuration = TimeSpan.Zero;
        channel.Duration = session.Duration;

        // Запоминаем данные
        session.Channels.Add( channel );
        m_sessions.Add( new KeyValuePair<AudioSessionInfo, OggStreamInfo>( session,os_info ) );

      } // foreach

      // Читаем первую сессию
      if ( 0 < m_sessions.Count ) {
        // The first stream in file order becomes the current session.
        m_session = m_sessions[ 0 ].Key;
        m_stream  = m_sessions[ 0 ].Value;
      } // if
      m_positionMs = 0;

      // Проверяем необходимость подготовки следующего элемента
      PrepareNextFrame();

    } // Open
    //---------------------------------------------------------------------------------------------------------------
    public void Close() {

      if ( null!= m_reader ) {
        // Closing the BinaryReader also closes the stream passed to Open.
        m_reader.Close();
        m_reader= null;
      } // if

      m_session= null;
      m_stream= null;

    } // Close
    //---------------------------------------------------------------------------------------------------------------
    public List<AudioSessionInfo> GetSessions() {

      // Returns a copy, so callers cannot change the reader's session list.
      return new List<AudioSessionInfo>( m_sessions.Select( v => v.Key ) );

    } // GetSessions
    //---------------------------------------------------------------------------------------------------------------
    public AudioCodecInfo GetBestPcmCodec() {

      if ( null== m_sessions )
        return AudioCodecInfo.PCM8k;

      // Определяем максимальную частоту кодов
      int max_sampling_rate= 8000;
      foreach ( KeyValuePair<AudioSessionInfo,OggStreamInfo> info in m_sessions ) {
        // Opus streams count at the OpusWb rate, not at their own codec rate.
        int next_sampling_rate= info.Value.Codec.IsOpus ? AudioCodecInfo.OpusWb.SampleRate : info.Value.Codec.SampleRate;
        if ( next_sampling_rate > max_sampling_rate )
          max_sampling_rate = next_sampling_rate;
      } // foreach

      return AudioCodecInfo.GetBestPcmCodec( max_sampling_rate );

    } // GetBestPcmCodec
    //---------------------------------------------------------------------------------------------------------------
    public AudioSessionInfo CurrentSession {
      get { return m_session; }
      // Ignores null, the current session and sessions from another file. Otherwise it resets the
      // position to 0 and drops the cache.
      set {

        if ( null== m_sessions )
          return;

        // Устанавливаем новую сессию
        if ( null!= value 
            && value!= m_session
            && m_sessions.Exists( v => v.Key == value ) ) {

          // Запоминаем данные сессии
          m_session = value;
          // The Exists check above makes this Find succeed.
          m_stream = m_sessions.Find( v => v.Key == value ).Value;

          // Устанавливаем позицию чтения
          m_positionMs = 0;

          // Очищаем кэш чтения кадров
          m_audioCache.Clear();

          // Проверяем необходимость подготовки следующего элемента
          PrepareNextFrame();

        } // if

      } // set
    } // CurrentSession
    //---------------------------------------------------------------------------------------------------------------
    public TimeSpan CurrentPosition {
      get { return TimeSpan.FromMilliseconds( m_positionMs ); }
      // Clamps to [0, Duration], then rounds down to a frame boundary; e.g. with 20 ms frames,
      // 1234 ms becomes 1220 ms.
      set {

        // Проверяем данные сессии
        if ( null== m_session )
          return;

        // Устанавливаем позицию сессии
        m_positionMs = (int)value.TotalMilliseconds;

        // Устанавливаем начальную позицию
        if ( m_positionMs > m_session.Duration.TotalMilliseconds )
          m_positionMs = (int)m_session.Duration.TotalMilliseconds;
        else if ( m_positionMs < 0 )
          m_positionMs = 0;

        // Проверяем границы кадра
        m_positionMs = (m_positionMs / m_session.FrameSizeMs) * m_session.FrameSizeMs;

        // Проверяем необходимость подготовки следующего элемента
        PrepareNextFrame();

      } // set
    } // CurrentPosition
    //---------------------------------------------------------------------------------------------------------------
    // Подготовка следующего кадра
    // Производит разбор потока Ogg с его декомпрессией до уровня структур Audio 
    // для более быстрой потоковой отдачи клиентам
    public void PrepareNextFrame() {

      // The cache is kept only while its first frame belongs to the current session and starts
      // exactly at the position. Otherwise it is rebuilt.
      if ( 0== m_audioCache.Count || m_audioCache[0].Session != m_session || (int)m_audioCache[ 0 ].Offset.TotalMilliseconds != m_positionMs )
        m_audioCache.Clear();

      // Проверяем данные
      if ( null== m_stream )
        return;

      // Проверяем данные сессии
      if ( null== m_session )
        return;

      // Проверяем конец чтения звука
      if ( m_positionMs>= (int)m_session.Duration.TotalMilliseconds )
        return;

      // Проверяем конец кэша звука
      int cache_count = ( 30000 / m_session.FrameSizeMs );  // Кешируем 30 секунд чтения
      // At most 30000 / FrameSizeMs frames, e.g. 1500 with 20 ms frames.
      if ( m_audioCache.Count>= cache_count )
        return;
      // Stops once the last cached frame reaches the session end.
      if ( m_audioCache.Count> 0 && m_audioCache[ m_audioCache.Count- 1 ].Offset+ m_audioCache[ m_audioCache.Count- 1 ].Duration>= m_session.Duration )
        return;

      // Получаем позицию в Файле Ogg фрейма Opus c минимальной дельтой до конца кэша

      // Позиция следующего фрейма в гранулах (в семплах)
      TimeSpan ogg_position_frame;
      // Continues after the last cached frame, or starts at the position when the cache is empty.
      if ( m_audioCache.Count> 0 )
        ogg_position_frame = ( m_audioCache[ m_audioCache.Count- 1 ].Offset+ m_audioCache[ m_audioCache.Count- 1 ].Duration );
      else
        ogg_position_frame = TimeSpan.FromMilliseconds( m_positionMs );

      // E.g. 1220 ms at a logical rate of 48000 gives granule 58560.
      long ogg_granule_position = (long)ogg_position_frame.TotalMilliseconds * m_stream.Codec.SampleRateLogical / 1000;

      // Получаем позицию ogg страницы
      long page_offset = -1,start_page_granule_position=0;
      // PageIndex holds each page's end granule in ascending order. The first one beyond the
      // target is the page holding it, and the entry before gives where that page starts (0 for
      // the first page).
      foreach ( KeyValuePair<long, long> page_info in m_stream.PageIndex ) {
        if ( page_info.Key > ogg_granule_position ) {
          page_offset = page_info.Value;
          break;
        } // if
        start_page_granule_position = page_info.Key;
      } // foreach
      // A target beyond the last indexed page adds nothing.
      if ( -1== page_offset )
        return;

      // Получаем фреймы данных OPUS
      m_reader.BaseStream.Seek( page_offset, SeekOrigin.Begin );
      // One page per call, so each call adds at most one page of frames.
      OggPageInfo page= OggEnginee.ReadPage( m_reader );
      TimeSpan ogg_grn_pos= TimeSpan.FromMilliseconds( (double)( start_page_granule_position* 1000 / m_stream.Codec.SampleRateLogical ) );
      foreach ( byte[] data in page.Data ) {

        // Получаем длительность фрейма
        TimeSpan duration = m_stream.Codec.GetFrameTime( data );
        // The session's frame size is learnt from its packets (20 ms packets give 20).
        m_session.FrameSizeMs = (ushort)duration.TotalMilliseconds;

        // Добавляем фреймы начиная с требуемой позиции
        if ( ogg_grn_pos>= ogg_position_frame ) {

          // Добавляем аудио фрейм в список аудио кадров
          AudioFrameInfo frame = new AudioFrameInfo( m_session, ogg_grn_pos, duration );
          frame.Data.Add( new AudioFrameDataInfo( m_session.Channels[ 0 ], m_session.Channels[ 0 ].Codec, data ) );
          m_audioCache.Add( frame );

          ogg_position_frame += duration;

        } // if

        ogg_grn_pos += duration;

      } // foreach

    } // PrepareNextFrame
    //---------------------------------------------------------------------------------------------------------------
    public AudioFrameInfo ReadNextFrame() {

      // Подготавливаем кэш аудио
      if (   m_audioCache.Count== 0 
          || m_audioCache[ 0 ].Session != m_session
          || (int)m_audioCache[ 0 ].Offset.TotalMilliseconds != m_positionMs )
        PrepareNextFrame();

      // Проверяем наличие кадра
      if ( m_audioCache.Count== 0 
        || m_audioCache[ 0 ].Session != m_session 
        || (int)m_audioCache[ 0 ].Offset.TotalMilliseconds != m_positionMs )
        return null;

      // Читаем фрейм
      AudioFrameInfo frame = m_audioCache[ 0 ];
      // Reached only when the head frame starts exactly at the position; otherwise null was
      // returned, e.g. at the session end.
      m_audioCache.RemoveAt( 0 );

      // Говорим о позиции следующего чтения
      m_positionMs += (int)frame.Duration.TotalMilliseconds;

      return frame;

    } // ReadNextFrame
    //---------------------------------------------------------------------------------------------------------------
    // Чтение параметров сессии
    private SessionParameter readParameter( ushort version, string value ) {

      SessionParameter item = new SessionParameter( SessionParameters.None,null );
      // Convert.FromBase64String throws FormatException on a malformed value, and that leaves
      // Open.
      using ( var stream= new MemoryStream( Convert.FromBase64String( value ) ) ) {
        item.Deserialize( stream, version );
      } // using
      return item;

    } // readParameter
    //---------------------------------------------------------------------------------------------------------------
    public void Dump( Stream stream, TextWriter writer ) {



    } // Dump
    //---------------------------------------------------------------------------------------------------------------

  } // OggAudioReader 
  //#################################################################################################################

} // GALVETIX.Audio.Enterprise.Enginee.Ogg
