/*
 * Links a station id to a channel number and stores both in binary as a string followed by a
 * 32-bit integer; Deserialize must read them in that same order.
 */
using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.Policy.NetCRR {
  public class NetCRRChnlAssociation {

    private int m_chnl;
    private string m_stationId = string.Empty;

    public int Channel {
      get { return m_chnl; }
      set { m_chnl = value; }
    }

    public string StationID {
      get { return m_stationId; }
      set { m_stationId = value; }
    }

    /// <summary>
    /// Used before Deserialize; leaves an empty station id and channel 0.
    /// </summary>
    public NetCRRChnlAssociation() {}
    public NetCRRChnlAssociation(string stationId, int chnl) {
      m_stationId = stationId;
      m_chnl = chnl;
    }

    public void Serialize(BinaryWriter writer) {
      writer.Write(m_stationId);
      writer.Write(m_chnl);
    }

    public void Deserialize(BinaryReader reader) {
      m_stationId = reader.ReadString();
      m_chnl = reader.ReadInt32();
    }
  }
}
