using System;
using System.Collections.Generic;
using BelneLin.Helpers;
using GALVETIX.Time;


namespace CylaVan.Objects.Policies.VoiceDownloader
{
  /// <summary>
  /// Voice record downloading rule. It is serialized without the lock that the other rules take.
  /// </summary>
  public class PolicyDescriptorVoiceDownloader : PolicyDescriptorBase
  {
    #region Fields

    private const byte C_VERSION = 2;

    #endregion

    #region Constructors

    public PolicyDescriptorVoiceDownloader()
    { }

    public PolicyDescriptorVoiceDownloader(System.IO.BinaryReader reader)
    {
      Deserialize(reader);
    }


    #endregion

    #region PolicyDescriptorBase implementation

    public override PolicyInfoBase CreatePolicyInfo()
    {
      return new PolicyInfoVoiceDownloader(ID);
    }

    public override PolicyTypes PolicyType
    {
      get { return PolicyTypes.VoiceDownloader; }
    }

    public override bool IsSystem
    {
      get { return false; }
    }

    public override bool IsStatic
    {
      get { return false; }
    }

    public override bool AlwaysStarted
    {
      get { return false; }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Максимальное количество одновременных запросов
    /// </summary>
    public int MaxSimultaneousRequests { get; set; } = 3;

    /// <summary>
    /// Список Групп каналов для сбора голосовых сообщений. Для тех, что не входят в группы каналов - создать группу «Другие каналы».
    /// </summary>
    public List<Guid> Channels { get; set; } = new List<Guid>(0);

    /// <summary>
    /// Список радиостанций для сбора записей.
    /// </summary>
    public List<int> Radios { get; set; } = new List<int>();

    /// <summary>
    /// Источник
    /// </summary>
    public DownloadChannel DownloadChannel;

    /// <summary>
    /// Корневая папка автоматического архив аудио файлов
    /// </summary>
    public string RootFolder { get; set; } = string.Empty;

    /// <summary>
    /// Формат хранения аудио файла.
    /// Поддерживается маркировка: dd, mm, yyyy - день, месяц, год;
    /// hh, mm, ss, ff - часы, минуты, секунды, часть секунды;
    /// si - Id системы;
    /// ch - Id группы каналов;
    /// rs - Id радиостанции;
    /// us - Id пользователя.
    /// </summary>
    public string AudioFileFormat { get; set; } = string.Empty;

    /// <summary> Начальная дата для загрузки записей </summary>
    public DateTimeEx StartDate { get; set; }

    /// <summary>
    /// Stored only from version 2 onward.
    /// </summary>
    public bool SaveToDatabase { get; set; }

    #endregion

    #region Implementation of ISerializable

    /// <summary>
    /// The order must mirror Deserialize. DownloadChannel is narrowed to a byte, so its values must
    /// fit in 0 to 255.
    /// </summary>
    public override void Serialize(System.IO.BinaryWriter writer)
    {
      
        base.Serialize(writer);

        writer.Write(C_VERSION);

        writer.Write(MaxSimultaneousRequests);
        writer.Write((byte)this.DownloadChannel);
        // Группы каналов
        Channels.Serialize(writer);
        // Радиостанции
        Radios.Serialize(writer);
        // Корневая папка автоматического архив аудио файлов
        writer.Write(RootFolder);
        // Формат хранения аудио файла
        writer.Write(AudioFileFormat);
        //Дата и время
        DateTimeExExtensions.Write(writer, this.StartDate);

        writer.Write(SaveToDatabase);
     
    }

    public override void Deserialize(System.IO.BinaryReader reader)
    {
      
        base.Deserialize(reader);

        //Версия
        byte version = reader.ReadByte();

        MaxSimultaneousRequests = reader.ReadInt32();

        this.DownloadChannel = (DownloadChannel)reader.ReadByte();

        // Группы каналов
        Channels.Deserialize(reader);

        // Радиостанции
        Radios.Deserialize(reader);

        // Корневая папка автоматического архив аудио файлов
        RootFolder = reader.ReadString();

        // Формат хранения аудио файла
        AudioFileFormat = reader.ReadString();

        //Дата и время
        StartDate = reader.ReadDateTimeEx(false);

        // Version 1 data has no SaveToDatabase flag, so the field keeps its current value.
        if (version > 1)
        {
          this.SaveToDatabase = reader.ReadBoolean();
        }
      
    }



    #endregion
  }
}
