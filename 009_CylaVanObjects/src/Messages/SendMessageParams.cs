using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.Messages
{
  /// <summary>
  /// Four flags written in a fixed order; Deserialize must read them in the same order.
  /// </summary>
  public class SendMessageParams : ISerializableObject
  {
    /// <summary>
    /// Отправлять в случае отсутствия подключения
    /// </summary>
    public bool AllowOffline { get; set; } = true;

    /// <summary>
    /// Дублировать в SMS-сообщения
    /// </summary>
    public bool CopyToSms { get; set; }

    /// <summary>
    /// Дублировать на электронную почту
    /// </summary>
    public bool CopyToEmail { get; set; }

    /// <summary>
    /// Файлы, прикрепленные к сообщению, были выгружены на сервер
    /// </summary>
    public bool AttachmentsUploaded { get; set; }

    public void Serialize(BinaryWriter writer)
    {
      writer.Write(AllowOffline);
      writer.Write(CopyToSms);
      writer.Write(CopyToEmail);
      writer.Write(AttachmentsUploaded);
    }

    public void Deserialize(BinaryReader reader)
    {
      AllowOffline = reader.ReadBoolean();
      CopyToSms = reader.ReadBoolean();
      CopyToEmail = reader.ReadBoolean();
      AttachmentsUploaded = reader.ReadBoolean();
    }

    /// <summary>
    /// One shared instance; changing its properties changes the default for every caller that uses
    /// it.
    /// </summary>
    public static SendMessageParams Default { get; } = new SendMessageParams();
  }
}
