/*
 * Holds one station's configuration (network endpoints, radio mode, analog signaling, audio paths
 * and volume) and maps it to and from XML attributes and child elements. A station built with
 * reserve = true is a reserve: it reads and writes only Used, IPAddress, Port and LocalPort, and
 * it has no reserve list of its own. A main station writes its reserves as nested Reserve elements
 * through the same Serialize and Deserialize. Within a main station, a data radio skips every
 * voice-related setting. MergeRuntime pulls volume and radio-config state from another instance,
 * and GetUsedPorts reports the local UDP ports used by the station and its used reserves.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Xml;
using BelneLin.Common;
using BelneLin.Status.AudioPath;
using BelneLin.Status.Analog;
using System.Net.Sockets;
using BelneLin.Properties;
#endregion

namespace BelneLin.Status
{
  public class StationInfoMototrboFS1000 : StationInfoCommon
  {

    /// <summary>
    /// The parameterless constructor makes a main station, so it always gets an empty Reserves
    /// list.
    /// </summary>
    public StationInfoMototrboFS1000()
      : this(false)
    {
    }

    #region Private fields

    /// <summary>
    /// These defaults hold until Deserialize finds the matching attribute. Port, LocalPort and both
    /// voice ports fall back to whatever the field already holds when their attribute is absent.
    /// </summary>
    private string m_hostName = @"192.168.0.100";
    private int m_port = 8002;
    /// <summary>
    /// GetUsedPorts leaves out a LocalPort of 0.
    /// </summary>
    private int m_localPort;

    private int m_voicePort = 4000;
    private int m_localVoicePort = 4000;
    private int m_radioId = 64250;
    /// <summary>
    /// When true, Serialize and Deserialize skip voice ports, timeouts, roger tone, RadioConfig,
    /// AudioPaths and Volume, and GetUsedPorts leaves out the voice port.
    /// </summary>
    private bool m_isDataRadio;

    private SystemTypes m_systemType;
    private string m_systemName = string.Empty;
    /// <summary>
    /// This list instance is never replaced; Deserialize clears it and refills it in place.
    /// </summary>
    private readonly List<AudioPathInfo> m_audioPaths = new List<AudioPathInfo>();

    private int m_siteId;

    private bool m_cancelAlarmMode = true;
    private bool m_decodeEmergency = true;

    /// <summary>
    /// The timeout is written to XML as whole seconds and the microphone delay as whole
    /// milliseconds, so any fractions are dropped on a round trip.
    /// </summary>
    private TimeSpan m_txTimeout = new TimeSpan(0, 0, 60);
    private TimeSpan m_microphoneDelayTime = TimeSpan.Zero;
    private bool m_useRogerTone;
    private string m_rogerTone = string.Empty;

    /// <summary>
    /// RadioConfig and Volume are readonly and created once. Deserialize and MergeRuntime change
    /// their contents rather than replacing them.
    /// </summary>
    private readonly RadioModeConfig m_radioConfig = new RadioModeConfig();
    private readonly VolumeInfo m_volume = new VolumeInfo();

    /// <summary>
    /// m_reserves exists only for a main station; a reserve leaves it null. Serialize and
    /// Deserialize touch it only when IsReserve is false.
    /// </summary>
    private readonly bool m_isReserve;
    private readonly List<StationInfoMototrboFS1000> m_reserves;
    #endregion

    #region Constructors

    public StationInfoMototrboFS1000(bool reserve)
    {
      m_isReserve = reserve;
      if (!reserve)
      {
        m_reserves = new List<StationInfoMototrboFS1000>();
      }
    }

    #endregion

    #region Public properties

    public string HostName
    {
      get { return m_hostName; }
      set { m_hostName = value; }
    }

    public int Port
    {
      get { return m_port; }
      set { m_port = value; }
    }

    public int LocalPort
    {
      get { return m_localPort; }
      set { m_localPort = value; }
    }

    public int VoicePort
    {
      get { return m_voicePort; }
      set { m_voicePort = value; }
    }

    public int LocalVoicePort
    {
      get { return m_localVoicePort; }
      set { m_localVoicePort = value; }
    }

    public int RadioID
    {
      get { return m_radioId; }
      set { m_radioId = value; }
    }

    public bool IsDataRadio
    {
      get { return m_isDataRadio; }
      set { m_isDataRadio = value; }
    }

    public SystemTypes SystemType
    {
      get { return m_systemType; }
      set { m_systemType = value; }
    }

    public string SystemName
    {
      get { return m_systemName; }
      set { m_systemName = value; }
    }

    /// <summary>
    /// Returns the list itself, so changes made through it are what Serialize writes. Deserialize
    /// clears and refills this same list.
    /// </summary>
    public List<AudioPathInfo> AudioPaths
    {
      get
      {
        return this.m_audioPaths;
      }
    }

    public int SiteId
    {
      get { return m_siteId; }
      set { m_siteId = value; }
    }

    public bool CancelAlarmMode
    {
      get { return m_cancelAlarmMode; }
      set { m_cancelAlarmMode = value; }
    }

    public bool DecodeEmergency
    {
      get { return m_decodeEmergency; }
      set { m_decodeEmergency = value; }
    }

    public TimeSpan TxTimeout
    {
      get { return m_txTimeout; }
      set
      {
        // Any nonzero timeout under 15 seconds is raised to 15, and zero is kept: 5 s becomes 15
        // s, 0 stays 0, 20 s stays 20 s. A negative value also counts as under 15 and becomes 15.
        if (!value.Equals(TimeSpan.Zero) && value.TotalSeconds < 15d)
        {
          m_txTimeout = new TimeSpan(0, 0, 15);
        }
        else
        {
          m_txTimeout = value;
        }
      }
    }

    public TimeSpan MicrophoneDelayTime
    {
      get { return m_microphoneDelayTime; }
      set { m_microphoneDelayTime = value; }
    }

    public bool UseRogerTone
    {
      get { return m_useRogerTone; }
      set { m_useRogerTone = value; }
    }

    public string RogerTone
    {
      get { return m_rogerTone; }
      set { m_rogerTone = value; }
    }

    public RadioModeConfig RadioConfig
    {
      get { return m_radioConfig; }
    }

    public VolumeInfo Volume
    {
      get { return m_volume; }
    }

    public bool IsReserve
    {
      get { return m_isReserve; }
    }

    /// <summary>
    /// Null for a reserve station; an empty list for a newly created main station.
    /// </summary>
    public List<StationInfoMototrboFS1000> Reserves
    {
      get { return m_reserves; }
    }

    #endregion

    #region Serialize / deserialize

    public override void Serialize(XmlElement node)
    {
      // A main station writes its common attributes through the base class. A reserve writes only
      // Used itself, formatted by bool.ToString, before the endpoint attributes.
      if (!IsReserve)
      {
        base.Serialize(node);
      }
      else
      {
        XmlHelper.AppendAttribute(node.OwnerDocument, node, "Used", Used.ToString());
      }

      XmlHelper.AppendAttribute(node.OwnerDocument, node, "IPAddress", m_hostName);
      XmlHelper.AppendAttribute(node.OwnerDocument, node, "Port", m_port);
      XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalPort", this.m_localPort);

      // Everything below, including the nested reserves, is written only for a main station, so a
      // reserve element carries just Used, IPAddress, Port and LocalPort.
      if (!IsReserve)
      {
        XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioID", m_radioId);
        XmlHelper.AppendAttribute(node.OwnerDocument, node, "Mode", (int)m_systemType);
        XmlHelper.AppendAttribute(node.OwnerDocument, node, "CPSiteName", m_systemName);

        XmlHelper.AppendAttribute(node.OwnerDocument, node, "CancelAlarmMode", m_cancelAlarmMode);
        XmlHelper.AppendAttribute(node.OwnerDocument, node, "DecodeEmergency", m_decodeEmergency);
        XmlHelper.AppendAttribute(node.OwnerDocument, node, "IsDataRadio", m_isDataRadio);

        // A data radio writes nothing more here except its reserves. This block holds the voice
        // ports, timing, radio config, audio paths and volume.
        if (!m_isDataRadio)
        {
          XmlHelper.AppendAttribute(node.OwnerDocument, node, "VoicePort", m_voicePort);
          XmlHelper.AppendAttribute(node.OwnerDocument, node, "VoiceLocalPort", m_localVoicePort);
          XmlHelper.AppendAttribute(node.OwnerDocument, node, "TXTimeout", (int)m_txTimeout.TotalSeconds);
          XmlHelper.AppendAttribute(node.OwnerDocument, node, "MicrophoneDelayTime", (int)m_microphoneDelayTime.TotalMilliseconds);

          // The roger attributes depend on the delay after truncation to whole milliseconds, the
          // same test Deserialize uses. A delay of 0.6 ms therefore writes 0 and leaves out both
          // UseRogerBeep and RogerBeepTone.
          if ((int)m_microphoneDelayTime.TotalMilliseconds > 0)
          {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "UseRogerBeep", m_useRogerTone);
            if (m_useRogerTone)
            {
              XmlHelper.AppendAttribute(node.OwnerDocument, node, "RogerBeepTone", m_rogerTone);
            }
          }

          // RadioConfig nests Zones, each zone holding its Channels, followed by RadioGroups,
          // where each group ID becomes one RadioGroup element.
          XmlElement xeRadioConfig = XmlHelper.AppendElement(node.OwnerDocument, node, "RadioConfig");
          {
            var xeZones = XmlHelper.AppendElement(node.OwnerDocument, xeRadioConfig, "Zones");
            foreach (var zone in this.m_radioConfig.Zones)
            {
              XmlElement xeZone = XmlHelper.AppendElement(node.OwnerDocument, xeZones, "Zone");
              XmlHelper.AppendAttribute(node.OwnerDocument, xeZone, "ZoneID", zone.Id);
              XmlHelper.AppendAttribute(node.OwnerDocument, xeZone, "ZoneName", zone.Name);

              var xeChannels = XmlHelper.AppendElement(node.OwnerDocument, xeZone, "Channels");

              foreach (var channel in zone.Channels)
              {
                XmlElement xeChannel = XmlHelper.AppendElement(node.OwnerDocument, xeChannels, "Channel");

                XmlHelper.AppendAttribute(node.OwnerDocument, xeChannel, "ChannelID", channel.Id);
                XmlHelper.AppendAttribute(node.OwnerDocument, xeChannel, "ChannelName", channel.Name);
                XmlHelper.AppendAttribute(node.OwnerDocument, xeChannel, "DefaultRadioGroup", channel.DefaultRadioGroupId);
                XmlHelper.AppendAttribute(node.OwnerDocument, xeChannel, "Frequency", channel.Frequency);
              }
            }

            var xeOgmGroups = XmlHelper.AppendElement(node.OwnerDocument, xeRadioConfig, "RadioGroups");

            foreach (var ogmGroup in this.m_radioConfig.RadioGroups)
            {
              XmlElement xeOgmGroup = XmlHelper.AppendElement(node.OwnerDocument, xeOgmGroups, "RadioGroup");
              XmlHelper.AppendAttribute(node.OwnerDocument, xeOgmGroup, "RadioID", ogmGroup);
            }

            // TransmitStartAlways and the signaling number are stored as child elements rather
            // than attributes, and Deserialize reads them back with TryGetBoolean and TryGetInt on
            // the RadioConfig element.
            XmlHelper.AppendElement(node.OwnerDocument, xeRadioConfig, "TransmitStartAlways", this.m_radioConfig.TransmitStartAlways);
            XmlHelper.AppendElement(node.OwnerDocument, xeRadioConfig, "AnalogSignalingSystem", (int)this.m_radioConfig.AnalogSignalingSystem);

            // Only the settings block for the selected analog signaling system is written; the
            // configurations for the other systems are not stored.
            if (RadioConfig.AnalogSignalingSystem == AnalogSignalingSystems.SelectV)
            {
              var xeSelect5 = XmlHelper.AppendElement(node.OwnerDocument, xeRadioConfig, "Select5");
              RadioConfig.Select5Config.Serialize(xeSelect5);
            }

            if (RadioConfig.AnalogSignalingSystem == AnalogSignalingSystems.QuickCall1)
            {
              var xeQuickCall1 = XmlHelper.AppendElement(node.OwnerDocument, xeRadioConfig, "QuickCall1");
              RadioConfig.QuickCall1Config.Serialize(xeQuickCall1);
            }

            if (RadioConfig.AnalogSignalingSystem == AnalogSignalingSystems.QuickCall2)
            {
              var xeQuickCall2 = XmlHelper.AppendElement(node.OwnerDocument, xeRadioConfig, "QuickCall2");
              RadioConfig.QuickCall2Config.Serialize(xeQuickCall2);
            }
          }

          // Audio paths are written only for the four system types listed here, and SiteId is
          // added only for LinkedCapacityPlus.
          if (m_systemType == SystemTypes.CapacityPlus || m_systemType == SystemTypes.ConnectPlus || m_systemType == SystemTypes.LinkedCapacityPlus || m_systemType == SystemTypes.CapacityMax)
          {
            var xeAudioPaths = XmlHelper.AppendElement(node.OwnerDocument, node, "AudioPaths");

            if (m_systemType == SystemTypes.LinkedCapacityPlus)
            {
              XmlHelper.AppendAttribute(xeAudioPaths.OwnerDocument, xeAudioPaths, "SiteId", m_siteId);
            }

            foreach (var audioPathInfo in this.m_audioPaths)
            {
              XmlElement xeAudioPath = XmlHelper.AppendElement(xeAudioPaths.OwnerDocument, xeAudioPaths, "AudioPath");

              XmlHelper.AppendAttribute(xeAudioPath.OwnerDocument, xeAudioPath, "PathId", audioPathInfo.Id);
              XmlHelper.AppendAttribute(xeAudioPath.OwnerDocument, xeAudioPath, "Used", audioPathInfo.Used);
              XmlHelper.AppendAttribute(xeAudioPath.OwnerDocument, xeAudioPath, "AudioPathType", (int)audioPathInfo.PathType);
              // The cast to int stores a target above int.MaxValue as a negative number; for
              // example, 3000000000 is written as -1294967296.
              XmlHelper.AppendAttribute(xeAudioPath.OwnerDocument, xeAudioPath, "AudioPathTarget", (int)audioPathInfo.TargetId);
              // IsLocal is written only for group-call paths on LinkedCapacityPlus, and
              // Deserialize reads it back under the same test.
              if (m_systemType == SystemTypes.LinkedCapacityPlus && audioPathInfo.PathType == AudioPathType.GroupCall)
              {
                XmlHelper.AppendAttribute(xeAudioPath.OwnerDocument, xeAudioPath, "IsLocal", audioPathInfo.IsLocal);
              }
            }
          }
          XmlElement xeVolume = XmlHelper.AppendElement(node.OwnerDocument, node, "Volume");
          m_volume.Serialize(xeVolume);
        }

        // Each reserve is serialized into its own Reserve element. A reserve's own Serialize skips
        // this block, so nesting stops at one level.
        var xeReserves = XmlHelper.AppendElement(node.OwnerDocument, node, "Reserves");
        {
          foreach (var reserve in m_reserves)
          {
            var xeReserve = XmlHelper.AppendElement(node.OwnerDocument, xeReserves, "Reserve");
            reserve.Serialize(xeReserve);
          }
        }
      }
    }

    public override void Deserialize(XmlElement node)
    {
      // Reading mirrors Serialize: a main station goes through the base class, while a reserve
      // reads only Used.
      if (!IsReserve)
      {
        base.Deserialize(node);
      }
      else
      {
        Used = bool.Parse(XmlHelper.GetAttributeValue(node, "Used", Used.ToString()));
      }

      // The current field values are passed as defaults, so they are kept when these attributes
      // are missing.
      m_hostName = XmlHelper.GetAttributeValue(node, "IPAddress", m_hostName);
      m_port = int.Parse(XmlHelper.GetAttributeValue(node, "Port", m_port.ToString()));
      m_localPort = int.Parse(XmlHelper.GetAttributeValue(node, "LocalPort", m_localPort.ToString()));
      if (!IsReserve)
      {
        // RadioID and IsDataRadio are read without a default and parsed directly, unlike Port and
        // LocalPort.
        m_radioId = int.Parse(XmlHelper.GetAttributeValue(node, "RadioID"));
        // Mode, CancelAlarmMode and DecodeEmergency change their fields only when the attribute
        // exists; otherwise the current values stay.
        if (node.HasAttribute("Mode"))
        {
          m_systemType = (SystemTypes)int.Parse(XmlHelper.GetAttributeValue(node, "Mode"));
        }
        m_systemName = XmlHelper.GetAttributeValue(node, "CPSiteName", m_systemName);

        if (node.HasAttribute("CancelAlarmMode"))
        {
          m_cancelAlarmMode = bool.Parse(XmlHelper.GetAttributeValue(node, "CancelAlarmMode"));
        }
        if (node.HasAttribute("DecodeEmergency"))
        {
          m_decodeEmergency = bool.Parse(XmlHelper.GetAttributeValue(node, "DecodeEmergency"));
        }
        // IsDataRadio must be read before the voice block below, because the whole block depends
        // on it.
        m_isDataRadio = bool.Parse(XmlHelper.GetAttributeValue(node, "IsDataRadio"));

        if (!m_isDataRadio)
        {
          m_voicePort = int.Parse(XmlHelper.GetAttributeValue(node, "VoicePort", m_voicePort.ToString()));
          m_localVoicePort = int.Parse(XmlHelper.GetAttributeValue(node, "VoiceLocalPort", m_localVoicePort.ToString()));
          // The timeout is read as whole seconds straight into the field rather than through
          // TxTimeout, so the setter's 15-second clamp is not applied here.
          m_txTimeout = new TimeSpan(0, 0, int.Parse(XmlHelper.GetAttributeValue(node, "TXTimeout", ((int)m_txTimeout.TotalSeconds).ToString())));
          m_microphoneDelayTime = TimeSpan.FromMilliseconds(XmlHelper.TryGetAttributeInt(node, "MicrophoneDelayTime", (int)m_microphoneDelayTime.TotalMilliseconds));
          // This is the same whole-millisecond test as in Serialize. With a delay of 0, the roger
          // fields keep whatever values they already held.
          if ((int)m_microphoneDelayTime.TotalMilliseconds > 0)
          {
            m_useRogerTone = XmlHelper.TryGetAttributeBoolean(node, "UseRogerBeep", m_useRogerTone);
            if (m_useRogerTone)
            {
              m_rogerTone = XmlHelper.GetAttributeValue(node, "RogerBeepTone", m_rogerTone);
            }
          }

          // Without a RadioConfig element, the existing zones, radio groups, signaling settings
          // and their configs stay unchanged.
          var xeRadioConfig = node.SelectSingleNode("RadioConfig") as XmlElement;
          if (xeRadioConfig != null)
          {
            // Zones are cleared only once a RadioConfig element is found, and then rebuilt from
            // its Zone children.
            m_radioConfig.Zones.Clear();

            var xeZones = xeRadioConfig.SelectSingleNode("Zones") as XmlElement;
            if (xeZones != null)
            {
              foreach (XmlElement xeZone in xeZones.SelectNodes("Zone"))
              {
                var zoneInfo = new RadioZone(int.Parse(XmlHelper.GetAttributeValue(xeZone, "ZoneID")), XmlHelper.GetAttributeValue(xeZone, "ZoneName"));
                var xeChannels = xeZone.SelectSingleNode("Channels") as XmlElement;
                if (xeChannels != null)
                {
                  foreach (XmlElement xeChannel in xeChannels.SelectNodes("Channel"))
                  {
                    // A missing DefaultRadioGroup becomes 0. Frequency is read as a 64-bit integer
                    // and converted to ulong.
                    var channelInfo = new RadioChannel(int.Parse(XmlHelper.GetAttributeValue(xeChannel, "ChannelID")), XmlHelper.GetAttributeValue(xeChannel, "ChannelName"), XmlHelper.TryGetAttributeInt(xeChannel, "DefaultRadioGroup", 0));
                    channelInfo.Frequency = (ulong)XmlHelper.TryGetAttributeInt64(xeChannel, "Frequency", 0);
                    zoneInfo.Channels.Add(channelInfo);
                  }
                }
                m_radioConfig.Zones.Add(zoneInfo);
              }
            }

            var xdOgmGroups = new List<long>();

            var xeOgmGroups = xeRadioConfig.SelectSingleNode("RadioGroups") as XmlElement;
            if (xeOgmGroups != null)
            {
              foreach (XmlElement xeOgmGroup in xeOgmGroups.SelectNodes("RadioGroup"))
              {
                xdOgmGroups.Add(long.Parse(XmlHelper.GetAttributeValue(xeOgmGroup, "RadioID")));
              }
            }
            // RadioGroups is replaced by a new array, which is empty when the RadioGroups element
            // is absent.
            m_radioConfig.RadioGroups = xdOgmGroups.ToArray();

            m_radioConfig.TransmitStartAlways = XmlHelper.TryGetBoolean(xeRadioConfig, "TransmitStartAlways", m_radioConfig.TransmitStartAlways);
            // The signaling system must be set before the three tests below, which use it to
            // choose the settings block to load.
            m_radioConfig.AnalogSignalingSystem = (AnalogSignalingSystems)(byte)XmlHelper.TryGetInt(xeRadioConfig, "AnalogSignalingSystem", (int)m_radioConfig.AnalogSignalingSystem);

            if (RadioConfig.AnalogSignalingSystem == AnalogSignalingSystems.SelectV)
            {
              var xeSelect5 = xeRadioConfig.SelectSingleNode("Select5") as XmlElement;
              if (xeSelect5 != null)
              {
                RadioConfig.Select5Config.Deserialize(xeSelect5);
              }
            }

            if (RadioConfig.AnalogSignalingSystem == AnalogSignalingSystems.QuickCall1)
            {
              var xeQuickCall1 = xeRadioConfig.SelectSingleNode("QuickCall1") as XmlElement;
              if (xeQuickCall1 != null)
              {
                RadioConfig.QuickCall1Config.Deserialize(xeQuickCall1);
              }
            }

            if (RadioConfig.AnalogSignalingSystem == AnalogSignalingSystems.QuickCall2)
            {
              var xeQuickCall2 = xeRadioConfig.SelectSingleNode("QuickCall2") as XmlElement;
              if (xeQuickCall2 != null)
              {
                RadioConfig.QuickCall2Config.Deserialize(xeQuickCall2);
              }
            }
          }

          // Audio paths are cleared for every non-data radio, so for system types outside the four
          // listed below the list ends up empty.
          m_audioPaths.Clear();
          // m_systemType was just set from Mode, so it decides here whether audio path data is
          // read at all.
          if (m_systemType == SystemTypes.CapacityPlus || m_systemType == SystemTypes.ConnectPlus || m_systemType == SystemTypes.LinkedCapacityPlus || m_systemType == SystemTypes.CapacityMax)
          {
            var xeAudioPaths = node.SelectSingleNode("AudioPaths") as XmlElement;
            if (xeAudioPaths != null)
            {
              if (m_systemType == SystemTypes.LinkedCapacityPlus)
              {
                m_siteId = int.Parse(XmlHelper.GetAttributeValue(xeAudioPaths, "SiteId", m_siteId.ToString()));
              }
              foreach (XmlElement xeAudioPath in xeAudioPaths.SelectNodes("AudioPath"))
              {
                var audioPath = new AudioPathInfo();
                // Each attribute falls back to the value a new AudioPathInfo already holds.
                audioPath.Id = Guid.Parse(XmlHelper.GetAttributeValue(xeAudioPath, "PathId", audioPath.Id.ToString()));
                audioPath.Used = bool.Parse(XmlHelper.GetAttributeValue(xeAudioPath, "Used", audioPath.Used.ToString()));
                audioPath.PathType = (AudioPathType)int.Parse(XmlHelper.GetAttributeValue(xeAudioPath, "AudioPathType", ((int)audioPath.PathType).ToString()));
                // Written as int, so a target above int.MaxValue is stored negative; it is read
                // back through long and restored to its unsigned value.
                audioPath.TargetId = unchecked((uint)long.Parse(XmlHelper.GetAttributeValue(xeAudioPath, "AudioPathTarget", ((int)audioPath.TargetId).ToString())));
                if (m_systemType == SystemTypes.LinkedCapacityPlus && audioPath.PathType == AudioPathType.GroupCall)
                {
                  audioPath.IsLocal = bool.Parse(XmlHelper.GetAttributeValue(xeAudioPath, "IsLocal", audioPath.IsLocal.ToString()));
                }
                m_audioPaths.Add(audioPath);
              }
            }
          }

          // Volume keeps its current values when the element is missing.
          var xeVolume = node.SelectSingleNode("Volume") as XmlElement;
          if (xeVolume != null)
          {
            m_volume.Deserialize(xeVolume);
          }
        }

        // Reserves replace the existing list, so deserializing twice into the same instance does
        // not double them.
        m_reserves.Clear();
        // Reserves takes precedence. Only when it is absent is a single Reserved element read,
        // which gives at most one reserve.
        var xeReserves = node.SelectSingleNode("Reserves") as XmlElement;
        if (xeReserves != null)
        {
          foreach (var reserve in xeReserves.SelectNodes("Reserve"))
          {
            if (reserve is XmlElement)
            {
              // Each Reserve element is read into a new instance built with reserve = true, so it
              // parses only the reserve attributes.
              var xSIF1 = new StationInfoMototrboFS1000(true);
              xSIF1.Deserialize((XmlElement)reserve);
              m_reserves.Add(xSIF1);
            }
          }
        }
        else
        {
          var xeReserve = node.SelectSingleNode("Reserved") as XmlElement;
          if (xeReserve != null)
          {
            var xSIF2 = new StationInfoMototrboFS1000(true);
            xSIF2.Deserialize(xeReserve);
            m_reserves.Add(xSIF2);
          }
        }
      }
    }

    #endregion

    protected internal override void MergeRuntime(StationInfoCommon source)
    {
      // The base merge runs for any source. The volume and radio config merges follow only when
      // the source is also this station type.
      base.MergeRuntime(source);
      var sourceStation = source as StationInfoMototrboFS1000;
      if (sourceStation == null)
      {
        return;
      }

      // Both targets are readonly objects updated in place from the source's objects; the fields
      // keep their own instances.
      this.m_volume.Update(sourceStation.Volume);
      this.m_radioConfig.MergeRuntime(sourceStation.m_radioConfig);

    }

    /// <summary>
    /// Yields ports lazily as the caller enumerates. Nothing is reported unless this station is
    /// Used, and ports of 0 are skipped.
    /// </summary>
    public IEnumerable<UsedPortInfo> GetUsedPorts()
    {
      if (Used)
      {
        if (LocalPort != 0)
        {
          // Each entry claims one UDP port with no sharing, labelled with the service type and the
          // station name.
          yield return new UsedPortInfo(LocalPort, 1, ProtocolType.Udp, string.Empty, Resources.ServiceType_FS1000 + " '" + Name + "'", UsedPortInfo.PortShareModes.None);
        }

        // The voice port is reported only for voice stations; a data radio never lists it.
        if (!IsDataRadio)
        {
          if (LocalVoicePort != 0)
          {
            yield return new UsedPortInfo(LocalVoicePort, 1, ProtocolType.Udp, string.Empty, Resources.ServiceType_FS1000 + " '" + Name + "' (" + Resources.ServiceType_Voice + ")", UsedPortInfo.PortShareModes.None);
          }
        }

        // Only each used reserve's LocalPort is listed, labelled with the main station's Name;
        // reserve voice ports are not reported.
        foreach (var reserve in Reserves)
        {
          if (reserve.Used)
          {
            if (reserve.LocalPort != 0)
            {
              yield return new UsedPortInfo(reserve.LocalPort, 1, ProtocolType.Udp, string.Empty, Resources.ServiceType_FS1000 + " '" + Name + "' (" + Resources.ServiceMode_Reserve + ")", UsedPortInfo.PortShareModes.None);
            }
          }
        }
      }
    }
  }
}
