/*
 * A SCADA tag holding an integer that raises a change notification on every set and is written as
 * a 32-bit value after the base tag fields.
 */
using CylaVan.Objects.Modbus.Scada;
using System.IO;

namespace CylaVan.Objects.Modbus.SCADA
{
  public class CustomScadaIntTag : CustomScadaTagBase
  {

    public CustomScadaIntTag() { }

    private int m_Value;
    private int Value
    {
      get { return m_Value; }
      set
      {
        m_Value = value;
        OnPropertyChanged("Value");
      }
    }

    /// <summary>
    /// Adds delta to the current value, e.g. 5 with delta 3 becomes 8.
    /// </summary>
    public void IncreaseValue(int delta)
    {
      Value = Value + delta;
    }

    public void ChangeValue(int delta)
    {
      // Replaces the value outright with the argument.
      Value = delta;
    }

    public override void Serialize(BinaryWriter writer)
    {
      base.Serialize(writer);
      writer.Write(Value);
    }

    public override void Deserialize(BinaryReader reader)
    {
      base.Deserialize(reader);
      Value = reader.ReadInt32();


    }




  }
}
