/*
 * Extension methods that route BinaryReader, BinaryWriter and DbDataReader calls to DateTimeEx's
 * own binary and database serializers, and add SQL Server parameters carrying ServerDateTime.
 */
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;

namespace GALVETIX.Time
{
    public static class DateTimeExExtensions
    {
        public static DateTimeEx ReadDateTimeEx(
            this BinaryReader reader,
            bool ignoreServerOffset = false)
        {
            // Passing true keeps the stored offset even when ServerMode is on.
            return DateTimeEx.Deserialize(reader, ignoreServerOffset);
        }

        public static void Write(this BinaryWriter writer, DateTimeEx date)
        {
            date.Serialize(writer);
        }

        public static DateTimeEx GetDateTimeEx(this DbDataReader reader, string name)
        {
            return DateTimeEx.Deserialize(reader, name);
        }

        public static void AddToSqlParameters(this DateTimeEx dte, SqlParameterCollection prms, string name)
        {
            prms.Add(new SqlParameter(name, dte.ServerDateTime));
        }

        public static void AddToSqlParameters(this DateTimeEx? dte, SqlParameterCollection prms, string name)
        {
            // A null value is sent as DBNull; otherwise the DateTimeOffset keeps the stored
            // Offset.
            prms.Add(new SqlParameter(name, dte == null ? System.DBNull.Value : (object)dte.Value.ServerDateTime));
        }
    }
}
