using System;
using System.Data.Common;
using GALVETIX.Time;

namespace BelneLin.Extensions
{
    /// <summary>
    /// Columns of a data reader by name.
    /// </summary>
    public static class DataReaderExtensions
    {
        public static int GetInt32(this DbDataReader reader, string name) => reader.GetInt32(reader.GetOrdinal(name));

        /// <summary>Null for a NULL column.</summary>
        public static string GetString(this DbDataReader reader, string name)
        {
            int ordinal = reader.GetOrdinal(name);
            return reader.IsDBNull(ordinal) ? null : reader.GetString(ordinal);
        }

        public static int? GetNullableInt32(this DbDataReader reader, string name)
        {
            int ordinal = reader.GetOrdinal(name);
            return reader.IsDBNull(ordinal) ? (int?)null : reader.GetInt32(ordinal);
        }

        /// <summary>A stored UTC time, or null for a NULL column.</summary>
        public static DateTimeEx? GetNullableDateTime(this DbDataReader reader, string name)
        {
            int ordinal = reader.GetOrdinal(name);
            return reader.IsDBNull(ordinal) ? (DateTimeEx?)null : new DateTimeEx(reader.GetDateTime(ordinal).Ticks, DateTimeExKind.Utc);
        }
    }
}
