namespace GALVETIX.Audio.Enterprise.Enginee;

using Ogg;
using Tna;
using Wav;
using Info;
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Вспомогательный класс работы с аудио кодонами
/// </summary>
public static class AudioFileHelper
{
    /// <summary>
    /// Создать объект чтения
    /// </summary>
    /// <param name="fileType">Тип аудио файл</param>
    /// <returns>Объект класса IAudioReader</returns>
    public static IAudioReader CreateReader( AudioFileTypes fileType )
    {
        switch( fileType )
        {
            case AudioFileTypes.Tna: return new TnaAudioReader();
            case AudioFileTypes.Wav: return new WavAudioReader();
            case AudioFileTypes.Ogg: return new OggAudioReader();
            default: throw new FormatException();
        }
    }

    /// <summary>
    /// Создать объект записи
    /// </summary>
    /// <param name="fileType">Тип аудио файл</param>
    /// <returns>Объект класса IAudioWriter</returns>
    public static IAudioWriter CreateWriter( AudioFileTypes fileType )
    {
        switch( fileType )
        {
            case AudioFileTypes.Wav: return new WavAudioWriter();
            case AudioFileTypes.Tna: return new TnaAudioWriter();
            case AudioFileTypes.Ogg: return new OggAudioWriter();
            // Unlike CreateReader, an unknown type falls back to the WAV writer instead of
            // throwing. ConvertFile and MergeFiles therefore write WAV for such a type.
            default: return new WavAudioWriter();
        }
    }

    /// <summary>
    /// Открыть файл чтения
    /// </summary>
    /// <param name="file">Имя файла</param>
    /// <returns>Объект класса IAudioReader</returns>
    /// <exception cref="FileNotFoundException">Файл не найден</exception>
    /// <exception cref="ArgumentNullException">Параметр file пуст</exception>
    /// <exception cref="PathTooLongException">Файл слишком длинное</exception>
    /// <exception cref="DirectoryNotFoundException">Указанный путь недопустим (например, на подключенном диске не поддоержживается данное устройство)</exception>
    /// <exception cref="UnauthorizedAccessException">Доступ отклонен атрибутами файла</exception>
    /// <exception cref="NotSupportedException">Передан не поддерживаемый формат аудио, либо запись не поддерживается для указанного типа</exception>
    /// <exception cref="IOException">Ошибка открытия файла</exception>
    /// <exception cref="InvalidDataException">Ошибка считывания данных с потока (вероятно данные сильно повреждены)</exception>
    /// <exception cref="InvalidOperationException">Невалидный формат или совместимость данных для определенного типа аудио</exception>
    public static IAudioReader OpenReader( string file )
    {
        var inp = File.OpenRead( file );
        // On success the stream stays open for the returned reader. It is closed here only when
        // opening fails, and a failing Close is swallowed so the original exception propagates.
        try
        {
            return OpenReader( inp );
        }
        catch
        {
            try
            {
                inp.Close();
            }
            catch
            {
            }

            throw;
        }
    }

    /// <summary>
    /// Открыть поток (stream) чтения аудио
    /// </summary>
    /// <param name="stream"></param>
    /// <exception cref="ArgumentNullException">Поток не valid</exception>
    /// <exception cref="IOException">Ошибка открытия потока</exception>
    /// <exception cref="NotSupportedException">Передан не поддерживаемый формат аудио</exception>
    /// <exception cref="InvalidDataException">Ошибка считывания данных с потока (вероятно данные сильно повреждены)</exception>
    /// <exception cref="InvalidOperationException">Невалидный формат или совместимость данных для определенного типа аудио</exception>
    /// <returns></returns>
    public static IAudioReader OpenReader( Stream stream )
    {
        // Переходим в начало потока
        stream.Seek( 0, SeekOrigin.Begin );

        // считываем СИГНАТУРУ файла, поместив в массив 4 байта
        var codec = new byte[4];
        // The stream must be seekable. It is rewound before and after this four-byte peek so that
        // the reader's own Open parses from byte zero, header included.
        stream.Read( codec, 0, 4 );

        // Возвращаемся в начало
        stream.Seek( 0, SeekOrigin.Begin );

        // Определяем тип чтения
        AudioFileTypes fileType;
        // The four header bytes are read as one UInt32 in the machine's byte order (BitConverter),
        // so each case constant holds the header bytes in that order. Any new format needs its
        // constant written the same way, and Dump must be kept in step.
        switch( BitConverter.ToUInt32( codec, 0 ) )
        {
            case 0x46464952: fileType = AudioFileTypes.Wav; break;
            case 0x544E4153: fileType = AudioFileTypes.Tna; break;
            case 0x5367674f: fileType = AudioFileTypes.Ogg; break;
            default: throw new FormatException();
        }

        // Создаем reader и открываем чтение
        var reader = CreateReader( fileType );
        // On failure the reader is closed and the exception rethrown. Callers therefore get either
        // an opened reader or an exception.
        try
        {
            reader.Open( stream );
        }
        catch
        {
            try
            {
                reader.Close();
            }
            catch
            {
            }

            throw;
        }

        return reader;
    }

