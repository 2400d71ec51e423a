/*
 * A SCADA tag exposing a string through the base class's dynamic Value. It starts as "Text" and
 * reports the String data type, and serialization goes entirely through the base class.
 */
using System;
using CylaVan.Objects.Modbus.Scada;
using System.IO;

namespace CylaVan.Objects.Modbus.SCADA
{
  public class CustomScadaStringTag : CustomScadaTagBase
  {
    public CustomScadaStringTag() { }

    private string m_Value = "Text";
    public override dynamic Value
    {
      get { return m_Value; }
      set
      {
        // Assigning a dynamic to a string field converts at run time, so a non-string value such
        // as an int throws here.
        m_Value = value;
        OnPropertyChanged("Value");
      }
    }

    public void ChangeValue(string NewValue)
    {
      this.Value = NewValue;
    }

    public override CustomTagDataType type
    {
      get { return CustomTagDataType.String; }
    }

    public override void Serialize(BinaryWriter writer)
    {
      base.Serialize(writer);
    }

    public override void Deserialize(BinaryReader reader)
    {
      base.Deserialize(reader);
    }



  }
}
