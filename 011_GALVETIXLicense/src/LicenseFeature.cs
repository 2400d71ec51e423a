/*
 * Describes one licence option: its name, display caption, whether it is on by default, and an
 * optional typed default payload, and writes and reads these to a binary stream. The general
 * constructor passes the payload through LicenseFeatureValue.NormalizeFeatureData, so DefaultData
 * always has the runtime type that DataType implies, and Serialize relies on that when it casts by
 * DataType. Deserialize reads fields in the same order Serialize writes them, using the format
 * version passed in from LicenseInfo.Deserialize to skip fields that older streams lack.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using GALVETIX.License.Properties;
using GALVETIX.Time;

namespace GALVETIX.License
{
    /// <summary>
    /// Класс описывающий опцию лицензии
    /// </summary>
    public class LicenseFeature
    {
        private string m_name;
        private string m_caption;
        private bool m_defaultValue;
        private FeatureDataTypes m_dataType;
        /// <summary>
        /// Holds a boxed bool, int, DateTimeEx, string, ReadOnlyCollection&lt;string&gt; or
        /// FeatureDataEnumeratorItem, chosen by m_dataType, or null for types with no payload; the
        /// casts in Serialize fail if this pairing is broken.
        /// </summary>
        private object m_defaultData;
        /// <summary>
        /// Settable from outside through IsExpired and written from format version 1 onward.
        /// </summary>
        private bool m_isExpired;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="caption">Caption</param>
        /// <param name="defaultValue">Default value</param>
        public LicenseFeature(string name, string caption, bool defaultValue)
            : this(name, caption, defaultValue, FeatureDataTypes.None, null)
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="caption">Caption</param>
        /// <param name="isFree">Default value: the feature is on unless the licence turns it off</param>
        /// <param name="dataType">Data type</param>
        /// <param name="defaultData">Default data</param>
        /// <param name="emptyListMeansAny">When true empty list is interprieted like any available value</param>
        public LicenseFeature(string name, string caption, bool isFree = false, FeatureDataTypes dataType = FeatureDataTypes.None, object defaultData = null, bool emptyListMeansAny = false)
        {
            m_name = name;
            m_caption = caption;
            // The isFree argument becomes DefaultValue, the on/off state used when the licence
            // says nothing else.
            m_defaultValue = isFree;

            // The caption is replaced by a localized resource only when the caller passed the name
            // itself as the caption and the name is one of the listed ones. For example
            // ("AllowReporting", "AllowReporting") gets Resources.License_Reports, while
            // ("AllowReporting", "Reports") keeps "Reports".
            if (m_name == m_caption)
                switch (m_name)
                {
                    case "AllowVoice":
                        m_caption = Resources.License_Voice;
                        break;
                    case "AllowVoiceRecording":
                        m_caption = Resources.License_VoiceRecording;
                        break;
                    case "AllowAutoTask":
                        m_caption = Resources.License_AutoTasks;
                        break;
                    case "AllowCrossPatch":
                        m_caption = Resources.License_Crosspatch;
                        break;
                    case "AllowGPSMonitoring":
                        m_caption = Resources.License_GPSMonitoring;
                        break;
                    case "AllowJobTicketing":
                        m_caption = Resources.License_JobTicketing;
                        break;
                    case "AllowReporting":
                        m_caption = Resources.License_Reports;
                        break;
                    case "AllowSIPInterconnect":
                        m_caption = Resources.License_TelInterconnect;
                        break;
                    case "ArmyIcons":
                        m_caption = Resources.License_ArmyIcons;
                        break;
                }
            
            m_dataType = dataType;
            // Normalizing here means a bad default never reaches Serialize. For example, Integer
            // with "abc" makes Convert.ToInt32 throw, which is caught, giving 0. A list type with
            // null gives an empty read-only list.
            m_defaultData = LicenseFeatureValue.NormalizeFeatureData(dataType, defaultData);
            EmptyListMeansAny = emptyListMeansAny;
        }

        /// <summary>
        /// Конструктор, вызывается при десериализации лицензии
        /// </summary>
        /// <param name="reader">Поток для чтения данных</param>
        public LicenseFeature(BinaryReader reader, byte version)
        {
            // The version decides which optional fields the stream contains; it must be the
            // version the stream was written with.
            Deserialize(reader, version);
        }

        /// <summary>
        /// Название опции
        /// </summary>
        public string Name { get { return m_name; } }

        /// <summary>
        /// Описание опции
        /// </summary>
        public string Caption { get { return m_caption; } }

        /// <summary>
        /// Значение опции по умолчанию
        /// </summary>
        public bool DefaultValue { get { return m_defaultValue; } }

        /// <summary>
        /// Тип дополнительных данных
        /// </summary>
        public FeatureDataTypes DataType { get { return m_dataType; } }

        /// <summary>
        /// Значение дополнительных данных по умолчанию
        /// </summary>
        public object DefaultData { get { return m_defaultData; } }

        /// <summary>
        /// Срок действия опции лицензии истек
        /// </summary>
        public bool IsExpired { get { return m_isExpired; } set { m_isExpired = value; } }
        /// <summary>
        /// Written last by Serialize and read back only when the stream version is 3 or higher.
        /// </summary>
        public bool EmptyListMeansAny { get; set; }
        /// <summary>
        /// Записывает состояние класса в поток 
        /// </summary>
        /// <param name="writer">Поток записи</param>
        internal void Serialize(BinaryWriter writer)
        {
            // Serialize always writes the newest layout: the expiry flag, a DateTimeEx through
            // DateTimeExExtensions, and the trailing EmptyListMeansAny flag. This matches the
            // version-3 path of Deserialize, so any change in order here must be mirrored there.
            writer.Write(m_name);
            writer.Write(m_caption);
            writer.Write(m_defaultValue);
            // The data type is stored as a single byte, so FeatureDataTypes values must fit in 0
            // to 255 to round-trip.
            writer.Write((byte)m_dataType);
            writer.Write(m_isExpired);

            switch (m_dataType)
            {
                case FeatureDataTypes.Bool:
                    writer.Write((bool)m_defaultData);
                    break;
                case FeatureDataTypes.Integer:
                    writer.Write((int)m_defaultData);
                    break;
                case FeatureDataTypes.DateTime:
                    DateTimeExExtensions.Write(writer, new DateTimeEx(m_defaultData));
                    break;
                case FeatureDataTypes.String:
                    writer.Write((string)m_defaultData);
                    break;
                case FeatureDataTypes.List:
                case FeatureDataTypes.SerialList:
                    var list = (ReadOnlyCollection<string>)m_defaultData;
                    // The list is written as a 16-bit count followed by each string, matching the
                    // ReadInt16 loop in Deserialize. None and any unlisted type write no payload
                    // at all.
                    writer.Write((short)list.Count);
                    foreach (string s in list)
                        writer.Write(s);
                    break;
                case FeatureDataTypes.Enumerator:
                    ((FeatureDataEnumeratorItem)m_defaultData).Write(writer);
                    break;
            }

            writer.Write(EmptyListMeansAny);
        }

        /// <summary>
        /// Читает состояние класса из потока
        /// </summary>
        /// <param name="reader">Поток чтения</param>
        private void Deserialize(BinaryReader reader, byte version)
        {
            m_name = reader.ReadString();
            m_caption = reader.ReadString();
            m_defaultValue = reader.ReadBoolean();
            m_dataType = (FeatureDataTypes)reader.ReadByte();

            // Version 0 streams have no expiry flag, so the feature is treated as not expired.
            if (version >= 1)
                m_isExpired = reader.ReadBoolean();
            else
                m_isExpired = false;

            switch (m_dataType)
            {
                case FeatureDataTypes.Bool:
                    m_defaultData = reader.ReadBoolean();
                    break;
                case FeatureDataTypes.Integer:
                    m_defaultData = reader.ReadInt32();
                    break;
                case FeatureDataTypes.DateTime:
                    // Streams of version 1 or lower stored the date as a raw Int64, which is
                    // rebuilt as a UTC DateTimeEx.
                    if (version > 1)
                        m_defaultData = DateTimeExExtensions.ReadDateTimeEx(reader, false);
                    else
                        m_defaultData = new DateTimeEx(reader.ReadInt64(), DateTimeExKind.Utc); 
                    break;
                case FeatureDataTypes.String:
                    m_defaultData = reader.ReadString();
                    break;
                case FeatureDataTypes.List:
                case FeatureDataTypes.SerialList:
                    int count = reader.ReadInt16();
                    List<string> list = new List<string>(count);
                    for (int i = 0; i < count; i++)
                        list.Add(reader.ReadString());
                    // Wrapping as read-only gives the same type NormalizeFeatureData produces, so
                    // a deserialized feature can be serialized again without a cast failure.
                    m_defaultData = list.AsReadOnly();
                    break;
                case FeatureDataTypes.Enumerator:
                    m_defaultData = new FeatureDataEnumeratorItem(reader);
                    break;
                // None and unknown type bytes carry no payload, so nothing is consumed from the
                // stream.
                default:
                    m_defaultData = null;
                    break;
            }

            // The EmptyListMeansAny flag exists only from version 3 on; older streams default it
            // to false.
            if (version >= 3)
                EmptyListMeansAny = reader.ReadBoolean();
            else
                EmptyListMeansAny = false;
        }
    }
}