    /// <summary>
    /// Открыть файл записи
    /// </summary>
    /// <param name="file">Имя файла</param>
    /// <returns>Объект класса IAudioWriter</returns>
    /// <exception cref="FileNotFoundException">Файл не найден</exception>
    /// <exception cref="ArgumentNullException">Параметр file пуст</exception>
    /// <exception cref="PathTooLongException">Файл слишком длинное</exception>
    /// <exception cref="DirectoryNotFoundException">Указанный путь недопустим (например, на подключенном диске не поддоержживается данное устройство)</exception>
    /// <exception cref="UnauthorizedAccessException">Доступ отклонен атрибутами файла</exception>
    /// <exception cref="NotSupportedException">Передан не поддерживаемый формат аудио, либо запись не поддерживается для указанного типа</exception>
    /// <exception cref="IOException">Ошибка открытия файла</exception>
    public static IAudioWriter OpenWriter( string file )
    {
        IAudioWriter writer;
        // Only the extension chooses the format, case-insensitively, so "Call.WAV" gets a WAV
        // writer. Any other extension throws FormatException before the file is created.
        switch( Path.GetExtension( file ).Trim( '.' ).ToLowerInvariant().Trim() )
        {
            case "tna": writer = CreateWriter( AudioFileTypes.Tna ); break;
            case "wav": writer = CreateWriter( AudioFileTypes.Wav ); break;
            case "ogg": writer = CreateWriter( AudioFileTypes.Ogg ); break;
            default: throw new FormatException();
        }

        // File.Create truncates an existing file of the same name.
        writer.Open( File.Create( file ) );
        return writer;
    }

    /// <summary>
    /// Получить все кодеки сохранения аудио, для заданного типа сохранения
    /// </summary>
    /// <param name="fileType">Тип сохранения аудио</param>
    public static IEnumerable<AudioCodecInfo> GetStoreCodecs( AudioFileTypes fileType )
    {
        // This is a lazy iterator, so nothing runs until it is enumerated. A type not listed here
        // yields an empty sequence.
        switch( fileType )
        {
            case AudioFileTypes.Wav: // WAV
                foreach( var codec in AudioCodecInfo.StoreCodecs )
                {
                    yield return codec;
                }

                break;

            case AudioFileTypes.Tna: // TNA
                var codecs = new List<AudioCodecInfo>();
                foreach( var codec in AudioCodecInfo.InnerCodecs )
                {
                    // TNA offers only 8000 Hz and 16000 Hz codecs, and only one per compatibility
                    // group. The first codec in InnerCodecs order wins, and later codecs
                    // compatible with an already yielded one are skipped.
                    if( !codecs.Exists( c => c.IsCompatible( codec ) ) && ( codec.SampleRate == 8000 || codec.SampleRate == 16000 ) )
                    {
                        codecs.Add( codec );
                        yield return codec;
                    }
                }

                break;

            case AudioFileTypes.Ogg: // OGG
                yield return AudioCodecInfo.Opus;
                break;
        }
    }

