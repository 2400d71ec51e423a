using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GALVETIX.Audio.Enterprise.Enginee.Ogg {
  
  //#################################################################################################################
  // Реализация преобразования Audio в Ogg Opus/PCM и наоборот
  //-----------------------------------------------------------------------------------------------------------------
  internal static class OggEnginee {

    //###############################################################################################################
    // Методы
    //---------------------------------------------------------------------------------------------------------------
    public static void CreateStream( BinaryWriter writer, OggStreamInfo stream ) {

      // Создаем страницу
      stream.Page = new OggPageInfo();
      // Every page of the stream carries this serial, and readers match pages to a stream only by
      // it.
      stream.Page.SerialNo = stream.SerialNo;
      stream.Page.SeqNo    = 0;
      // Only the first page gets BoS. nextPage starts each later page with fresh flags.
      stream.Page.Flags    = OggPageInfo.PageFlags.BoS;

      // Записываем заголовки страниц потока
      // согласно стандартам Opus/PCM
      if ( stream.Codec.IsOpus )
        writeOpusHeader( writer, stream );
      else
        switch ( stream.Codec.Id ){
          // These codec ids get the PCM header. Any other non-Opus id throws before anything is
          // written.
          case 0:
          case 8:
          case 121:
          case 122:
          case 123:
          case 124:
          case 125:
            writePcmHeader( writer, stream );
            break;
          default:
            throw new InvalidOperationException();
        }

    } // CreateStream
    //---------------------------------------------------------------------------------------------------------------
    public static void CloseStream( BinaryWriter writer, OggStreamInfo stream ) {

      // EoS is set on the page still pending, so the last data packets and the end marker share
      // one page.
      stream.Page.Flags |= OggPageInfo.PageFlags.EoS;
      writePage( writer, stream );
      // With no page, WriteStream and writePage return without writing, so calls after closing are
      // dropped.
      stream.Page = null;

    } // CloseStream
    //---------------------------------------------------------------------------------------------------------------
    public static void WriteStream( BinaryWriter writer, OggStreamInfo stream, long granule_position, byte[] data ) {

      // Pages are written only when full or on close, so data packets build up on the current page
      // until one of those happens.
      if ( null == stream.Page )
        return;                                             // Stream writing error! Stream was not created/opened!

      // Разбиваем данные на сегменты
      int index      = 0;
      int length     = 0;
      // A page holds at most 255 lacing values, i.e. up to 255*255 = 65025 bytes. A value below
      // 255 ends a packet, and 255 means the packet goes on.
      while ( index< data.Length && stream.Page.SegmentCount< 255 ) {

        // Вычисляем длину сегмента
        length = Math.Min( 255,data.Length- index );

        // Добавляем сегмент в страницу
        stream.Page.Segments[ stream.Page.SegmentCount]= (byte)length;
        index+= length;
        stream.Page.SegmentCount++;

      } // while

      // Добавляем данные в страницу
      if ( index== data.Length ) {
        // Set only when the packet ends on this page, so the page carries the granule of the last
        // packet completed on it.
        stream.Page.GranulePosition = granule_position;
        stream.Page.Data.Add( data );
        // A packet whose length is a multiple of 255 needs a trailing zero lacing value to mark
        // its end; e.g. 510 bytes become 255, 255, 0.
        if ( 255== length && stream.Page.SegmentCount< 255 ) {
          stream.Page.Segments[ stream.Page.SegmentCount]= 0;
          stream.Page.SegmentCount ++;
        }
      } else { // записываем первую страницу
        // The page is full: the bytes that fit go out with it and the rest moves to the following
        // pages. E.g. 70000 bytes put 65025 here and 4975 on the next page.
        byte[] buff = new byte[index];
        Buffer.BlockCopy( data,0,buff,0,index );
        stream.Page.Data.Add( buff );
        writePage( writer, stream );
        nextPage( stream );
        // записываем следующие страницы
        if ( index> 0 )
          stream.Page.Flags |= OggPageInfo.PageFlags.Continue;
        byte[] next_data = new byte[data.Length- index];
        Buffer.BlockCopy( data, index, next_data, 0, next_data.Length );
        // Each recursion level takes at most one page, so depth grows by one per 65025 bytes of
        // packet.
        WriteStream( writer, stream, granule_position, next_data );
      } 

    } // WriteStream
    //---------------------------------------------------------------------------------------------------------------
    public static List<OggStreamInfo> ReadStreams( BinaryReader reader ) {

      // Always scans from the start of the stream, whatever the current position.
      reader.BaseStream.Seek( 0, SeekOrigin.Begin );

      var streams      = new List<OggStreamInfo>( 1 );
      // Keyed by serial number, so pages of interleaved streams reach the right stream. Only
      // streams whose BoS page has been seen are tracked.
      var open_streams = new Dictionary<int,OggStreamInfo>( 1 );

      // Читаем страницы Ogg
      while ( reader.BaseStream.Position< reader.BaseStream.Length ) {

        // Читаем страницу
        OggPageInfo page = readPageHeader( reader );

        // Обрабатываем начало потока Ogg Opus/PCM
        if ( 0!= ( OggPageInfo.PageFlags.BoS & page.Flags ) ) {

          // Открываем поток
          OggStreamInfo stream = openStream( reader, page );
          // openStream returns null for anything but an Opus stream with a single-packet first
          // page, so such streams are left out of the result.
          if ( null!= stream ) {

            streams.Add( stream );
            open_streams[ page.SerialNo ] = stream;

          } // if

        } else { // События страниц

          // Если является страницей окончания отрезка звука...
          if ( page.GranulePosition > 0 ) {
            OggStreamInfo stream;
            if ( open_streams.TryGetValue( page.SerialNo, out stream ) ) {
              // The last indexed granule becomes the stream's length, and the reader derives
              // duration from it.
              stream.GranulePosition = page.GranulePosition;
              // Entries are (granule at end of page, page offset) in file order. PrepareNextFrame
              // relies on this ascending order to find the page holding a position.
              stream.PageIndex.Add( new KeyValuePair<long,long>( page.GranulePosition, page.Offset ) );
            } // if
          } // if

        } // if

        // Удаляем поток
        if ( 0!= ( OggPageInfo.PageFlags.EoS & page.Flags ) )
          open_streams.Remove( page.SerialNo );

        // Seeks from this page's own offset, so scanning resumes right after it even when
        // openStream has read ahead. After an EoS page, that serial is ignored until a new BoS
        // reopens it.
        skipPage( reader, page );

      } // while

      return streams;

    } // ReadStreams
    //---------------------------------------------------------------------------------------------------------------
    public static OggPageInfo ReadPage( BinaryReader reader ) {

      // The reader ends up just after the page data.
      OggPageInfo page = readPageHeader( reader );
      readPageData( reader, page );

      return page;

    } // ReadPage
    //--------------------------------------------------------------------------------------------------------------- 
    private static void writePage( BinaryWriter writer, OggStreamInfo stream ) {
      
      if ( null == stream.Page )
        return;                                             // Stream writing error! Stream was not created/opened!

      // Сохраняем начальную позицию
      long start = writer.BaseStream.Position;

      //---------------------
      // Запись заголовка
      //---------------------

      // Записываем идентификатор пакета (OggS) 
      writer.Write( (uint)0x5367674F );                 // 'OggS' (amd64)
      // Записываем версию страницы
      writer.Write( (byte)0 );                          // Stream structure version

      // Записываем флаги страницы
      writer.Write( (byte)stream.Page.Flags );

      // Записываем позицию в гранулах
      writer.Write( stream.Page.GranulePosition );      // Реально - позиция пакета в гранулах (фрейма)

      // Записываем номер потока к которому относится страница
      writer.Write( stream.Page.SerialNo );             // Stream serial number

      // Записываем номер страницы в потоке
      writer.Write( stream.Page.SeqNo );                // Page sequence number

      // Записываем CRC страницы
      writer.Write( (uint)0x00000000 );                 // Page CRC32

      // Записываем кол-во сегментов в странице
      writer.Write( (byte)stream.Page.SegmentCount );   // Number of segments in page

      // Записываем сегменты страницы
      writer.BaseStream.Write( stream.Page.Segments, 0, stream.Page.SegmentCount );// Segment table

      //---------------------
      // Запись данных
      //---------------------
      foreach ( byte[] block in stream.Page.Data )
        writer.BaseStream.Write( block, 0, block.Length );

      //---------------------
      // Запись CRC
      //---------------------
      long end = writer.BaseStream.Position;

      // Записываем CRC страницы
      writer.BaseStream.Seek( start, SeekOrigin.Begin );
      // The CRC covers the whole page, header and data, while the CRC field still holds zero, as
      // Ogg framing requires.
      uint crc = calcCRC( writer.BaseStream, (int)( end- start ) );
      // Offset 22 = 4 capture bytes + 1 version + 1 flags + 8 granule + 4 serial + 4 sequence.
      writer.BaseStream.Seek( start+ 22, SeekOrigin.Begin );
      writer.Write( crc );

      // Восстанавливаем позицию записи
      writer.BaseStream.Seek( end, SeekOrigin.Begin );

    } // writePage
    //---------------------------------------------------------------------------------------------------------------
    private static void writeOpusHeader( BinaryWriter writer, OggStreamInfo stream ) {

      //-----------------------
      // Записываем ID Header
      //-----------------------
      using (var ms= new MemoryStream()) {
        using ( var wr= new BinaryWriter( ms ) ) {

          // Заголовок Opus-пакета
          //----------------------

          wr.Write( (uint)0x7375704F );                     // 'Opus'

          // Заголовок идентификации Opus-потока
          //-------------------------------------
          wr.Write( (uint)0x64616548 );                     // 'Head' - Opus-пакет идентификации потока

          // readOpusHeader rejects any version or channel count other than 1, so these two must
          // stay in step with it.
          wr.Write( (byte)1 );                              // Устанавливаем версию

          wr.Write( (byte)1 );                              // Устанавливаем кол-во каналов
          wr.Write( (ushort)0 );                            // Устанавливаем предустановку кодера PRE-SKIP (в отсчетах, обычно 120 но точнее смотреть LookAhead первого пакета)
          wr.Write( (uint) AudioCodecInfo.OpusWb.SampleRate);// Исходная частота дискретизации (производительность декодера не зависит от него)
          wr.Write( (ushort)0 );                            // Коэффициент усиления на выходе

          // Семейство независимых потоков (mapping) (Обычно не используется для 1 или 2 каналов)
          wr.Write( (byte)0 );                              // Индекс семейства независимых потоков (моно или стерео выход, mapping index table)

        } // using
        // Header packets carry granule 0, so ReadStreams does not index their pages.
        WriteStream( writer, stream, 0, ms.ToArray() );
      } // using
      // Flushes the identification header onto its own BoS page before the comment header starts.
      writePage( writer, stream );
      nextPage( stream );

      //-----------------------
      // Записываем Comment Header
      //-----------------------
      using (var ms= new MemoryStream()) {
        using ( var wr= new BinaryWriter( ms ) ) {

          //----------------------
          // Заголовок Opus-пакета
          //----------------------

          wr.Write( (uint)0x7375704F );                     // 'Opus'

          //----------------
          // Метаданные
          // (Vorbis-comment)
          //----------------
          wr.Write( (uint)0x73676154 );                     // 'Tags' - Opus-пакет пользовательских комментариев
          // Vendor string, preceded by its byte length as Vorbis comments require.
          byte[] vender= Encoding.UTF8.GetBytes( "RalreNex" );
          wr.Write( vender.Length );                        // The vendor string length
          wr.Write( vender );                               // The vendor string
          // Entry count comes before the entries. Each entry is a 4-byte length followed by UTF-8
          // "key=value".
          wr.Write( stream.Metadata.Count );                // The number of vorbis-comments
          foreach ( KeyValuePair<string, string> tag in stream.Metadata ) {
            // Dropping CR and turning LF into a space keeps each value on one line. The reader
            // splits at the first '=', so an '=' in the value survives but one in the key moves
            // the split.
            byte[] buf = Encoding.UTF8.GetBytes( tag.Key + "=" + tag.Value.Replace( "\r", "" ).Replace( "\n", " " ) );
            wr.Write( buf.Length );                         // The metadata item length
            wr.Write( buf );                                // The metadata item
          } // foreach

        } // using
        WriteStream( writer, stream, 0, ms.ToArray() );
      } // using
      // Audio packets start on a fresh page, whose offset readOpusHeader stores as
      // FirstPageOffset.
      writePage( writer, stream );
      nextPage( stream );

    } // writeOpusHeader
    //---------------------------------------------------------------------------------------------------------------
    private static void readOpusHeader( BinaryReader reader, OggStreamInfo stream ) {

      // Expects stream.Page to be the BoS page, with its data already read by openStream.
      OggPageInfo page = stream.Page;
      // An EoS on the identification page leaves no room for the comment header.
      if ( 0!= ( OggPageInfo.PageFlags.EoS & page.Flags ) )
        throw new InvalidDataException();

      // Читаем Opus-пакет идентификации потока
      using ( var ms= new MemoryStream( page.Data[ 0 ] ) ) {
        using ( var rd= new BinaryReader( ms ) ) {

          // Читаем идентификатор заголовка Opus-пакета
          uint magic = rd.ReadUInt32();
          if ( 0x7375704F!= magic )
            throw new InvalidDataException();

          // Заголовок идентификации Opus-потока
          //-------------------------------------

          // Читаем идентификатор, версию и кол-во каналов потока Opus
          uint header_id= rd.ReadUInt32();
          if ( 0x64616548!= header_id )
            throw new InvalidDataException();
          byte version= rd.ReadByte();
          if ( 1!= version )
            throw new InvalidDataException();
          byte channels= rd.ReadByte();
          if ( 1!= channels )
            throw new InvalidDataException();
          rd.ReadUInt32();                              // Исходная частота дискретизации
          rd.ReadUInt16();                              // Коэффициент усиления на выходе
          rd.ReadByte();                                // Индекс семейства независимых потоков (моно или стерео выход, mapping index table)

        } // using
      } // using

      // Читаем следующую страницу
      if ( !readNextPageHeader( reader,stream ) )
        throw new InvalidDataException();

      // Читаем Opus-пакет пользовательских комментариев
      page = stream.Page;
      // The comment packet may span several pages. Their data is joined while each following page
      // carries the Continue flag.
      using ( var ms= new MemoryStream() ) {
        bool has_next = true;
        do {

          readPageData( reader, page );

          foreach ( byte[] block in page.Data )
            ms.Write( block, 0, block.Length );

          // False when the current page is the stream's last one, so no audio page follows.
          if ( !readNextPageHeader( reader,stream ) ) {
            has_next = false;
            break;
          } // if

          page = stream.Page;

        } while ( 0!= ( OggPageInfo.PageFlags.Continue & page.Flags ) ); // Пример Opus файла с более чем 1 страницей в Opus-пакете

        // Set only when the loop ended on a page without Continue, i.e. the first page after the
        // comment packet.
        if ( has_next )
          stream.FirstPageOffset = page.Offset;

        // Читаем данные пакета
        ms.Seek( 0, SeekOrigin.Begin );
        using ( var rd= new BinaryReader( ms ) ) {

          // Читаем заголовок пакета метаданных
          if ( 0x7375704F!= rd.ReadUInt32() )
            throw new InvalidDataException();
          if ( 0x73676154!= rd.ReadUInt32() )
            throw new InvalidDataException();

          //----------------
          // Метаданные
          // (Vorbis-comment)
          //----------------
          // The vendor string length
          // The queue vendor string
          int vendor_length= rd.ReadInt32();
          // Every length is checked against the bytes left before reading, so a corrupt length
          // throws instead of reading past the packet.
          if ( vendor_length< 0 || vendor_length> ms.Length- ms.Position )
            throw new InvalidDataException();
          string vendor = Encoding.UTF8.GetString( rd.ReadBytes( vendor_length ) );
          // The number of vorbis-comments
          // The queue comments
          int tag_count= rd.ReadInt32();
          // Each entry needs at least its 4-byte length, so a count above remaining/4 cannot be
          // valid.
          if ( tag_count< 0 || tag_count> ( ms.Length- ms.Position )/ 4 )
            throw new InvalidDataException();
          for ( int tag_iter= 0; tag_iter< tag_count; tag_iter++ ) {

            // The metadata item length
            // The metadata item
            int item_length = rd.ReadInt32();
            if ( item_length< 0 || item_length> ms.Length- ms.Position )
              throw new InvalidDataException();
            string item= Encoding.UTF8.GetString( rd.ReadBytes( item_length ) );
            int delim= item.IndexOf('=');
            // Entries without '=' are skipped.
            if ( delim< 0 )
              continue;
            // Split at the first '=', so the value may itself contain '='; e.g. "A=b=c" gives key
            // "A", value "b=c".
            stream.Metadata.Add( new KeyValuePair<string, string>( item.Substring( 0,delim ),item.Substring( delim+ 1 ) ) );

          } // for

        } // using
      } // using

    } // readOpusHeader
    //---------------------------------------------------------------------------------------------------------------
    private static void writePcmHeader( BinaryWriter writer, OggStreamInfo stream ) {

      //-----------------------
      // Записываем ID Header
      //-----------------------
      using (var ms= new MemoryStream()) {
        using ( var wr= new BinaryWriter( ms ) ) {

          //----------------------
          // Заголовок PCM-пакета
          //----------------------

          wr.Write( (uint)0x204D4350 );             // 'PCM ' - PCM-пакет описывающий формат потока
          wr.Write( (uint)0x20202020 );             // '    '

          wr.Write( (ushort)0 );                    // Version
          wr.Write( (ushort)0 );                    // Reserved Identifier

          // Codec ID
          // Требования к аудиопоследовательности
          switch ( stream.Codec.Id ) {
            case 8: {
              wr.Write( (uint)0x11 );               // Format tag (ADPCM Code ID)
              wr.Write( (uint)stream.Codec.SampleRate );
              wr.Write( (byte)8 );                  // Bit depth (per channel)
              wr.Write( (byte)1 );                  // Channels
              break;
            }
            case 0: {
              wr.Write( (uint)0x10 );               // Format tag (PCM Code ID)
              wr.Write( (uint)stream.Codec.SampleRate );
              wr.Write( (byte)8 );                  // Bit depth (per channel)
              wr.Write( (byte)1 );                  // Channels
              break;
            }
            case 121:
            case 122:
            case 123:
            case 124: {
              wr.Write( (uint)0x02 );               // Format tag (PCM16 Code ID)
              wr.Write( (uint)stream.Codec.SampleRate );

              wr.Write( (byte)16 );                 // Bit depth (per channel)
              wr.Write( (byte)1 );                  // Channels
              break;
            }
            default:
              break;
          } // switch

          // Samples in 240 ms: e.g. 8000 Hz gives 1920 and 16000 Hz gives 3840. The result fits
          // the ushort only for rates up to 273062 Hz.
          wr.Write( (ushort)( stream.Codec.SampleRate* 240/ 1000 ) ); // Number of samples(240 ms)            
          wr.Write( (uint)0x00000000 );                               // Metadata offset
        } // using
        // PCM header packets carry granule -1, which ReadStreams does not index.
        WriteStream( writer, stream, -1, ms.ToArray() );
      } // using
      writePage( writer, stream );
      nextPage( stream );

      //-----------------------
      // Записываем Comment Header
      //-----------------------
      using (var ms= new MemoryStream()) {
        // Unlike the Opus comment header, this packet starts directly with the vendor length, with
        // no magic prefix.
        using ( var wr= new BinaryWriter( ms ) ) {

          //----------------
          // Метаданные
          // (Vorbis-comment)
          //----------------

          // The vendor string length
          // The queue vendor string
          byte[] vender= Encoding.UTF8.GetBytes( "RalreNex" );
          wr.Write( vender.Length );                        // The vendor string length
          wr.Write( vender );                               // The vendor string
          // The number of vorbis-comments
          // The queue comments
          wr.Write( stream.Metadata.Count );                // The number of vorbis-comments
          foreach ( KeyValuePair<string, string> tag in stream.Metadata ) {
            // The metadata item length
            // The metadata item
            byte[] buf = Encoding.UTF8.GetBytes( tag.Key + "=" + tag.Value.Replace( "\r", "" ).Replace( "\n", " " ) );
            wr.Write( buf.Length );                         // The metadata item length
            wr.Write( buf );                                // The metadata item
          } // foreach

        } // using
        WriteStream( writer, stream, -1, ms.ToArray() );
      } // using
      writePage( writer, stream );
      nextPage( stream );

    } // writePcmHeader
    //---------------------------------------------------------------------------------------------------------------
    private static void nextPage( OggStreamInfo stream ) {
      // A new page object starts with fresh flags, so BoS, EoS and Continue never carry over.
      // Callers set Continue afterwards.
      var next_page = new OggPageInfo();
      next_page.SerialNo = stream.SerialNo;
      // Sequence numbers rise by one per page within a stream, starting at 0 on the BoS page.
      next_page.SeqNo = stream.Page.SeqNo+ 1;
      stream.Page = next_page;
    } // nextPage
    //---------------------------------------------------------------------------------------------------------------
    private static uint calcCRC( Stream stream, int length ) {

      // Ogg CRC-32: polynomial 0x04c11db7, initial value 0, most significant bit first, no final
      // inversion. Reads length bytes from the stream's current position.
      uint crc = 0;
      uint polynomial = 0x04c11db7; 
      for ( int i = 0; i< length; i++ ) {  
        uint b = ( (uint)( stream.ReadByte() ) )<< 24;
        for ( int j = 0; j < 8; j++ ) {
          crc = ( 0!= ( ( b ^ crc ) & 0x80000000 ) ) ? ( (crc<<1) ^ polynomial ) : ( crc<<1 );
          b <<= 1;
        } // for
      } // for

      return crc;

    } // calcCRC
    //---------------------------------------------------------------------------------------------------------------
    private static OggStreamInfo openStream( BinaryReader reader, OggPageInfo first_page ) {

      // Если не первая страница потока
      if ( 0 == ( OggPageInfo.PageFlags.BoS & first_page.Flags ) )
        return null;

      // The offset of the BoS page marks where the stream begins in the file.
      OggStreamInfo stream = new OggStreamInfo();
      stream.Offset = first_page.Offset;
      stream.Page = first_page;
      stream.SerialNo = first_page.SerialNo;

      // Источник и тип потока Ogg
      readPageData( reader, first_page );

      // Если не первый пакет потока
      if ( 1!= stream.Page.Data.Count )
        return null;

      // Проверяем ID пакета
      using (var ms= new MemoryStream( first_page.Data[0] )) {
        using (var rd= new BinaryReader(ms)) {
          // The first page must hold exactly one packet, and its first four bytes pick the codec.
          uint id= rd.ReadUInt32();
          ms.Seek( 0, SeekOrigin.Begin );
          switch ( id ) {
            // Only Opus is recognised here. Streams written with writePcmHeader return null and
            // are not listed.
            case 0x7375704F: {
              stream.Codec = AudioCodecInfo.Opus;
              // Moves stream.Page and the reader forward past the header pages.
              readOpusHeader( reader, stream );       // Фиксированный формат декодирования OPUS
              break;
            } // 'Opus'
            default:
              return null;
          } // swicth
        } // using
      } // using

      return stream;

    } // openStream
    //---------------------------------------------------------------------------------------------------------------
    private static OggPageInfo readPageHeader( BinaryReader reader ) {

      var page = new OggPageInfo();
      // Taken before reading, so later seeks can work out the data position from it.
      page.Offset = reader.BaseStream.Position;

      // Читаем идентификатор пакета (OggS) 
      reader.ReadUInt32();                            // 'OggS' (amd64)

      // Читаем версию страницы
      reader.ReadByte();                              // Stream structure version

      // Читаем флаги страницы
      page.Flags = (OggPageInfo.PageFlags)reader.ReadByte();

      // Читаем позицию в гранулах
      page.GranulePosition = reader.ReadInt64();      // Granule position of stream (fixed format OPUS)

      // Читаем номер потока к которому относится страница
      page.SerialNo = reader.ReadInt32();             // Stream serial number

      // Читаем номер страницы в потоке
      page.SeqNo = reader.ReadInt32();                // Page sequence number

      // Читаем CRC страницы
      reader.ReadInt32();                             // Page CRC32

      // Читаем кол-во сегментов в странице
      page.SegmentCount = reader.ReadByte();          // Число записанных сегментов
      // The segment table fills the first SegmentCount bytes of Segments. A count of 0 means a
      // page with no data.
      if ( 0< page.SegmentCount )
        reader.BaseStream.Read( page.Segments, 0, page.SegmentCount );// Segment table

      return page;

    } // readPageHeader
    //---------------------------------------------------------------------------------------------------------------
    private static void readPageData( BinaryReader reader, OggPageInfo page ) {

      // Data starts after the 27-byte fixed header and the segment table, which has one byte per
      // segment.
      long pos= page.Offset+ 27+ page.SegmentCount;

      reader.BaseStream.Seek( pos, SeekOrigin.Begin );

      page.Data.Clear();
      int offset= 0;
      for ( int segment_iter = 0; segment_iter< page.SegmentCount; segment_iter++ ) {
        offset+= page.Segments[ segment_iter ];
        // A lacing value below 255 ends a packet; e.g. 255, 255, 10, 100 give packets of 520 and
        // 100 bytes.
        if ( 255> page.Segments[ segment_iter ] ) {
          page.Data.Add( reader.ReadBytes( offset ) );
          offset= 0;
        } // if
      } // for

      // Trailing 255 values mean the packet goes on into the next page. The part on this page is
      // kept as its own block.
      if ( 0< offset )
        page.Data.Add( reader.ReadBytes( offset ) );

    } // readPageData
    //---------------------------------------------------------------------------------------------------------------
    private static void skipPage( BinaryReader reader, OggPageInfo page ) {

      // Page end = page offset + 27 + segment count + sum of lacing values.
      long pos= page.Offset+ 27+ page.SegmentCount;

      for ( int segment_iter = 0; segment_iter< page.SegmentCount; segment_iter++ )
        pos+= page.Segments[ segment_iter ];

      reader.BaseStream.Seek( pos, SeekOrigin.Begin );

    } // skipPage
    //---------------------------------------------------------------------------------------------------------------
    private static bool readNextPageHeader( BinaryReader reader, OggStreamInfo stream ) {

      if ( null== stream.Page )
        throw new InvalidDataException();

      // Проверяем последняя страница потока или нет
      if ( 0!= (OggPageInfo.PageFlags.EoS& stream.Page.Flags ) )
        return false;

      OggPageInfo page= stream.Page;
      // Walks page by page, skipping pages of other serial numbers, until one of this stream turns
      // up.
      while(true) {

        long pos= page.Offset+ 27+ page.SegmentCount;

        for ( int segment_iter = 0; segment_iter< page.SegmentCount; segment_iter++ )
          pos+= page.Segments[ segment_iter ];
        
        // См. https://xiph.org/ogg/doc/framing.html Example decoding procedure
        if ( pos>= reader.BaseStream.Length )
          throw new InvalidDataException();   

        reader.BaseStream.Seek( pos, SeekOrigin.Begin );

        OggPageInfo next_page= OggEnginee.readPageHeader( reader );
        if ( next_page.SerialNo == stream.SerialNo ) {
          // stream.Page now holds only the header. The caller reads its data when needed.
          stream.Page= next_page;
          return true;
        }

        page= next_page;

      } // while

    } // readNextPageHeader
    //---------------------------------------------------------------------------------------------------------------

  } // OggEnginee 
  //#################################################################################################################

} // GALVETIX.Audio.Enterprise.Enginee.Ogg
