using System;
using System.Collections.Generic;
using System.IO;
using BelneLin;
using BelneLin.Helpers;
using BelneLin.ServerEvents;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
  /// <summary>
  /// This type of rule source is using for triggering event when radio unit changes its state.
  /// </summary>
  public class EventSourceRadioState : EventSource
  {
    private const byte C_VERSION = 3;

    /// <summary>
    /// Order of Events is kept on write and read, so the description lists states in the order they
    /// were selected.
    /// </summary>
    public List<EventState> Events { get; } = new List<EventState>(2);

    public List<int> DetectBeacons { get; set; } = new List<int>();
    public List<int> LoseBeacons { get; set; } = new List<int>();


    public EventSourceRadioState() { }


    /// <summary>
    /// Initializes a new instance of the <see cref="EventSourceRadioState"/> class.
    /// </summary>
    public EventSourceRadioState(BinaryReader reader) : base(reader)
    { }


    /// <summary>
    /// Gets the type of the event source.
    /// </summary>
    public override EventSourceType SourceType => EventSourceType.RadioState;


    /// <summary>
    /// Gets the description of the event source.
    /// </summary>
    public override string Description
    {
      get
      {
        var text = string.Empty;
        foreach (var e in Events)
          text += EnumLocalizer2.Localize(e) + ", ";

        return base.Description + Properties.Resources.Text_States + ": " + text.Trim(' ', ',') + "; ";
      }
    }


    public bool GroupDetectedBeacons { get; set; }
    public bool GroupLostBeacons { get; set; }


    /// <summary>
    /// This method will test if rule needs to be triggered during this event.
    /// </summary>
    public bool TestEvent(EventState deviceState, int beaconId = 0, int prevBeaconId = 0)
    {
      // A state missing from Events never fires, whatever the beacon lists hold.
      if (!Events.Contains(deviceState))
        return false;

      switch (deviceState)
      {
        case EventState.BeaconDetected:
          // With grouping, moving between two beacons of the same list does not fire again. For
          // example, with list {5,7}, moving from 5 to 7 gives false, and moving from 3 to 7 gives
          // true. With an empty list, only moving from no beacon (0) to some beacon fires.
          if (GroupDetectedBeacons) // group = trigger only when went to new zone and left old zone
            return DetectBeacons.Count == 0 && beaconId > 0 && prevBeaconId == 0
              || DetectBeacons.Count > 0 && DetectBeacons.Contains(beaconId) && !DetectBeacons.Contains(prevBeaconId);
          else
            return DetectBeacons.Count == 0 || DetectBeacons.Contains(beaconId);

        case EventState.BeaconLost:
          // BeaconLost without grouping tests prevBeaconId, the beacon that was left. With
          // grouping it fires only when the old beacon is in the list and the new one is not. With
          // an empty list it fires only when leaving all beacons (new id 0).
          if (GroupLostBeacons) // group = trigger only when went to new zone and left old zone
            return LoseBeacons.Count == 0 && beaconId == 0 && prevBeaconId > 0
              || LoseBeacons.Count > 0 && !LoseBeacons.Contains(beaconId) && LoseBeacons.Contains(prevBeaconId);
          else
            return LoseBeacons.Count == 0 || LoseBeacons.Contains(prevBeaconId);
      }

      // States other than the two beacon states need no extra test once they are in Events.
      return true;
    }


    protected override void serialize(BinaryWriter writer)
    {
      writer.Write(C_VERSION);

      writer.Write(Events.Count);
      foreach (var e in Events)
        writer.Write((int)e);
      DetectBeacons.Serialize(writer);
      LoseBeacons.Serialize(writer);
      writer.Write(GroupDetectedBeacons);
      writer.Write(GroupLostBeacons);
    }


    protected override void deserialize(BinaryReader reader)
    {
      // Base version 1 payloads have no own version byte and store events as one-byte ARS codes.
      // Any code other than RadioUnitDetected is mapped to BeaconLost.
      if (m_baseVersion == 1)
      {
        Events.Clear();
        var size = reader.ReadInt32();
        for (var i = 0; i < size; i++)
        {
          var v = (ARSEvents)reader.ReadByte();
          Events.Add(v == ARSEvents.RadioUnitDetected ? EventState.BeaconDetected : EventState.BeaconLost);
        }
      }
      else if (m_baseVersion >= 2)
      {
        var version = reader.ReadByte();

        Events.Clear();
        var size = reader.ReadInt32();
        for (var i = 0; i < size; i++)
          Events.Add((EventState)reader.ReadInt32());

        // Beacon lists exist from version 2 and grouping flags from version 3; older payloads keep
        // empty lists and false flags.
        if (version > 1)
        {
          DetectBeacons.Deserialize(reader);
          LoseBeacons.Deserialize(reader);
        }
        if (version > 2)
        {
          GroupDetectedBeacons = reader.ReadBoolean();
          GroupLostBeacons = reader.ReadBoolean();
        }
      }
    }
  }
}
