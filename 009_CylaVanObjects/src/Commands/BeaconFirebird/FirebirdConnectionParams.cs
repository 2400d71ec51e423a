/*
 * Holds the settings needed to reach a Firebird database (database, data source host, user,
 * password and port) and writes them to or reads them from a binary stream. The import and
 * test-connection requests embed one of these and hand their wire format to Serialize and
 * Deserialize, so the field order here is part of those messages' layout.
 */
using System.IO;
using BelneLin.Helpers;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.BeaconFirebird
{
    public class FirebirdConnectionParams
    {
        string m_database = string.Empty;
        /// <summary>
        /// These defaults point at a local server on port 3050, Firebird's usual port. The
        /// parameterless constructor keeps them.
        /// </summary>
        string m_datasource = @"localhost";
        string m_user = "SYSDBA";
        string m_password = "masterkey";
        ushort m_port = 3050;

        public FirebirdConnectionParams()
        {
        }

        public FirebirdConnectionParams(string database, string datasource, string user, string password, ushort port)
        {
            m_database = database;
            m_datasource = datasource;
            m_user = user;
            m_password = password;
            m_port = port;
        }

        public string Database
        {
            get { return m_database; }
            set { m_database = value; }
        }

        public string Datasource
        {
            get { return m_datasource; }
            set { m_datasource = value; }
        }

        public string User
        {
            get { return m_user; }
            set { m_user = value; }
        }

        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        public ushort Port
        {
            get { return m_port; }
            set { m_port = value; }
        }

        /// <summary>
        /// Fields are written in a fixed order, and Deserialize reads them back in that same order.
        /// BinaryWriter length-prefixes each string, and the port takes two bytes.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(m_database);
            writer.Write(m_datasource);
            writer.Write(m_user);
            // The password goes through the shared PasswordSerializer instance instead of a plain
            // string write, so it must be read back with the matching PasswordSerializer
            // Deserialize call.
            PasswordSerializer.Instance.Serialize(writer, m_password);
            writer.Write(m_port);
        }

        public void Deserialize(BinaryReader reader)
        {
            m_database = reader.ReadString();
            m_datasource = reader.ReadString();
            m_user = reader.ReadString();
            m_password = PasswordSerializer.Instance.Deserialize(reader);
            m_port = reader.ReadUInt16();
        }
    }
}
