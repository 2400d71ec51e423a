/*
 * Holds one row of report values as an object array that lines up by position with the columns of
 * its ReportRecordset. The row can be filled from loose values, a DataRow, an open data reader or
 * a binary stream. Reads by name go through the string indexer, which falls back to the
 * recordset's OnUnboundData for names that are not bound columns. The property descriptors and the
 * IDataRecord members all route through that same indexer. Serialize and Deserialize write and
 * read a null bitmap followed by the non-null values in column order, so both sides need a
 * recordset with the same columns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using BelneLin.Database;
using System.ComponentModel;

namespace BelneLin.Reporting
{
    /// <summary>
    /// A single record of report data
    /// </summary>
    public class ReportDataRecord : ICustomTypeDescriptor, IDataRecord
    {
        /// <summary>
        /// Definition of the columns; its Columns array fixes the length and order of m_values.
        /// </summary>
        private ReportRecordset m_recordset;
        /// <summary>
        /// One slot per bound column, at the same index as in Columns; null and DBNull both count
        /// as empty.
        /// </summary>
        private object[] m_values;
        private object m_tag;

        /// <summary>
        /// Copies values by position: with 3 columns and 2 values the third slot stays null, and
        /// values beyond the column count are ignored.
        /// </summary>
        public ReportDataRecord(ReportRecordset recordset, params object[] values)
        {
            m_recordset = recordset;
            m_values = new object[recordset.Columns.Length];
            for (int x = 0; x < m_recordset.Columns.Length; x++)
                if (x < values.Length)
                    m_values[x] = values[x];
        }

        public ReportDataRecord(ReportRecordset recordset, DataRow row)
        {
            m_recordset = recordset;
            m_values = new object[recordset.Columns.Length];
            // Each value is looked up in the row by the column's name, so the row has to contain
            // every bound column.
            for (int x = 0; x < recordset.Columns.Length; x++)
                m_values[x] = row[recordset.Columns[x].Name];
        }

        /// <summary>
        /// Create a new data record from a datareader
        /// </summary>
        /// <param name="recordset">The recordset that contains the definition for this record</param>
        /// <param name="reader">The reader positioned on the row to take the values from</param>
        public ReportDataRecord(ReportRecordset recordset, IDataReader reader)
        {
            m_recordset = recordset;
            m_values = new object[recordset.Columns.Length];

            // For each column, scans the reader's fields for a name that matches
            // case-insensitively; a column with no matching field keeps DBNull. The cost is
            // columns times fields for every row.
            for (int col = 0; col < recordset.Columns.Length; col++)
            {
                m_values[col] = DBNull.Value;
                for (int x = 0; x < reader.FieldCount; x++)
                    if (reader.GetName(x).Equals(recordset.Columns[col].Name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Datetime columns are wrapped in DateTimeEx as WriteValue does, from a
                        // DateTime, DateTimeOffset or DateTimeEx value.
                        if (recordset.Columns[col].Type == ReportColumnTypes.Datetime)
                        {
                            // A database null stays DBNull rather than being wrapped.
                            if (reader.IsDBNull(x))
                                m_values[col] = DBNull.Value;
                            else
                                m_values[col] = reader[x] as GALVETIX.Time.DateTimeEx? ?? new GALVETIX.Time.DateTimeEx(reader[x]);
                        }
                        else
                        {
                            m_values[col] = reader[x];
                        }
                        // Stops at the first matching field, so a later field with the same name
                        // is ignored.
                        break;
                    }
            }
        }

        /// <summary>
        /// Create a new data record from the stream
        /// </summary>
        /// <param name="recordset">The recordset that contains the definition for this record</param>
        /// <param name="reader">The stream to read the record from</param>
        /// <param name="timeZone">timezone</param>
        public ReportDataRecord(ReportRecordset recordset, BinaryReader reader, TimeZoneInfo timeZone = null)
        {
            m_recordset = recordset;
            m_values = new object[recordset.Columns.Length];

            // The value array is sized before Deserialize runs because Deserialize fills the slots
            // by index.
            Deserialize(reader, timeZone);
        }

        public ReportRecordset Recordset
        {
            get { return m_recordset; }
        }

        /// <summary>
        /// Returns the live array, so writes through it change this record.
        /// </summary>
        public object[] Values
        {
            get { return m_values; }
        }

        public object this[string name]
        {
            // Name matching here is exact and case-sensitive, unlike the reader constructor and
            // GetOrdinal. A name that is not a bound column is passed, with this record, to the
            // recordset's OnUnboundData, which supplies the value.
            get 
            {
                for (int x = 0; x < m_recordset.Columns.Length; x++)
                    if (m_recordset.Columns[x].Name == name)
                        return m_values[x];

                return m_recordset.OnUnboundData(this, name);
            }
            set 
            {
                // Setting an unknown or unbound name does nothing; only bound columns are stored.
                for(int x = 0; x < m_recordset.Columns.Length; x++)
                    if (m_recordset.Columns[x].Name == name)
                    {
                        m_values[x] = value;
                        return;
                    }
            }
        }

        /// <summary>
        /// Check column currently exists
        /// </summary>
        /// <param name="name">Column name</param>
        /// <param name="columnType">Column type</param>
        /// <returns>True when a column with this name and type exists</returns>
        public bool IsColumnExists(string name, ReportColumnTypes columnType)
        {
            // Both the exact name and the column type must match.
            for (int x = 0; x < m_recordset.Columns.Length; x++)
                if (m_recordset.Columns[x].Name == name && m_recordset.Columns[x].Type == columnType)
                    return true;

            return false;
        }

        public object Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        #region Serialize / Deserialize

        public virtual void Serialize(BinaryWriter writer)
        {
            // One bit per column, rounded up to whole bytes: 10 columns need (10+7)/8 = 2 bytes,
            // and column 9 sets bit 1 of byte 1.
            byte[] buffer = new byte[(m_recordset.Columns.Length + 7)/8];

            for (int x = 0; x < m_recordset.Columns.Length; x++)
            {
                // A set bit marks the column as empty; null and DBNull are both written this way
                // and both come back as DBNull.
                if (m_values[x] == null || (m_values[x] is DBNull))
                    buffer[x / 8] |= (byte)(1 << (x % 8));
            }
            
            writer.Write(buffer);
            // Only non-empty values follow the bitmap, in column order and encoded by each
            // column's type, which is what keeps Deserialize aligned.
            for(int x = 0; x < m_recordset.Columns.Length; x++)
            {
                if (m_values[x] == null || (m_values[x] is DBNull))
                    continue;

                ReportDataColumn.WriteValue(writer, m_recordset.Columns[x].Type, m_values[x]);
            }
        }

        protected internal virtual void Deserialize(BinaryReader reader, TimeZoneInfo timeZone)
        {
            // Reads the bitmap first, using the same size formula as Serialize.
            int bytes = (m_recordset.Columns.Length + 7) / 8;

            var buffer = reader.ReadBytes(bytes);
            for (int x = 0; x < m_recordset.Columns.Length; x++)
            {
                // A set bit means no bytes were written for this column, so nothing is read for
                // it.
                if ((buffer[x / 8] & (1 << (x % 8))) != 0)
                    m_values[x] = DBNull.Value;
                else
                    m_values[x] = ReportDataColumn.ReadValue(reader, m_recordset.Columns[x].Type, timeZone);
            }
        }
        #endregion

        #region ICustomTypeDescriptor Members

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(GetType());
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(GetType());
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(GetType());
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(GetType());
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(GetType());
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(GetType());
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(GetType(), editorBaseType);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(GetType(), attributes);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(GetType());
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attributes filter is ignored, and the same list as the parameterless overload is
            // returned.
            return GetProperties();
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // Publishes each bound and each unbound column as a property, so data binding sees
            // every column, including those whose values come from OnUnboundData.
            List<PropertyDescriptor> pds = new List<PropertyDescriptor>();

            foreach (var a in m_recordset.Columns)
                pds.Add(new ReportColumnPropertyDescriptor(a));
            foreach (var a in m_recordset.UnboundColumns)
                pds.Add(new ReportColumnPropertyDescriptor(a));

            return new PropertyDescriptorCollection(pds.ToArray());
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// Read-only descriptor that returns a column's value through the record's name indexer;
        /// every value is typed as object.
        /// </summary>
        class ReportColumnPropertyDescriptor : PropertyDescriptor
        {
            private ReportDataColumn m_column;

            public ReportColumnPropertyDescriptor(ReportDataColumn column)
                : base(column.Name, new Attribute[] {})
            {
                m_column = column;
            }
            public override bool CanResetValue(object component)
            {
                return false;
            }

            public override Type ComponentType
            {
                get { return typeof(ReportDataRecord); }
            }

            public override object GetValue(object component)
            {
                if (component is ReportDataRecord)
                    return (component as ReportDataRecord)[m_column.Name];
                // Any component other than a ReportDataRecord yields null.
                return null;
            }

            public override bool IsReadOnly
            {
                get { return true; }
            }

            public override Type PropertyType
            {
                get { return typeof(object); }
            }

            public override void ResetValue(object component)
            {
            }

            public override void SetValue(object component, object value)
            {
            }

            public override bool ShouldSerializeValue(object component)
            {
                return false;
            }
        }
        #endregion

        #region IDataRecord Members

        int IDataRecord.FieldCount
        {
            // Only bound columns count; unbound columns have no ordinal.
            get { return m_recordset.Columns.Length; }
        }

        bool IDataRecord.GetBoolean(int i)
        {
            // Each typed getter turns the ordinal into a column name and reads through the name
            // indexer, so with duplicate names the first such column answers. Convert throws on
            // DBNull for these types, so callers should check IsDBNull first.
            return Convert.ToBoolean(this[m_recordset.Columns[i].Name]);
        }

        byte IDataRecord.GetByte(int i)
        {
            return Convert.ToByte(this[m_recordset.Columns[i].Name]);
        }

        long IDataRecord.GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            // Copies at most length bytes, starting at fieldOffset: a 10-byte value read at offset
            // 4 with length 8 copies 6 bytes and returns 6. A value that is not a byte array, or
            // an offset at or past the end, returns 0.
            byte[] value = this[m_recordset.Columns[i].Name] as byte[];
            if (value == null)
                return 0;

            int copiedCount = Math.Min(value.Length - (int)fieldOffset, length);

            if (copiedCount <= 0)
                return 0;

            Buffer.BlockCopy(value, (int)fieldOffset, buffer, bufferoffset, copiedCount);

            return copiedCount;
        }

        char IDataRecord.GetChar(int i)
        {
            return Convert.ToChar(this[m_recordset.Columns[i].Name]);
        }

        long IDataRecord.GetChars(int i, long fieldOffset, char[] buffer, int bufferoffset, int length)
        {
            // Works on the value's string form, so any type can be read as characters; the
            // counting follows GetBytes.
            char[] value = this[m_recordset.Columns[i].Name].ToString().ToCharArray();
            if (value == null)
                return 0;

            int copiedCount = Math.Min(value.Length - (int)fieldOffset, length);

            if (copiedCount <= 0)
                return 0;

            Array.Copy(value, (int)fieldOffset, buffer, bufferoffset, copiedCount);

            return copiedCount;
        }

        IDataReader IDataRecord.GetData(int i)
        {
            return null;
        }

        string IDataRecord.GetDataTypeName(int i)
        {
            return m_recordset.Columns[i].Type.ToString();
        }

        DateTime IDataRecord.GetDateTime(int i)
        {
            // Converts the stored value through DateTimeEx, then casts the result to DateTime.
            return (DateTime)GetDateTimeEx(i);
        }

        private GALVETIX.Time.DateTimeEx GetDateTimeEx(int i)
        {
            return new GALVETIX.Time.DateTimeEx(this[m_recordset.Columns[i].Name]);
        }

        decimal IDataRecord.GetDecimal(int i)
        {
            return Convert.ToDecimal(this[m_recordset.Columns[i].Name]);
        }

        double IDataRecord.GetDouble(int i)
        {
            return Convert.ToDouble(this[m_recordset.Columns[i].Name]);
        }

        Type IDataRecord.GetFieldType(int i)
        {
            // ReportDataColumn maps the report column type to a system type.
            return ReportDataColumn.GetSystemTypeFromReportType(m_recordset.Columns[i].Type);
        }

        float IDataRecord.GetFloat(int i)
        {
            return Convert.ToSingle(this[m_recordset.Columns[i].Name]);
        }

        Guid IDataRecord.GetGuid(int i)
        {
            // A direct cast, so the stored value must already be a boxed Guid.
            return (Guid)this[m_recordset.Columns[i].Name];
        }

        short IDataRecord.GetInt16(int i)
        {
            return Convert.ToInt16(this[m_recordset.Columns[i].Name]);
        }

        int IDataRecord.GetInt32(int i)
        {
            return Convert.ToInt32(this[m_recordset.Columns[i].Name]);
        }

        long IDataRecord.GetInt64(int i)
        {
            return Convert.ToInt64(this[m_recordset.Columns[i].Name]);
        }

        string IDataRecord.GetName(int i)
        {
            return m_recordset.Columns[i].Name;
        }

        int IDataRecord.GetOrdinal(string name)
        {
            // Case-insensitive, returning the first match, or -1 when no column has the name.
            return Array.FindIndex(m_recordset.Columns, item => item.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
        }

        string IDataRecord.GetString(int i)
        {
            return Convert.ToString(this[m_recordset.Columns[i].Name]);
        }

        object IDataRecord.GetValue(int i)
        {
            return this[m_recordset.Columns[i].Name];
        }

        int IDataRecord.GetValues(object[] values)
        {
            // Fills as many slots as both the array and the record have, and returns that count.
            var count = Math.Min(values.Length, m_recordset.Columns.Length);

            for (var x = 0; x < count; x++)
                values[x] = this[m_recordset.Columns[x].Name];

            return count;
        }

        bool IDataRecord.IsDBNull(int i)
        {
            object value = this[m_recordset.Columns[i].Name];
            // Uses the same emptiness test as Serialize.
            return value == null || value is DBNull;
        }

        object IDataRecord.this[string name]
        {
            get { return this[name]; }
        }

        object IDataRecord.this[int i]
        {
            get { return this[m_recordset.Columns[i].Name]; }
        }

        #endregion
    }
}
