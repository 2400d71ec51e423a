/*
 * Matches one radio event type, optionally narrowed by inclusive ranges on up to two numeric
 * parameters, and builds a readable summary of these settings. TestEvent checks the event type
 * first and then each enabled range. Serialize and deserialize handle the same fields in the same
 * order after a leading version byte.
 */
using System.IO;
using BelneLin;
using BelneLin.Helpers;
using BelneLin.ServerEvents;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
  /// <summary>
  /// This type of rule source is using for triggering event during particular SWIFT command from radio module.
  /// </summary>
  public class EventSourceSwiftEvent : EventSource
  {
    private const byte C_VERSION = 1;

    public RadioEvents RadioEvent { get; set; } = RadioEvents.RadioModuleError;
    public string Text { get; set; } = string.Empty;


    /// <summary>
    /// Initializes a new instance of the <see cref="EventSourceSwiftEvent"/> class.
    /// </summary>
    public EventSourceSwiftEvent()
    { }


    /// <summary>
    /// Initializes a new instance of the <see cref="EventSourceSwiftEvent"/> class.
    /// </summary>
    public EventSourceSwiftEvent(BinaryReader reader) : base(reader)
    { }


    public override string Description
    {
      get
      {
        string paras = string.Empty;
        // Each enabled parameter adds its own min/max segment ending in "; ", so with neither
        // enabled the summary ends after the text field.
        if (Param1Exists)
          paras = string.Format("{0}: {1} - {2}, {3} - {4}; ", Properties.Resources.Text_Parameter1, Properties.Resources.Text_Min, Param1Min, Properties.Resources.Text_Max, Param1Max);

        if (Param2Exists)
          paras += string.Format("{0}: {1} - {2}, {3} - {4}; ", Properties.Resources.Text_Parameter2, Properties.Resources.Text_Min, Param2Min, Properties.Resources.Text_Max, Param2Max);

        return string.Format("{0}{1}; {2}: {3}; {4}",
          base.Description, EnumLocalizer2.Localize(RadioEvent), Properties.Resources.Text_Txt, Text, paras);
      }
    }

    public override EventSourceType SourceType => EventSourceType.SwiftEvent;

    public bool Param1Exists { get; set; }
    public uint Param1Min { get; set; }
    public uint Param1Max { get; set; }

    public bool Param2Exists { get; set; }
    public uint Param2Min { get; set; }
    public uint Param2Max { get; set; }


    /// <summary>
    /// Example: with only parameter 1 enabled for 10 to 20, param1 15 returns true and 25 returns
    /// false, and param2 is ignored. The int arguments are compared with uint limits, which C# does
    /// as long, so a negative argument never falls inside a range.
    /// </summary>
    public bool TestEvent(RadioEvents radioEvent, int param1 = 0, int param2 = 0)
    {
      if (RadioEvent != radioEvent)
        return false;

      var test = false;
      if (!Param1Exists
        && !Param2Exists)
        return true;

      if (Param1Exists)
      {
        if (param1 >= Param1Min && param1 <= Param1Max)
          test = true;
        else
          return false;
      }

      if (Param2Exists)
      {
        if (param2 >= Param2Min && param2 <= Param2Max)
          test = true;
        else
          return false;
      }

      return test;
    }


    protected override void serialize(BinaryWriter writer)
    {
      writer.Write(C_VERSION);

      // The event is stored as one byte, so its enum value must fit in a byte to survive a round
      // trip.
      writer.Write((byte)RadioEvent);
      writer.Write(Text);
      writer.Write(Param1Exists);
      writer.Write(Param1Min);
      writer.Write(Param1Max);
      writer.Write(Param2Exists);
      writer.Write(Param2Min);
      writer.Write(Param2Max);
    }


    protected override void deserialize(BinaryReader reader)
    {
      // The version byte is read to advance the stream; every later field is read unconditionally
      // in the order serialize writes them.
      var version = reader.ReadByte();
      RadioEvent = (RadioEvents)reader.ReadByte();
      Text = reader.ReadString();
      Param1Exists = reader.ReadBoolean();
      Param1Min = reader.ReadUInt32();
      Param1Max = reader.ReadUInt32();
      Param2Exists = reader.ReadBoolean();
      Param2Min = reader.ReadUInt32();
      Param2Max = reader.ReadUInt32();
    }
  }
}
