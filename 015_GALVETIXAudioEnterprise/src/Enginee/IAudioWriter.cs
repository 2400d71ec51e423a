using System;
using System.IO;

namespace GALVETIX.Audio.Enterprise.Enginee
{
  // Интерфейс записи аудиопотоков 
  public interface IAudioWriter : IDisposable
  {
    // Тип файла с аудиопотоком
    AudioFileTypes FileType { get; }

    // Открытие
    void Open(Stream stream);

    // Закрытие
    void Close();

    // Операции с сессиями
    void OpenSession(Info.AudioSessionInfo session);
    /// <summary>
    /// Takes the same session object that was passed to OpenSession.
    /// </summary>
    void CloseSession(Info.AudioSessionInfo session);

    // Операции с каналами
    void OpenChannel(Info.AudioChannelInfo channel);
    /// <summary>
    /// Takes the same channel object that was passed to OpenChannel.
    /// </summary>
    void CloseChannel(Info.AudioChannelInfo channel);

    // Записать фрейм сессии
    void WriteFrame(Info.AudioFrameInfo frame);
  }
}
