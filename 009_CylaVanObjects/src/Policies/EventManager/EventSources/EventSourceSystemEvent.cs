using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CylaVan.Objects.Messages;
using BelneLin;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
  /// <summary>
  /// This type of rule source is using for triggering event during particular event
  /// which occurs in SWIFT agent or Modbus server.
  /// </summary>
  public class EventSourceSystemEvent : EventSource
  {
    private const byte C_VERSION = 8;

    public bool AllMasterStations { get; set; } = true;
    public List<Guid> MasterStations { get; } = new List<Guid>();

    /// <summary>
    /// Gets or sets the master pin state.
    /// </summary>
    /// <value>
    /// The master pin state.
    /// </value>
    public bool MasterPinState { get; set; } = true;

    /// <summary>
    /// Timeouts are stored as whole seconds in an int, so fractional seconds are lost on save.
    /// </summary>
    public TimeSpan SwiftConnectionTimeout { get; set; } = TimeSpan.FromSeconds(0);
    public TimeSpan ModbusConnectionTimeout { get; set; } = TimeSpan.FromSeconds(0);


    /// <summary>
    /// Initializes a new instance of the <see cref="EventSourceSystemEvent"/> class.
    /// </summary>
    public EventSourceSystemEvent() { }


    /// <summary>
    /// Initializes a new instance of the <see cref="EventSourceSystemEvent"/> class.
    /// </summary>
    public EventSourceSystemEvent(BinaryReader reader) : base(reader) { }


    public override EventSourceType SourceType => EventSourceType.SystemEvent;


    public bool ConnectionLost { get; set; }
    public bool ConnectionRestore { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether SWIFT agent has switched to the reserve machine.
    /// </summary>
    /// <value>
    ///   <c>true</c> if [reserve on]; otherwise, <c>false</c>.
    /// </value>
    public bool ReserveOn { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether SWIFT agent has switched to the master machine
    /// back from the reserve machine.
    /// </summary>
    /// <value>
    ///   <c>true</c> if [reserve off]; otherwise, <c>false</c>.
    /// </value>
    public bool ReserveOff { get; set; }

    public bool MasterAlarm { get; set; }

    public bool MasterEvent { get; set; }

    public bool CustomEvent { get; set; }

    public bool ModbusConnectionLost { get; set; }
    public bool ModbusConnectionRestore { get; set; }

    /// <summary>
    /// Gets or sets the master pin no.
    /// </summary>
    /// <value>
    /// The master pin no.
    /// </value>
    public int MasterPinNo { get; set; }


    public bool SwiftConnectionLost { get; set; }
    public bool SwiftConnectionRestore { get; set; }

    public bool MobileClientsLicenseExpires { get; set; }

    /// <summary>
    /// Tests if the eventManager system event the specified notifyType.
    /// </summary>
    /// <param name="notifyType">Type of the notify.</param>
    /// <param name="masterStationGuid">Guid of the master station used for the reserve coupling.</param>
    /// <param name="isMasterSwift">if set to <c>true</c> it is the SWIFT agent event manager.</param>
    /// <returns></returns>
    public bool TestSystemEvent(NotifyTypes notifyType, Guid masterStationGuid, bool isMasterSwift)
    {
      if (notifyType == NotifyTypes.SystemEventConnectionLost)
      {
        // General connection flags fire for every station. The SWIFT-specific flags fire only for
        // listed stations, or for all stations when AllMasterStations is set and the caller is the
        // SWIFT agent manager.
        if (ConnectionLost)
          return true;
        // This check is reached only if ConnectionLost is off. A false result here returns
        // directly and skips all later checks.
        if (SwiftConnectionLost)
          return (AllMasterStations && isMasterSwift) || MasterStations.Contains(masterStationGuid);
      }
      if (notifyType == NotifyTypes.SystemEventConnectionRestore)
      {
        if (ConnectionRestore)
          return true;
        if (SwiftConnectionRestore)
          return (AllMasterStations && isMasterSwift) || MasterStations.Contains(masterStationGuid);
      }
      if (notifyType == NotifyTypes.SystemEventReserveOn && ReserveOn)
        return true;
      if (notifyType == NotifyTypes.SystemEventReserveOff && ReserveOff)
        return true;

      if (notifyType == NotifyTypes.SystemEventModbusConnectionLost && ModbusConnectionLost)
        return true;
      if (notifyType == NotifyTypes.SystemEventModbusConnectionRestore && ModbusConnectionRestore)
        return true;

      if (notifyType == NotifyTypes.MasterAlarm && MasterAlarm)
        return (AllMasterStations && isMasterSwift) || MasterStations.Contains(masterStationGuid);

      if(notifyType == NotifyTypes.SystemEventLicenseExpires && MobileClientsLicenseExpires)
        return true;

      return false;
    }


    /// <summary>
    /// Tests if the master pin state event with specified masterStationGuid, pinNo and pinState.
    /// </summary>
    /// <param name="masterStationGuid">The master station unique ID.</param>
    /// <param name="pinNo">The pin no.</param>
    /// <param name="pinState">State of the pin.</param>
    /// <returns>
    /// Return <c>true</c> if master pin event was triggered.
    /// </returns>
    public bool TestMasterPinStateChangedEvent(Guid masterStationGuid, int pinNo, bool pinState)
    {
      if (!MasterEvent)
        return false;
      // Unlike MasterAlarm, AllMasterStations here matches regardless of isMasterSwift.
      if (AllMasterStations || MasterStations.Contains(masterStationGuid))
        if (MasterPinNo == pinNo)
          return MasterPinState == pinState;
      return false;
    }


    /// <summary>
    /// Gets the description of the event source.
    /// </summary>
    public override string Description
    {
      get
      {
        var sb = new StringBuilder();

        if (ConnectionLost)
          sb.AppendFormat("{0}, ", Properties.Resources.Text_ConnectionLost);
        if (ConnectionRestore)
          sb.AppendFormat("{0}, ", Properties.Resources.Text_ConnectionRestored);

        if (SwiftConnectionLost)
          sb.AppendFormat("{0}, ", Properties.Resources.Text_SwiftConnectionLost);
        if (SwiftConnectionRestore)
          sb.AppendFormat("{0}, ", Properties.Resources.Text_SwiftConnectionRestored);

        if (ReserveOn)
          sb.AppendFormat("{0}, ", Properties.Resources.Text_ReserveOn);

        if (ReserveOff)
          sb.AppendFormat("{0}, ", Properties.Resources.Text_ReserveOff);

        if (MasterAlarm)
          sb.AppendFormat("{0}, ", Properties.Resources.Text_SwiftAgentAlarm);

        if (MasterEvent)
          sb.AppendFormat("{0}, ", Properties.Resources.Text_SwiftAgentEvent);

        if (ModbusConnectionLost)
          sb.AppendFormat("{0}, ", Properties.Resources.Text_ModbusConnectionLost);
        if (ModbusConnectionRestore)
          sb.AppendFormat("{0}, ", Properties.Resources.Text_ModbusConnectionRestored);

        if (MobileClientsLicenseExpires)
          sb.AppendFormat("{0}, ", Properties.Resources.Text_LicenseExpiration);

        // The trailing separator is trimmed. With no flags set, the list part is empty.
        return Properties.Resources.Text_Events + ": " + sb.ToString().Trim(' ', ',') + "; ";
      }
    }


    protected override void serialize(BinaryWriter writer)
    {
      // The order of the fields below defines the stored format, and deserialize follows it by
      // version. New fields go at the end together with a C_VERSION bump.
      writer.Write(C_VERSION);

      writer.Write(ConnectionLost);
      writer.Write(ConnectionRestore);
      writer.Write(ReserveOn);
      writer.Write(ReserveOff);
      writer.Write(CustomEvent);
      writer.Write(MasterAlarm);
      writer.Write(MasterEvent);
      writer.Write(AllMasterStations);
      MasterStations.Serialize(writer);
      // Pin number and state are written only when MasterEvent is set. The reader depends on the
      // MasterEvent value read earlier to know whether they are present.
      if (MasterEvent)
      {
        writer.Write(MasterPinNo);
        writer.Write(MasterPinState);
      }
      writer.Write(ModbusConnectionLost);
      writer.Write(ModbusConnectionRestore);
      writer.Write(SwiftConnectionLost);
      writer.Write(SwiftConnectionRestore);

      // Only whole seconds are stored; 90.7 seconds is saved as 90.
      writer.Write((int)SwiftConnectionTimeout.TotalSeconds);
      writer.Write((int)ModbusConnectionTimeout.TotalSeconds);
      writer.Write(MobileClientsLicenseExpires);
    }


    protected override void deserialize(BinaryReader reader)
    {
      var version = reader.ReadByte();

      ConnectionLost = reader.ReadBoolean();
      ConnectionRestore = reader.ReadBoolean();
      ReserveOn = reader.ReadBoolean();
      ReserveOff = reader.ReadBoolean();
      CustomEvent = reader.ReadBoolean();
      if (version >= 2)
        MasterAlarm = reader.ReadBoolean();
      if (version >= 4)
        MasterEvent = reader.ReadBoolean();
      if (version >= 7)
      {
        AllMasterStations = reader.ReadBoolean();
        MasterStations.Deserialize(reader);
      }
      else if (version >= 6 || (version >= 3 && (version < 4 || MasterAlarm || MasterEvent)))
      {
        MasterStations.Deserialize(reader);
        AllMasterStations = MasterStations.Count == 0;
      }
      // This must match the conditional write of pin data in serialize. A mismatch would shift
      // every later field.
      if (version >= 4 && MasterEvent)
      {
        MasterPinNo = reader.ReadInt32();
        MasterPinState = reader.ReadBoolean();
      }

      if (version >= 5)
      {
        ModbusConnectionLost = reader.ReadBoolean();
        ModbusConnectionRestore = reader.ReadBoolean();
      }

      // The two timeouts were introduced with version 6, alongside the SWIFT connection flags.
      if (version >= 6)
      {
        SwiftConnectionLost = reader.ReadBoolean();
        SwiftConnectionRestore = reader.ReadBoolean();

        SwiftConnectionTimeout = TimeSpan.FromSeconds(reader.ReadInt32());
        ModbusConnectionTimeout = TimeSpan.FromSeconds(reader.ReadInt32());
      }

      if (version >= 8)
      {
        MobileClientsLicenseExpires = reader.ReadBoolean();
      }
    }
  }
}
