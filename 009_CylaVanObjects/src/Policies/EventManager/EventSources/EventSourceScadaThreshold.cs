/*
 * Stores a query Guid and an integer threshold id that together identify what this rule watches,
 * and persists them with a display name.
 */
using System;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
  public class EventSourceScadaThreshold : EventSource
  {
    private const byte C_VERSION = 1;

    private Guid m_id = Guid.NewGuid();
    public string m_Name = "ScadaThreshold";
    private Guid m_queryGuid = Guid.Empty;
    private int m_thresholdID = -2;


    public EventSourceScadaThreshold()
    { }


    /// <summary>
    /// Sets only the two keys; the name keeps its default text and Id gets a fresh Guid.
    /// </summary>
    public EventSourceScadaThreshold(Guid QueryGuid, int ThresholdID)
    {
      m_queryGuid = QueryGuid;
      m_thresholdID = ThresholdID;
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="EventSourceScadaThreshold"/> class.
    /// </summary>
    public EventSourceScadaThreshold(BinaryReader reader) : base(reader)
    { }


    public Guid Id { get => m_id; set => m_id = value; }
    public override EventSourceType SourceType => EventSourceType.ScadaThreshold;
    public override string Description => "Query: " + m_Name;
    public Guid QueryGuid { get => m_queryGuid; set => m_queryGuid = value; }
    public int ThresholdID { get => m_thresholdID; set => m_thresholdID = value; }


    protected override void serialize(BinaryWriter writer)
    {
      SerializeProperties(writer);
    }


    /// <summary>
    /// Writes the name, the 16 Guid bytes and the id with no version byte, and
    /// DeserializeProperties reads the same three fields in this order. Id is not persisted, so a
    /// reloaded instance gets a new Guid from its field initializer.
    /// </summary>
    public void SerializeProperties(BinaryWriter writer)
    {
      writer.Write(m_Name);
      writer.Write(QueryGuid.ToByteArray());
      writer.Write(m_thresholdID);
    }


    protected override void deserialize(BinaryReader reader)
    {
      DeserializeProperties(reader);
    }


    public void DeserializeProperties(BinaryReader reader)
    {
      m_Name = reader.ReadString();
      m_queryGuid = new Guid(reader.ReadBytes(16));
      m_thresholdID = reader.ReadInt32();
    }
  }
}
