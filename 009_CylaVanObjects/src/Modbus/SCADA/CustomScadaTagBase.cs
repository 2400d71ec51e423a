/*
 * A SCADA tag whose value comes from a user formula rather than a device register. The formula
 * text and its result type are stored, and the tag is saved and loaded in three ways: a binary
 * stream, an XML properties node and a database command or reader. The compiled formula assembly
 * and its argument delegates are supplied from outside through ReloadAssembly, and IsCompiled
 * records whether both were supplied. Every constructor leaves the tag uncompiled. Update takes
 * new readings from a ScadaTagValueInfo under LockManager's lock, and the database methods use the
 * same lock.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml;
using System.Reflection;
using BelneLin;
using BelneLin.Common;
using BelneLin.Helpers;

namespace CylaVan.Objects.Modbus.SCADA
{
    /// <summary>
    /// Reports itself to callers as ObjectType.CustomScadaTagBase, with tag_type always true.
    /// </summary>
    public class CustomScadaTagBase : ScadaTagBase
    {
        /// <summary>
        /// Тип пользовательского тэга
        /// </summary>
        private Scada.CustomTagDataType m_type;
        /// <summary>
        /// Вычисляемый тэг. Формула для рассчетов
        /// </summary>
        public string Formula
        {
            get { return m_formula; }
            set
            {
                // Equal strings return early, so OnPropertyChanged("Formula") fires only on a real
                // change.
                if (m_formula == value)
                    return;
                m_formula = value;
                OnPropertyChanged("Formula");
            }
        }
        /// <summary>
        /// Starts as an empty string, so a default-constructed tag writes an empty formula in every
        /// serializer.
        /// </summary>
        private string m_formula = string.Empty;

        /// <summary>
        /// Тип пользовательского тэга
        /// </summary>
        public virtual Scada.CustomTagDataType type
        {
            get { return m_type; }
            set
            {
                // Same early return as Formula: no notification when the type is unchanged.
                if (m_type == value)
                    return;
                m_type = value;
                OnPropertyChanged("type");
            }
        }
        /// <summary>
        /// Сборка, скомпилированных формул
        /// </summary>
        public System.Reflection.Assembly CompiledAssembly { get; private set; }
        /// <summary>
        /// Состояние тэга, после компиляции формулы
        /// </summary>
        public bool IsCompiled { get; private set; }
        /// <summary>
        /// Текущие значения аргументов функции
        /// </summary>
        public List<Func<object>> ActionArgs { get; private set; }        
        public override ObjectType ObjectType => ObjectType.CustomScadaTagBase;

        public override bool tag_type => true;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public CustomScadaTagBase()
        {            
            // Each default-constructed tag gets a fresh Guid, and Thresholds is then replaced by a
            // new empty collection.
            ScadaGuid = Guid.NewGuid();
            InitNewThresholdCollection(false);
            // Default polling interval is one second.
            UpdateInterval = new TimeSpan(0,0,1);
            IsCompiled = false;
            Thresholds = new ObservableCollection<TagThreshold>();
        }
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="name">имя</param>
        /// <param name="new_type">тип</param>
        /// <param name="formula">формула</param>
        /// <param name="interval"></param>
        public CustomScadaTagBase(
            string name, 
            Scada.CustomTagDataType new_type, 
            string formula, TimeSpan interval)
        {
            // Values go through the property setters, so Formula and type raise change
            // notifications during construction.
            ScadaGuid = Guid.NewGuid();
            Name = name;
            type = new_type;
            Formula = formula;
            UpdateInterval = interval;
            IsCompiled = false;
            Thresholds = new ObservableCollection<TagThreshold>();
        }
        /// <summary>
        /// Конструктор десериализации
        /// </summary>
        /// <param name="reader"></param>
        public CustomScadaTagBase(BinaryReader reader)
        {
            // A new Guid is assigned and Thresholds created before Deserialize runs, so both exist
            // while the stream is read.
            ScadaGuid = Guid.NewGuid();
            Thresholds = new ObservableCollection<TagThreshold>();
            Deserialize(reader);
            IsCompiled = false;
        }
        /// <summary>
        /// Конструктор десериализации
        /// </summary>
        /// <param name="reader"></param>
        public CustomScadaTagBase(System.Data.Common.DbDataReader reader)
        {
            // No Guid is generated here because Deserialize reads it from the "guid" column.
            Thresholds = new ObservableCollection<TagThreshold>();
            Deserialize(reader);
            IsCompiled = false;
        }
        /// <summary>
        /// Обновление сборки скомпилированной формулы и аргументов
        /// </summary>
        /// <param name="asm"></param>
        /// <param name="newArgs"></param>
        public void ReloadAssembly(Assembly asm, List<Func<object>> newArgs)
        {
            // Both values are stored even when null, but IsCompiled becomes true only when both
            // are non-null; an assembly with null arguments is kept yet the tag counts as
            // uncompiled.
            CompiledAssembly = asm;
            ActionArgs = newArgs;
            if (asm == null || newArgs == null)
            {
                IsCompiled = false;
                return;
            }
            IsCompiled = true;
        }
        /// <summary>
        /// Получить значения аргументов
        /// </summary>
        /// <param name="FuncArgs"></param>
        /// <returns></returns>
        public static List<object> GetArgs(List<Func<object>> FuncArgs)
        {
            // Null input gives null and an empty list gives an empty list; otherwise each delegate
            // is invoked in order, so result i is the current value of FuncArgs[i], and an
            // exception from any delegate propagates.
            if (FuncArgs == null) return null;
            List<object> ret = new List<object>();
            foreach (Func<object> item in FuncArgs)
            {
                ret.Add(item());
            }
            return ret;
        }
        /// <summary>
        /// Сериализация
        /// </summary>
        /// <param name="writer"></param>
        public override void Serialize(BinaryWriter writer)
        {
            // Layout is the base fields, then Formula, then type as Int32; Deserialize reads the
            // same order, so both methods must change together.
            base.Serialize(writer);
            writer.Write(Formula);
            writer.Write((int)type);
        }

        /// <summary>
        /// Десериализация
        /// </summary>
        /// <param name="reader"></param>
        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            Formula = reader.ReadString();
            m_type = (Scada.CustomTagDataType)reader.ReadInt32();
        }
        public override void SerializeProperties(System.Xml.XmlNode propertiesNode)
        {
            // The owner document is needed to create the Thresholds element below.
            XmlDocument document = propertiesNode.OwnerDocument; 

            Xml_Helper.AddValue(propertiesNode, "ID", ID);
            Xml_Helper.AddValue(propertiesNode, "Name", Name);            
            Xml_Helper.AddValue(propertiesNode, "IsEnabled", IsEnabled);
            Xml_Helper.AddValue(propertiesNode, "error", LastError);
            Xml_Helper.AddValue(propertiesNode, "Status", Status);
            Xml_Helper.AddValue(propertiesNode, "ModbusType", (int)ModbusType);
            // Value must be non-null here. Its runtime type is written as ValueType so
            // DeserializeProperties can choose the matching parser.
            if (Value.GetType() == typeof(string))
            {
                Xml_Helper.AddValue(propertiesNode, "ValueType", "String");
            }
            else if (Value.GetType() == typeof(bool))
            {
                Xml_Helper.AddValue(propertiesNode, "ValueType", "Bool");
            }
            else if (Value.GetType() == typeof(Int16))
            {
                Xml_Helper.AddValue(propertiesNode, "ValueType", "Int16");
            }
            else if (Value.GetType() == typeof(Int32))
            {
                Xml_Helper.AddValue(propertiesNode, "ValueType", "Int32");
            }
            else if (Value.GetType() == typeof(UInt16))
            {
                Xml_Helper.AddValue(propertiesNode, "ValueType", "UInt16");
            }
            else if (Value.GetType() == typeof(UInt32))
            {
                Xml_Helper.AddValue(propertiesNode, "ValueType", "UInt32");
            }
            else if (Value.GetType() == typeof(float))
            {
                Xml_Helper.AddValue(propertiesNode, "ValueType", "Single");
            }
            else if (Value.GetType() == typeof(double))
            {
                Xml_Helper.AddValue(propertiesNode, "ValueType", "Double");
            }
            else
            {
                Xml_Helper.AddValue(propertiesNode, "ValueType", "Unknown");
                // For any other runtime type "Unknown" is written and then an exception is thrown,
                // leaving the node with the entries already added and without Value, interval,
                // formula or thresholds.
                throw new InvalidOperationException(string.Format("UnknownValue: {0}", Value.GetType()));
            }            
            Xml_Helper.AddValue(propertiesNode, "Value", Value);
            // Only the Seconds, Minutes and Hours components are stored: 90 seconds is written as
            // S=30, M=1, H=0, and larger components such as days are not written.
            Xml_Helper.AddValue(propertiesNode, "UpdateIntervalS", (int)UpdateInterval.Seconds);
            Xml_Helper.AddValue(propertiesNode, "UpdateIntervalM", (int)UpdateInterval.Minutes);
            Xml_Helper.AddValue(propertiesNode, "UpdateIntervalH", (int)UpdateInterval.Hours);
            Xml_Helper.AddValue(propertiesNode, "Type", (int)m_type);
            Xml_Helper.AddValue(propertiesNode, "Formula", m_formula);
            Xml_Helper.AddValue(propertiesNode, "LastThreshold", LastThreshold);
            // Thresholds go into a child element, and each TagThreshold writes its own content
            // into it.
            XmlElement thresholdsNode = document.CreateElement(("Thresholds"));            
            propertiesNode.AppendChild(thresholdsNode);
            foreach (TagThreshold thr in Thresholds)
            {
                thr.Serialize(thresholdsNode);
            }
        }
        public override void DeserializeProperties(System.Xml.XmlNode propertiesNode)
        {         
            ID = Xml_Helper.GetValueInt(propertiesNode, "ID", 0).Value;            
            Name = Xml_Helper.GetValueStr(propertiesNode, "Name");            
            IsEnabled = Xml_Helper.GetValueBool(propertiesNode, "IsEnabled").Value;            
            LastError = Xml_Helper.GetValueStr(propertiesNode, "error");
            Status = Xml_Helper.GetValueBool(propertiesNode, "Status").Value;
            ModbusType = (ModbusDataType)Xml_Helper.GetValueInt(propertiesNode, "ModbusType", 0).Value;
            // The ValueType written by SerializeProperties selects the parser, and any other name,
            // including "Unknown", falls back to reading Value as a string.
            string valType = Xml_Helper.GetValueStr(propertiesNode, "ValueType");
            if (valType == "String")
            {
                Value = Xml_Helper.GetValueStr(propertiesNode, "Value");
            }
            else if (valType == "Bool")
            {
                Value = Xml_Helper.GetValueBool(propertiesNode, "Value");
            }
            else if (valType == "Int16")
            {
                Value = Xml_Helper.GetValueShort(propertiesNode, "Value", 0).Value;
            }
            else if (valType == "Int32")
            {
                Value = Xml_Helper.GetValueInt(propertiesNode, "Value", 0).Value;
            }
            else if (valType == "UInt16")
            {
                Value = Xml_Helper.GetValueUShort(propertiesNode, "Value", 0).Value;
            }
            else if (valType == "UInt32")
            {
                Value = Xml_Helper.GetValueUInt(propertiesNode, "Value", 0).Value;
            }
            else if (valType == "Single")
            {
                Value = Xml_Helper.GetValueSingle(propertiesNode, "Value", 0).Value;
            }
            else if (valType == "Double")
            {
                Value = Xml_Helper.GetValueDouble(propertiesNode, "Value", 0).Value;
            }
            else
            {
                Value = Xml_Helper.GetValueStr(propertiesNode, "Value");           
            }
            int _s = Xml_Helper.GetValueInt(propertiesNode, "UpdateIntervalS", 0).Value;
            int _m = Xml_Helper.GetValueInt(propertiesNode, "UpdateIntervalM", 0).Value;
            int _h = Xml_Helper.GetValueInt(propertiesNode, "UpdateIntervalH", 0).Value;
            // Rebuilds the interval from its parts, so S=30, M=1, H=0 gives 00:01:30.
            UpdateInterval = new TimeSpan(_h, _m, _s);            
            type = (Scada.CustomTagDataType)Xml_Helper.GetValueInt(propertiesNode, "Type", 0).Value;
            Formula = Xml_Helper.GetValueStr(propertiesNode, "Formula");
            LastThreshold = Xml_Helper.GetValueInt(propertiesNode, "LastThreshold", 0).Value;
            // The collection is reset before reading, and only the child named "Thresholds" is
            // read; every node inside it becomes a new TagThreshold, while other children are
            // skipped.
            InitNewThresholdCollection(false);
            foreach (XmlNode childNode in propertiesNode.ChildNodes)
            {
                switch (childNode.Name)
                {
                    case "Thresholds":
                        foreach (XmlNode thNode in childNode.ChildNodes)
                        {
                            TagThreshold th = new TagThreshold();
                            th.Deserialize(thNode);
                            Thresholds.Add(th);
                        }
                        break;
                }
            }
        }

        public override void Update(ObjectBase source)
        {
            // A ScadaTagValueInfo is handled entirely here and returns without calling
            // base.Update, while any other source goes to the base implementation.
            if (source is ScadaTagValueInfo)
            {
                // The lock keeps error, status, value and time from being seen half-applied by
                // other code that takes LockManager's lock.
                using (LockManager.Lock(this))
                {
                    ScadaTagValueInfo meta_info = source as ScadaTagValueInfo;
                    LastError = meta_info.LastError;
                    Status = meta_info.Status;
                    LastUpdateTime = meta_info.LastUpdateTime;

                    SetVaueByInfo(meta_info);

                    // The timestamp is assigned again after the value is applied, so the tag ends
                    // with the info's time whatever SetVaueByInfo does to it.
                    LastUpdateTime = meta_info.LastUpdateTime;
                }
                return;
            }
            base.Update(source);
        }

        /// <summary>
        /// Fills a database command with the tag's columns under the lock; the database Deserialize
        /// reads the same column names back.
        /// </summary>
        public void Serialize(Shared.Database.TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                // Clearing first lets one command be reused for many tags without parameters from
                // the previous tag.
                cmd.RemoveParameters();
                cmd.AddParameter("id", ID);
                cmd.AddParameter("name", Name);
                cmd.AddParameter("description", Description);
                cmd.AddParameter("guid", ScadaGuid.ToString());
                // The interval is stored as ticks, so no component is lost, unlike in the XML
                // format.
                cmd.AddParameter("polling_interval", UpdateInterval.Ticks);
                cmd.AddParameter("custom_tag_type", (int)type);
                cmd.AddParameter("script", Formula);
                cmd.AddParameter("enabled", IsEnabled);
                cmd.AddParameter("dismissed", IsDismissed);
            }
        }
        /// <summary>
        /// Reads one row by column name under the lock, the reverse of Serialize(TrboCommand).
        /// </summary>
        public void Deserialize(System.Data.Common.DbDataReader reader)
        {
            using (LockManager.Lock(this))
            {
                ID = reader.GetInt32(reader.GetOrdinal("id"));
                Name = reader.GetString(reader.GetOrdinal("name"));                
                Description = reader.GetString(reader.GetOrdinal("description"));
                // The guid column holds the string form of the Guid written by Serialize.
                ScadaGuid = new Guid(reader.GetString(reader.GetOrdinal("guid")));
                // Ticks convert back exactly: one second is 10,000,000 ticks.
                UpdateInterval = new TimeSpan(reader.GetInt64(reader.GetOrdinal("polling_interval")));
                type = (Scada.CustomTagDataType)reader.GetInt32(reader.GetOrdinal("custom_tag_type"));
                Formula = reader.GetString(reader.GetOrdinal("script"));
                IsEnabled = reader.GetBoolean(reader.GetOrdinal("enabled"));                
                IsDismissed = reader.GetBoolean(reader.GetOrdinal("dismissed"));
            }
        }
    }    
}
