/*
 * A SCADA tag tied to one Modbus register of one device: it holds the current value, the raw
 * value, two min/max pairs and a tolerance, and keeps a collection of thresholds from its base
 * class. Live readings arrive through Update as ScadaTagValueInfo objects and are copied in under
 * the object lock. The Value setter accepts a value only when CheckType matches its runtime type
 * to ModbusType, and strings always pass. State round-trips four ways: a binary stream, an XML
 * property node that includes the thresholds, named command parameters, and a DbDataReader row
 * whose column names match those parameters.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using CylaVan.Objects.Modbus;
using BelneLin.Common;
using BelneLin.Database;
using CylaVan.Objects.Modbus.SCADA;
using BelneLin.Helpers;

namespace CylaVan.Objects.Modbus.SCADA
{
    /// <summary>
    /// Tag kind that reads a register given by ModbusGuid, ActiveTable and RegisterIndex, reports
    /// itself as ObjectType.ManualTag and returns false from tag_type.
    /// </summary>
    public class ScadaDeviceUpdateQuery : ScadaTagBase
    {
        /// <summary>
        /// Starts as an empty string, which CheckType accepts for any ModbusType and which
        /// SerializeProperties tags as "String".
        /// </summary>
        private dynamic m_Value = string.Empty;
        private Guid m_ModbusGuid = Guid.Empty;
        private ModbusTable m_ActiveTable = ModbusTable.Coils;
        private int m_RegisterIndex;
        private double m_InitialMin;
        /// <summary>
        /// The max fields default to 1, so a newly built tag starts with ranges of 0..1 until
        /// deserialization or the setters replace them.
        /// </summary>
        private double m_InitialMax = 1;
        private double m_FiniteMin;
        private double m_FiniteMax = 1;
        private double m_InsensitivityValue;
        private long m_RawValue;


        public override ObjectType ObjectType => ObjectType.ManualTag;

        public override bool tag_type => false;


        /// <summary>
        /// Assigns a fresh ScadaGuid, so every instance built this way gets a new identity even
        /// when the name and register are repeated.
        /// </summary>
        public ScadaDeviceUpdateQuery(string name, TimeSpan updateInterval, bool isEnabled, Guid ModbusConfigGuid, ModbusTable table, ModbusDataType type, int Register, bool IsInitNewThresholdes)
        {
            Name = name;
            ScadaGuid = Guid.NewGuid();
            UpdateInterval = updateInterval;
            IsEnabled = isEnabled;

            m_ModbusGuid = ModbusConfigGuid;
            m_ActiveTable = table;
            ModbusType = type;
            m_RegisterIndex = Register;

            // ModbusType must be assigned before this test. Boolean tags get the boolean threshold
            // set and every other type gets the general one, with IsInitNewThresholdes passed
            // through to either initializer.
            if (ModbusType == ModbusDataType.Boolean)
            {
                InitBoolThresholdsCollection(IsInitNewThresholdes);
            }                
            else 
            {
                InitNewThresholdCollection(IsInitNewThresholdes);
            }    
        }

        /// <summary>
        /// Creates a new ScadaGuid and an empty general threshold collection. ModbusType keeps
        /// whatever default the base class gives it.
        /// </summary>
        public ScadaDeviceUpdateQuery()
        {
            ScadaGuid = Guid.NewGuid();
            InitNewThresholdCollection(false);
        }

        /// <summary>
        /// All state comes from the stream through the binary Deserialize. This constructor neither
        /// creates a guid nor sets up thresholds itself.
        /// </summary>
        public ScadaDeviceUpdateQuery(BinaryReader reader)
        {
            Deserialize(reader);
        }

        /// <summary>
        /// The identity is read from the row's "guid" column, so no new guid is generated here.
        /// </summary>
        public ScadaDeviceUpdateQuery(DbDataReader reader)
        {
            Deserialize(reader);
        }

        /// <summary>
        /// Only ScadaTagValueInfo sources are handled here. Any other ObjectBase goes to the base
        /// class Update.
        /// </summary>
        public override void Update(ObjectBase source)
        {
            if (source is ScadaTagValueInfo)
            {
                // Serialize and Deserialize take the same lock, so a concurrent save does not see
                // a half-applied reading.
                using (LockManager.Lock(this))
                {
                    ScadaTagValueInfo i = (ScadaTagValueInfo)source;
                    LastError = i.LastError;
                    Status = i.Status;
                    LastUpdateTime = i.LastUpdateTime;
                    SetVaueByInfo(i);

                    // A null RawValue in the info leaves the previous raw value in place, and a
                    // non-null one goes through the RawValue setter, which raises its change event
                    // only on an actual change.
                    if (i.RawValue != null)
                        RawValue = (long)i.RawValue;
                    LastUpdateTime = i.LastUpdateTime;
                    //если получили новый порог тега то обновляем его
                    if (i.ThresholdID != null)
                      LastThreshold = (int)i.ThresholdID;
                }
            }
            else
            {
                 base.Update(source);
            }

        }

        public override dynamic Value
        {
            get { return m_Value; }
            set
            {
                if (CheckType(value))
                {
                    // Unlike the other setters, this one raises PropertyChanged even when the new
                    // value equals the old one.
                    m_Value = value;
                    OnPropertyChanged("Value");
                }
                else
                {
                    // A value of the wrong type throws here. For example, a ushort assigned to an
                    // Int16 tag fails CheckType. A null value throws earlier, inside CheckType,
                    // when GetType is called on it.
                    throw new InvalidOperationException("Incorrect type of Tag");
                }
               
            }
        }


        /// <summary>
        /// The setters below return early when the value is unchanged, so PropertyChanged fires
        /// only on a real change. For the doubles, this is an exact equality test.
        /// </summary>
        public Guid ModbusGuid
        {
            get { return m_ModbusGuid; }
            set
            {
                if(m_ModbusGuid == value)
                    return;
                m_ModbusGuid = value;
                OnPropertyChanged("ModbusGuid");
            }
        }

        public ModbusTable ActiveTable
        {
            get { return m_ActiveTable; }
            set
            {
              if (m_ActiveTable == value)
                    return;
              m_ActiveTable = value;
              OnPropertyChanged("ActiveTable");
            }
        }

        public int RegisterIndex
        {
            get { return m_RegisterIndex; }
            set
            {
               if (m_RegisterIndex == value)
                    return;
                m_RegisterIndex = value;
                OnPropertyChanged("RegisterIndex");
            }
        }

        public double InitialMin
        {
            get { return m_InitialMin; }
            set
            {
                if (m_InitialMin == value)
                    return;
                m_InitialMin = value;
                OnPropertyChanged("InitialMin");
            }
        }

        public double InitialMax
        {
            get { return m_InitialMax; }
            set
            {
                if (m_InitialMax == value)
                    return;
                m_InitialMax = value;
                OnPropertyChanged("InitialMax");
            }
        }

        public double FiniteMin
        {
            get { return m_FiniteMin; }
            set
            {
                if (m_FiniteMin == value)
                    return;
                m_FiniteMin = value;
                OnPropertyChanged("FiniteMin");
            }
        }

        public double FiniteMax
        {
            get { return m_FiniteMax; }
            set
            {
                if (m_FiniteMax == value)
                    return;
                m_FiniteMax = value;
                OnPropertyChanged("FiniteMax");
            }
        }

        /// <summary>
        /// Stored in the database under the column name "tolerance".
        /// </summary>
        public double InsensitivityValue
        {
            get
            {
                return m_InsensitivityValue;
            }

            set
            {
                if (m_InsensitivityValue == value)
                    return;
                m_InsensitivityValue = value;
                OnPropertyChanged("InsensitivityValue");
            }
        }

        public long RawValue
        {
            get { return m_RawValue; }
            set
            {
                if (m_RawValue == value)
                    return;
                m_RawValue = value;
                OnPropertyChanged("RawValue");

            }
        }

        /// <summary>
        /// The binary layout after the base part is: int32 table, int32 register, int64 raw value,
        /// 16 guid bytes, then five doubles. That adds 72 bytes, and the value itself is not
        /// written at this level. Deserialize must read the fields in exactly this order.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);
                writer.Write((int)m_ActiveTable);
                writer.Write(m_RegisterIndex);
                writer.Write(m_RawValue);

                // Guid.ToByteArray always yields 16 bytes, which matches the fixed ReadBytes(16)
                // on the reading side.
                writer.Write(m_ModbusGuid.ToByteArray());
                writer.Write(m_InitialMin);
                writer.Write(m_InitialMax);
                writer.Write(m_FiniteMin);
                writer.Write(m_FiniteMax);
                writer.Write(m_InsensitivityValue);
            }
        }

        /// <summary>
        /// Fields are assigned directly rather than through the properties, so reading a stream
        /// raises no PropertyChanged events.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);
                m_ActiveTable = (ModbusTable)reader.ReadInt32();
                m_RegisterIndex = reader.ReadInt32();
                m_RawValue = reader.ReadInt64();

                // If the stream ends early, ReadBytes returns fewer than 16 bytes and the Guid
                // constructor throws ArgumentException.
                m_ModbusGuid = new Guid(reader.ReadBytes(16));
                m_InitialMin = reader.ReadDouble();
                m_InitialMax = reader.ReadDouble();
                m_FiniteMin = reader.ReadDouble();
                m_FiniteMax = reader.ReadDouble();
                m_InsensitivityValue = reader.ReadDouble();
            }
        }

        /// <summary>
        /// Writes named child values into propertiesNode. Unlike the binary and command
        /// serializers, it does not take the object lock.
        /// </summary>
        public override void SerializeProperties(XmlNode propertiesNode)
        {
            Xml_Helper.AddValue(propertiesNode, "ID", ID);
            Xml_Helper.AddValue(propertiesNode, "Name", Name);
            Xml_Helper.AddValue(propertiesNode, "IsEnabled", IsEnabled);
            Xml_Helper.AddValue(propertiesNode, "error", LastError);
            Xml_Helper.AddValue(propertiesNode, "Status", Status);
            Xml_Helper.AddValue(propertiesNode, "ActiveTable", (int)m_ActiveTable);
            Xml_Helper.AddValue(propertiesNode, "ModbusType", (int)ModbusType);
            Xml_Helper.AddValue(propertiesNode, "RegisterIndex", (int)m_RegisterIndex);


            // The value's runtime type is recorded as a text tag so that DeserializeProperties can
            // rebuild the same type. The check order matters only in that each branch tests one
            // exact type.
            if (m_Value is string)
            {
                Xml_Helper.AddValue(propertiesNode, "ValueType", @"String");
            }
            else if (m_Value is bool)
            {
                Xml_Helper.AddValue(propertiesNode, "ValueType", @"Bool");
            }
            else if (m_Value is short)
            {
                Xml_Helper.AddValue(propertiesNode, "ValueType", @"Int16");
            }
            else if (m_Value is int)
            {
                Xml_Helper.AddValue(propertiesNode, "ValueType", @"Int32");
            }
            else if (m_Value is ushort)
            {
                Xml_Helper.AddValue(propertiesNode, "ValueType", @"UInt16");
            }
            else if (m_Value is uint)
            {
                Xml_Helper.AddValue(propertiesNode, "ValueType", @"UInt32");
            }
            else if (m_Value is float)
            {
                Xml_Helper.AddValue(propertiesNode, "ValueType", @"Single");
            }
            else
            {
                // Any other runtime type, for example a double or a long, writes "Unknown" and
                // then throws. The node is left holding the entries already added.
                Xml_Helper.AddValue(propertiesNode, "ValueType", @"Unknown");
                throw new InvalidOperationException("UnknownValue: " + m_Value.GetType());
            }

            // If writing the value in its own type throws, the value is written again converted to
            // double.
            try
            {
                Xml_Helper.AddValue(propertiesNode, "Value", m_Value);
            }
            catch
            {
                Xml_Helper.AddValue(propertiesNode, "Value", Convert.ToDouble(m_Value));
            }

            Xml_Helper.AddValue(propertiesNode, "RawValue", m_RawValue);
            Xml_Helper.AddValue(propertiesNode, "ModbusGuid", m_ModbusGuid);
            // Only the Seconds, Minutes and Hours components of the interval are written. Hours
            // runs from 0 to 23, so a 26-hour interval is stored as H=2, and milliseconds are not
            // kept.
            Xml_Helper.AddValue(propertiesNode, "UpdateIntervalS", UpdateInterval.Seconds);
            Xml_Helper.AddValue(propertiesNode, "UpdateIntervalM", UpdateInterval.Minutes);
            Xml_Helper.AddValue(propertiesNode, "UpdateIntervalH", UpdateInterval.Hours);
            Xml_Helper.AddValue(propertiesNode, "InitialMin", m_InitialMin);
            Xml_Helper.AddValue(propertiesNode, "InitialMax", m_InitialMax);
            Xml_Helper.AddValue(propertiesNode, "FiniteMin", m_FiniteMin);
            Xml_Helper.AddValue(propertiesNode, "FiniteMax", m_FiniteMax);
            Xml_Helper.AddValue(propertiesNode, "InsensitivityValue", m_InsensitivityValue);
            
            Xml_Helper.AddValue(propertiesNode, "LastThreshold", LastThreshold);
            // Each threshold serializes itself as a child of a single "Thresholds" element, and
            // DeserializeProperties looks that element up by name.
            XmlElement node = propertiesNode.OwnerDocument.CreateElement("Thresholds");
            propertiesNode.AppendChild(node);

            foreach (var threshold in Thresholds)
                threshold.Serialize(node);
        }

        /// <summary>
        /// Scalar settings go through the property setters, so change events fire for the ones that
        /// differ. The value and the thresholds are rebuilt directly afterwards.
        /// </summary>
        public override void DeserializeProperties(XmlNode propertiesNode)
        {
            ID = (int) Xml_Helper.GetValueInt(propertiesNode, "ID", 0);
            Name = Xml_Helper.GetValueStr(propertiesNode, "Name");
            IsEnabled = (bool)Xml_Helper.GetValueBool(propertiesNode, "IsEnabled");
            LastError = Xml_Helper.GetValueStr(propertiesNode, "error");
            Status = (bool)Xml_Helper.GetValueBool(propertiesNode, "Status");
            ActiveTable = (ModbusTable)Xml_Helper.GetValueInt(propertiesNode, "ActiveTable", 0);
            ModbusType = (ModbusDataType) Xml_Helper.GetValueInt(propertiesNode, "ModbusType", 0);
            RegisterIndex =(int) Xml_Helper.GetValueInt(propertiesNode, "RegisterIndex",0);

            string valueType = Xml_Helper.GetValueStr(propertiesNode, "ValueType");

            // m_Value is assigned directly, which skips CheckType and PropertyChanged. The numeric
            // readers fall back to 0 when the entry is missing.
            if (valueType == "String")
            {
                m_Value = Xml_Helper.GetValueStr(propertiesNode, "Value");
            }
            else if (valueType == "Bool")
            {
                m_Value = Xml_Helper.GetValueBool(propertiesNode, "Value");
            }
            else if (valueType == "Int16")
            {
                m_Value = Xml_Helper.GetValueShort(propertiesNode, "Value", 0);
            }
            else if (valueType == "Int32")
            {
                m_Value = Xml_Helper.GetValueInt(propertiesNode, "Value", 0);
            }
            else if (valueType == "UInt16")
            {
                m_Value = Xml_Helper.GetValueUShort(propertiesNode, "Value", 0);
            }
            else if (valueType == "UInt32")
            {
                m_Value = Xml_Helper.GetValueUInt(propertiesNode, "Value", 0);
            }
            else if (valueType == "Single")
            {
                m_Value = Xml_Helper.GetValueSingle(propertiesNode, "Value", 0);
            }
            else
            {
                // "Unknown", a missing ValueType, or any other tag reads the value back as a
                // string, which CheckType would accept for any ModbusType.
                m_Value = Xml_Helper.GetValueStr(propertiesNode, "Value");
            }
            
            RawValue =(long) Xml_Helper.GetValueLong(propertiesNode, "RawValue", 0);
            ModbusGuid = (Guid) Xml_Helper.GetValueGuid(propertiesNode, "ModbusGuid");
            int seconds = (int)Xml_Helper.GetValueInt(propertiesNode, "UpdateIntervalS", 0);
            int minutes = (int)Xml_Helper.GetValueInt(propertiesNode, "UpdateIntervalM", 0);
            int hours = (int)Xml_Helper.GetValueInt(propertiesNode, "UpdateIntervalH", 0);

            // Rebuilds the interval from its three components. For example, H=1, M=30, S=0 gives
            // 01:30:00.
            UpdateInterval = new TimeSpan(hours, minutes, seconds);
            InitialMin = (double) Xml_Helper.GetValueDouble(propertiesNode, "InitialMin", 0);
            // A missing entry gives 0 here, not the field's default of 1, so an old node without
            // these keys ends up with a 0..0 range.
            InitialMax = (double) Xml_Helper.GetValueDouble(propertiesNode, "InitialMax", 0);
            FiniteMin = (double) Xml_Helper.GetValueDouble(propertiesNode, "FiniteMin", 0);
             FiniteMax =(double) Xml_Helper.GetValueDouble(propertiesNode, "FiniteMax", 0);
            InsensitivityValue = (double) Xml_Helper.GetValueDouble(propertiesNode, "InsensitivityValue", 0);
            
            
            LastThreshold =(int) Xml_Helper.GetValueInt(propertiesNode, "LastThreshold", 0);
            // The thresholds are reset to the general empty set, even for Boolean tags, and then
            // filled only from what the XML holds.
            InitNewThresholdCollection(false);

            // Only a child named "Thresholds" is used. Each of its children becomes a new
            // TagThreshold that is added in document order.
            foreach (XmlNode node in propertiesNode.ChildNodes)
            {
                string name = node.Name;
                switch (name)
                {
                    case "Thresholds":
                        {
                            foreach (XmlNode thresholdNode in node.ChildNodes)
                            {
                                TagThreshold tagThreshold = new TagThreshold();
                                tagThreshold.Deserialize(thresholdNode);
                                Thresholds.Add(tagThreshold);
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Fills a command with 16 named parameters. The names must match the column names read
        /// back in Deserialize(DbDataReader). The value, raw value and thresholds are not included.
        /// </summary>
        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                // Clearing the parameters first lets the same command object be reused for another
                // tag without leftover or duplicate parameters.
                cmd.RemoveParameters();
                cmd.AddParameter("id", ID);
                cmd.AddParameter("name", Name);
                cmd.AddParameter("description", Description);
                cmd.AddParameter("guid", ScadaGuid.ToString());
                cmd.AddParameter("plc_guid", ModbusGuid.ToString());
                cmd.AddParameter("register", (int) RegisterIndex);
                cmd.AddParameter("modbus_type", (int) ModbusType);
                cmd.AddParameter("modbus_table", (int) m_ActiveTable);
                // The interval is stored as ticks of 100 ns. For example, 5 seconds is stored as
                // 50,000,000, and the TimeSpan(long) constructor on the reading side restores it
                // exactly.
                cmd.AddParameter("polling_interval", UpdateInterval.Ticks);
                cmd.AddParameter("engineering_min", InitialMin);
                cmd.AddParameter("engineering_max", InitialMax);
                cmd.AddParameter("measured_min", FiniteMin);
                cmd.AddParameter("measured_max", FiniteMax);
                cmd.AddParameter("tolerance", InsensitivityValue);
                cmd.AddParameter("enabled", IsEnabled);
                cmd.AddParameter("dismissed", IsDismissed);
            }
        }

        /// <summary>
        /// Columns are found by name through GetOrdinal, so their order in the query does not
        /// matter. A column name that is missing from the result makes GetOrdinal throw.
        /// </summary>
        public void Deserialize(DbDataReader reader)
        {
            using (LockManager.Lock(this))
            {
                ID = reader.GetInt32(reader.GetOrdinal("id"));
                Name = reader.GetString(reader.GetOrdinal("name"));
                Description = reader.GetString(reader.GetOrdinal("description"));
                // Both guids are stored as strings, so a value that is not in guid format throws
                // FormatException while it is parsed.
                ScadaGuid = new Guid(reader.GetString(reader.GetOrdinal("guid")));
                ModbusGuid = new Guid(reader.GetString(reader.GetOrdinal("plc_guid")));
                RegisterIndex = reader.GetInt32(reader.GetOrdinal("register"));
                ModbusType = (ModbusDataType) reader.GetInt32(reader.GetOrdinal("modbus_type"));
                ActiveTable = (ModbusTable) reader.GetInt32(reader.GetOrdinal("modbus_table"));
                UpdateInterval = new TimeSpan(reader.GetInt64(reader.GetOrdinal("polling_interval")));
                InitialMin = reader.GetDouble(reader.GetOrdinal("engineering_min"));
                InitialMax = reader.GetDouble(reader.GetOrdinal("engineering_max"));
                FiniteMin = reader.GetDouble(reader.GetOrdinal("measured_min"));
                FiniteMax = reader.GetDouble(reader.GetOrdinal("measured_max"));
                InsensitivityValue = reader.GetDouble(reader.GetOrdinal("tolerance"));
                IsEnabled = reader.GetBoolean(reader.GetOrdinal("enabled"));
                IsDismissed = reader.GetBoolean(reader.GetOrdinal("dismissed"));
            }
        }

        /// <summary>
        /// Метод проверяет, соответствует ли тип значения типу данных тэга
        /// </summary>
        public bool CheckType(object value)
        {
            // The check compares exact runtime types. Int16 and Int32 values are interchangeable
            // for Int16 and Int32 tags, while the unsigned, bool and float types must match
            // exactly. For example, an int 5 passes for an Int16 tag but fails for a UInt16 tag.
            if (
            value.GetType() == typeof(bool) && ModbusType == ModbusDataType.Boolean ||
            (value.GetType() == typeof(Int16) && (ModbusType == ModbusDataType.Int32 || ModbusType == ModbusDataType.Int16)) ||
            (value.GetType() == typeof(Int32) && (ModbusType == ModbusDataType.Int32 || ModbusType == ModbusDataType.Int16)) ||
            (value.GetType() == typeof(UInt16) && ModbusType == ModbusDataType.UInt16) ||
            (value.GetType() == typeof(UInt32) && ModbusType == ModbusDataType.UInt32) ||
            (value.GetType() == typeof(float) && ModbusType == ModbusDataType.Float)
            )
            {
                return true; ;
            }
            else if (value.GetType() == typeof(string))
            {
                return true;
            }
            return false;
        }
    }
}