    /// <summary>
    /// Преобразовать аудио файл
    /// </summary>
    /// <param name="srcStream">Исходный поток</param>
    /// <param name="dstStream">Сохраняемый поток</param>
    /// <param name="fileType">Тип сохраняемого файла</param>
    /// <exception cref="ArgumentNullException">Поток не valid</exception>
    /// <exception cref="IOException">Ошибка открытия потока</exception>
    /// <exception cref="NotSupportedException">Передан не поддерживаемый формат аудио</exception>
    /// <exception cref="InvalidDataException">Ошибка считывания данных с потока (вероятно данные сильно повреждены)</exception>
    /// <exception cref="InvalidOperationException">Невалидный формат или совместимость данных для определенного типа аудио</exception>
    public static void ConvertFile( Stream srcStream, Stream dstStream, AudioFileTypes fileType )
    {
        IAudioReader reader = null;
        IAudioWriter writer = null;

        // The caller's streams go to the reader and writer. Both are closed even on failure, and
        // then Close errors are swallowed so the first exception surfaces.
        try
        {
            reader = OpenReader( srcStream );
            writer = CreateWriter( fileType );
            writer.Open( dstStream );
            MergeAudio( reader, writer );
            writer.Close();
        }
        finally
        {
            if( !( reader is null ) )
            {
                try
                {
                    reader.Close();
                }
                catch
                {
                }
            }

            if( !( writer is null ) )
            {
                try
                {
                    writer.Close();
                }
                catch
                {
                }
            }
        }
    }

    /// <summary>
    /// Конвертировать аудио файл
    /// </summary>
    /// <param name="srcFile">Файл источника</param>
    /// <param name="dstFile">Файл назначения</param>
    /// <exception cref="FileNotFoundException">Файл не найден</exception>
    /// <exception cref="ArgumentNullException">Параметр file пуст</exception>
    /// <exception cref="PathTooLongException">Файл слишком длинное</exception>
    /// <exception cref="DirectoryNotFoundException">Указанный путь недопустим (например, на подключенном диске не поддоержживается данное устройство)</exception>
    /// <exception cref="UnauthorizedAccessException">Доступ отклонен атрибутами файла</exception>
    /// <exception cref="IOException">Ошибка открытия файла</exception>
    /// <exception cref="NotSupportedException">Передан не поддерживаемый формат аудио, либо запись не поддерживается для указанного типа</exception>
    /// <exception cref="InvalidDataException">Ошибка считывания данных с потока (вероятно данные сильно повреждены)</exception>
    /// <exception cref="InvalidOperationException">Невалидный формат или совместимость данных для определенного типа аудио</exception>
    public static void ConvertFile( string srcFile, string dstFile )
    {
        IAudioReader reader = null;
        IAudioWriter writer = null;

        // Both are closed even when conversion fails, and then Close errors are swallowed so the
        // original exception is the one seen.
        try
        {
            reader = OpenReader( srcFile );
            writer = OpenWriter( dstFile );
            MergeAudio( reader, writer );
            writer.Close();
        }
        finally
        {
            if( !( reader is null ) )
            {
                try
                {
                    reader.Close();
                }
                catch
                {
                }
            }

            if( !( writer is null ) )
            {
                try
                {
                    writer.Close();
                }
                catch
                {
                }
            }
        }
    }

