using BelneLin.Common;
using System.Drawing;
using System.IO;

namespace CylaVan.Objects.Messages
{
  public class AttachInfo : ISerializableObject
  {
    /// <summary>
    /// Состояние файла:
    /// </summary>
    public enum FileStates
    {
      /// <summary>
      /// Stored as a number in SaveToString and as a byte in binary form, so member values must
      /// stay fixed.
      /// </summary>
      Unknown = 0, //– неизвестно
      /// Waiting  – ожидает выгрузки
      Waiting,
      /// Uploading – выгружается
      Uploading,
      /// NotExists – не существует
      NotExists,
      /// Canceled – отменен,
      Canceled,
      /// Exists – существует
      Exists,
    }

    public enum FileTypes
    {
      File,//Файл
      AudioRecord,//Аудиозапись
    }

    private string m_fileName;
    private FileTypes m_fileType;
    private string m_caption;
    private long m_fileSize;
    private FileStates m_fileState;

    //СЛужебное поле используется для хранения временных Id
    public string UploadId { get; set; } = string.Empty;

    /// <summary>
    /// Конструктор при чтении из потока
    /// </summary>
    public AttachInfo(BinaryReader reader)
    {
      Deserialize(reader);
    }

    /// <summary>
    /// Конструктор для передачи входящих параметров
    /// </summary>
    public AttachInfo(string fileName, string caption, FileTypes fileType = FileTypes.File)
    {
      m_fileName = fileName;
      m_caption = caption;
      m_fileType = fileType;
    }

    /// <summary>
    /// Конструктор для передачи входящих параметров
    /// </summary>
    public AttachInfo(string fileName, string caption, long fileSize, byte[] data, byte[] preview)
    {
      m_fileName = fileName;
      m_caption = caption;
      m_fileType = FileTypes.File;
      m_fileSize = fileSize;
      Data = data;
      Preview = preview;

    }

    #region реквизиты
    /// <summary>
    ///Имя файла вместе с относительным путем (если есть) и расширением
    /// </summary>
    public string FileName => m_fileName;
    /// <summary>
    /// Тип аттача
    /// </summary>
    public FileTypes FileType => m_fileType;
    /// <summary>
    /// Заголовок для показа в гриде
    /// </summary>
    public string Caption => m_caption;

    /// <summary>
    /// Заголовок для показа в гриде через EX
    /// </summary>
    public string CaptionEx
    {
      get
      {
        if (FileSize == 0)
        {
          return Caption;
        }

        return Caption + " (" + ConverterString.SizeToString(FileSize) + ")";
      }
    }

    /// <summary>
    /// Размер файла. Применяется для аудиозаписей, прикрепляемых к сообщениям
    /// </summary>
    public long FileSize
    {
      get { return m_fileSize; }
      set { m_fileSize = value; }
    }

    /// <summary>
    /// Содержимое приложенного файла
    /// </summary>
    public byte[] Data { get; set; }

    /// <summary>
    /// Данные с превьюхой файла
    /// </summary>
    public byte[] Preview { get; set; }

    /// <summary>
    /// Изображение, помещаемое в звукозапись для конвертации в mp3
    /// </summary>
    public Image Thumbnail { get; set; }

    /// <summary>
    /// Состояние присоединенного файла
    /// </summary>
    public FileStates FileState
    {
      get { return m_fileState; }
      set { m_fileState = value; }
    }
    #endregion

    #region методы преобразование в строку

    /// <summary>
    /// Unknown state drops the size and state, giving "name:caption"; otherwise e.g. size 1024,
    /// state Exists gives "1024.5!name:caption".
    /// </summary>
    public string SaveToString()
    {
      if (FileState == FileStates.Unknown)
        return m_fileName + ":" + m_caption;
      return FileSize + "." + (int) FileState + "!" + m_fileName + ":" + m_caption;
    }

    /// <summary>
    /// The header counts only when '!' comes before the first ':', so a file name with ':' before
    /// any '!' is taken as plain name:caption.
    /// </summary>
    public static AttachInfo Parse(string value)
    {
      int index = value.IndexOf('!');
      int index1 = value.IndexOf(':');
      int index2 = value.IndexOf('.');
      int fileSize = 0;
      FileStates fileState = FileStates.Unknown;

      if (index > 0 && index < index1)
      {
        // A '.' before '!' means a size prefix; dots in file names after '!' are ignored here.
        if (index2 > 0 && index2 < index)
        {
          //Состояние файла и размер файла
          fileSize = int.Parse(value.Substring(0, index2));
          value = value.Substring(index2 + 1);
          index = value.IndexOf('!');
        }

        //Состояние файла, файл(ы) еще не прикреплены к сообщению
        fileState = (FileStates) int.Parse(value.Substring(0, index));
        value = value.Substring(index + 1);
        index1 = value.IndexOf(':');
      }

      //Файл без заголовка
      if (index1 < 0)
        return new AttachInfo(value, value) {FileState = fileState};
      return new AttachInfo(value.Substring(0, index1), value.Substring(index1 + 1))
        {FileState = fileState, FileSize = fileSize};
    }

    #endregion

    #region Методы сериализации, десериализации

    /// <summary>
    /// Ссериализация в поток
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
      // Type and state are written as single bytes; Deserialize reads them back in the same order.
      writer.Write((byte)m_fileType);
      writer.Write(m_fileName);
      writer.Write(m_caption);
      writer.Write(m_fileSize);
      writer.Write((byte)m_fileState);
    }

    /// <summary>
    /// Десариализация из потока
    /// </summary>
    public void Deserialize(BinaryReader reader)
    {
      m_fileType = (FileTypes)reader.ReadByte();
      m_fileName = reader.ReadString();
      m_caption = reader.ReadString();
      m_fileSize = reader.ReadInt64();
      m_fileState = (FileStates)reader.ReadByte(); 
     }

    #endregion
  }
}
