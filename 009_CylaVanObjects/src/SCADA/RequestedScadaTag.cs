/*
 * Describes a SCADA tag polled from a Modbus device: which device it belongs to (by Guid), the
 * table, register, data type and byte order, two value ranges and an insensitivity value. Each
 * setter ignores an equal value and raises PropertyChanged otherwise. The tag is persisted in
 * three forms. The first is a binary stream, whose field order must stay identical in Serialize
 * and Deserialize. The second is XML properties with a Thresholds child. The third is database
 * command parameters and reader columns with matching names. When the full constructor builds the
 * tag, the way its thresholds are set up depends on the Modbus data type.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Xml;
using CylaVan.Objects.Modbus;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Helpers;

namespace CylaVan.Objects.SCADA
{
    public class RequestedScadaTag : ScadaTagBase
    {
        private Guid m_ModbusGuid = Guid.Empty;
        /// <summary>
        /// These defaults hold for a tag made by the parameterless constructor until a loader
        /// overwrites them.
        /// </summary>
        private ModbusTable m_ActiveTable = ModbusTable.Coils;
        private int m_RegisterIndex;
        private double m_InitialMin = 0;
        private double m_InitialMax = 1.0;
        private double m_FiniteMin = 0;
        private double m_FiniteMax = 1.0;
        private double m_InsensitivityValue = 0;
        private ByteOrders m_ByteOrder = ByteOrders.ABCD;

        public RequestedScadaTag(string name, TimeSpan updateInterval, bool isEnabled,
                                 Guid ModbusConfigGuid, ModbusTable table, ModbusDataType type, int Register,
                                 bool IsInitNewThresholdes)
        {
            Name = name;
            // A new Guid is generated on every call, so two tags built with the same arguments
            // still differ in ScadaGuid.
            ScadaGuid = Guid.NewGuid();
            UpdateInterval = updateInterval;
            IsEnabled = isEnabled;
            m_ModbusGuid = ModbusConfigGuid;
            m_ActiveTable = table;
            ModbusType = type;
            m_RegisterIndex = Register;
            // Boolean data types get InitBoolThresholdsCollection and every other type gets
            // InitNewThresholdCollection; IsInitNewThresholdes is passed to whichever one is
            // chosen.
            if (ModbusType == ModbusDataType.Boolean)
            {
                InitBoolThresholdsCollection(IsInitNewThresholdes);
            }
            else
            {
                InitNewThresholdCollection(IsInitNewThresholdes);
            }
        }

        public RequestedScadaTag()
        {
            // The XML loader uses this constructor, then replaces the fresh Guid with the one
            // stored in the file.
            ScadaGuid = Guid.NewGuid();
            InitNewThresholdCollection(false);
        }

        public RequestedScadaTag(BinaryReader reader)
        {
            // No Guid is generated here; all state comes from the stream.
            Deserialize(reader);
        }

        public RequestedScadaTag(DbDataReader reader)
        {
            // Reads the row at the reader's current position. Thresholds is not set here; the
            // collection loaders assign a new collection after construction.
            Deserialize(reader);
        }

        public Guid ModbusGuid
        {
            get
            {
                return m_ModbusGuid;
            }
            set
            {
                if (m_ModbusGuid == value)
                {
                    return;
                }
                m_ModbusGuid = value;
                OnPropertyChanged("ModbusGuid");
            }
        }

        /// <summary>
        /// PlcGuid is the same value as ModbusGuid. Setting it goes through ModbusGuid, so the
        /// change notification carries the name ModbusGuid.
        /// </summary>
        public override Guid PlcGuid
        {
            get
            {
                return m_ModbusGuid;
            }
            set
            {
                ModbusGuid = value;
            }
        }

        public ModbusTable ActiveTable
        {
            get
            {
                return m_ActiveTable;
            }
            set
            {
                if (m_ActiveTable == value)
                {
                    return;
                }
                m_ActiveTable = value;
                OnPropertyChanged("ActiveTable");
            }
        }

        public int RegisterIndex
        {
            get
            {
                return m_RegisterIndex;
            }
            set
            {
                if (m_RegisterIndex == value)
                {
                    return;
                }
                m_RegisterIndex = value;
                OnPropertyChanged("RegisterIndex");
            }
        }

        public double InitialMin
        {
            get
            {
                return m_InitialMin;
            }
            set
            {
                if (m_InitialMin == value)
                {
                    return;
                }
                m_InitialMin = value;
                OnPropertyChanged("InitialMin");
            }
        }

        public double InitialMax
        {
            get
            {
                return m_InitialMax;
            }
            set
            {
                if (m_InitialMax == value)
                {
                    return;
                }
                m_InitialMax = value;
                OnPropertyChanged("InitialMax");
            }
        }

        public double FiniteMin
        {
            get
            {
                return m_FiniteMin;
            }
            set
            {
                if (m_FiniteMin == value)
                {
                    return;
                }
                m_FiniteMin = value;
                OnPropertyChanged("FiniteMin");
            }
        }

        public double FiniteMax
        {
            get
            {
                return m_FiniteMax;
            }
            set
            {
                if (m_FiniteMax == value)
                {
                    return;
                }
                m_FiniteMax = value;
                OnPropertyChanged("FiniteMax");
            }
        }

        public double InsensitivityValue
        {
            get
            {
                return m_InsensitivityValue;
            }
            set
            {
                if (m_InsensitivityValue == value)
                {
                    return;
                }
                m_InsensitivityValue = value;
                OnPropertyChanged("InsensitivityValue");
            }
        }

        public long RawValue
        {
            get
            {
                // Returns 0 when ValueInfo has no raw value, so callers cannot tell a missing
                // reading from a real zero.
                if (ValueInfo.RawValue.HasValue)
                {
                    return ValueInfo.RawValue.Value;
                }
                return 0;
            }
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.ScadaRequestedTag; }
        }

        public ByteOrders ByteOrder
        {
            get { return m_ByteOrder; }
            set
            {
                if (m_ByteOrder == value)
                {
                    return;
                }
                m_ByteOrder = value;
                OnPropertyChanged("ByteOrder");
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);
                // After the base fields come the table as Int32, the register, 16 Guid bytes, five
                // doubles and the byte order as Int32. Deserialize reads in exactly this order, so
                // adding or moving a write without the matching read shifts every later value.
                writer.Write((int)m_ActiveTable);
                writer.Write(m_RegisterIndex);
                // BinaryWriter writes a byte array without a length prefix, which is why
                // Deserialize reads back exactly 16 bytes.
                writer.Write(m_ModbusGuid.ToByteArray());
                writer.Write(m_InitialMin);
                writer.Write(m_InitialMax);
                writer.Write(m_FiniteMin);
                writer.Write(m_FiniteMax);
                writer.Write(m_InsensitivityValue);
                writer.Write((int)m_ByteOrder);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);
                // Fields are assigned directly rather than through the setters, so loading from a
                // stream raises no PropertyChanged events.
                m_ActiveTable = (ModbusTable)reader.ReadInt32();
                m_RegisterIndex = reader.ReadInt32();
                m_ModbusGuid = new Guid(reader.ReadBytes(16));
                m_InitialMin = reader.ReadDouble();
                m_InitialMax = reader.ReadDouble();
                m_FiniteMin = reader.ReadDouble();
                m_FiniteMax = reader.ReadDouble();
                m_InsensitivityValue = reader.ReadDouble();
                m_ByteOrder = (ByteOrders)reader.ReadInt32();
            }
        }

        public override void SerializeProperties(XmlNode propertiesNode)
        {
            // Writes each value as a named child through Xml_Helper, then one Thresholds element
            // that holds every threshold. ScadaGuid, Description and ByteOrder are not written
            // here; LoadFromXML reads the Guid from the tag node itself.
            XmlDocument doc = propertiesNode.OwnerDocument;

            Xml_Helper.AddValue(propertiesNode, "ID", ID);
            Xml_Helper.AddValue(propertiesNode, "Name", Name);
            Xml_Helper.AddValue(propertiesNode, "IsEnabled", IsEnabled);
            Xml_Helper.AddValue(propertiesNode, "error", LastError);
            Xml_Helper.AddValue(propertiesNode, "Status", Status);
            // Enums are stored as their integer values and cast back in DeserializeProperties.
            Xml_Helper.AddValue(propertiesNode, "ActiveTable", (int)m_ActiveTable);
            Xml_Helper.AddValue(propertiesNode, "ModbusType", (int)ModbusType);
            Xml_Helper.AddValue(propertiesNode, "RegisterIndex", m_RegisterIndex);
            Xml_Helper.AddValue(propertiesNode, "ModbusGuid", m_ModbusGuid);
            // The interval is stored as its seconds, minutes and total hours. For example, 1 day
            // 2 h 3 min 4 s is written as 4, 3 and 26, so the days are kept in the hours.
            Xml_Helper.AddValue(propertiesNode, "UpdateIntervalS", UpdateInterval.Seconds);
            Xml_Helper.AddValue(propertiesNode, "UpdateIntervalM", UpdateInterval.Minutes);
            Xml_Helper.AddValue(propertiesNode, "UpdateIntervalH", (int)UpdateInterval.TotalHours);
            Xml_Helper.AddValue(propertiesNode, "InitialMin", m_InitialMin);
            Xml_Helper.AddValue(propertiesNode, "InitialMax", m_InitialMax);
            Xml_Helper.AddValue(propertiesNode, "FiniteMin", m_FiniteMin);
            Xml_Helper.AddValue(propertiesNode, "FiniteMax", m_FiniteMax);
            Xml_Helper.AddValue(propertiesNode, "InsensitivityValue", m_InsensitivityValue);

            XmlElement thres_node = doc.CreateElement("Thresholds");
            propertiesNode.AppendChild(thres_node);

            foreach (TagThreshold t in Thresholds)
            {
                t.Serialize(thres_node);
            }
        }

        public override void DeserializeProperties(XmlNode propertiesNode)
        {
            // A null node leaves the tag unchanged.
            if (propertiesNode == null)
            {
                return;
            }

            int secs, mins, hours;
            // Values go through the property setters, so each changed value raises
            // PropertyChanged. ByteOrder is not read and keeps its current value, which is ABCD on
            // a tag from the parameterless constructor.
            ID = Xml_Helper.GetValueInt(propertiesNode, "ID", 0).Value;
            Name = Xml_Helper.GetValueStr(propertiesNode, "Name");
            IsEnabled = Xml_Helper.GetValueBool(propertiesNode, "IsEnabled").Value;
            LastError = Xml_Helper.GetValueStr(propertiesNode, "error");
            Status = Xml_Helper.GetValueBool(propertiesNode, "Status").Value;
            ActiveTable = (ModbusTable)Xml_Helper.GetValueInt(propertiesNode, "ActiveTable", 0).Value;
            ModbusType = (ModbusDataType)Xml_Helper.GetValueInt(propertiesNode, "ModbusType", 0).Value;
            RegisterIndex = Xml_Helper.GetValueInt(propertiesNode, "RegisterIndex", 0).Value;
            ModbusGuid = Xml_Helper.GetValueGuid(propertiesNode, "ModbusGuid").Value;
            secs = Xml_Helper.GetValueInt(propertiesNode, "UpdateIntervalS", 0).Value;
            mins = Xml_Helper.GetValueInt(propertiesNode, "UpdateIntervalM", 0).Value;
            hours = Xml_Helper.GetValueInt(propertiesNode, "UpdateIntervalH", 0).Value;
            // TimeSpan accepts hours above 23, so 26 h, 3 min and 4 s become 1.02:03:04 again. Any
            // milliseconds in the original interval are lost on the XML round trip.
            UpdateInterval = new TimeSpan(hours, mins, secs);
            InitialMin = Xml_Helper.GetValueDouble(propertiesNode, "InitialMin", 0).Value;
            InitialMax = Xml_Helper.GetValueDouble(propertiesNode, "InitialMax", 0).Value;
            FiniteMin = Xml_Helper.GetValueDouble(propertiesNode, "FiniteMin", 0).Value;
            FiniteMax = Xml_Helper.GetValueDouble(propertiesNode, "FiniteMax", 0).Value;
            InsensitivityValue = Xml_Helper.GetValueDouble(propertiesNode, "InsensitivityValue", 0).Value;
            // InitNewThresholdCollection(false) is called whatever ModbusType was read, before the
            // stored thresholds are added.
            InitNewThresholdCollection(false);
            foreach (XmlNode node in propertiesNode.ChildNodes)
            {
                // Every child of every Thresholds element becomes a TagThreshold, added in
                // document order; other child elements are skipped at this level.
                if (node.Name == "Thresholds")
                {
                    foreach (XmlNode thresholdnode in node.ChildNodes)
                    {
                        TagThreshold thres = new TagThreshold();
                        thres.Deserialize(thresholdnode);
                        Thresholds.Add(thres);
                    }
                }
            }
        }

        public override int GetHashCode()
        {
            // Adds the hashes of register, table, data type, both Guids and interval to 493;
            // names, ranges and thresholds play no part. Unless the build enables overflow
            // checking, the sum wraps on overflow.
            return 493 +
                    RegisterIndex.GetHashCode() +
                    ActiveTable.GetHashCode() +
                    ModbusType.GetHashCode() +
                    ScadaGuid.GetHashCode() +
                    ModbusGuid.GetHashCode() +
                    UpdateInterval.GetHashCode();
        }

        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                // Parameters are removed first, so one command can be reused for many tags without
                // old parameters piling up.
                cmd.RemoveParameters();
                cmd.AddParameter("id", ID);
                cmd.AddParameter("name", Name);
                cmd.AddParameter("description", Description);
                // Guids are passed as strings and read back with new Guid(string) in
                // Deserialize(DbDataReader).
                cmd.AddParameter("guid", ScadaGuid.ToString());
                cmd.AddParameter("plc_guid", ModbusGuid.ToString());
                cmd.AddParameter("register", RegisterIndex);
                cmd.AddParameter("modbus_type", (int)ModbusType);
                cmd.AddParameter("modbus_table", (int)ActiveTable);
                // The interval is stored as ticks of 100 ns (for example, 5 s becomes 50,000,000),
                // so unlike the XML form it keeps milliseconds.
                cmd.AddParameter("polling_interval", UpdateInterval.Ticks);
                cmd.AddParameter("engineering_min", InitialMin);
                cmd.AddParameter("engineering_max", InitialMax);
                cmd.AddParameter("measured_min", FiniteMin);
                cmd.AddParameter("measured_max", FiniteMax);
                cmd.AddParameter("tolerance", InsensitivityValue);
                cmd.AddParameter("bytesOrder", (int)ByteOrder);
                cmd.AddParameter("enabled", IsEnabled);
                cmd.AddParameter("dismissed", IsDismissed);
            }
        }

        public void Deserialize(DbDataReader reader)
        {
            using (LockManager.Lock(this))
            {
                // Column names match the parameter names used in Serialize(TrboCommand). Values
                // pass through the setters, so each change raises PropertyChanged, unlike the
                // binary Deserialize.
                ID = reader.GetInt32(reader.GetOrdinal("id"));
                Name = reader.GetString(reader.GetOrdinal("name"));
                Description = reader.GetString(reader.GetOrdinal("description"));
                ScadaGuid = new Guid(reader.GetString(reader.GetOrdinal("guid")));
                ModbusGuid = new Guid(reader.GetString(reader.GetOrdinal("plc_guid")));
                RegisterIndex = reader.GetInt32(reader.GetOrdinal("register"));
                ModbusType = (ModbusDataType)reader.GetInt32(reader.GetOrdinal("modbus_type"));
                ActiveTable = (ModbusTable)reader.GetInt32(reader.GetOrdinal("modbus_table"));
                // The tick count written by Serialize(TrboCommand) turns back into the exact
                // interval.
                UpdateInterval = new TimeSpan(reader.GetInt64(reader.GetOrdinal("polling_interval")));
                InitialMin = reader.GetDouble(reader.GetOrdinal("engineering_min"));
                InitialMax = reader.GetDouble(reader.GetOrdinal("engineering_max"));
                FiniteMin = reader.GetDouble(reader.GetOrdinal("measured_min"));
                FiniteMax = reader.GetDouble(reader.GetOrdinal("measured_max"));
                InsensitivityValue = reader.GetDouble(reader.GetOrdinal("tolerance"));
                ByteOrder = (ByteOrders)reader.GetInt32(reader.GetOrdinal("bytesOrder"));
                IsEnabled = reader.GetBoolean(reader.GetOrdinal("enabled"));
                IsDismissed = reader.GetBoolean(reader.GetOrdinal("dismissed"));
            }
        }

        /// <summary>
        /// The collection loaders pass this as tag_type when they query thresholds, so requested
        /// tags look up their thresholds with false.
        /// </summary>
        public override bool tag_type => false;
    }
}
