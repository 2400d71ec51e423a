/*
 * Holds the settings of one external connection (client or server role, port, remote address, text
 * encoding, message filtering, protocol and an enabled flag) and moves them through a binary
 * stream or XML attributes. The binary form is a fixed sequence that Serialize and Deserialize
 * must keep in the same order. The XML reader falls back to a default for each attribute that is
 * missing or unparsable. GetUsedPorts reports the port only for an enabled client using the text
 * protocol.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using CylaVan.Objects.Properties;
using BelneLin.Common;
using BelneLin.Status;

namespace CylaVan.Objects.ExternalConnections;

public sealed class ExternalConnectionConfig : ObjectBaseGuid
{
  public override ObjectType ObjectType => ObjectType.ExternalConnectionConfig;

  public bool IsServer { get; set; }
  public int Port { get; set; }
  public IPAddress RemoteAddress { get; set; } = IPAddress.Any;
  public TextEncoding TextEncoding { get; set; } = TextEncoding.UTF8;
  public int FilterSimilarMessages { get; set; }
  public string FilterPattern { get; set; } = string.Empty;
  public ExternalConnectionProtocol Protocol { get; set; }

  /// <summary>
  /// A new instance gets a fresh Guid, while the stream constructor reads the ID from the data
  /// instead.
  /// </summary>
  public ExternalConnectionConfig() => ID = Guid.NewGuid();

  public ExternalConnectionConfig(BinaryReader reader) => Deserialize(reader);

  public bool Enabled { get; set; }

  public IEnumerable<UsedPortInfo> GetUsedPorts()
  {
    // Yields nothing for a disabled connection, a non-text protocol or a server, so the sequence
    // has at most one entry.
    if (!Enabled || Protocol != ExternalConnectionProtocol.Text || IsServer)
      yield break;
    yield return new UsedPortInfo(
      Port, 1, ProtocolType.Tcp, string.Empty,
      Resources.ServiceType_ExcernalConnection + " '" + Name + "'", UsedPortInfo.PortShareModes.None);
  }

  /// <summary>
  /// Each field must be written in the same order that Deserialize reads it. The ID takes 16 raw
  /// bytes, and both enums are narrowed to a single byte, so their values must fit in 0 to 255.
  /// </summary>
  public override void Serialize(BinaryWriter writer)
  {
    writer.Write(ID.ToByteArray());
    writer.Write(Enabled);
    writer.Write(IsServer);
    writer.Write(Name);
    SerializeHelper.SerializeIPAddress(writer, RemoteAddress);
    writer.Write(Port);
    writer.Write((byte)TextEncoding);
    writer.Write(FilterSimilarMessages);
    writer.Write(FilterPattern);
    writer.Write((byte)Protocol);
  }

  public override void Deserialize(BinaryReader reader)
  {
    // Reads back the 16 bytes that Guid.ToByteArray produced in Serialize.
    ID = new Guid(reader.ReadBytes(16));
    Enabled = reader.ReadBoolean();
    IsServer = reader.ReadBoolean();
    Name = reader.ReadString();
    RemoteAddress = SerializeHelper.DeserializeIPAddress(reader);
    Port = reader.ReadInt32();
    TextEncoding = (TextEncoding)reader.ReadByte();
    FilterSimilarMessages = reader.ReadInt32();
    FilterPattern = reader.ReadString();
    Protocol = (ExternalConnectionProtocol)reader.ReadByte();
  }

  public void SerializeXml(XmlElement node)
  {
    XmlHelper.AppendAttribute(node.OwnerDocument, node, "id", ID.ToString());
    XmlHelper.AppendAttribute(node.OwnerDocument, node, "enabled", Enabled);
    XmlHelper.AppendAttribute(node.OwnerDocument, node, "isserver", IsServer);
    XmlHelper.AppendAttribute(node.OwnerDocument, node, "name", Name);
    XmlHelper.AppendAttribute(node.OwnerDocument, node, "remoteAddress", RemoteAddress.ToString());
    XmlHelper.AppendAttribute(node.OwnerDocument, node, "port", Port);
    XmlHelper.AppendAttribute(node.OwnerDocument, node, "encoding", TextEncoding.ToString());
    XmlHelper.AppendAttribute(node.OwnerDocument, node, "filterSimilarMessages", FilterSimilarMessages);
    XmlHelper.AppendAttribute(node.OwnerDocument, node, "filterPattern", FilterPattern);
    XmlHelper.AppendAttribute(node.OwnerDocument, node, "protocol", Protocol);
  }

  public void DeserializeXml(XmlElement node)
  {
    var id = XmlHelper.GetAttributeValue(node, "id", string.Empty);
    // A missing or malformed id gets a new Guid, so importing the same bad node twice yields two
    // different IDs.
    ID = Guid.TryParse(id, out var guid) ? guid : Guid.NewGuid();
    // The result is true only when the attribute parses as true, and it is false when the
    // attribute is absent or invalid.
    Enabled = bool.TryParse(XmlHelper.GetAttributeValue(node, "enabled"), out var enabled) && enabled;
    IsServer = bool.TryParse(XmlHelper.GetAttributeValue(node, "isserver"), out var server) && server;
    Name = XmlHelper.GetAttributeValue(node, "name", string.Empty);
    var remoteAddress = XmlHelper.GetAttributeValue(node, "remoteAddress", RemoteAddress.ToString());
    // An absent or unparsable address keeps the current value, which is IPAddress.Any on a new
    // instance.
    RemoteAddress = IPAddress.TryParse(remoteAddress, out var ipAddress) ? ipAddress : RemoteAddress;
    Port = int.TryParse(XmlHelper.GetAttributeValue(node, "port"), out var port) ? port : 0;
    // Enum.TryParse also accepts numeric strings. An unparsable value leaves the current encoding,
    // UTF8 by default, in place.
    if (Enum.TryParse(XmlHelper.GetAttributeValue(node, "encoding", TextEncoding.ToString()), out TextEncoding encoding))
      TextEncoding = encoding;
    FilterSimilarMessages = int.TryParse(XmlHelper.GetAttributeValue(node, "filterSimilarMessages"), out var filter) ? filter : 0;
    FilterPattern = XmlHelper.GetAttributeValue(node, "filterPattern", string.Empty);
    var protocol = XmlHelper.GetAttributeValue(node, "protocol", ExternalConnectionProtocol.Text.ToString());
    // The protocol falls back to Text when the attribute is missing or unknown.
    Protocol = Enum.TryParse(protocol, out ExternalConnectionProtocol extProtocol) ? extProtocol : ExternalConnectionProtocol.Text;
  }
}
