/*
 * Stores one IP camera: its name, description, URI, credentials and delivery method. The
 * configuration travels through three routes: a binary stream, a database command and reader, and
 * XML attributes. The password goes through PasswordSerializer in the binary form and is encrypted
 * with an ICrypter for the database and XML forms. The binary methods and the command serializer
 * hold a LockManager lock on the instance while they copy fields. The import/export attributes
 * mark which properties can be transferred and how they are checked.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Xml;
using CylaVan.Objects.ImportExport.Attributes;
using CylaVan.Objects.LogicalGroups;
using CylaVan.Objects.Properties;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Network;

namespace CylaVan.Objects.IpCameras;

[TransferableClass(typeof(Resources), "IpCameras", ObjectType.IpCameraConfig)]
public class IpCameraConfig : ObjectBase, ISaveableToDatabase
{
  public override ObjectType ObjectType => ObjectType.IpCameraConfig;

  [StringImportExport("Name", 50, AllowEmpty = false, RequiredProperty = true, Unique = true)]
  public override string Name
  {
    get => base.Name;
    set => base.Name = value;
  }

  [StringImportExport("Description", 200)]
  public override string Description
  {
    get => base.Description;
    set => base.Description = value;
  }

  [LogicalGroupsImportExport("Logical Groups", IgnoreIfCompoundObject = true, Visible = false)]
  public override List<LogicalGroup> LogicalGroups => [];

  [StringImportExport("Uri", 200, RequiredProperty = true)]
  public string Uri { get; set; } = string.Empty;

  [StringImportExport("UserName", 50)]
  public string UserName { get; set; } = string.Empty;

  [PasswordImportExport("Password", 50)]
  public string Password { get; set; } = string.Empty;

  [EnumImportExport("Protocol", typeof(EnumTransform<DeliveryMethod>))]
  public DeliveryMethod Protocol { get; set; } = DeliveryMethod.TcpInterleave;

  public IpCameraConfig() { }

  public IpCameraConfig(BinaryReader reader) => Deserialize(reader);

  public IpCameraConfig(DbDataReader reader, ICrypter crypter) => Deserialize(reader, crypter);

  /// <summary>
  /// The base fields come first, followed by these four, in the exact order that
  /// Deserialize(BinaryReader) reads them.
  /// </summary>
  public override void Serialize(BinaryWriter writer)
  {
    using var _ = LockManager.Lock(this);
    base.Serialize(writer);
    writer.Write(Uri);
    writer.Write(UserName);
    PasswordSerializer.Instance.Serialize(writer, Password);
    writer.Write((byte)Protocol);
  }

  public override void Deserialize(BinaryReader reader)
  {
    using var _ = LockManager.Lock(this);
    base.Deserialize(reader);
    Uri = reader.ReadString();
    UserName = reader.ReadString();
    Password = PasswordSerializer.Instance.Deserialize(reader);
    Protocol = (DeliveryMethod)reader.ReadByte();
  }

  public void Serialize(TrboCommand cmd, ICrypter crypter)
  {
    using var _ = LockManager.Lock(this);
    // Existing parameters are cleared first, so the same command can be reused for several cameras
    // without stale values.
    cmd.RemoveParameters();
    cmd.AddParameter("id", ID);
    cmd.AddParameter("name", Name);
    cmd.AddParameter("description", Description);
    cmd.AddParameter("uri", Uri);
    cmd.AddParameter("userName", UserName);
    // The password is stored encrypted, and Deserialize(DbDataReader, ICrypter) decrypts the same
    // column with the matching crypter.
    cmd.AddParameter("password", crypter.Encrypt(Password));
    cmd.AddParameter("protocol", Protocol);
  }

  /// <summary>
  /// Expects columns named id, name, description, uri, userName, password and protocol. GetOrdinal
  /// throws if any of them is missing.
  /// </summary>
  public void Deserialize(DbDataReader reader, ICrypter crypter)
  {
    ID = reader.GetInt32(reader.GetOrdinal("id"));
    Name = reader.GetString(reader.GetOrdinal("name"));
    Description = reader.GetString(reader.GetOrdinal("description"));
    Uri = reader.GetString(reader.GetOrdinal("uri"));
    UserName = reader.GetString(reader.GetOrdinal("userName"));
    Password = crypter.Decrypt(reader.GetString(reader.GetOrdinal("password")));
    Protocol = (DeliveryMethod)reader.GetByte(reader.GetOrdinal("protocol"));
  }

  /// <summary>
  /// The id and description are not written, so DeserializeXml leaves those two properties as they
  /// already are on the instance.
  /// </summary>
  public void SerializeXml(XmlElement node, ICrypter crypter)
  {
    XmlHelper.AppendAttribute(node.OwnerDocument, node, "name", Name);
    XmlHelper.AppendAttribute(node.OwnerDocument, node, "uri", Uri);
    XmlHelper.AppendAttribute(node.OwnerDocument, node, "userName", UserName);
    XmlHelper.AppendAttribute(node.OwnerDocument, node, "password", crypter.Encrypt(Password));
    XmlHelper.AppendAttribute(node.OwnerDocument, node, "deliveryMethod", Protocol);
  }

  public void DeserializeXml(XmlElement node, ICrypter crypter)
  {
    Name = XmlHelper.GetAttributeValue(node, "name", string.Empty);
    Uri = XmlHelper.GetAttributeValue(node, "uri", string.Empty);
    UserName = XmlHelper.GetAttributeValue(node, "userName", string.Empty);
    Password = crypter.Decrypt(XmlHelper.GetAttributeValue(node, "password", string.Empty));
    // The XML attribute is named deliveryMethod rather than protocol. If it cannot be parsed, the
    // current Protocol is kept, which is TcpInterleave by default.
    if (Enum.TryParse(XmlHelper.GetAttributeValue(node, "deliveryMethod", Protocol.ToString()), out DeliveryMethod deliveryMethod))
      Protocol = deliveryMethod;
  }

  public override string ToString() => Name;

  /// <summary>
  /// These overloads use the shared Settings.Crypter, so data written with one overload must be
  /// read with the same crypter.
  /// </summary>
  public void Serialize(TrboCommand cmd) => Serialize(cmd, Settings.Crypter);

  public void Deserialize(DbDataReader reader) => Deserialize(reader, Settings.Crypter);
}
