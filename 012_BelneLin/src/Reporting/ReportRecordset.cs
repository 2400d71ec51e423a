using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using GALVETIX.Time;

namespace BelneLin.Reporting
{
    /// <summary>
    /// A named, typed column of a recordset, and the binary codec of its values.
    /// </summary>
    public class ReportDataColumn
    {
        public ReportDataColumn(string name, ReportColumnTypes type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; }
        public ReportColumnTypes Type { get; }

        public static Type GetSystemTypeFromReportType(ReportColumnTypes type)
        {
            switch (type)
            {
                case ReportColumnTypes.Boolean: return typeof(bool);
                case ReportColumnTypes.Integer: return typeof(int);
                case ReportColumnTypes.Short: return typeof(short);
                case ReportColumnTypes.Long: return typeof(long);
                case ReportColumnTypes.Byte: return typeof(byte);
                case ReportColumnTypes.Array: return typeof(byte[]);
                case ReportColumnTypes.Double: return typeof(double);
                case ReportColumnTypes.Datetime: return typeof(DateTimeEx);
                case ReportColumnTypes.TimeSpan: return typeof(TimeSpan);
                case ReportColumnTypes.Guid: return typeof(Guid);
                default: return typeof(string);
            }
        }

        /// <summary>
        /// The column type of a reader field; types without their own column type become String.
        /// </summary>
        public static ReportColumnTypes GetReportTypeFromSystemType(Type type)
        {
            if (type == typeof(bool)) return ReportColumnTypes.Boolean;
            if (type == typeof(int)) return ReportColumnTypes.Integer;
            if (type == typeof(short)) return ReportColumnTypes.Short;
            if (type == typeof(long)) return ReportColumnTypes.Long;
            if (type == typeof(byte)) return ReportColumnTypes.Byte;
            if (type == typeof(byte[])) return ReportColumnTypes.Array;
            if (type == typeof(double) || type == typeof(float) || type == typeof(decimal)) return ReportColumnTypes.Double;
            if (type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(DateTimeEx)) return ReportColumnTypes.Datetime;
            if (type == typeof(TimeSpan)) return ReportColumnTypes.TimeSpan;
            if (type == typeof(Guid)) return ReportColumnTypes.Guid;
            return ReportColumnTypes.String;
        }

        public static void WriteValue(BinaryWriter writer, ReportColumnTypes type, object value)
        {
            switch (type)
            {
                case ReportColumnTypes.Boolean: writer.Write(Convert.ToBoolean(value)); break;
                case ReportColumnTypes.Integer: writer.Write(Convert.ToInt32(value)); break;
                case ReportColumnTypes.Short: writer.Write(Convert.ToInt16(value)); break;
                case ReportColumnTypes.Long: writer.Write(Convert.ToInt64(value)); break;
                case ReportColumnTypes.Byte: writer.Write(Convert.ToByte(value)); break;
                case ReportColumnTypes.Double: writer.Write(Convert.ToDouble(value)); break;
                case ReportColumnTypes.TimeSpan: writer.Write(((TimeSpan)value).Ticks); break;
                case ReportColumnTypes.Guid: writer.Write(((Guid)value).ToByteArray()); break;
                case ReportColumnTypes.Datetime: writer.Write(value as DateTimeEx? ?? new DateTimeEx(value)); break;
                case ReportColumnTypes.Array:
                    var bytes = (byte[])value;
                    writer.Write(bytes.Length);
                    writer.Write(bytes);
                    break;
                default: writer.Write(Convert.ToString(value)); break;
            }
        }

        /// <summary>
        /// A date read back carries timeZone (when given) for its local time.
        /// </summary>
        public static object ReadValue(BinaryReader reader, ReportColumnTypes type, TimeZoneInfo timeZone)
        {
            switch (type)
            {
                case ReportColumnTypes.Boolean: return reader.ReadBoolean();
                case ReportColumnTypes.Integer: return reader.ReadInt32();
                case ReportColumnTypes.Short: return reader.ReadInt16();
                case ReportColumnTypes.Long: return reader.ReadInt64();
                case ReportColumnTypes.Byte: return reader.ReadByte();
                case ReportColumnTypes.Double: return reader.ReadDouble();
                case ReportColumnTypes.TimeSpan: return new TimeSpan(reader.ReadInt64());
                case ReportColumnTypes.Guid: return new Guid(reader.ReadBytes(16));
                case ReportColumnTypes.Array: return reader.ReadBytes(reader.ReadInt32());
                case ReportColumnTypes.Datetime:
                    DateTimeEx date = reader.ReadDateTimeEx();
                    if (timeZone != null)
                        date.TimeZone = timeZone;
                    return date;
                default: return reader.ReadString();
            }
        }
    }

