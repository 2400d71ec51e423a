using System;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Xml;

namespace CylaVan.Objects.SCADA
{
  /// <summary>
  /// A named band of a tag's value (LoLo, Low, High, HiHi; False/True for a boolean tag); a value
  /// inside an enabled alarm band raises an alarm.
  /// </summary>
  public class TagThreshold
  {
    public TagThreshold() { }

    public TagThreshold(string name, double minValue, double maxValue, bool isEnabled, bool isAlarm)
    {
      Name = name;
      MinValue = minValue;
      MaxValue = maxValue;
      IsEnabled = isEnabled;
      IsAlarm = isAlarm;
    }

    /// <summary>A boolean band: the one value it holds is both its bounds (0 or 1).</summary>
    public TagThreshold(string name, bool value, bool isEnabled, bool isAlarm)
      : this(name, value ? 1 : 0, value ? 1 : 0, isEnabled, isAlarm) { }

    public TagThreshold(DbDataReader reader)
    {
      Name = (string)reader["name"];
      MinValue = Convert.ToDouble(reader["min_value"]);
      MaxValue = Convert.ToDouble(reader["max_value"]);
      IsEnabled = Convert.ToBoolean(reader["enabled"]);
      IsAlarm = Convert.ToBoolean(reader["alarm"]);
    }

    public string Name { get; set; } = string.Empty;

    public double MinValue { get; set; }

    public double MaxValue { get; set; }

    public bool IsEnabled { get; set; }

    public bool IsAlarm { get; set; }

    public void Serialize(BinaryWriter writer)
    {
      writer.Write(Name);
      writer.Write(MinValue);
      writer.Write(MaxValue);
      writer.Write(IsEnabled);
      writer.Write(IsAlarm);
    }

    /// <param name="version">format marker written in front of the list (1)</param>
    public void Deserialize(BinaryReader reader, int version)
    {
      Name = reader.ReadString();
      MinValue = reader.ReadDouble();
      MaxValue = reader.ReadDouble();
      IsEnabled = reader.ReadBoolean();
      IsAlarm = reader.ReadBoolean();
    }

    public void Serialize(XmlNode parent)
    {
      var element = parent.OwnerDocument.CreateElement("Threshold");
      element.SetAttribute("Name", Name);
      element.SetAttribute("Min", MinValue.ToString(CultureInfo.InvariantCulture));
      element.SetAttribute("Max", MaxValue.ToString(CultureInfo.InvariantCulture));
      element.SetAttribute("Enabled", IsEnabled.ToString());
      element.SetAttribute("Alarm", IsAlarm.ToString());
      parent.AppendChild(element);
    }

    public void Deserialize(XmlNode node)
    {
      var element = (XmlElement)node;
      Name = element.GetAttribute("Name");
      MinValue = double.Parse(element.GetAttribute("Min"), CultureInfo.InvariantCulture);
      MaxValue = double.Parse(element.GetAttribute("Max"), CultureInfo.InvariantCulture);
      IsEnabled = bool.Parse(element.GetAttribute("Enabled"));
      IsAlarm = bool.Parse(element.GetAttribute("Alarm"));
    }
  }
}
