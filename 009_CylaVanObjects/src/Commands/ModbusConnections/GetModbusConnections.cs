/*
 * Defines the request and response for fetching Modbus connection settings. The request carries no
 * payload beyond its command. The response carries a count-prefixed list of ModbusConfig entries,
 * written and read in the same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelneLin.Network;
using CylaVan.Objects.Modbus;
using BelneLin.Common;

namespace CylaVan.Objects.Commands.ModbusConnections {

  public class GetModbusConnectionsRequest : RequestBase {

    public override CommandEnum Command {
      get { return CommandEnum.GetModbusConnections; }
    }

    /// <summary>
    /// Writes nothing; the command value alone identifies the request.
    /// </summary>
    public override void Serialize(BinaryWriter writer) {
    }

    public override void Deserialize(BinaryReader reader) {
    }
  }

  public class GetModbusConnectionsResponse : ResponseBase {

    private readonly List<ModbusConfig> m_modbusConnections = new List<ModbusConfig>();

    public List<ModbusConfig> ModbusConnections {
      get {
        return m_modbusConnections;
      }
    }

    protected override void OnSerialize(BinaryWriter writer) {
      // Count goes first so the reader knows how many records follow, e.g. two configs give 2 and
      // then both records.
      writer.Write(m_modbusConnections.Count);
      foreach(ModbusConfig modbusConfig in m_modbusConnections) {
        modbusConfig.Serialize(writer);
      }
    }

    protected override void OnDeserialize(BinaryReader reader) {
      int count = reader.ReadInt32();
      // Cleared before filling, so reusing a response object replaces its entries rather than
      // appending to them.
      m_modbusConnections.Clear();
      for(int i = 0; i < count; i++) {
        m_modbusConnections.Add(new ModbusConfig(reader));
      }
    }
  }
}
