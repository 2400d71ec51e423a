using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
  /// <summary>
  /// This type of rule source is using for triggering event through collection of queries,
  /// where each query is checked through a model property
  /// </summary>
  public class EventSourceScadaCollection : EventSource
  {
    private const byte C_VERSION = 1;

    /// <summary>
    /// This flag indicates that query collection is triggered already
    /// </summary>
    public bool IsTriggeredAlready;


    /// <summary>
    /// A new Guid is made for every instance, including deserialized ones, because Id is not
    /// written to the stream.
    /// </summary>
    Guid m_id = Guid.NewGuid();
    string m_name = string.Empty;
    List<EventSourceScadaQuery> m_rulesCollection;


    /// <summary>
    /// Initializes a new instance of the <see cref="EventSourceScadaCollection"/> class.
    /// </summary>
    public EventSourceScadaCollection()
    {
      m_rulesCollection = new List<EventSourceScadaQuery>();
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="EventSourceScadaCollection"/> class.
    /// </summary>
    public EventSourceScadaCollection(BinaryReader reader) : base(reader)
    { }


    public override EventSourceType SourceType => EventSourceType.ScadaEvent;


    public override string Description => "Source: " + Name;


    public Guid Id { get => m_id; set => m_id = value; }

    public string Name { get => m_name; set => m_name = value; }

    public List<EventSourceScadaQuery> RulesCollection { get => m_rulesCollection; set => m_rulesCollection = value; }


    /// <summary>
    /// No version byte is written here, so any change to this layout cannot be told apart from the
    /// current one when reading.
    /// </summary>
    protected override void serialize(BinaryWriter writer)
    {
      writer.Write(m_name);
      writer.Write(RulesCollection.Count);
      foreach (var rule in RulesCollection)
        rule.SerializeProperties(writer);
    }


    protected override void deserialize(BinaryReader reader)
    {
      m_name = reader.ReadString();
      var count = reader.ReadInt32();
      // The list is replaced rather than cleared. This is needed because the reader constructor
      // does not run the default constructor that creates it.
      RulesCollection = new List<EventSourceScadaQuery>();
      for (int i = 0; i < count; i++)
      {
        EventSourceScadaQuery instance = new EventSourceScadaQuery();
        instance.DeserializeProperties(reader);
        RulesCollection.Add(instance);
      }
    }
  }
}
