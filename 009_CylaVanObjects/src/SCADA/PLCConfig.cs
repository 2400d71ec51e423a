using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.SCADA
{
  /// <summary>
  /// Configuration of a PLC the server polls for SCADA tags.
  /// </summary>
  public class PLCConfig : ObjectBase
  {
    public PLCConfig() { }

    public PLCConfig(BinaryReader reader) { Deserialize(reader); }

    public override ObjectType ObjectType => ObjectType.PLC_Config;
  }

  /// <summary>
  /// A tag the server itself provides (not read from a PLC).
  /// </summary>
  public class SystemScadaTag : ScadaTagBase
  {
    public SystemScadaTag() { }

    public SystemScadaTag(BinaryReader reader) { Deserialize(reader); }

    public override ObjectType ObjectType => ObjectType.SystemScadaTag;

    public override System.Guid PlcGuid
    {
      get => System.Guid.Empty;
      set { }
    }
  }
}
