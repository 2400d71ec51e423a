/*
 * Describes one client registered with a server and carries it across a binary stream. The
 * description covers its identity, role ids, permissions, host and user names, addresses,
 * connection type, state and video flag. Serialize and Deserialize share one fixed field order, so
 * both must change together, or every later field is read from the wrong offset. Update copies
 * another instance into this one in place, so code that already holds this object sees the new
 * values.
 */
using System;
using System.IO;
using System.Net;
using BelneLin.Common;

namespace CylaVan.Objects.Users
{
    public class RegisteredClient : ObjectBase
    {
        public override ObjectType       ObjectType  { get { return ObjectType.RegisteredClient; } }

        private Guid                     m_serverId            = Guid.Empty;
        private Guid                     m_clientGuid          = System.Guid.Empty;
        private ClientConnectionType     m_clientConnectionType = ClientConnectionType.Dispatcher;
        public Guid                     ServerId { get { return m_serverId; } set { m_serverId = value; } }
        public Guid                     ClientGuid { get { return m_clientGuid; } set { m_clientGuid = value; } }
        public ClientConnectionType     clientConnectionType { get { return m_clientConnectionType; } set { m_clientConnectionType = value; } }
        /// <summary>
        /// The property is getter-only, so Deserialize and Update refill this same Permissions
        /// instance rather than replacing it.
        /// </summary>
        public Permissions              Permissions { get; } = new Permissions();
        private int                     m_userId              = 0;
        public int                      UserId { get { return m_userId; } set { m_userId = value; } }
        private int                     m_roleDispatchId      = 0;
        public int                      RoleDispatchId { get { return m_roleDispatchId; } set { m_roleDispatchId = value; } }
        private int                     m_roleAdminId         = 0;
        public int                      RoleAdminId { get { return m_roleAdminId; } set { m_roleAdminId = value; } }
        private int                     m_roleAccessId        = 0;
        public int                      RoleAccessId { get { return m_roleAccessId; } set { m_roleAccessId = value; } }
        private string                  m_caption             = string.Empty;
        public string                   Caption { get { return m_caption; } set { m_caption = value; } }
        /// <summary>
        /// The setter is internal, so outside this assembly Admin changes only through Deserialize
        /// or Update.
        /// </summary>
        public bool                     Admin { get; internal set; }
        private string                  m_hostName            = string.Empty;
        public string                   HostName { get { return m_hostName; } set { m_hostName = value; } }
        private string                  m_userName            = string.Empty;
        public string                   UserName { get { return m_userName; } set { m_userName = value; } }
        private IPAddress               m_address             = IPAddress.None;
        public IPAddress                Address { get { return m_address; } set { m_address = value; } }
        private IPAddress               m_webAddress          = IPAddress.None;
        public IPAddress                WebAddress { get { return m_webAddress; } set { m_webAddress = value; } }
        private bool                    m_isExtern            = false;
        public bool                     IsExtern { get { return m_isExtern; } set { m_isExtern = value; } }
        private DispatcherStates        m_state               = DispatcherStates.Active;
        public DispatcherStates         State { get { return m_state; } set { m_state = value; } }
        
        private bool                    m_allowVideo          = false;
        public bool                     AllowVideo { get { return m_allowVideo; } set { m_allowVideo = value; } }
        /// <summary>
        /// Reads every field at once, so the reader must be positioned at the start of a record
        /// written by Serialize.
        /// </summary>
        public RegisteredClient(BinaryReader reader)
            : base()
        {
            this.Deserialize(reader);
        }
        public RegisteredClient()
        {
            this.m_caption = string.Empty;
        }
        /// <summary>
        /// Layout: ID, client GUID, caption, Admin, user id, three role ids, permissions, host
        /// name, user name, address, extern flag, server GUID, connection type byte, web address,
        /// state byte, video flag. Deserialize reads them in exactly this order.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            // The overridden serializeId writes the client GUID right after the int ID, so the
            // identity pair leads every record.
            this.serializeId(writer);
            writer.Write(m_caption);
            writer.Write(Admin);
            writer.Write(m_userId);
            writer.Write(m_roleDispatchId);
            writer.Write(m_roleAdminId);
            writer.Write(m_roleAccessId);
            this.serializePermissions(writer);
            writer.Write(m_hostName);
            writer.Write(m_userName);
            SerializeHelper.SerializeIPAddress(writer, m_address);
            writer.Write(m_isExtern);
            // Exactly 16 raw bytes, matched by ReadBytes(16) in Deserialize.
            writer.Write(m_serverId.ToByteArray());
            // The cast keeps only the enum's low byte. Deserialize casts that byte straight back
            // to the enum.
            writer.Write((byte)m_clientConnectionType);
            SerializeHelper.SerializeIPAddress(writer, m_webAddress);
            writer.Write((byte)m_state);
            writer.Write(m_allowVideo);
        }

