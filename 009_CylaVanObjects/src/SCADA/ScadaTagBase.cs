/*
 * Provides the state shared by all tags: identity, enable and dismiss flags, status and last
 * error, polling interval, a snapshot of the current value, and thresholds. Each setter raises
 * PropertyChanged so bound views follow changes. Most setters return early on an equal value, so
 * their notification means a real change; the Thresholds setter notifies on every assignment. The
 * same state is written as a binary stream and as XML properties, and a fresh value snapshot is
 * merged in through Update. Binary serialization, the threshold stream helpers and the value merge
 * hold LockManager.Lock on the tag, and each Deserialize reads fields in exactly the order its
 * Serialize wrote them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Xml;
using CylaVan.Objects.Modbus;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Helpers;
using GALVETIX.Time;

namespace CylaVan.Objects.SCADA;

/// <summary>Базовый объект для всех тэгов в системе</summary>
[Serializable]
public abstract class ScadaTagBase : ObjectBase, INotifyPropertyChanged
{
    private bool m_IsDismissed;
    /// <summary>
    /// A tag that has never been updated reports the smallest DateTimeEx value.
    /// </summary>
    private GALVETIX.Time.DateTimeEx m_LastUpdateTime = GALVETIX.Time.DateTimeEx.MinValue;
    /// <summary>
    /// Five seconds is the base default; a subclass may replace it, as the formula tag's
    /// parameterless constructor does with one second.
    /// </summary>
    private TimeSpan m_UpdateInterval = new(0, 0, 5);
    private bool m_UpdateRequired; // флаг очереди выполнения

    /// <summary>Пороги тэга</summary>
    private ObservableCollection<TagThreshold> m_tresholds;

    /// <summary>Информация о текущем значении тэга</summary>
    private ScadaTagValueInfo m_ValueInfo = new();

    /// <summary>Активен ли тег</summary>
    private bool m_IsEnabled = true;

    /// <summary>Тип данных, устанавливаемый на контроллере</summary>
    private ModbusDataType m_ModbusType = ModbusDataType.Boolean;

    /// <summary>Последнее сообщение об ошибке</summary>
    private string m_lastError = string.Empty;

    /// <summary>Статус работы средства связи</summary>
    private Boolean m_status = false;

    /// <summary>Конструирует новый экземпляр класса</summary>
    public ScadaTagBase()
    {
    }

    /// <summary>GUID тэга</summary>
    public Guid ScadaGuid { get; set; } = Guid.Empty;

    /// <summary>GUID тэга-контроллера</summary>
    public abstract Guid PlcGuid { get; set; }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Public, so subclasses and other code can raise notifications; the tag itself is always
    /// passed as the sender.
    /// </summary>
    public void OnPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>Тэг или глобальная переменная</summary>
    public virtual Boolean tag_type { get; } = default;

    /// <summary>Время обновления тэга</summary>
    public DateTimeEx LastUpdateTime
    {
        get => m_LastUpdateTime;
        set
        {
            if (m_LastUpdateTime == value) return;
            m_LastUpdateTime = value;
            OnPropertyChanged("LastUpdateTime");
        }
    }

    /// <summary>Период обновления значения по тегу</summary>
    public TimeSpan UpdateInterval
    {
        get => m_UpdateInterval;
        set
        {
            if (m_UpdateInterval == value) return;
            m_UpdateInterval = value;
            OnPropertyChanged("UpdateInterval");
        }
    }

    /// <summary>Снимок о текущем значении тэга</summary>
    public ScadaTagValueInfo ValueInfo
    {
        get => m_ValueInfo;
        set
        {
            if (m_ValueInfo == value) return;
            m_ValueInfo = value;
            OnPropertyChanged("ValueInfo");
        }
    }

    /// <summary>Активен ли тег</summary>
    public Boolean IsEnabled
    {
        get => m_IsEnabled;
        set
        {
            if (IsEnabled == value) return;
            m_IsEnabled = value;
            OnPropertyChanged("IsEnabled");
        }
    }

    public bool IsDismissed
    {
        get => m_IsDismissed;
        set
        {
            if (m_IsDismissed == value) return;
            m_IsDismissed = value;
            OnPropertyChanged("IsDismissed");
        }
    }

    /// <summary>Имя тэга</summary>
    public override string Name
    {
        get => base.Name;
        set
        {
            if (base.Name == value) return;
            base.Name = value;
            OnPropertyChanged("Name");
        }
    }

    /// <summary>Тип данных, устанавливаемый на контроллере</summary>
    public ModbusDataType ModbusType
    {
        get => m_ModbusType;
        set
        {
            if (m_ModbusType == value) return;
            m_ModbusType = value;
            OnPropertyChanged("ModbusType");
            // TypeName is derived from ModbusType by default, so it is notified too; this still
            // happens in subclasses that build TypeName from something else.
            OnPropertyChanged("TypeName");
        }
    }

    /// <summary>Список порогов для тэгов</summary>
    public ObservableCollection<TagThreshold> Thresholds
    {
        get => m_tresholds;
        set
        {
            // There is no equality check, so assigning even the same collection raises a
            // notification.
            m_tresholds = value;
            OnPropertyChanged("Thresholds");
        }
    }

    /// <summary>Последнее сообщение об ошибке</summary>
    public String LastError
    {
        get => m_lastError;
        set
        {
            if (m_lastError == value) return;
            m_lastError = value;
            OnPropertyChanged("LastError");
        }
    }

    /// <summary>Статус работы средства связи</summary>
    public Boolean Status
    {
        get => m_status;
        set
        {
            if (m_status == value)
            {
                return;
            }

            m_status = value;
            OnPropertyChanged(nameof(Status));
        }
    }

    public bool IsUpdateRequired
    {
        get => m_UpdateRequired;
        set
        {
            if (m_UpdateRequired == value) return;
            m_UpdateRequired = value;
            OnPropertyChanged("IsUpdateRequired");
        }
    }

    public virtual string TypeName => ModbusType.ToString();

    /// <inheritdoc />
    public override void Serialize(BinaryWriter writer)
    {
        // The write order is: base data, ID, GUID, Name, IsEnabled, LastError, Status, ModbusType,
        // the interval parts, ValueInfo, then thresholds; Deserialize must read them in the same
        // order.
        using (LockManager.Lock(this))
        {
            base.Serialize(writer);
            writer.Write(ID);
            // Written as raw bytes with no length prefix, so Deserialize reads exactly 16 bytes
            // back.
            writer.Write(ScadaGuid.ToByteArray());
            writer.Write(Name);
            writer.Write(IsEnabled);
            writer.Write(LastError);
            writer.Write(Status);

            writer.Write((int)m_ModbusType);
            // Components are written separately: an interval of 2 h 3 min 4 s is written as 4, 3,
            // 2 and rebuilt in Deserialize as TimeSpan(2, 3, 4).
            writer.Write(UpdateInterval.Seconds);
            writer.Write(UpdateInterval.Minutes);
            writer.Write(UpdateInterval.Hours);
            // Thresholds come last in this layout, so subclass fields written after base.Serialize
            // follow them in the stream.
            ValueInfo.Serialize(writer);
            SerializeThresholds(writer);
        }
    }

    /// <inheritdoc />
    public override void Deserialize(BinaryReader reader)
    {
        using (LockManager.Lock(this))
        {
            base.Deserialize(reader);
            ID = reader.ReadInt32();
            ScadaGuid = new Guid(reader.ReadBytes(16)); // 16
            Name = reader.ReadString();
            IsEnabled = reader.ReadBoolean();
            LastError = reader.ReadString();
            Status = reader.ReadBoolean();

            ModbusType = (ModbusDataType)reader.ReadInt32();
            // Zeroed without notification, so the setter below compares against zero and raises
            // UpdateInterval for any non-zero interval it reads.
            m_UpdateInterval = new TimeSpan();
            var s = reader.ReadInt32(); // seconds
            var m = reader.ReadInt32(); // minutes
            var h = reader.ReadInt32(); // hours
            UpdateInterval = new TimeSpan(h, m, s);

            // The stored snapshot is read into a new object and merged into the existing
            // ValueInfo, so the ValueInfo reference held by the tag stays the same.
            var newVI = new ScadaTagValueInfo(reader);
            ValueInfo.Update(newVI);
            DeserializeThresholds(reader);
        }
    }

    /// <summary>Сериализует пороги</summary>
    /// <param name="writer">бинарный врайтер записываемых данных</param>
    public void SerializeThresholds(BinaryWriter writer)
    {
        using (LockManager.Lock(this))
        {
            // записывается признак наличия записи порогов - всегда 1
            writer.Write(1);

            // A null collection is still written as the marker followed by a count of zero, so the
            // reader always finds both integers.
            if (Thresholds is null)
            {
                writer.Write(0);
                return;
            }

            // The count comes before the items; the reader loops exactly this many times.
            writer.Write(Thresholds.Count);

            foreach (var item in Thresholds)
                item.Serialize(writer);
        }
    }

    /// <summary>Десериализует пороги</summary>
    /// <param name="reader">бинарный ридер считываемых данных</param>
    public void DeserializeThresholds(BinaryReader reader)
    {
        using (LockManager.Lock(this))
        {
            // Goes through the setter, so the old collection is replaced rather than filled and a
            // Thresholds notification is raised.
            Thresholds = DeserializeThresholdsToCollection(reader);
        }
    }

    /// <inheritdoc />
    public override void Update(IObjectBase<int> source)
    {
        // Only a ScadaTagValueInfo source is merged here; any other source goes to the base
        // Update.
        if (source is ScadaTagValueInfo)
        {
            using (LockManager.Lock(this))
            {
                var newVI = source as ScadaTagValueInfo;
                // Error and status are copied onto the tag itself, so the tag's own LastError and
                // Status notifications fire.
                LastError = newVI.LastError;
                Status = newVI.Status;
                // With no snapshot yet, the passed object is adopted as it is; otherwise its data
                // is merged into the existing one.
                if (ValueInfo is null)
                {
                    ValueInfo = newVI;
                    return;
                }
                ValueInfo.Update(newVI);
            }
        }
        else
            base.Update(source);
    }

    /// <summary>Десериализует пороги в коллекцию и возвращяет её</summary>
    /// <param name="reader">бинарный ридер считываемых данных</param>
    /// <returns>коллекцию десериализованных порогов тэга</returns>
    public static ObservableCollection<TagThreshold> DeserializeThresholdsToCollection(BinaryReader reader)
    {
        var res = new ObservableCollection<TagThreshold>();
        // The marker written by SerializeThresholds is passed to each TagThreshold.Deserialize
        // call.
        var readedEntries = reader.ReadInt32();
        var cnt = reader.ReadInt32();
        // A zero or negative count leaves the returned collection empty.
        for (var i = 0; i < cnt; i++)
        {
            var th = new TagThreshold();
            try
            {
                th.Deserialize(reader, readedEntries);
            }
            catch
            {
                // A threshold whose Deserialize throws is left out and the loop moves on, so the
                // result may hold fewer than cnt entries.
                continue;
            }

            res.Add(th);
        }

        return res;
    }

    /// <summary>Сериализует свойства тэга в XML-узел</summary>
    public virtual void SerializeProperties(XmlNode propertiesNode)
    {
        // The XML interval keeps the seconds, minutes and total hours, so days are kept in the
        // hours; the binary format keeps only the hours component.
        var doc = propertiesNode.OwnerDocument;
        Xml_Helper.AddValue(propertiesNode, "ID", ID);
        Xml_Helper.AddValue(propertiesNode, "Name", Name);
        Xml_Helper.AddValue(propertiesNode, "IsEnabled", IsEnabled);
        Xml_Helper.AddValue(propertiesNode, "error", LastError);
        Xml_Helper.AddValue(propertiesNode, "Status", Status);
        Xml_Helper.AddValue(propertiesNode, "ModbusType", (int)ModbusType);
        Xml_Helper.AddValue(propertiesNode, "UpdateIntervalS", UpdateInterval.Seconds);
        Xml_Helper.AddValue(propertiesNode, "UpdateIntervalM", UpdateInterval.Minutes);
        // Truncates to whole hours, since minutes and seconds are written separately: 26 h 3 min 4
        // s has TotalHours 26.05 and is written as 26.
        Xml_Helper.AddValue(propertiesNode, "UpdateIntervalH", (int)UpdateInterval.TotalHours);
        var tresholdsNode = propertiesNode.OwnerDocument.CreateElement("Thresholds");
        propertiesNode.AppendChild(tresholdsNode);
        // A null collection still produces an empty Thresholds element.
        if (Thresholds is not null)
            foreach (var th in Thresholds)
                th.Serialize(tresholdsNode);
    }

    /// <summary>Десериализует свойства тэга из XML-узла</summary>
    public virtual void DeserializeProperties(XmlNode propertiesNode)
    {
        // Keys must match those written by SerializeProperties; subclasses that override it, such
        // as the formula tag, write the same base keys.
        ID = Xml_Helper.GetValueInt(propertiesNode, "ID", 0)!.Value;
        Name = Xml_Helper.GetValueStr(propertiesNode, "Name");
        IsEnabled = Xml_Helper.GetValueBool(propertiesNode, "IsEnabled")!.Value;
        LastError = Xml_Helper.GetValueStr(propertiesNode, "error");
        Status = Xml_Helper.GetValueBool(propertiesNode, "Status")!.Value;
        ModbusType = (ModbusDataType)Xml_Helper.GetValueInt(propertiesNode, "ModbusType", 0)!.Value;
        var s = Xml_Helper.GetValueInt(propertiesNode, "UpdateIntervalS", 0)!.Value;
        var m = Xml_Helper.GetValueInt(propertiesNode, "UpdateIntervalM", 0)!.Value;
        var h = Xml_Helper.GetValueInt(propertiesNode, "UpdateIntervalH", 0)!.Value;
        // TimeSpan(h, m, s) folds hours of 24 or more into days: 26, 3, 4 becomes 1.02:03:04.
        UpdateInterval = new TimeSpan(h, m, s);
        // The collection is reset before reading; only children of elements named Thresholds are
        // parsed, and if several such elements exist, all of their children are added.
        InitNewThresholdCollection(false);
        foreach (XmlNode node in propertiesNode.ChildNodes)
            if (node.Name == "Thresholds")
            {
                foreach (XmlNode th in node.ChildNodes)
                {
                    var threshold = new TagThreshold();
                    threshold.Deserialize(th);
                    Thresholds.Add(threshold);
                }
            }
    }

    /// <inheritdoc />
    public override string ToString()
    {
        // An empty name falls back to the base text; any other name, including null, is returned
        // as it is.
        if (Name == "") return base.ToString();
        return Name;
    }

    public void InitThresholdCollection(IEnumerable<TagThreshold> thresholds)
    {
        // Replaces the collection through the field, so no Thresholds notification is raised; the
        // given items are then added in order.
        InitNewThresholdCollection(false);
        foreach (var item in thresholds)
            m_tresholds.Add(item);
    }

    public void InitNewThresholdCollection(Boolean IsAddDefault)
    {
        // Replaces the field directly without a Thresholds notification; with false the collection
        // stays empty.
        m_tresholds = new ObservableCollection<TagThreshold>();
        if (IsAddDefault)
        {
            // Four default thresholds are added in the order LoLo, Low, High, HiHi.
            m_tresholds.Add(new TagThreshold("LoLo", 0, 10, true, false));
            m_tresholds.Add(new TagThreshold("Low", 10, 20, true, false));
            m_tresholds.Add(new TagThreshold("High", 80, 90, true, false));
            m_tresholds.Add(new TagThreshold("HiHi", 90, 100, true, false));
        }
    }

    public void InitBoolThresholdsCollection(bool IsAddDefault)
    {
        // Two defaults for boolean tags are added, False then True; with false the collection
        // stays empty.
        m_tresholds = new ObservableCollection<TagThreshold>();
        if (IsAddDefault)
        {
            m_tresholds.Add(new TagThreshold("False", false, true, false));
            m_tresholds.Add(new TagThreshold("True", true, true, false));
        }
    }
}
