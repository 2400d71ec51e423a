/*
 * Holds an analog station's settings and moves them to and from an XML element, building on the
 * shared station base. XML writing and reading run the base step first, then the flat attributes,
 * then a branch chosen by the Extention value: one branch handles the serial, scan and
 * zone/channel layout, the other the signaling system and its quick-call block. Volume comes last
 * in both directions. The fixed sub-objects (serial, radio, volume) are created once per instance
 * and refilled in place by Deserialize and MergeRuntime.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using BelneLin.Common;
using BelneLin.Status;
using BelneLin.Status.Analog;

namespace BelneLin.Status
{
    public class StationInfoAnalog : StationInfoCommon
    {
        private string m_player = string.Empty;
        private string m_recorder = string.Empty;
        private string m_serialPortName = string.Empty;
        private bool m_transmitStartAlways;
        /// <summary>
        /// Defaults to 60 seconds; Deserialize also uses the current value as the fallback text for
        /// a missing TXTimeout attribute.
        /// </summary>
        private TimeSpan m_txTimeout = new TimeSpan(0,0,60);
        /// <summary>
        /// Zero by default, so a fresh instance writes no roger-beep attributes, because Serialize
        /// writes them only when this delay exceeds 0 ms.
        /// </summary>
        private TimeSpan m_microphoneDelayTime = TimeSpan.Zero;
        private bool m_useRogerTone;
        private string m_rogerTone = string.Empty;
        /// <summary>
        /// Left at the enum's zero value until assigned or read from XML; it picks which branch
        /// Serialize and Deserialize take.
        /// </summary>
        private AnalogExtentions m_extention ;
        private SerialConfig m_serialConfig = new SerialConfig();
        private RadioModeConfig m_radioConfig ;
        private VolumeInfo m_volume = new VolumeInfo();

        /// <summary>
        /// ScanConfig is attached here because both XML methods dereference RadioConfig.ScanConfig
        /// in their non-DOS branch without a null check.
        /// </summary>
        public StationInfoAnalog() : base()
        {
            m_radioConfig = new RadioModeConfig();
            m_radioConfig.ScanConfig = new ScanConfig();
        }

        public string Player
        {
            get { return m_player; }
            set { m_player = value; }
        }

        public string Recorder
        {
            get { return m_recorder; }
            set { m_recorder = value; }
        }

        public string SerialPortName
        {
            get { return m_serialPortName; }
            set { m_serialPortName = value; }
        }

        public bool TransmitStartAlways
        {
            get { return m_transmitStartAlways; }
            set { m_transmitStartAlways = value; }
        }

        public TimeSpan TxTimeout
        {
            get { return m_txTimeout; }
            // A nonzero value under 15 seconds is raised to 15, while zero is kept as given: 5 s
            // becomes 15 s, 0 stays 0, and 20 s stays 20 s. Deserialize writes the field directly
            // and skips this rule, so a stored TXTimeout of 5 loads as 5 seconds.
            set 
            {
                if (!value.Equals(TimeSpan.Zero) && value.TotalSeconds < 15)
                {
                    m_txTimeout = new TimeSpan(0, 0, 15);
                }
                else
                    m_txTimeout = value; 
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

        public AnalogExtentions Extention
        {
            get { return m_extention; }
            set { m_extention = value; }
        }

        /// <summary>
        /// Getter only: callers change the contained object, and Deserialize refills the same
        /// instance rather than replacing it.
        /// </summary>
        public BelneLin.Status.Analog.SerialConfig SerialConfig
        {
            get { return m_serialConfig; }
        }

        public RadioModeConfig RadioConfig
        {
            get { return m_radioConfig; }
        }

        public VolumeInfo Volume
        {
            get { return m_volume; }
        }

        public IEnumerable<UsedPortInfo> GetUsedPorts()
        {
            yield break;
        }

        /// <summary>
        /// Call order matters to the reader: the base attributes go first, and Extention is written
        /// before the elements whose layout depends on it.
        /// </summary>
        public override void Serialize(XmlElement node)
        {
            base.Serialize(node);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Player", m_player);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Recorder", m_recorder);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "SerialPortName", m_serialPortName);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "TransmitStartAlways", m_transmitStartAlways);
            // Stored as whole seconds with the fraction cut off, so 90.7 s is written as 90.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "TXTimeout", (int)m_txTimeout.TotalSeconds);
            // Stored as whole milliseconds, truncated the same way.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "MicrophoneDelayTime", (int)m_microphoneDelayTime.TotalMilliseconds);
            // The roger-beep pair is written only when there is a microphone delay, and the tone
            // only when the beep is on. Deserialize applies the same two conditions, so the two
            // methods stay symmetric.
            if ((int)m_microphoneDelayTime.TotalMilliseconds > 0)
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "UseRogerBeep", m_useRogerTone);
                if (m_useRogerTone)
                {
                    XmlHelper.AppendAttribute(node.OwnerDocument, node, "RogerBeepTone", m_rogerTone);
                }
            }
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Extention", (int)m_extention);
            // Both branches create a RadioConfig element, but with different children. A reader
            // must therefore know Extention before it can interpret that element.
            if (m_extention != AnalogExtentions.DOS)
            {
                var serialNode = XmlHelper.AppendElement(node.OwnerDocument, node, "SerialConfig");
                m_serialConfig.Serialize(serialNode);

                var scanNode = XmlHelper.AppendElement(node.OwnerDocument, node, "ScanConfig");
                m_radioConfig.ScanConfig.Serialize(scanNode);

                var radioNode = XmlHelper.AppendElement(node.OwnerDocument, node, "RadioConfig");
                var zonesNode = XmlHelper.AppendElement(node.OwnerDocument, radioNode, "Zones");
                // Each zone becomes a Zone element carrying its id and name, with one Channel
                // child per channel holding id, name, CTCSS flag and frequency.
                foreach (RadioZone zone in m_radioConfig.Zones)
                {
                    var zoneNode = XmlHelper.AppendElement(node.OwnerDocument, zonesNode, "Zone");
                    XmlHelper.AppendAttribute(node.OwnerDocument, zoneNode, "ZoneID", zone.Id);
                    XmlHelper.AppendAttribute(node.OwnerDocument, zoneNode, "ZoneName", zone.Name);
                    var channelsNode = XmlHelper.AppendElement(node.OwnerDocument, zoneNode, "Channels");
                    foreach (RadioChannel channel in zone.Channels)
                    {
                        var channelNode = XmlHelper.AppendElement(node.OwnerDocument, channelsNode, "Channel");
                        XmlHelper.AppendAttribute(node.OwnerDocument, channelNode, "ChannelID", channel.Id);
                        XmlHelper.AppendAttribute(node.OwnerDocument, channelNode, "ChannelName", channel.Name);
                        XmlHelper.AppendAttribute(node.OwnerDocument, channelNode, "CTCSS", channel.HasCTCSS);
                        XmlHelper.AppendAttribute(node.OwnerDocument, channelNode, "Frequency", channel.Frequency);
                    }
                }

            }
            else
            {
                var radioNode = XmlHelper.AppendElement(node.OwnerDocument, node, "RadioConfig");
                // The signaling system is written as a byte. Only the quick-call block that
                // matches it is added, and no block is added for any other value.
                XmlHelper.AppendElement(node.OwnerDocument, radioNode, "AnalogSignalingSystem", (byte)m_radioConfig.AnalogSignalingSystem);
                if (RadioConfig.AnalogSignalingSystem == AnalogSignalingSystems.QuickCall1)
                {
                    var quickCallNode = XmlHelper.AppendElement(node.OwnerDocument, radioNode, "QuickCall1");
                    RadioConfig.QuickCall1Config.Serialize(quickCallNode);
                }
                if (RadioConfig.AnalogSignalingSystem == AnalogSignalingSystems.QuickCall2)
                {
                    var quickCallNode = XmlHelper.AppendElement(node.OwnerDocument, radioNode, "QuickCall2");
                    RadioConfig.QuickCall2Config.Serialize(quickCallNode);
                }
            }

            XmlElement volumeNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Volume");
            m_volume.Serialize(volumeNode);

        }

        public override void Deserialize(XmlElement node)
        {
            base.Deserialize(node);

            m_player = XmlHelper.GetAttributeValue(node, "Player");
            m_recorder = XmlHelper.GetAttributeValue(node, "Recorder");
            m_serialPortName = XmlHelper.GetAttributeValue(node, "SerialPortName");
            // bool.TryParse sets the field to false when the text is not a boolean, so unreadable
            // text clears the flag instead of keeping the old value.
            bool.TryParse(XmlHelper.GetAttributeValue(node, "TransmitStartAlways", m_transmitStartAlways.ToString()), out m_transmitStartAlways);
            // The field's current value, converted to text, is passed as the fallback. int.Parse
            // throws FormatException if the stored text is not an integer.
            m_txTimeout = new TimeSpan(0, 0, int.Parse(XmlHelper.GetAttributeValue(node, "TXTimeout", ((int)m_txTimeout.TotalSeconds).ToString())));
            m_microphoneDelayTime = new TimeSpan(0, 0, 0, 0, int.Parse(XmlHelper.GetAttributeValue(node, "MicrophoneDelayTime", ((int)m_microphoneDelayTime.TotalMilliseconds).ToString())));
            // This test uses the delay that was just read, so the attribute order in this method
            // has to match Serialize.
            if ((int)m_microphoneDelayTime.TotalMilliseconds > 0)
            {
                m_useRogerTone = XmlHelper.TryGetAttributeBoolean(node, "UseRogerBeep", m_useRogerTone);
                if (m_useRogerTone)
                {
                    m_rogerTone = XmlHelper.GetAttributeValue(node, "RogerBeepTone", m_rogerTone);
                }
            }
            // Extention is parsed before the branch below, because the branch decides how the
            // child elements are read.
            m_extention = (AnalogExtentions)int.Parse(XmlHelper.GetAttributeValue(node, "Extention", ((int)m_extention).ToString()));
            if (m_extention != AnalogExtentions.DOS)
            {

                // Each child element is optional. A missing SerialConfig or ScanConfig leaves
                // those objects with their current values.
                var serialNode = node.SelectSingleNode("SerialConfig") as XmlElement;
                if (serialNode != null)
                {
                    m_serialConfig.Deserialize(serialNode);
                }

                var scanNode = node.SelectSingleNode("ScanConfig") as XmlElement;
                if (scanNode != null)
                {
                    m_radioConfig.ScanConfig.Deserialize(scanNode);
                }

                var radioNode = node.SelectSingleNode("RadioConfig");
                if (radioNode != null)
                {
                    // Zones are cleared only when a RadioConfig element exists, so a file without
                    // one keeps the zones already in memory.
                    m_radioConfig.Zones.Clear();
                    var zonesNode = radioNode.SelectSingleNode("Zones");
                    if (zonesNode != null)
                    {
                        foreach (XmlElement zoneNode in zonesNode.SelectNodes("Zone"))
                        {
                            // ZoneID is given no fallback, and int.Parse throws FormatException on
                            // non-numeric text.
                            RadioZone zone = new RadioZone(int.Parse(XmlHelper.GetAttributeValue(zoneNode, "ZoneID")), XmlHelper.GetAttributeValue(zoneNode, "ZoneName"));
                            var channelsNode = zoneNode.SelectSingleNode("Channels");
                            if (channelsNode != null)
                            {
                                foreach (XmlElement channelNode in channelsNode.SelectNodes("Channel"))
                                {
                                    // The channel is built with 0 as its third argument, and its
                                    // CTCSS flag and frequency are then set from the attributes
                                    // that follow.
                                    RadioChannel channel = new RadioChannel(int.Parse(XmlHelper.GetAttributeValue(channelNode, "ChannelID")), XmlHelper.GetAttributeValue(channelNode, "ChannelName"), 0);
                                    // bool.Parse accepts only true or false (ignoring case and
                                    // surrounding white space) and throws on any other text.
                                    channel.HasCTCSS = bool.Parse(XmlHelper.GetAttributeValue(channelNode, "CTCSS", channel.HasCTCSS.ToString()));
                                    // A missing Frequency attribute gives 0.
                                    channel.Frequency = (ulong)XmlHelper.TryGetAttributeInt64(channelNode, "Frequency", 0);
                                    zone.Channels.Add(channel);
                                }
                            }
                            m_radioConfig.Zones.Add(zone);
                        }
                    }
                }
            }
            else
            {
                var radioNode = node.SelectSingleNode("RadioConfig");
                if (radioNode != null)
                {
                    // The value passes through a byte cast before the enum cast, so only its low 8
                    // bits count; for example, 300 becomes 44.
                    m_radioConfig.AnalogSignalingSystem = (AnalogSignalingSystems)(byte)XmlHelper.TryGetInt(radioNode, "AnalogSignalingSystem", (byte)m_radioConfig.AnalogSignalingSystem);
                    // Only the quick-call block matching the signaling system just read is loaded.
                    // If that element is missing, the config keeps its current values.
                    if (RadioConfig.AnalogSignalingSystem == AnalogSignalingSystems.QuickCall1)
                    {
                        var quickCallNode = radioNode.SelectSingleNode("QuickCall1");
                        if (quickCallNode != null)
                        {
                            RadioConfig.QuickCall1Config.Deserialize(quickCallNode as XmlElement);
                        }
                    }
                    if (RadioConfig.AnalogSignalingSystem == AnalogSignalingSystems.QuickCall2)
                    {
                        var quickCallNode = radioNode.SelectSingleNode("QuickCall2");
                        if (quickCallNode != null)
                        {
                            RadioConfig.QuickCall2Config.Deserialize((XmlElement)quickCallNode);
                        }
                    }
                }
            }

            // Volume is read in both branches, and a missing element leaves the current volume
            // settings unchanged.
            var volumeNode = node.SelectSingleNode("Volume") as XmlElement;
            if (volumeNode != null)
            {
                m_volume.Deserialize(volumeNode);
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            throw new NotImplementedException();

        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            throw new NotImplementedException();

        }

        /// <summary>
        /// The base merge runs first. The rest applies only when the source is also an analog
        /// station, and it copies only volume and radio runtime state. Player, recorder, timeouts
        /// and serial settings are not touched here.
        /// </summary>
        protected internal override void MergeRuntime(StationInfoCommon source)
        {
            base.MergeRuntime(source);
            var sa = source as StationInfoAnalog;
            if (sa == null)
            {
                return;
            }
            m_volume.Update(sa.Volume);

            m_radioConfig.MergeRuntime(sa.m_radioConfig);
        }
    }

    
}
