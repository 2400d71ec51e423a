using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Routes;
using BelneLin;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
  /// <summary>
  /// This type of rule source is using for triggering event in specific route events.
  /// </summary>
  public class EventSourceRouteEvents : EventSource
  {
    private const byte C_VERSION = 1;

    public List<int> SelectedRoutes { get; set; } = new List<int>(0);


    /// <summary>
    /// Initializes a new instance of the <see cref="EventSourceRouteEvents"/> class.
    /// </summary>
    public EventSourceRouteEvents()
    { }


    /// <summary>
    /// Initializes a new instance of the <see cref="EventSourceRouteEvents"/> class.
    /// </summary>
    public EventSourceRouteEvents(BinaryReader reader) : base(reader)
    { }


    /// <summary>
    /// Gets the type of the event source.
    /// </summary>
    public override EventSourceType SourceType => EventSourceType.RouteEvents;


    /// <summary>
    /// Gets the description of the event source.
    /// </summary>
    public override string Description => string.Empty;


    /// <summary>
    /// Gets or sets the selected events.
    /// </summary>
    public RouteEvents SelectedEvents { get; set; }


    /// <summary>
    /// This method will test if rule needs to be triggered during this event.
    /// </summary>
    public bool TestRouteEvent(Route route, RouteEvents routeEvent)
    {
      // An empty SelectedRoutes list matches every route; otherwise the route's TemplateId must be
      // listed.
      if (SelectedRoutes.Count > 0 && !SelectedRoutes.Contains(route.TemplateId))
        return false;

      // HasFlag is true if every bit of routeEvent is set in SelectedEvents. A routeEvent of 0
      // therefore always matches.
      return SelectedEvents.HasFlag(routeEvent);
    }


    protected override void serialize(BinaryWriter writer)
    {
      writer.Write(C_VERSION);

      // The flags are stored as int. The numeric values of RouteEvents are part of the stored
      // format, so existing members must not be renumbered.
      writer.Write((int)SelectedEvents);
      SelectedRoutes.Serialize(writer);
    }


    protected override void deserialize(BinaryReader reader)
    {
      var version = reader.ReadByte();
      SelectedEvents = (RouteEvents)reader.ReadInt32();
      SelectedRoutes.Deserialize(reader);
    }


    /// <summary>
    /// Each member is a distinct bit so that several events can be selected in one value.
    /// </summary>
    [Flags]
    public enum RouteEvents
    {
      Assign = 1 << 0,
      Start = 1 << 1,
      Suspend = 1 << 2,
      Resume = 1 << 3,
      Stop = 1 << 4,
      Before = 1 << 5,
      After = 1 << 6,
      NotServed = 1 << 7,
      Alarm = 1 << 8
    }
  }
}
