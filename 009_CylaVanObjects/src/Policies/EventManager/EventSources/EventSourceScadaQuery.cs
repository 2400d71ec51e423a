/*
 * Holds one comparison rule on a single tag value: a comparison sign, a triggering value and a
 * latch flag. The latch lets the rule fire once when its condition becomes true and re-arm once it
 * becomes false. CheckCondition both answers and updates the latch. SerializeProperties and
 * DeserializeProperties carry this state in a fixed order, and a containing collection also calls
 * them directly.
 */
using System;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
  /// <summary>
  /// This type of rule source is using for triggering event through particular model property
  /// </summary>
  public class EventSourceScadaQuery : EventSource
  {
    private const byte C_VERSION = 1;

    private string m_TriggeringValue;

    /// <summary>
    /// This flag indicates that query is triggered already
    /// </summary>
    private bool IsTriggeredAlready;


    Guid m_id = Guid.NewGuid();
    public string m_Name = "ScadaQuerySource";
    private Guid m_tagGuid = Guid.Empty;
    private comparisonSign m_Sign = comparisonSign.equals;


    public EventSourceScadaQuery()
    { }


    /// <summary>
    /// Initializes a new instance of the <see cref="EventSourceScadaQuery"/> class.
    /// </summary>
    public EventSourceScadaQuery(BinaryReader reader) : base(reader)
    { }


    public Guid Id { get => m_id; set => m_id = value; }
    public override EventSourceType SourceType => EventSourceType.ScadaEvent;
    public override string Description => "Query: " + m_Name;
    public Guid TagGuid { get => m_tagGuid; set => m_tagGuid = value; }
    public string TriggeringValue { get => m_TriggeringValue; set => m_TriggeringValue = value; }
    public comparisonSign Sign { get => m_Sign; set => m_Sign = value; }



    /// <summary>
    /// With CheckIfTriggeredAlready false the latch is ignored, so every value that meets the
    /// condition returns true, though the latch is still set.
    /// </summary>
    public bool IsTriggeringRequired(object newValue, bool CheckIfTriggeredAlready)
    {
      if (CheckIfTriggeredAlready)
        return CheckCondition(newValue, IsTriggeredAlready);
      return CheckCondition(newValue, false);
    }


    public bool CheckCondition(object newValue, bool IsTriggered)
    {
      var val = (newValue == null) ? "null" : newValue.ToString();

      // For the equals sign, a match fires only while unlatched, and a mismatch clears the latch.
      // A repeated match while latched falls through to the switch, which has no equals case, so
      // it returns false.
      if (this.Sign == comparisonSign.equals)
      {
        var equals = (string.Compare(val.ToString(), this.m_TriggeringValue) == 0);
        if (equals && !IsTriggered) { this.IsTriggeredAlready = true; return true; }
        if (!equals & IsTriggered) { this.IsTriggeredAlready = false; return false; }
      }

      float intValue = 0; float intTriggering = 0;
      // Both sides must parse as float in the current culture; text that does not parse yields
      // false and leaves the latch unchanged.
      if (!float.TryParse(val, out intValue) || !float.TryParse(this.m_TriggeringValue, out intTriggering))
        return false;

      // Example with sign less and triggering value 10: value 7 while unlatched sets the latch and
      // returns true. Then 8 while latched matches neither branch and returns false. Then 12
      // clears the latch, so the next value under 10 fires again.
      switch (this.Sign)
      {
        case comparisonSign.less:
          if (intValue < intTriggering && !IsTriggered) { this.IsTriggeredAlready = true; return true; }
          if (intValue >= intTriggering && IsTriggered) { this.IsTriggeredAlready = false; return false; }
          break;
        case comparisonSign.lessOrEquals:
          if (intValue <= intTriggering && !IsTriggered) { this.IsTriggeredAlready = true; return true; }
          if (intValue > intTriggering && IsTriggered) { this.IsTriggeredAlready = false; return false; }
          break;
        case comparisonSign.more:
          if (intValue > intTriggering && !IsTriggered) { this.IsTriggeredAlready = true; return true; }
          if (intValue <= intTriggering && IsTriggered) { this.IsTriggeredAlready = false; return false; }
          break;
        case comparisonSign.moreOrEquals:
          if (intValue >= intTriggering && !IsTriggered) { this.IsTriggeredAlready = true; return true; }
          if (intValue < intTriggering && IsTriggered) { this.IsTriggeredAlready = false; return false; }
          break;
      }
      return false;
    }


    protected override void serialize(BinaryWriter writer)
    {
      SerializeProperties(writer);
    }


    /// <summary>
    /// The field order must match DeserializeProperties, and no version byte is written;
    /// TriggeringValue must be non-null, because BinaryWriter.Write(string) rejects null.
    /// </summary>
    public void SerializeProperties(BinaryWriter writer)
    {
      writer.Write(m_Name);
      writer.Write(TagGuid.ToByteArray());
      writer.Write(m_TriggeringValue);
      writer.Write((int)m_Sign);
      writer.Write(IsTriggeredAlready);
    }


    protected override void deserialize(BinaryReader reader)
    {
      DeserializeProperties(reader);
    }


    public void DeserializeProperties(BinaryReader reader)
    {
      m_Name = reader.ReadString();
      m_tagGuid = new Guid(reader.ReadBytes(16));
      m_TriggeringValue = reader.ReadString();
      m_Sign = (comparisonSign)reader.ReadInt32();
      IsTriggeredAlready = reader.ReadBoolean();
    }
  }
}
