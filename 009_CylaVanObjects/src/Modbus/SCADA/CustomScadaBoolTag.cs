/*
 * A SCADA tag holding a boolean that raises a "Value" change notification on every set and is
 * serialized after the base tag fields.
 */
using CylaVan.Objects.Modbus.Scada;
using System.IO;

namespace CylaVan.Objects.Modbus.SCADA {
 public class CustomScadaBoolTag : CustomScadaTagBase{

   public CustomScadaBoolTag () {}


    private bool DefaultValue = false; 

    private bool m_Value;
    private bool Value
    {
      get { return m_Value; }
      set 
      {
        m_Value = value;
        OnPropertyChanged("Value");
       }
    }

    /// <summary>
    /// Sets Value back to false, the default, which also raises the notification.
    /// </summary>
    public void ResetToDeFault ()
    {
      Value = this.DefaultValue;
    }


    public override void Serialize (BinaryWriter writer)
    {
      base.Serialize(writer);
      writer.Write(Value);
    }

    public override void Deserialize (BinaryReader reader)
    {
      base.Deserialize(reader);
      Value = reader.ReadBoolean();
    }



 }
}