    /// <summary>
    /// Слить аудио
    /// </summary>
    /// <param name="reader"></param>
    /// <param name="writer"></param>
    public static void MergeAudio( IAudioReader reader, IAudioWriter writer )
    {
        foreach( var srcSession in reader.GetSessions() )
        {
            var dstSession = new AudioSessionInfo( srcSession );
            writer.OpenSession( dstSession );

            // The session is selected and rewound before frames are read. A null frame is taken as
            // the end of this session.
            reader.CurrentSession = srcSession;
            reader.CurrentPosition = TimeSpan.Zero;

            var channels = new List<AudioChannelInfo>();
            for( var srcFrame = reader.ReadNextFrame(); !( srcFrame is null ); srcFrame = reader.ReadNextFrame() )
            {
                //
                // Открыть все потоки
                //
                foreach( var srcChannel in srcSession.Channels )
                {
                    // A channel opens at the first frame that lies entirely inside its span. For a
                    // channel starting at 2 s and lasting 5 s, a frame from 2.00 to 2.02 s opens
                    // it, but one from 1.99 to 2.01 s does not. The Id check stops it being opened
                    // twice.
                    if( ( srcChannel.StartDuration <= srcFrame.Offset ) &&
                        ( ( srcChannel.StartDuration + srcChannel.Duration ) >= ( srcFrame.Offset + srcFrame.Duration ) ) &&
                        !channels.Exists( item => ( item.Id == srcChannel.Id ) ) )
                    {
                        var dstChannel = new AudioChannelInfo( srcSession, srcChannel );
                        writer.OpenChannel( dstChannel );
                        channels.Add( dstChannel );
                    }
                }

                //
                // Записать фрейм
                //
                var dstFrame = new AudioFrameInfo( dstSession, srcFrame.Offset, srcFrame.Duration );
                foreach( var srcData in srcFrame.Data )
                {
                    // Data for a channel that is not open at this frame is dropped. The frame is
                    // still written, even when none of its data remains.
                    var dstChannel = channels.Find( item => ( item.Id == srcData.Channel.Id ) );
                    if( !( dstChannel is null ) )
                    {
                        var dstData = new AudioFrameDataInfo( dstChannel, srcData.Codec, srcData.Data );
                        dstFrame.Data.Add( dstData );
                    }
                }

                // Frames keep their source offsets, so merged output preserves each recording's
                // original timing within its session.
                writer.WriteFrame( dstFrame );

                //
                // Закрываем завершенные потоки
                //
                foreach( var srcChannel in srcSession.Channels )
                {
                    // A channel closes only after the frame that reaches its end has been written.
                    // A channel ending at 7 s closes after a frame ending at 7 s or later.
                    var dstChannel = channels.Find( item => ( item.Id == srcChannel.Id ) );
                    if( !( dstChannel is null ) && ( ( srcChannel.StartDuration + srcChannel.Duration ) <= ( srcFrame.Offset + srcFrame.Duration ) ) )
                    {
                        writer.CloseChannel( dstChannel );
                        channels.Remove( dstChannel );
                    }
                }
            }

            writer.CloseSession( dstSession );
        }
    }

    /// <summary>
    /// Слить аудио файлы
    /// </summary>
    /// <param name="dstStream"></param>
    /// <param name="fileType"></param>
    /// <param name="files"></param>
    public static void MergeFiles( Stream dstStream, AudioFileTypes fileType, params string[] files )
    {
        IAudioWriter writer = null;

        try
        {
            writer = CreateWriter( fileType );
            writer.Open( dstStream );

            // Files are merged in the order given, with each file's sessions appended to the same
            // writer. Only one source file is open at a time. An empty list yields a writer opened
            // and closed with no sessions.
            foreach( var srcFile in files )
            {
                using( Stream srcStream = File.OpenRead( srcFile ) )
                {
                    IAudioReader reader = null;
                    try
                    {
                        reader = OpenReader( srcStream );
                        MergeAudio( reader, writer );
                    }
                    finally
                    {
                        if( !( reader is null ) )
                        {
                            try
                            {
                                reader.Close();
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            writer.Close();
        }
        finally
        {
            if( !( writer is null ) )
            {
                try
                {
                    writer.Close();
                }
                catch
                {
                }
            }
        }
    }

    public static void Dump( string file, string fileDump )
    {
        using( var inp = File.OpenRead( file ) )
        using( var src = File.CreateText( fileDump ) )
        {
            // Переходим в начало потока
            inp.Seek( 0, SeekOrigin.Begin );

            // считываем СИГНАТУРУ файла, поместив в массив 4 байта
            var codec = new byte[4];
            inp.Read( codec, 0, 4 );

            // Возвращаемся в начало
            inp.Seek( 0, SeekOrigin.Begin );

            // Определяем тип чтения
            AudioFileTypes fileType;
            switch( BitConverter.ToUInt32( codec, 0 ) )
            {
                case 0x46464952: fileType = AudioFileTypes.Wav; break;
                case 0x544E4153: fileType = AudioFileTypes.Tna; break;
                case 0x5367674f: fileType = AudioFileTypes.Ogg; break;
                default: throw new FormatException();
            }

            // Создаем reader и открываем чтение
            var reader = CreateReader( fileType );
            // The reader is not opened here. Dump receives the raw stream and writes the structure
            // text itself.
            reader.Dump( inp, src );
        }
    }
}