    public class ReportRecordsetUnboundDataEventArgs : EventArgs
    {
        public ReportRecordsetUnboundDataEventArgs(ReportDataRecord record, string columnName)
        {
            Record = record;
            ColumnName = columnName;
        }

        public ReportDataRecord Record { get; }
        public string ColumnName { get; }

        /// <summary>
        /// What the handler gives the unbound column; null when nobody answers.
        /// </summary>
        public object Value { get; set; }
    }

    /// <summary>
    /// The columns of one result set of a report. Unbound columns have no stored value; each
    /// record asks the UnboundData handlers for them.
    /// </summary>
    public class ReportRecordset
    {
        public ReportRecordset(string name, ReportDataColumn[] columns)
        {
            Name = name;
            Columns = columns;
        }

        /// <summary>
        /// Takes the columns of the reader's current result set.
        /// </summary>
        public ReportRecordset(string name, IDataReader reader)
        {
            Name = name;
            Columns = new ReportDataColumn[reader.FieldCount];
            for (int i = 0; i < reader.FieldCount; i++)
                Columns[i] = new ReportDataColumn(reader.GetName(i), ReportDataColumn.GetReportTypeFromSystemType(reader.GetFieldType(i)));
        }

        public ReportRecordset(BinaryReader reader)
        {
            Name = reader.ReadString();
            Columns = new ReportDataColumn[reader.ReadInt32()];
            for (int i = 0; i < Columns.Length; i++)
                Columns[i] = new ReportDataColumn(reader.ReadString(), (ReportColumnTypes)reader.ReadByte());
        }

        public string Name { get; }
        public ReportDataColumn[] Columns { get; }
        public List<ReportDataColumn> UnboundColumns { get; } = new List<ReportDataColumn>();

        public event ReportRecordsetUnboundDataEventHandler UnboundData;

        /// <summary>
        /// The header: name, then each column's name and type.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Name);
            writer.Write(Columns.Length);
            foreach (ReportDataColumn column in Columns)
            {
                writer.Write(column.Name);
                writer.Write((byte)column.Type);
            }
        }

        internal object OnUnboundData(ReportDataRecord record, string name)
        {
            var args = new ReportRecordsetUnboundDataEventArgs(record, name);
            UnboundData?.Invoke(this, args);
            return args.Value;
        }
    }

    /// <summary>
    /// A report source on the server: it yields its recordsets and, for each, its records;
    /// Write puts the whole report into the messages a ReportClient reads.
    /// </summary>
    public abstract class ReportServer
    {
        protected abstract IEnumerable<ReportRecordset> GetRecordsets();

        protected abstract IEnumerable<ReportDataRecord> GetRecords(ReportRecordset recordset);

        /// <summary>
        /// Calls send once per recordset header, once per record and once for the result (true
        /// when all was read), in that order.
        /// </summary>
        public void Write(Action<ReportMessage, byte[]> send)
        {
            foreach (ReportRecordset recordset in GetRecordsets())
            {
                send(ReportMessage.Recordset, ToBytes(recordset.Serialize));
                foreach (ReportDataRecord record in GetRecords(recordset))
                    send(ReportMessage.Record, ToBytes(record.Serialize));
            }
            send(ReportMessage.Result, ToBytes(w => w.Write(true)));
        }

        private static byte[] ToBytes(Action<BinaryWriter> write)
        {
            using (var stream = new MemoryStream())
            {
                write(new BinaryWriter(stream));
                return stream.ToArray();
            }
        }
    }

    /// <summary>
    /// The three messages of a report (CommandEnum ReportQueryRecordset, ReportRecord,
    /// ReportResult).
    /// </summary>
    public enum ReportMessage
    {
        Recordset,
        Record,
        Result,
    }
}
