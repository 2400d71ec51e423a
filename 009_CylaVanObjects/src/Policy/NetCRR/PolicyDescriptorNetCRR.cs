/*
 * Describes the NetCRR recorder policy: the recorder's address and port, a list of channels, and
 * station-to-channel associations. Serialize writes these after the base descriptor fields, and
 * Deserialize reads them back in the same order and rebuilds both lists. CreatePolicyInfo pairs
 * the descriptor with a PolicyInfoNetCRR that shares its ID. The overrides mark the policy as
 * system, not static and not always started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using BelneLin.Policies;

namespace CylaVan.Objects.Policy.NetCRR {
  [DataContract(IsReference=true), Serializable()]
  public class PolicyDescriptorNetCRR : PolicyDescriptorBase {

    private const byte C_VERSION = 1;

    private List<NetCRRChannel> m_channels = new List<NetCRRChannel>();
    private List<NetCRRChnlAssociation> m_chnlAssoc = new List<NetCRRChnlAssociation>();
    private String m_recorderIp = string.Empty;
    /// <summary>
    /// Port used until a setting or a deserialized value replaces it.
    /// </summary>
    private int m_recorderPort = 9094;

    //Constructors
    public PolicyDescriptorNetCRR() {
      Name = Properties.Resources.PolicyName_RecorderNetCRR;
    }
    public PolicyDescriptorNetCRR(BinaryReader reader) : base(reader) { }

    //Abstract methods
    public override PolicyInfoBase CreatePolicyInfo() {
      return new PolicyInfoNetCRR(ID);
    }

    public override PolicyTypes PolicyType {
      get { return PolicyTypes.RecorderNetCRR; }
    }

    public override Boolean IsSystem {
      get { return true; }
    }

    public override Boolean IsStatic {
      get { return false; }
    }

    public override Boolean AlwaysStarted {
      get { return false; }
    }

    public List<NetCRRChannel> Channels {
      get { return m_channels; }
      set { m_channels = value; }
    }

    public List<NetCRRChnlAssociation> ChnlAssoc {
      get { return m_chnlAssoc; }
      set { m_chnlAssoc = value; }
    }

    public string RecorderIP {
      get { return m_recorderIp; }
      set { m_recorderIp = value; }
    }

    public int RecorderPort {
      get { return m_recorderPort; }
      set { m_recorderPort = value; }
    }

    /// <summary>
    /// Layout after the base fields: IP string, port, channel count and channels, then association
    /// count and associations.
    /// </summary>
    public override void Serialize(BinaryWriter writer) {
      base.Serialize(writer);
      writer.Write(m_recorderIp);
      writer.Write(m_recorderPort);
      writer.Write(m_channels.Count);
      foreach(var ch in m_channels) {
        ch.Serialize(writer);
      }
      writer.Write(m_chnlAssoc.Count);
      foreach(var ch in m_chnlAssoc) {
        ch.Serialize(writer);
      }
    }

    public override void Deserialize(BinaryReader reader) {
      //Move the cursor past the base class attributes
      base.Deserialize(reader);
      //Store the policy derived class
      m_recorderIp = reader.ReadString();
      m_recorderPort = reader.ReadInt32();
      int count = reader.ReadInt32();
      // Both lists are cleared before refilling, so deserializing into a used descriptor replaces
      // its contents.
      m_channels.Clear();
      for(int i = 0; i < count; i++) {
        // Each channel is created empty and then filled by the Deserialize it inherits from
        // ObjectBase.
        var ch = new NetCRRChannel();
        ch.Deserialize(reader);
        m_channels.Add(ch);
      }
      count = reader.ReadInt32();
      m_chnlAssoc.Clear();
      for(int i = 0; i < count; i++) {
        var ch = new NetCRRChnlAssociation();
        ch.Deserialize(reader);
        m_chnlAssoc.Add(ch);
      }
    }
  }
}
