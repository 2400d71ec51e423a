using System;
using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.Alarms
{
  /// <summary>
  /// An alarm raised by an escalation rule; it stays until it is handled or reset.
  /// </summary>
  public class EscalationAlarm : ObjectBase<Guid>
  {
    public EscalationAlarm() { }

    public EscalationAlarm(BinaryReader reader) { Deserialize(reader); }

    public override ObjectType ObjectType => ObjectType.EscalationAlarm;

    protected override void serializeId(BinaryWriter writer) => writer.Write(ID.ToByteArray());

    protected override void deserializeId(BinaryReader reader) => ID = new Guid(reader.ReadBytes(16));
  }
}
