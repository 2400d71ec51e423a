/*
 * Keeps the settings of a station of the Zenitel service type and moves them to and from XML. A
 * main station owns a list of call actions, a radio config, volume and a list of reserve stations
 * of the same class. A reserve, built with the true flag, carries only the connection fields.
 * Serialize writes the connection attributes for both kinds, but the action list, reserves and
 * volume only for a main station. Each reserve is written into its own Reserve child element by
 * the same method. Deserialize mirrors this: a reserve reads Used in place of the full base data.
 * GetUsedPorts reports TCP and UDP entries for the local port and a UDP entry for the first
 * reserve.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Xml;
using BelneLin.Common;
using BelneLin.Properties;

namespace BelneLin.Status
{
    public class StationInfoZenitel : StationInfoCommon
    {
        #region FIELDS

        #region STATION

        private string m_localInterface = String.Empty;
        private int m_localPort = 0;
        /// <summary>
        /// Default control port, used when no ControlPort attribute is found.
        /// </summary>
        private int m_controlPort = 50004;
        private string m_hostName = String.Empty;
        private int m_hostPort = 5060;
        /// <summary>
        /// Default radio ID, used when no RadioID attribute is found.
        /// </summary>
        private int m_radioId = 64250;
        private TimeSpan m_txTimeout = new TimeSpan(0, 0, 60);
        /// <summary>
        /// Set only by the constructor; it decides which parts Serialize and Deserialize touch.
        /// </summary>
        private bool m_isReserve;
        private bool m_useSystemAB; // если true то будет использоваться пункт A или B в менеджере громкости
        /// <summary>
        /// Only the parameterless constructor creates this, so it is null on reserves and on any
        /// instance built directly through the bool constructor.
        /// </summary>
        private RadioModeConfig m_radioConfig;
        /// <summary>
        /// Created only for a main station; a reserve has null here and cannot hold reserves of its
        /// own.
        /// </summary>
        private List<StationInfoZenitel> m_reserves;

        private VolumeInfo m_volume = new VolumeInfo();
        /// <summary>
        /// Like the radio config, this is created only by the parameterless constructor.
        /// </summary>
        private List<ZenitelAction> m_actionsList;

        #endregion STATION

        #endregion FIELDS

        #region PROPERTIES

        public bool IsReserve
        {
            get { return m_isReserve; }
        }

        public bool UseSystemAB
        {
            get { return m_useSystemAB; }
            set { m_useSystemAB = value; }
        }

        /// <summary>
        /// Null on a reserve instance.
        /// </summary>
        public List<StationInfoZenitel> Reserves
        {
            get { return m_reserves; }
        }

        public string LocalInterface
        {
            get { return m_localInterface; }
            set { m_localInterface = value; }
        }

        public int LocalPort
        {
            get { return m_localPort; }
            set { m_localPort = value; }
        }

        public int ControlPort
        {
            get { return m_controlPort; }
            set { m_controlPort = value; }
        }

        public string HostName
        {
            get { return m_hostName; }
            set { m_hostName = value; }
        }

        public int HostPort
        {
            get { return m_hostPort; }
            set { m_hostPort = value; }
        }

        public int RadioID
        {
            get
            { return m_radioId; }
            set
            { m_radioId = value; }
        }

        // таймаут только для радиостанции
        public TimeSpan TxTimeout
        {
            get
            { return m_txTimeout; }
            // A nonzero value under 15 seconds is raised to 15 and zero is kept: 3 s becomes 15 s,
            // 0 stays 0. Deserialize writes the field directly and bypasses this rule.
            set
            {
                m_txTimeout = (!value.Equals(TimeSpan.Zero) && value.TotalSeconds < 15.0) ? new TimeSpan(0, 0, 15) : value;
            }
        }

        public RadioModeConfig RadioConfig
        {
            get { return m_radioConfig; }
        }

        public VolumeInfo Volume
        {
            get { return m_volume; }
        }

        public List<ZenitelAction> ActionsList
        {
            get { return m_actionsList; }
        }

        #endregion PROPERTIES

        #region METHODS

        /// <summary>
        /// this(false) runs first and creates the reserves list; this body then adds the radio
        /// config and action list.
        /// </summary>
        public StationInfoZenitel() : this(false)
        {
            m_radioConfig = new RadioModeConfig();
            m_actionsList = new List<ZenitelAction>();
        }

        /// <summary>
        /// Passing true gives a reserve without a reserves list. Passing false alone creates the
        /// reserves list but no radio config or action list.
        /// </summary>
        public StationInfoZenitel(bool reserve)
        {
            m_isReserve = reserve;
            if (!reserve) m_reserves = new List<StationInfoZenitel>();
        }

        /// <summary>
        /// Lazy iterator used on a main station, since it reads Reserves.Count. For a Used station
        /// with a nonzero LocalPort, it yields a TCP entry and a UDP entry on the same port.
        /// </summary>
        public IEnumerable<UsedPortInfo> GetUsedPorts()
        {
            if (this.Used)
            {
                if (this.LocalPort != 0)
                {
                    yield return new UsedPortInfo(this.LocalPort, 1, ProtocolType.Tcp, this.LocalInterface, (Resources.ServiceType_Zenitel + " '" + this.Name) + "'", UsedPortInfo.PortShareModes.None);
                    yield return new UsedPortInfo(this.LocalPort, 1, ProtocolType.Udp, this.LocalInterface, (Resources.ServiceType_Zenitel + " '" + this.Name) + "'", UsedPortInfo.PortShareModes.None);
                }

                // Only the first reserve is checked. Its entry uses this station's port plus 10,
                // not the reserve's own LocalPort, so 6000 gives 6010.
                if (this.Reserves.Count > 0 && this.Reserves[0].Used && this.Reserves[0].LocalPort != 0)
                    yield return new UsedPortInfo(this.LocalPort + 10, 1, ProtocolType.Udp, this.LocalInterface, Resources.ServiceType_Zenitel + " '" + this.Name + "' " + Resources.ServiceMode_Reserve, UsedPortInfo.PortShareModes.None);
            }
        }


        public override void Serialize(XmlElement node)
        {
            // The base data comes first, even for a reserve, although a reserve's Deserialize
            // reads back only Used from it.
            base.Serialize(node);

            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "LocalInterface", m_localInterface);
            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "LocalPort", m_localPort);
            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "ControlPort", m_controlPort);
            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "HostName", m_hostName);
            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "HostPort", m_hostPort);
            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "RadioID", m_radioId);
            XmlHelper.AppendAttribute(node.OwnerDocument!, node, "TXTimeout", (int)m_txTimeout.TotalSeconds);

            // Reserves stop here, so the XML nests Reserve elements only one level deep.
            if (!IsReserve)
            {
                // On this class the RadioConfig element carries only the CallActions list; the
                // zones of m_radioConfig are not written.
                var nodeDescatstConfig = XmlHelper.AppendElement(node.OwnerDocument!, node, "RadioConfig");
                var nodeActionList = XmlHelper.AppendElement(node.OwnerDocument!, nodeDescatstConfig, "CallActions");
                XmlHelper.AppendAttribute(node.OwnerDocument!, nodeActionList, "UseSystemAB", m_useSystemAB);
                foreach (var action in m_actionsList)
                {
                    var prd = XmlHelper.AppendElement(node.OwnerDocument!, nodeActionList, "Action");
                    XmlHelper.AppendAttribute(node.OwnerDocument!, prd, "Uid", action.Id);
                    XmlHelper.AppendAttribute(node.OwnerDocument!, prd, "NumberA", action.NumberA);
                    XmlHelper.AppendAttribute(node.OwnerDocument!, prd, "NumberB", action.NumberB);
                    XmlHelper.AppendAttribute(node.OwnerDocument!, prd, "Caption", action.Caption);
                    // Enums are stored as their integer values and cast back on read.
                    XmlHelper.AppendAttribute(node.OwnerDocument!, prd, "Type", (int)action.Type);
                    XmlHelper.AppendAttribute(node.OwnerDocument!, prd, "ButtonBehavior", (int)action.ButtonBehavior);
                    XmlHelper.AppendAttribute(node.OwnerDocument!, prd, "Priority", action.Priority);
                }

                XmlElement nodeReserves = XmlHelper.AppendElement(node.OwnerDocument!, node, "Reserves");
                foreach (StationInfoZenitel reserve in m_reserves)
                {
                    XmlElement nodeReserve = XmlHelper.AppendElement(node.OwnerDocument!, nodeReserves, "Reserve");
                    // Each reserve writes itself into its own Reserve element, with IsReserve
                    // true, so it adds only the common and connection attributes.
                    reserve.Serialize(nodeReserve);
                }
                // Volume
                XmlElement volumeNode = XmlHelper.AppendElement(node.OwnerDocument!, node, "Volume");
                m_volume.Serialize(volumeNode);
            }
        }

        public override void Deserialize(XmlElement node)
        {
            // A reserve skips the base read and loads only Used; Boolean.Parse throws unless the
            // value is true or false in any letter case.
            if (!IsReserve) base.Deserialize(node);
            else Used = Boolean.Parse(XmlHelper.GetAttributeValue(node, "Used", Used.ToString()));

            m_localInterface = XmlHelper.GetAttributeValue(node, "LocalInterface", m_localInterface);
            m_localPort = XmlHelper.TryGetAttributeInt(node, "LocalPort", m_localPort);
            m_controlPort = XmlHelper.TryGetAttributeInt(node, "ControlPort", m_controlPort);
            m_hostName = XmlHelper.GetAttributeValue(node, "HostName", m_hostName);
            m_hostPort = XmlHelper.TryGetAttributeInt(node, "HostPort", m_hostPort);
            m_radioId = XmlHelper.TryGetAttributeInt(node, "RadioID", m_radioId);
            // Assigns the field directly, so no 15-second minimum is applied here.
            m_txTimeout = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeInt(node, "TXTimeout", (int)m_txTimeout.TotalSeconds));

            if (!IsReserve)
            {
                XmlElement nodeDescatstConfig = node.SelectSingleNode("RadioConfig") as XmlElement;
                if (nodeDescatstConfig != null)
                {
                    // Actions are cleared only when a RadioConfig element exists; otherwise the
                    // current list is kept.
                    m_actionsList.Clear();

                    XmlElement listAction = nodeDescatstConfig.SelectSingleNode("CallActions") as XmlElement;
                    m_useSystemAB = XmlHelper.TryGetAttributeBoolean(listAction, "UseSystemAB", m_useSystemAB);
                    if (listAction != null)
                    {
                        var nableActions = listAction.SelectNodes("Action");
                        foreach (XmlElement nodeAction in nableActions)
                        {
                            ZenitelAction action = new ZenitelAction();
                            // A missing Uid gives Guid.Empty, replacing the new Guid that the
                            // ZenitelAction constructor assigned.
                            action.Id = XmlHelper.TryGetAttributeGuid(nodeAction, "Uid", Guid.Empty);
                            // Absent numbers default to "0"; int.Parse throws on non-numeric text
                            // and stops the load partway.
                            action.NumberA = int.Parse(XmlHelper.GetAttributeValue(nodeAction, "NumberA", "0"));
                            action.NumberB = int.Parse(XmlHelper.GetAttributeValue(nodeAction, "NumberB", "0"));
                            action.Caption = XmlHelper.GetAttributeValue(nodeAction, "Caption");
                            // Absent values fall back to Standart and ToggelButton.
                            action.Type = (ZenitelActionType)XmlHelper.TryGetAttributeInt(nodeAction, "Type", (int)ZenitelActionType.Standart);
                            action.ButtonBehavior = (ButtonBehaviorType)XmlHelper.TryGetAttributeInt(nodeAction, "ButtonBehavior", (int)ButtonBehaviorType.ToggelButton);
                            action.Priority = XmlHelper.TryGetAttributeInt(nodeAction, "Priority", 0);
                            m_actionsList.Add(action);
                        }
                    }

                }

                // m_reserves is not cleared here, so each call appends to the reserves the list
                // already holds.
                if (node.SelectSingleNode("Reserves") is XmlElement nodeReserves)
                {
                    var nodeReservesReserve = nodeReserves.SelectNodes("Reserve");
                    foreach (XmlNode nodeReserve in nodeReservesReserve)
                    {
                        if (nodeReserve is XmlElement)
                        {
                            // Each Reserve element becomes a new instance built with true, so its
                            // Deserialize reads only Used and the connection fields.
                            StationInfoZenitel reserve = new StationInfoZenitel(true);
                            reserve.Deserialize((XmlElement)nodeReserve);
                            m_reserves.Add(reserve);
                        }
                    }
                }
                // Volume is read only when the element is present.
                if (node.SelectSingleNode("Volume") is XmlElement volumeNode)
                {
                    m_volume.Deserialize(volumeNode);
                }
            }
        }

        /// <summary>
        /// After the base merge, a source of another type is ignored. Otherwise volume and radio
        /// config take the source's runtime state, and the configuration fields and reserves are
        /// left alone.
        /// </summary>
        protected internal override void MergeRuntime(StationInfoCommon source)
        {
            base.MergeRuntime(source);
            StationInfoZenitel station = source as StationInfoZenitel;
            if (station == null) return;
            m_volume.Update(station.Volume);
            m_radioConfig.MergeRuntime(station.m_radioConfig);
        }

        #endregion METHODS
    }

    /// <summary>
    /// One configured call action of a Zenitel station: two numbers, a caption, an action type, a
    /// button behavior and a priority, identified by a Guid.
    /// </summary>
    public class ZenitelAction
    {
        private int m_numberA = 0;
        private int m_numberB = 0;
        private string m_caption = "";
        private ZenitelActionType m_type = 0;
        private ButtonBehaviorType m_buttonBehavior = ButtonBehaviorType.ToggelButton;
        private int m_priority = 0;
        private Guid m_id = Guid.Empty;
        /// <summary>
        /// Each new action gets a fresh Guid; Deserialize later overwrites it with the stored Uid
        /// or with Guid.Empty.
        /// </summary>
        public ZenitelAction()
        {
            m_id = Guid.NewGuid();
        }
        public Guid Id
        {
            get { return m_id; }
            set
            {
                if (m_id != value)
                {
                    m_id = value;
                }
            }
        }
        public int NumberA
        {
            get { return m_numberA; }
            set
            {
                if (m_numberA != value)
                {
                    m_numberA = value;
                }
            }
        }
        public int NumberB
        {
            get { return m_numberB; }
            set
            {
                if (m_numberB != value)
                {
                    m_numberB = value;
                }
            }
        }
        public string Caption
        {
            get { return m_caption; }
            set
            {
                if (m_caption != value)
                {
                    m_caption = value;
                }
            }
        }
        public ZenitelActionType Type
        {
            get { return m_type; }
            set
            {
                if (m_type != value)
                {
                    m_type = value;
                }
            }
        }
        public ButtonBehaviorType ButtonBehavior
        {
            get { return m_buttonBehavior; }
            set
            {
                if (m_buttonBehavior != value)
                {
                    m_buttonBehavior = value;
                }
            }
        }
        public int Priority
        {
            get { return m_priority; }
            set
            {
                if (m_priority != value)
                {
                    m_priority = value;
                }
            }
        }
        /// <summary>
        /// Compares NumberA, NumberB, Caption, Type and ButtonBehavior but not Id or Priority. Two
        /// actions with different Guids or priorities therefore count as equal, which affects calls
        /// such as List.Contains and List.Remove.
        /// </summary>
        public override bool Equals(object obj)
        {
            ZenitelAction action = obj as ZenitelAction;
            if (action == null) return false;
            return NumberA == action.NumberA && NumberB == action.NumberB && Caption == action.Caption &&
                Type == action.Type && ButtonBehavior == action.ButtonBehavior;
        }
    }
}
