/*
 * Holds a tag whose value comes from a formula rather than a controller address, and stores it as
 * a binary stream, as XML properties, as database command parameters and as a database row. The
 * compiled assembly and its argument factories are supplied from outside through ReloadAssembly,
 * which is the only place IsCompiled becomes true; every constructor starts it as false. GetArgs
 * turns those argument factories into values at the moment of the call. The binary layout appends
 * Formula and type after the base fields, so they must be read back after the base in that same
 * order. The XML properties repeat the base keys and add Type and Formula.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Xml;
using CylaVan.Objects.Modbus;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Helpers;
using GALVETIX.Time;

namespace CylaVan.Objects.SCADA;

/// <summary>Тэг пользовательского вычисления (формула, динамически компилируемая)</summary>
[Serializable]
public class CustomScadaTag : ScadaTagBase
{
    private string m_formula = string.Empty;
    private CustomTagDataType m_type;

    /// <summary>Конструирует новый экземпляр класса</summary>
    public CustomScadaTag()
    {
        ScadaGuid = Guid.NewGuid();
        InitNewThresholdCollection(false);
        // One second here replaces the base default of five seconds.
        UpdateInterval = new TimeSpan(0, 0, 1);
        IsCompiled = false;
        // Replaces the empty collection made above with another empty one, this time through the
        // setter, so a Thresholds change notification is raised.
        Thresholds = new ObservableCollection<TagThreshold>();
    }

    public CustomScadaTag(string name, CustomTagDataType new_type, string formula, TimeSpan interval)
    {
        ScadaGuid = Guid.NewGuid();
        Name = name;
        // Set through the property, so notifications for both type and TypeName are raised.
        type = new_type;
        Formula = formula;
        UpdateInterval = interval;
        IsCompiled = false;
        Thresholds = new ObservableCollection<TagThreshold>();
    }

    /// <summary>Конструирует новый экземпляр класса из данных бинарного ридера</summary>
    /// <param name="reader">бинарный ридер</param>
    public CustomScadaTag(BinaryReader reader)
    {
        // Overwritten almost at once: the base Deserialize reads the 16 stored GUID bytes, so the
        // stream's GUID is the one kept.
        ScadaGuid = Guid.NewGuid();
        Thresholds = new ObservableCollection<TagThreshold>();
        Deserialize(reader);
        IsCompiled = false;
    }

    /// <summary>
    /// No GUID is generated here; ScadaGuid comes from the row's guid column.
    /// </summary>
    public CustomScadaTag(DbDataReader reader)
    {
        Thresholds = new ObservableCollection<TagThreshold>();
        Deserialize(reader);
        IsCompiled = false;
    }

    /// <summary>Формула тэга</summary>
    public string Formula
    {
        get => m_formula;
        set
        {
            // Equal values return early, so a Formula notification always means the text changed.
            if (m_formula == value)
            {
                return;
            }

            m_formula = value;
            OnPropertyChanged(nameof(Formula));
        }
    }

    /// <inheritdoc />
    public override ObjectType ObjectType => ObjectType.CustomTag;

    /// <inheritdoc />
    public override Guid PlcGuid
    {
        // A formula tag has no controller: the getter always returns Guid.Empty and any assigned
        // value is discarded.
        get => Guid.Empty;
        set { }
    }

    /// <inheritdoc />
    public override bool tag_type => true;

    public virtual CustomTagDataType type
    {
        get => m_type;
        set
        {
            if (m_type == value)
            {
                return;
            }

            m_type = value;
            OnPropertyChanged(nameof(type));
            // TypeName is built from type, so it is notified together with it.
            OnPropertyChanged(nameof(TypeName));
        }
    }

    /// <inheritdoc />
    public override string TypeName => type.ToString();

    /// <summary>Скомпилированная сборка</summary>
    public Assembly CompiledAssembly { get; private set; }

    /// <summary>Скомпилирована ли формула</summary>
    public bool IsCompiled { get; private set; }

    /// <summary>Список аргументов для Action'а</summary>
    public List<Func<object>> ActionArgs { get; private set; }

    /// <summary>
    /// IsCompiled becomes true only when both the assembly and the argument list are non-null;
    /// passing null for either stores both values anyway and clears the flag.
    /// </summary>
    public void ReloadAssembly(Assembly asm, List<Func<object>> newArgs)
    {
        CompiledAssembly = asm;
        ActionArgs = newArgs;
        if (asm == null || newArgs == null)
            IsCompiled = false;
        else
            IsCompiled = true;
    }

    /// <summary>
    /// Each factory is invoked in list order, so the values reflect the moment of the call. A null
    /// list gives null, an empty list gives an empty list, and an exception from any factory
    /// propagates with no list returned.
    /// </summary>
    public static List<object> GetArgs(List<Func<object>> FuncArgs)
    {
        if (FuncArgs is null)
            return null;
        
        List<Object> res = new List<object>();

        foreach (var f in FuncArgs)
        {
            res.Add(f.Invoke());
        }

        return res;
    }

    /// <inheritdoc />
    public override void Serialize(BinaryWriter writer)
    {
        base.Serialize(writer);
        writer.Write(Formula);
        // Written after Formula as an int; Deserialize reads Formula first, then this int.
        writer.Write((int)type);
    }

    /// <inheritdoc />
    public override void Deserialize(BinaryReader reader)
    {
        base.Deserialize(reader);
        Formula = reader.ReadString();
        // Assigned to the field directly, so unlike Formula no type or TypeName notification is
        // raised.
        m_type = (CustomTagDataType)reader.ReadInt32();
    }

    /// <inheritdoc />
    public override void SerializeProperties(XmlNode propertiesNode)
    {
        var doc = propertiesNode.OwnerDocument;
        Xml_Helper.AddValue(propertiesNode, "ID", ID);
        Xml_Helper.AddValue(propertiesNode, "Name", Name);
        Xml_Helper.AddValue(propertiesNode, "IsEnabled", IsEnabled);
        Xml_Helper.AddValue(propertiesNode, "error", LastError);
        Xml_Helper.AddValue(propertiesNode, "Status", Status);
        Xml_Helper.AddValue(propertiesNode, "ModbusType", (int)ModbusType);
        // Seconds, Minutes and total hours are written, so days are kept in the hours: 1 day 2 h
        // 3 min 4 s is stored as 4, 3, 26 and read back as 1.02:03:04.
        Xml_Helper.AddValue(propertiesNode, "UpdateIntervalS", UpdateInterval.Seconds);
        Xml_Helper.AddValue(propertiesNode, "UpdateIntervalM", UpdateInterval.Minutes);
        Xml_Helper.AddValue(propertiesNode, "UpdateIntervalH", (int)UpdateInterval.TotalHours);
        // Type and Formula are the only keys beyond those the base writes.
        Xml_Helper.AddValue(propertiesNode, "Type", (int)m_type);
        Xml_Helper.AddValue(propertiesNode, "Formula", m_formula);
        // Each threshold writes itself under this element; DeserializeProperties finds it by the
        // name Thresholds.
        var tresholdsNode = propertiesNode.OwnerDocument.CreateElement("Thresholds");
        propertiesNode.AppendChild(tresholdsNode);
        foreach (var th in Thresholds)
            th.Serialize(tresholdsNode);
    }

    /// <inheritdoc />
    public override void DeserializeProperties(XmlNode propertiesNode)
    {
        ID = Xml_Helper.GetValueInt(propertiesNode, "ID", 0)!.Value;
        Name = Xml_Helper.GetValueStr(propertiesNode, "Name");
        IsEnabled = Xml_Helper.GetValueBool(propertiesNode, "IsEnabled")!.Value;
        LastError = Xml_Helper.GetValueStr(propertiesNode, "error");
        Status = Xml_Helper.GetValueBool(propertiesNode, "Status")!.Value;
        ModbusType = (ModbusDataType)Xml_Helper.GetValueInt(propertiesNode, "ModbusType", 0)!.Value;
        var s = Xml_Helper.GetValueInt(propertiesNode, "UpdateIntervalS", 0)!.Value;
        var m = Xml_Helper.GetValueInt(propertiesNode, "UpdateIntervalM", 0)!.Value;
        var h = Xml_Helper.GetValueInt(propertiesNode, "UpdateIntervalH", 0)!.Value;
        // Hours above 23 are passed as they are, and TimeSpan(h, m, s) folds them into days, so
        // the stored total hours read back correctly.
        UpdateInterval = new TimeSpan(h, m, s);
        type = (CustomTagDataType)Xml_Helper.GetValueInt(propertiesNode, "Type", 0)!.Value;
        Formula = Xml_Helper.GetValueStr(propertiesNode, "Formula");
        // Empties the collection through the field, with no Thresholds notification, before the
        // parsed thresholds are added; child nodes with other names are skipped.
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

    /// <summary>Сериализует данные в строку БД</summary>
    /// <param name="cmd">комманда в которой производится запись</param>
    public void Serialize(TrboCommand cmd)
    {
        using (LockManager.Lock(this))
        {
            cmd.RemoveParameters();
            cmd.AddParameter("id", ID);
            cmd.AddParameter("name", Name);
            cmd.AddParameter("description", Description);
            cmd.AddParameter("guid", ScadaGuid.ToString());
            // Stored as ticks, so days and fractions of a second are kept: a one-second interval
            // is written as 10,000,000.
            cmd.AddParameter("polling_interval", UpdateInterval.Ticks);
            cmd.AddParameter("custom_tag_type", (int)type);
            cmd.AddParameter("script", Formula);
            cmd.AddParameter("enabled", IsEnabled);
            cmd.AddParameter("dismissed", IsDismissed);
        }
    }

    public void Deserialize(DbDataReader reader)
    {
        using (LockManager.Lock(this))
        {
            // Column names match the parameter names written by Serialize(TrboCommand), with
            // script holding Formula.
            ID = reader.GetInt32(reader.GetOrdinal("id"));
            Name = reader.GetString(reader.GetOrdinal("name"));
            Description = reader.GetString(reader.GetOrdinal("description"));
            ScadaGuid = new Guid(reader.GetString(reader.GetOrdinal("guid")));
            // Rebuilds the interval from the tick count written by Serialize(TrboCommand).
            UpdateInterval = new TimeSpan(reader.GetInt64(reader.GetOrdinal("polling_interval")));
            // Set through the property, so type and TypeName notifications are raised, unlike the
            // binary Deserialize.
            type = (CustomTagDataType)reader.GetInt32(reader.GetOrdinal("custom_tag_type"));
            Formula = reader.GetString(reader.GetOrdinal("script"));
            IsEnabled = reader.GetBoolean(reader.GetOrdinal("enabled"));
            IsDismissed = reader.GetBoolean(reader.GetOrdinal("dismissed"));
        }
    }
}
