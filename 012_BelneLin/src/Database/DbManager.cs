using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using BelneLin.Common;

namespace BelneLin.Database
{
    /// <summary>
    /// A SQL Server command with its parameters. It opens its connection on execution; a
    /// connection it created itself is closed again when the command (or its reader) is done.
    /// </summary>
    public class TrboCommand : IDisposable
    {
        private readonly SqlCommand m_command;
        private readonly bool m_ownsConnection;
        private DbDataReader m_reader;

        public TrboCommand(SqlConnection connection, bool ownsConnection)
        {
            m_command = connection.CreateCommand();
            m_ownsConnection = ownsConnection;
        }

        /// <summary>
        /// Lets helpers that add parameters to a DbCommand (DateTimeEx.Serialize...) fill this one.
        /// </summary>
        public static implicit operator DbCommand(TrboCommand command) => command.m_command;

        public string CommandText { get => m_command.CommandText; set => m_command.CommandText = value; }
        public CommandType CommandType { get => m_command.CommandType; set => m_command.CommandType = value; }
        public DbParameterCollection Parameters => m_command.Parameters;
        public SqlTransaction Transaction { get => m_command.Transaction; set => m_command.Transaction = value; }

        /// <summary>
        /// Seconds; 0 waits without limit.
        /// </summary>
        public int Timeout { get => m_command.CommandTimeout; set => m_command.CommandTimeout = value; }

        /// <summary>
        /// A name without '@' gets one; null becomes DBNull.
        /// </summary>
        public void AddParameter(string name, object value)
        {
            m_command.Parameters.AddWithValue(ParameterName(name), value ?? DBNull.Value);
        }

        public void AddParameter(string name, SqlDbType type, object value)
        {
            m_command.Parameters.Add(ParameterName(name), type).Value = value ?? DBNull.Value;
        }

        public void SetParameter(string name, object value)
        {
            string parameterName = ParameterName(name);
            if (m_command.Parameters.Contains(parameterName))
                m_command.Parameters[parameterName].Value = value ?? DBNull.Value;
            else
                AddParameter(name, value);
        }

        public void RemoveParameters() => m_command.Parameters.Clear();

        private static string ParameterName(string name) => name.StartsWith("@") ? name : "@" + name;

        public DbDataReader ExecuteReader()
        {
            Open();
            m_reader = m_command.ExecuteReader();
            return m_reader;
        }

        public void CloseReader()
        {
            m_reader?.Close();
            m_reader = null;
            Release();
        }

        public object ExecuteScalar()
        {
            Open();
            try { return m_command.ExecuteScalar(); }
            finally { Release(); }
        }

        public int ExecuteNonQuery()
        {
            Open();
            try { return m_command.ExecuteNonQuery(); }
            finally { Release(); }
        }

        private void Open()
        {
            if (m_command.Connection.State == ConnectionState.Closed)
                m_command.Connection.Open();
        }

        private void Release()
        {
            if (m_ownsConnection && m_reader == null)
                m_command.Connection.Close();
        }

        public void Dispose()
        {
            CloseReader();
            m_command.Dispose();
            if (m_ownsConnection)
                m_command.Connection.Dispose();
        }
    }

    /// <summary>
    /// Makes connections and commands for the SQL Server database that DbProperties describes.
    /// </summary>
    public class DbManager
    {
        public DbManager(DbProperties properties)
        {
            Properties = properties;
        }

        public DbProperties Properties { get; }

        public DbConnection CreateConnection() => new SqlConnection(Properties.ConnectionString);

        public bool CheckConnection(out string errorMessage)
        {
            try
            {
                using (var connection = CreateConnection())
                    connection.Open();
                errorMessage = string.Empty;
                return true;
            }
            catch (Exception ex) when (ex is DbException || ex is InvalidOperationException || ex is ArgumentException)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// A command on a connection of its own, closed when the command is done.
        /// </summary>
        public TrboCommand CreateCommand() => new TrboCommand((SqlConnection)CreateConnection(), true);

        public TrboCommand CreateCommand(DbConnection connection) => new TrboCommand((SqlConnection)connection, false);
    }

    /// <summary>
    /// Name and server version of a database.
    /// </summary>
    public class DbInfo : ISerializableObject
    {
        public DbInfo() { }

        public DbInfo(BinaryReader reader) => Deserialize(reader);

        public string Name { get; set; } = string.Empty;
        public string ServerVersion { get; set; } = string.Empty;

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Name ?? string.Empty);
            writer.Write(ServerVersion ?? string.Empty);
        }

        public void Deserialize(BinaryReader reader)
        {
            Name = reader.ReadString();
            ServerVersion = reader.ReadString();
        }
    }

    public class TableColumnInfo
    {
        public string Name { get; set; } = string.Empty;
        public string DataType { get; set; } = string.Empty;
        public bool IsNullable { get; set; } = true;
    }

    /// <summary>
    /// A table: its name, its columns and how many rows it holds.
    /// </summary>
    public class TableInfo : ISerializableObject
    {
        public string Name { get; set; } = string.Empty;
        public List<TableColumnInfo> Columns { get; } = new List<TableColumnInfo>();
        public long RowCount { get; set; }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Name ?? string.Empty);
            writer.Write(RowCount);
            writer.Write(Columns.Count);
            foreach (TableColumnInfo column in Columns)
            {
                writer.Write(column.Name ?? string.Empty);
                writer.Write(column.DataType ?? string.Empty);
                writer.Write(column.IsNullable);
            }
        }

        public void Deserialize(BinaryReader reader)
        {
            Name = reader.ReadString();
            RowCount = reader.ReadInt64();
            Columns.Clear();
            for (int i = reader.ReadInt32(); i > 0; i--)
                Columns.Add(new TableColumnInfo { Name = reader.ReadString(), DataType = reader.ReadString(), IsNullable = reader.ReadBoolean() });
        }
    }
}
