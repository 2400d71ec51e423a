using System;
using System.Collections.Generic;
using System.IO;
using GALVETIX.Audio.Enterprise.Enginee.Info;

namespace GALVETIX.Audio.Enterprise.Enginee
{
  // Тип файла с аудиоданными IAudioReader
  public enum AudioFileTypes
  {
    /// <summary>
    /// Each value matches the FileType reported by one reader or writer, so adding a format means
    /// adding a value here.
    /// </summary>
    Wav,
    Tna,
    Ogg,
    // A two-channel (caller/called) archive
    ArchiveDuplex
  }

  // Интерфейс чтения аудиопотоков
  public interface IAudioReader : IDisposable
  {
    // Тип файла с аудиопотоком
    AudioFileTypes FileType { get; }

    // Открытие
    void Open(Stream stream);

    // Закрытие
    void Close();

    // Получение списка сессий в файле
    List<AudioSessionInfo> GetSessions();

    // Получение лучшего аудиокодека PCM
    AudioCodecInfo GetBestPcmCodec();

    // Текущая сессия и позиция в ней
    AudioSessionInfo CurrentSession { get; set; }
    /// <summary>
    /// Meaningful only relative to CurrentSession; set the session before seeking within it.
    /// </summary>
    TimeSpan CurrentPosition { get; set; }

    // Читать следующий фрейм сессии. 
    AudioFrameInfo ReadNextFrame();

    // Подготовиться к чтению следующего фрейма
    // Может потребоваться для случаев, когда невозможно с первой попытки
    // прочитать фрейм - например, для файлов с OGG контейнерами
    void PrepareNextFrame();

    // Дамп 
    void Dump(Stream stream, TextWriter writer);
  }
}
