using System.IO;
using CylaVan.Objects.Devices;
using BelneLin;
using GALVETIX.Lock;

namespace CylaVan.Objects.Policies.Agenda
{
  /// <summary>
  /// Rule that sends agenda items and picks up confirmations. Its fields are stored in a fixed
  /// order after the base data.
  /// </summary>
  public class PolicyDescriptorAgenda : PolicyDescriptorBase
  {
    #region Constants

    private const byte C_VERSION = 1;

    #endregion

    #region Constructors

    public PolicyDescriptorAgenda()
    {
      Name = CylaVan.Objects.Properties.Resources.PolicyName_Agenda;
    }

    public PolicyDescriptorAgenda(BinaryReader reader)
    {
      Deserialize(reader);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Папка входящих SMS сообщений. При появлении папки, политика считывает и удаляет файл содержащий информацию об подтверждении выполнения
    /// Формат файла подтверждения:
    /// mccmnc
    /// SMS слово
    /// Время получения
    /// </summary>
    public string ErrorFolder { get; set; } = string.Empty;

    /// <summary>
    /// Папка исходящих мероприятий. На каждое событие из этой папки создается SMS сообщение,
    /// после формирования sms файл помещается в папку ErrorFolder
    /// </summary>
    public string OutgoingFolder { get; set; } = string.Empty;

    /// <summary>
    /// Таймаут, при наступлении которого режим ожидания автоматически сбрасывается
    /// </summary>
    public ushort Timeout { get; set; } = 120;

    /// <summary>
    /// Слово, обозначающее подтверждение выполнения мероприятия
    /// </summary>
    public string ConfirmWord { get; set; } = "OK";

    #endregion

    #region Methods

    /// <summary>
    /// Создание объекта, хранящего информацио о состоянии объекта
    /// </summary>
    /// <returns>Необходимый объект</returns>
    public override PolicyInfoBase CreatePolicyInfo()
    {
      return new PolicyInfoAgenda(ID);
    }

    public override void Serialize(BinaryWriter writer)
    {
      using (LockManager.Lock((object)this))
      {
        base.Serialize(writer);

        writer.Write(C_VERSION);

        writer.Write(ErrorFolder);
        writer.Write(OutgoingFolder);
        writer.Write(Timeout);
        writer.Write(ConfirmWord);
      }
    }

    /// <summary>
    /// The version byte is read but no field depends on it, so new fields must be appended with a
    /// version check.
    /// </summary>
    public override void Deserialize(BinaryReader reader)
    {
      using (LockManager.Lock((object)this))
      {
        base.Deserialize(reader);

        byte version = reader.ReadByte();
        ErrorFolder = reader.ReadString();
        OutgoingFolder = reader.ReadString();
        // Timeout is a ushort, so it ranges from 0 to 65535.
        Timeout = reader.ReadUInt16();
        ConfirmWord = reader.ReadString();
      }
    }

    #endregion

    #region Device Properties

    public override PolicyTypes PolicyType
    {
      get { return PolicyTypes.Agenda; }
    }

    public override bool IsSystem
    {
      get { return true; }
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
  }
}
