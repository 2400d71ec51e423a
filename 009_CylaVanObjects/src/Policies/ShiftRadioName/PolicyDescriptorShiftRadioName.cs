/*
 * Describes a system, static policy holding a form description string and a field index, saved
 * after the base data and a version byte. Its name is fixed to a resource string whatever is
 * assigned, and CreatePolicyInfo pairs it with a PolicyInfoShiftRadioName of the same ID.
 */
using System.IO;
using CylaVan.Objects.Devices;
using BelneLin;
using GALVETIX.Logger;
using GALVETIX.Lock;

namespace CylaVan.Objects.Policies.ShiftRadioName
{
  public class PolicyDescriptorShiftRadioName : PolicyDescriptorBase
  {
    #region Constants

    /// <summary>
    /// Written on save; Deserialize reads and discards it, so only this one layout is understood.
    /// </summary>
    private const byte C_VERSION = 1;

    #endregion

    #region Fields

    private string m_formDescription = string.Empty;
    private int m_fieldIndex = 0;

    #endregion

    #region Constructors

    public PolicyDescriptorShiftRadioName()
    {

    }

    public PolicyDescriptorShiftRadioName(BinaryReader reader)
      : base(reader)
    {

    }

    #endregion

    #region ObjectBase members

    /// <summary>
    /// Field order must match Deserialize: base data, version byte, description string, then the
    /// index as Int32.
    /// </summary>
    public override void Serialize(BinaryWriter writer)
    {
      using (LockManager.Lock((object)this))
      {
        //Заполняем данными базового класса
        base.Serialize(writer);

        //Версия
        writer.Write(C_VERSION);

        //Информационный параметр
        writer.Write(m_formDescription);

        //Параметр, модифицируемый политикой
        writer.Write(m_fieldIndex);
      }
    }

    public override void Deserialize(BinaryReader reader)
    {
      using (LockManager.Lock((object)this))
      {
        //Заполняем данными базового класса
        base.Deserialize(reader);

        this.Name = CylaVan.Objects.Properties.Resources.PolicyName_ShiftRadioName;

        //Версия
        reader.ReadByte();

        //Информационный параметр
        m_formDescription = reader.ReadString();

        //Параметр, модифицируемый политикой
        m_fieldIndex = reader.ReadInt32();
      }
    }

    #endregion

    #region PolicyDescriptorBase implementation

    public override PolicyInfoBase CreatePolicyInfo()
    {
      return new PolicyInfoShiftRadioName(this.ID);
    }

    #endregion

    #region Properties

    public override PolicyTypes PolicyType
    {
      get { return PolicyTypes.ShiftRadioName; }
    }

    public override bool IsSystem
    {
      get { return true; }
    }

    /// <summary>
    /// Unlike the other descriptors in this document, this one reports itself as static.
    /// </summary>
    public override bool IsStatic
    {
      get { return true; }
    }

    public override bool AlwaysStarted
    {
      get { return false; }
    }

    /// <summary>
    /// The getter always returns the resource name and the setter discards its value, so any
    /// assigned name has no effect.
    /// </summary>
    public override string Name
    {
      get
      {
        return CylaVan.Objects.Properties.Resources.PolicyName_ShiftRadioName;
      }
      set
      {
      }
    }

    public string FormDescription
    {
      get { return m_formDescription; }
      set { m_formDescription = value; }
    }

    public int FieldIndex
    {
      get { return m_fieldIndex; }
      set { m_fieldIndex = value; }
    }

    #endregion

  }
}
