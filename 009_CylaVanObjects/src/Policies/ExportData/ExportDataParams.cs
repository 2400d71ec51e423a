/*
 * Holds the settings for each export destination type and stores them in a compact binary form.
 * Each settings class writes its own version byte and then its fields in a fixed order through a
 * BinaryWriter, and its Deserialize must read them back in exactly that order. The base class
 * writes and reads nothing, so the None variant produces zero bytes. The file settings also build
 * the current output path from their stored parts and the split period. The table settings find a
 * key column by matching their column mapping against the ids that KeyColumns lists for a data
 * type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Net;
using BelneLin.Common;
using GALVETIX.Time;

namespace CylaVan.Objects.Policies.ExportData
{
    /// <summary>
    /// Both hooks are empty, so a subclass that calls base first adds no bytes before its own
    /// version byte.
    /// </summary>
    public abstract class ExportDataParamsBase
    {
        public virtual void Serialize( BinaryWriter writer )
        { }

        public virtual void Deserialize( BinaryReader reader )
        { }
    }

    public class ExportDataParamsFile : ExportDataParamsBase
    {
        /// <summary>
        /// Written as the first byte of this class's data; Deserialize reads and discards it
        /// because only this one layout exists.
        /// </summary>
        private const byte C_VERSION = 1;

        private string m_directoryName = string.Empty;
        private string m_persistFileName = string.Empty;
        private string m_fileExtension = string.Empty;
        /// <summary>
        /// Tab is the default column delimiter.
        /// </summary>
        private string m_delimiter = "\t";
        private bool m_exportHeader = true;
        /// <summary>
        /// Day is the default, so a new instance gets one file per day.
        /// </summary>
        private ExportDataSplitFilePeriod m_splitFilePeriod = ExportDataSplitFilePeriod.Day;

        public string DirectoryName
        {
            get { return m_directoryName; }
            set { m_directoryName = value; }
        }

        public string PersistFileName
        {
            get { return m_persistFileName; }
            set { m_persistFileName = value; }
        }

        public string FileExtension
        {
            get { return m_fileExtension; }
            set { m_fileExtension = value; }
        }

        public string Delimiter
        {
            get { return m_delimiter; }
            set { m_delimiter = value; }
        }

        public bool ExportHeader
        {
            get { return m_exportHeader; }
            set { m_exportHeader = value; }
        }

        public ExportDataSplitFilePeriod SplitFilePeriod
        {
            get { return m_splitFilePeriod; }
            set { m_splitFilePeriod = value; }
        }

        /// <summary>
        /// Recomputed on every read from the current clock, so the same instance yields a new name
        /// once the hour, day or month changes.
        /// </summary>
        public string FileName
        {
            get
            {
                // Any period other than Hour, Day or Month leaves the suffix empty, and the name
                // is just the persisted name.
                string suffix = string.Empty;
                switch (m_splitFilePeriod)
                {
                    case ExportDataSplitFilePeriod.Hour:
                        // Hour uses the current time, while Day and Month use today's date,
                        // because they need no time-of-day part.
                        suffix = DateTimeEx.Now.ToString( "yyyyMMddHH" );
                        break;
                    case ExportDataSplitFilePeriod.Day:
                        suffix = DateTimeEx.Today.ToString( "yyyyMMdd" );
                        break;
                    case ExportDataSplitFilePeriod.Month:
                        suffix = DateTimeEx.Today.ToString( "yyyyMM" );
                        break;
                }

                // For example, directory "exports", name "trips", extension "csv" and the Day
                // period give exports/trips plus eight digits for the current day, then ".csv".
                // Path.ChangeExtension replaces whatever follows the last period in the file name,
                // so a period inside the persisted name turns its tail into the replaced
                // extension.
                return Path.ChangeExtension( Path.Combine( m_directoryName, m_persistFileName + suffix ), m_fileExtension );
            }
        }

        /// <summary>
        /// Deserialize below must read the fields in this same order and with the same types.
        /// </summary>
        public override void Serialize( BinaryWriter writer )
        {
            base.Serialize( writer );

            writer.Write( C_VERSION );
            writer.Write( m_directoryName );
            writer.Write( m_persistFileName );
            writer.Write( m_fileExtension );
            writer.Write( m_delimiter );
            writer.Write( m_exportHeader );
            // The enum is stored as Int32 and cast back without a range check; an undefined value
            // falls through FileName's switch and gives an empty suffix.
            writer.Write( (int)m_splitFilePeriod );
        }

        public override void Deserialize( BinaryReader reader )
        {
            base.Deserialize( reader );

            /* version */ reader.ReadByte();
            m_directoryName = reader.ReadString();
            m_persistFileName = reader.ReadString();
            m_fileExtension = reader.ReadString();
            m_delimiter = reader.ReadString();
            m_exportHeader = reader.ReadBoolean();
            m_splitFilePeriod = (ExportDataSplitFilePeriod)reader.ReadInt32();
        }
    }

    /// <summary>
    /// Stores a file name and a file type under version byte 1, with the type written as Int32.
    /// </summary>
    public class ExportDataParamsGoogle : ExportDataParamsBase
    {
        private const byte C_VERSION = 1;

        private string m_fileName = string.Empty;
        private ExportDataToFileTypes m_FileType;

        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        public ExportDataToFileTypes FileType
        {
            get { return m_FileType; }
            set { m_FileType = value; }
        }

        public override void Serialize( BinaryWriter writer )
        {
            base.Serialize( writer );

            writer.Write( C_VERSION );
            writer.Write( m_fileName );
            writer.Write( (int)m_FileType );
        }

        public override void Deserialize( BinaryReader reader )
        {
            base.Deserialize( reader );

            /* version */ reader.ReadByte();
            m_fileName = reader.ReadString();
            m_FileType = (ExportDataToFileTypes)reader.ReadInt32();
        }
    }

    /// <summary>
    /// Text extension "txt" is the default; the fields are written as three strings after the
    /// version byte.
    /// </summary>
    public class ExportDataParamsNmea : ExportDataParamsBase
    {
        private const byte C_VERSION = 1;

        private string m_directoryName = string.Empty;
        private string m_fileExtension = "txt";
        private string m_messageTypes = string.Empty;

        public string DirectoryName
        {
            get { return m_directoryName; }
            set { m_directoryName = value; }
        }

        public string FileExtension
        {
            get { return m_fileExtension; }
            set { m_fileExtension = value; }
        }

        public string MessageTypes
        {
            get { return m_messageTypes; }
            set { m_messageTypes = value; }
        }

        public override void Serialize( BinaryWriter writer )
        {
            base.Serialize( writer );

            writer.Write( C_VERSION );
            writer.Write( m_directoryName );
            writer.Write( m_fileExtension );
            writer.Write( m_messageTypes );
        }

        public override void Deserialize( BinaryReader reader )
        {
            base.Deserialize( reader );

            /* version */ reader.ReadByte();
            m_directoryName = reader.ReadString();
            m_fileExtension = reader.ReadString();
            m_messageTypes = reader.ReadString();
        }
    }

    /// <summary>
    /// Has no overrides, so it serializes to zero bytes.
    /// </summary>
    public class ExportDataParamsNone : ExportDataParamsBase
    { }

    /// <summary>
    /// Layout version 2 adds the connection string after the table name; version 1 streams are
    /// still readable.
    /// </summary>
    public class ExportDataParamsTable : ExportDataParamsBase
    {
        private const byte C_VERSION = 2;

        private string m_tableName = string.Empty;
        private string m_connectionString = string.Empty;
        /// <summary>
        /// Maps a column name to a key column id; both the count and each id are stored as Int16 on
        /// disk.
        /// </summary>
        private Dictionary<string, int> m_columnMapping = new Dictionary<string, int>();

        public string TableName
        {
            get { return m_tableName; }
            set { m_tableName = value; }
        }

        public string ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value; }
        }

        /// <summary>
        /// There is no setter, so callers fill the returned dictionary directly, and Deserialize
        /// clears and refills this same instance.
        /// </summary>
        public Dictionary<string, int> ColumnMapping
        {
            get { return m_columnMapping; }
        }

        /// <summary>
        /// Walks the valid key ids in priority order and, for each id, scans the mapping for a
        /// column with that value. It returns the first name found. For example, with mapping
        /// {"Lat":7, "Unit":8} and Location, id 8 is tried first, so the result is "Unit". If
        /// nothing matches, or the type has no key ids, it returns an empty string.
        /// </summary>
        public string GetKeyColumnName( ExportDataTypes dataType )
        {
            foreach (var keyColumnId in KeyColumns.GetValidKeyColumns( dataType ))
            {
                foreach (var kvp in m_columnMapping)
                {
                    if (kvp.Value == keyColumnId)
                    {
                        return kvp.Key;
                    }
                }
            }

            return string.Empty;
        }

        public override void Serialize( BinaryWriter writer )
        {
            base.Serialize( writer );

            writer.Write( C_VERSION );
            writer.Write( m_tableName );
            writer.Write( m_connectionString );
            writer.Write( (Int16)m_columnMapping.Count );
            foreach (var kvp in m_columnMapping)
            {
                writer.Write( kvp.Key );
                writer.Write( (Int16)kvp.Value );
            }
        }

        public override void Deserialize( BinaryReader reader )
        {
            base.Deserialize( reader );

            var version = reader.ReadByte();

            m_tableName = reader.ReadString();
            // Version 1 streams have no connection string, so the field keeps its prior value.
            if (version > 1)
            {
                m_connectionString = reader.ReadString();
            }

            var count = reader.ReadInt16();
            // Cleared first so that reading into an existing object does not merge old and new
            // columns.
            m_columnMapping.Clear();
            for (var i = 0; i < count; i++)
            {
                var name = reader.ReadString();
                var type = reader.ReadInt16();
                // Dictionary.Add throws if the stream holds the same column name twice.
                m_columnMapping.Add( name, type );
            }
        }
    }

    /// <summary>
    /// Stores a network endpoint; layout version 2 switched the address encoding to the shared
    /// helper.
    /// </summary>
    public class ExportDataParamsVersaTrans : ExportDataParamsBase
    {
        private const byte C_VERSION = 2;

        /// <summary>
        /// IPAddress.None is the default until an address is set or read.
        /// </summary>
        private IPAddress m_address = IPAddress.None;
        private int m_port;

        public IPAddress Address
        {
            get { return m_address; }
            set { m_address = value; }
        }

        public int Port
        {
            get { return m_port; }
            set { m_port = value; }
        }

        public override void Serialize( BinaryWriter writer )
        {
            base.Serialize( writer );

            writer.Write( C_VERSION );
            SerializeHelper.SerializeIPAddress( writer, m_address );
            writer.Write( m_port );
        }

        public override void Deserialize( BinaryReader reader )
        {
            base.Deserialize( reader );

            // Version 1 streams hold the address as four raw bytes, which are read as an IPv4
            // address; newer streams use the helper that matches Serialize.
            if (reader.ReadByte() < 2)
                m_address = new IPAddress( reader.ReadBytes( 4 ) );
            else
                m_address = SerializeHelper.DeserializeIPAddress( reader );
            m_port = reader.ReadInt32();
        }
    }

    /// <summary>
    /// The order of ids in each returned array is the priority GetKeyColumnName uses.
    /// </summary>
    public static class KeyColumns
    {
        public static int[] GetValidKeyColumns( ExportDataTypes exportType )
        {
            switch (exportType)
            {
                case ExportDataTypes.Location:
                    return new int[] { 8, 7 };

                // Any other export type has no key columns, so GetKeyColumnName returns an empty
                // string for it.
                default:
                    return new int[] { };
            }
        }
    }
}