        /// <summary>
        /// Writes the int ID and then the 16-byte client GUID. deserializeId reads them back in the
        /// same order.
        /// </summary>
        protected override void serializeId(BinaryWriter writer)
        {
            writer.Write(ID);
            writer.Write(m_clientGuid.ToByteArray());
        }
        private void serializePermissions(BinaryWriter writer)
        {
            Permissions.Serialize(writer, this.Permissions.GetPermissions(true, true, true));
        }

        /// <summary>
        /// BinaryReader throws EndOfStreamException when a string, bool or int runs past the end of
        /// a truncated record.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            this.deserializeId(reader);
            m_caption = reader.ReadString();
            Admin = reader.ReadBoolean();
            m_userId = reader.ReadInt32();
            m_roleDispatchId = reader.ReadInt32();
            m_roleAdminId = reader.ReadInt32();
            m_roleAccessId = reader.ReadInt32();
            this.deserializePermissions(reader);
            m_hostName = reader.ReadString();
            m_userName = reader.ReadString();
            m_address = SerializeHelper.DeserializeIPAddress(reader);
            m_isExtern = reader.ReadBoolean();
            // A short stream makes ReadBytes return fewer than 16 bytes, and the Guid constructor
            // then throws ArgumentException.
            m_serverId = new Guid(reader.ReadBytes(16));
            m_clientConnectionType = (ClientConnectionType)reader.ReadByte();
            m_webAddress = SerializeHelper.DeserializeIPAddress(reader);
            // The value is not checked against the defined DispatcherStates members.
            m_state = (DispatcherStates)reader.ReadByte();
            m_allowVideo = reader.ReadBoolean();
        }

        protected override void deserializeId(BinaryReader reader)
        {
            ID = reader.ReadInt32();
            m_clientGuid = new Guid(reader.ReadBytes(16));
        }
        /// <summary>
        /// Reads the permission set into a temporary and then loads it into the existing
        /// Permissions object, keeping that object's identity.
        /// </summary>
        private void deserializePermissions(BinaryReader reader)
        {
            var e = Permissions.Deserialize(reader);
            this.Permissions.SetPermissions(e);
        }
        
        public bool TestActionAllow( Permission action)
        {
            return this.Permissions.TestPermission(action);
        }
        /// <summary>
        /// Copies each field this class declares from source. If source is null or not a
        /// RegisteredClient, the `as` cast yields null and ArgumentException is thrown.
        /// </summary>
        public override void Update(IObjectBase<int> source)
        {
            RegisteredClient src = source as RegisteredClient;
            if (src != null)
            {
                ID = src.ID;
                m_clientGuid = src.ClientGuid;
                m_caption = src.Caption;
                Admin = src.Admin;
                m_userId = src.UserId;
                m_roleDispatchId = src.RoleDispatchId;
                m_roleAdminId = src.RoleAdminId;
                m_roleAccessId = src.RoleAccessId;
                // Copy fills the existing Permissions instance, since the property cannot be
                // reassigned.
                Permissions.Copy(src.Permissions);
                m_hostName = src.HostName;
                m_userName = src.UserName;
                m_address = src.Address;
                m_isExtern = src.IsExtern;
                m_clientConnectionType = src.clientConnectionType;
                m_webAddress = src.WebAddress;
                m_serverId = src.ServerId;
                // State and video flag are read through src's private fields, which C# allows
                // within the same class.
                m_state = src.m_state;
                m_allowVideo = src.m_allowVideo;
            }
            else
                throw new ArgumentException();
        }

        /// <summary>
        /// A default-constructed client returns an empty string here, because the caption starts
        /// empty.
        /// </summary>
        public override string ToString()
        {
            return Caption;
        }

        /// <summary>
        /// For example, ID 5 with caption "Desk" gives "Id=5, Caption=Desk".
        /// </summary>
        public override string Dump()
        {
            return "Id=" + ID.ToString() + ", Caption=" + Caption;
        }
    }
}
