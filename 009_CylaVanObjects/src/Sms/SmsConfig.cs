using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.Sms
{
  /// <summary>
  /// The server's SMS gateway configuration (one per server).
  /// </summary>
  public class SmsConfig : ObjectBase
  {
    public SmsConfig() { }

    public SmsConfig(BinaryReader reader) { Deserialize(reader); }

    public override ObjectType ObjectType => ObjectType.SmsConfig;
  }
}
