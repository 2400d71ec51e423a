using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;

namespace GALVETIX.Map.OsmDatabase.Engine
{
    /// <summary>
    /// Access to the OSM engine database (SQL Server: Nodes, Ways, Relations and their tag and member
    /// tables). The map engine that opens it is not among the parts: whoever holds its connection
    /// string sets EngineDatabase before importing.
    /// </summary>
    public static class OsmDataEngine
    {
        public static EngineDatabase EngineDatabase { get; set; }

        /// <summary>
        /// Yields the reader once per row; it is closed when the enumeration ends.
        /// </summary>
        public static IEnumerable<DbDataReader> ExecuteReader(string sql, DbConnection connection)
        {
            using (DbCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText = sql;
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        yield return reader;
                    }
                }
            }
        }

        public static int ExecuteNonQuery(string sql, DbConnection connection)
        {
            using (DbCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText = sql;
                return cmd.ExecuteNonQuery();
            }
        }
    }

    public class EngineDatabase
    {
        public EngineDatabase(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }

        /// <summary>
        /// A new, closed connection; the caller opens and disposes it.
        /// </summary>
        public DbConnection GetConnection()
        {
            return new SqlConnection(ConnectionString);
        }
    }
}
