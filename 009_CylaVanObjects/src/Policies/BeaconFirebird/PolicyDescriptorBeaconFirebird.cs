/*
 * Describes a system policy set up by Firebird connection parameters, a timeout in seconds and an
 * imported flag, and saves them to a binary stream. Serialize writes the base data, a version
 * byte, the timeout, the connection parameters and the flag, and Deserialize reads them back in
 * the same order. The reader constructor calls Deserialize directly, and CreatePolicyInfo pairs
 * each descriptor with a PolicyInfoBeaconFirebird carrying the same ID.
 */
using System;
using System.IO;
using CylaVan.Objects.Commands.BeaconFirebird;

namespace CylaVan.Objects.Policies.BeaconFirebird
{
  /// <summary> Описание политики, которая подтверждает получение Маяком Firebird-сообщения</summary>
  public sealed class PolicyDescriptorBeaconFirebird : PolicyDescriptorBase
  {
    #region Constants

    /// <summary>
    /// Written on save but skipped on load, so every stream is read as this one layout whatever its
    /// version byte holds.
    /// </summary>
    private const byte C_VERSION = 1;

    #endregion

    #region Fields

    private FirebirdConnectionParams m_connectionParams = new FirebirdConnectionParams();
    private uint m_timeoutSec = 10;

    #endregion

    #region Constructors

    public PolicyDescriptorBeaconFirebird()
    {
      Name = CylaVan.Objects.Properties.Resources.PolicyName_BeaconFirebird;
    }

    public PolicyDescriptorBeaconFirebird(BinaryReader reader)
    {
      Deserialize(reader);
    }

    #endregion

    #region FirebirdConnectionParams Members

    public FirebirdConnectionParams ConnectionParams
    {
      get { return m_connectionParams; }
      set { m_connectionParams = value; }
    }

    public uint TimeoutSec
    {
      get { return m_timeoutSec; }
      set { m_timeoutSec = value; }
    }

    public bool Imported { get; set; }

    #endregion

    #region Implementation of PolicyDescriptorBase

    public override PolicyInfoBase CreatePolicyInfo()
    {
      return new PolicyInfoBeaconFirebird(ID);
    }

    public override PolicyTypes PolicyType
    {
      get { return PolicyTypes.BeaconFirebird; }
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

    #region Implementation of Serializable

    public override void Serialize(BinaryWriter writer)
    {
      base.Serialize(writer);
      writer.Write(C_VERSION);
      writer.Write(m_timeoutSec);
      m_connectionParams.Serialize(writer);
      writer.Write(this.Imported);
    }

    public override void Deserialize(BinaryReader reader)
    {
      base.Deserialize(reader);
      reader.ReadByte();
      m_timeoutSec = reader.ReadUInt32();
      // Reads into the existing instance instead of replacing it, so a reference taken earlier
      // from ConnectionParams sees the loaded values; the field initializer makes sure the
      // instance exists when the reader constructor runs.
      m_connectionParams.Deserialize(reader);
      this.Imported = reader.ReadBoolean();
    }

    #endregion
  }
}
