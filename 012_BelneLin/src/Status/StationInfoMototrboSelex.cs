/*
 * Holds the settings of one repeater station and moves them to and from XML. The station owns two
 * slot objects and one analog object, each a StationInfoCommon of its own. Serialize and
 * Deserialize handle the station's own attributes first, then hand the Slot1, Slot2 and Analog
 * child elements to those objects; MergeRuntime passes a second station's runtime state down to
 * them in the same way. Audio paths go into the XML only in TierIII mode. GetUsedPorts turns the
 * mode and the slot settings into the list of local UDP ports the station occupies.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System.Xml;
using BelneLin.Common;
using BelneLin.Properties;
using BelneLin.Status.AudioPath;

namespace BelneLin.Status
{
	/// <summary>
	/// Класс, описывающий конфигурацию станции Motorola Mototrbo Selex, в том виде, как она
	/// хранится и используется в программе.
	/// </summary>
	public class StationInfoMototrboSelex : StationInfoCommon
	{
		/// <summary>
		/// Written as the ConfigVersion attribute on every save.
		/// </summary>
		static private int C_VERSION = 1;

		private RepeaterModes							m_mode;
		private int										m_radioId = 64250;

		/// <summary>
		/// The slot and analog objects are created once and never replaced: their properties have
		/// no setters and Deserialize fills them in place, so references handed out by Slot1, Slot2
		/// and Analog stay current after a load.
		/// </summary>
		private StationInfoMototrboSelexSlot			m_slot1 = new StationInfoMototrboSelexSlot(1);
		private StationInfoMototrboSelexSlot			m_slot2 = new StationInfoMototrboSelexSlot(2);
		private StationInfoMototrboSelexAnalog			m_analog = new StationInfoMototrboSelexAnalog();

		/// <summary>
		/// Deserialize clears and refills this same list instead of assigning a new one, so a
		/// reference taken from AudioPaths sees the loaded paths.
		/// </summary>
		private List<AudioPathInfo>						m_audioPaths = new List<AudioPathInfo>();
		/// <summary>
		/// Deserialize assigns this field directly, so a loaded value does not pass through the
		/// TxTimeout setter.
		/// </summary>
		private System.TimeSpan							m_txTimeout = new System.TimeSpan(0, 0, 60);
		private System.TimeSpan							m_keepAliveInterval = new System.TimeSpan(0, 0, 10);
		private int										m_ptime = 20;


		public StationInfoMototrboSelex()
		{
		}

		public int RadioID
		{
			get { return m_radioId; }
			set { m_radioId = value; }
		}

		public StationInfoMototrboSelexSlot Slot1
		{
			get { return m_slot1; }
		}

		public StationInfoMototrboSelexSlot Slot2
		{
			get { return m_slot2; }
		}

		public StationInfoMototrboSelexAnalog Analog
		{
			get { return m_analog; }
		}

		public List<AudioPathInfo> AudioPaths
		{
			get { return m_audioPaths; }
		}

		/// <summary>
		/// Режим репитера.
		/// </summary>
		/// <remarks>Обрабатываются режимы <see cref="RepeaterModes.Digital"/>, <see cref="RepeaterModes.Analog"/>,
		/// <see cref="RepeaterModes.Mixed"/>, <see cref="RepeaterModes.TierIII"/>.
		/// </remarks>
		public RepeaterModes Mode
		{
			get { return m_mode; }
			set { m_mode = value; }
		}

		/// <summary>
		/// Таймаут для отпускания тракта.
		/// </summary>
		/// <remarks>Ноль отключает функцию. Ненулевые значения меньше 15 секунд заменяются на 15 секунд.
		/// </remarks>
		public System.TimeSpan TxTimeout
		{
			get { return m_txTimeout; }
			set
			{
				// A value of 5 s becomes 15 s, 0 stays 0 and 30 s stays 30 s; only exactly zero
				// escapes the floor, and a negative value is below 15 and so is raised to 15 s.
				if (!value.Equals(System.TimeSpan.Zero) && value.TotalSeconds < 15)
					m_txTimeout = new System.TimeSpan(0, 0, 15);
				else
					m_txTimeout = value;
			}
		}

		/// <summary>
		/// Интервал поддержки подключения устройства к станции.
		/// </summary>
		public System.TimeSpan KeepAliveInterval
		{
			get { return m_keepAliveInterval; }
			set { m_keepAliveInterval = value; }
		}

		/// <summary>
		/// Интервал упаковывания голоса в пакет.
		/// </summary>
		public int PTime
		{
			get { return m_ptime; }
			set { m_ptime = value; }
		}

		public override void Serialize(System.Xml.XmlElement node)
		{
			// The base class writes its part first, so the attributes below follow its attributes
			// on the same element.
			base.Serialize(node);

			XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConfigVersion", C_VERSION);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioID", m_radioId);
			// Both intervals are stored as whole seconds and the cast truncates, so 10.7 s is
			// written as 10 and loads back as 10 s.
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "KeepAliveInterval", (int)m_keepAliveInterval.TotalSeconds);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "TXTimeout", (int)m_txTimeout.TotalSeconds);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "PTime", m_ptime);
			// Mode goes out as its byte value and is read back with byte.Parse.
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "Mode", (byte)m_mode);
			
			// Each child object writes into its own named element, and Deserialize finds it again
			// by that name.
			var slot1Node = XmlHelper.AppendElement(node.OwnerDocument, node, "Slot1");
			m_slot1.Serialize(slot1Node);
			var slot2Node = XmlHelper.AppendElement(node.OwnerDocument, node, "Slot2");
			m_slot2.Serialize(slot2Node);
			var analogNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Analog");
			m_analog.Serialize(analogNode);

			// In any mode other than TierIII the paths stay in memory but are left out of the XML,
			// so a later load from that XML ends with an empty list.
			if (m_mode == RepeaterModes.TierIII)
			{
				var pathsNode = XmlHelper.AppendElement(node.OwnerDocument, node, "AudioPaths");
				foreach (var path in m_audioPaths)
				{
					System.Xml.XmlElement pathNode = XmlHelper.AppendElement(pathsNode.OwnerDocument, pathsNode, "AudioPath");
					XmlHelper.AppendAttribute(pathNode.OwnerDocument, pathNode, "PathId", path.Id);
					XmlHelper.AppendAttribute(pathNode.OwnerDocument, pathNode, "Used", path.Used);
					XmlHelper.AppendAttribute(pathNode.OwnerDocument, pathNode, "AudioPathType", (int)path.PathType);
					XmlHelper.AppendAttribute(pathNode.OwnerDocument, pathNode, "AudioPathTarget", (int)path.TargetId);

					System.Xml.XmlElement volumeNode = XmlHelper.AppendElement(pathNode.OwnerDocument, pathNode, "Volume");
					path.Volume.Serialize(volumeNode);
				}
			}
		}

		public override void Deserialize(System.Xml.XmlElement node)
		{
			base.Deserialize(node);

			int cVer = int.Parse(XmlHelper.GetAttributeValue(node, "ConfigVersion", "0"));
			// Each read passes the field's current value, as text, as the default, so a fresh
			// object keeps its initialiser values where an attribute is absent.
			m_radioId = int.Parse(XmlHelper.GetAttributeValue(node, "RadioID", m_radioId.ToString()));
			m_keepAliveInterval = System.TimeSpan.FromSeconds(int.Parse(XmlHelper.GetAttributeValue(node, "KeepAliveInterval", ((int)m_keepAliveInterval.TotalSeconds).ToString())));
			// The value goes straight into the field, so the 15-second floor of the TxTimeout
			// setter is not applied: a stored 5 loads as 5 s.
			m_txTimeout = new System.TimeSpan(0, 0, int.Parse(XmlHelper.GetAttributeValue(node, "TXTimeout", ((int)m_txTimeout.TotalSeconds).ToString())));
			m_ptime = XmlHelper.TryGetAttributeInt(node, "PTime", m_ptime);
			// A number outside the byte range makes byte.Parse throw.
			m_mode = (RepeaterModes)byte.Parse(XmlHelper.GetAttributeValue(node, "Mode", ((byte)m_mode).ToString()));
			
			// A missing child element leaves that object's current values as they are rather than
			// resetting them.
			var slot1Node = node.SelectSingleNode("Slot1") as System.Xml.XmlElement;
			if (slot1Node != null)
				m_slot1.Deserialize(slot1Node);
			var slot2Node = node.SelectSingleNode("Slot2") as System.Xml.XmlElement;
			if (slot2Node != null)
				m_slot2.Deserialize(slot2Node);
			var analogNode = node.SelectSingleNode("Analog") as System.Xml.XmlElement;
			if (analogNode != null)
				m_analog.Deserialize(analogNode);

			// The list is cleared whatever the loaded mode, so paths from before the load never
			// survive it, even when the XML has no AudioPaths element.
			m_audioPaths.Clear();
			System.Xml.XmlElement pathsNode = (System.Xml.XmlElement)node.SelectSingleNode("AudioPaths");
			if (pathsNode != null)
			{
				foreach (System.Xml.XmlElement pathNode in pathsNode.SelectNodes("AudioPath"))
				{
					AudioPathInfo path = new AudioPathInfo();
					// A newly created AudioPathInfo supplies the default for each missing
					// attribute, so an absent PathId keeps the Id of the new object.
					path.Id = System.Guid.Parse(XmlHelper.GetAttributeValue(pathNode, "PathId", path.Id.ToString()));
					path.Used = bool.Parse(XmlHelper.GetAttributeValue(pathNode, "Used", path.Used.ToString()));
					path.PathType = (AudioPathType)int.Parse(XmlHelper.GetAttributeValue(pathNode, "AudioPathType", ((int)path.PathType).ToString()));
					// Written as int, so a target above int.MaxValue is stored negative; it is read
					// back through long and restored to its unsigned value.
					path.TargetId = unchecked((uint)long.Parse(XmlHelper.GetAttributeValue(pathNode, "AudioPathTarget", ((int)path.TargetId).ToString())));

					var volumeNode = pathNode.SelectSingleNode("Volume") as System.Xml.XmlElement;
					if (volumeNode != null)
						path.Volume.Deserialize(volumeNode);

					// Paths are added in document order, which is the order Serialize writes them
					// in.
					m_audioPaths.Add(path);
				}
			}
		}

		/// <summary>
		/// Объединение с другой модификацией. Определяет все ли изменения есть в заданном
		/// объекте. При необходимости затирает данные в current.
		/// </summary>
		protected internal override void MergeRuntime(StationInfoCommon source)
		{
			// The base part is merged first. A source of another type stops right after it, so
			// only the shared base state is taken.
			base.MergeRuntime(source);

			StationInfoMototrboSelex source2 = source as StationInfoMototrboSelex;
			if (source2 == null)
				return;

			// Each child merges with its counterpart of the same role, and the audio path lists go
			// to MergeAudioPathRuntime.
			m_slot1.MergeRuntime(source2.m_slot1);
			m_slot2.MergeRuntime(source2.m_slot2);
			m_analog.MergeRuntime(source2.m_analog);

			MergeAudioPathRuntime(m_audioPaths, source2.m_audioPaths);
		}

		/// <summary>
		/// Lazy iterator: nothing runs until the caller enumerates, and a station that is not Used
		/// yields nothing. Each entry is a UDP port on the slot's local address, labelled with the
		/// service type, the quoted station name and the slot or mode, with PortShareModes.None. A
		/// LocalPort of 0 is never reported, and modes other than the four cases below yield
		/// nothing.
		/// </summary>
		public IEnumerable<UsedPortInfo> GetUsedPorts()
		{
			if (!this.Used)
				yield break;

			switch (Mode)
			{
				// In digital mode each slot has its own port, counted only while that slot is
				// Used.
				case RepeaterModes.Digital:
					if (Slot1.Used && Slot1.LocalPort != 0)
						yield return new UsedPortInfo(Slot1.LocalPort, 1, ProtocolType.Udp, Slot1.LocalAddress.ToString(),
							Resources.ServiceType_Selex + " '" + base.Name + "' " + string.Format(Resources.Name_SlotN, 1),
							UsedPortInfo.PortShareModes.None);
					if (Slot2.Used && Slot2.LocalPort != 0)
						yield return new UsedPortInfo(Slot2.LocalPort, 1, ProtocolType.Udp, Slot2.LocalAddress.ToString(),
							Resources.ServiceType_Selex + " '" + base.Name + "' " + string.Format(Resources.Name_SlotN, 2),
							UsedPortInfo.PortShareModes.None);
					break;
				case RepeaterModes.Mixed:
					// In mixed mode the analog side shares slot 1's port: with slot 1 Used the
					// port is labelled slot 1 plus analog, and without it analog alone. For
					// example, Slot1.Used false with LocalPort 6080 gives one entry for 6080
					// labelled analog. Slot 2 follows the digital rule.
					if (Slot1.Used && Slot1.LocalPort != 0)
						yield return new UsedPortInfo(Slot1.LocalPort, 1, ProtocolType.Udp, Slot1.LocalAddress.ToString(),
							Resources.ServiceType_Selex + " '" + base.Name + "' " + string.Format(Resources.Name_SlotN, 1) + "/" + Resources.Name_Analog,
							UsedPortInfo.PortShareModes.None);
					else if(!Slot1.Used && Slot1.LocalPort != 0)
						yield return new UsedPortInfo(Slot1.LocalPort, 1, ProtocolType.Udp, Slot1.LocalAddress.ToString(),
							Resources.ServiceType_Selex + " '" + base.Name + "' " + Resources.Name_Analog,
							UsedPortInfo.PortShareModes.None);
					if (Slot2.Used && Slot2.LocalPort != 0)
						yield return new UsedPortInfo(Slot2.LocalPort, 1, ProtocolType.Udp, Slot2.LocalAddress.ToString(),
							Resources.ServiceType_Selex + " '" + base.Name + "' " + string.Format(Resources.Name_SlotN, 2),
							UsedPortInfo.PortShareModes.None);
					break;
				case RepeaterModes.Analog:
					// Analog mode reports only slot 1's port, and does so without checking
					// Slot1.Used.
					if (Slot1.LocalPort != 0)
						yield return new UsedPortInfo(Slot1.LocalPort, 1, ProtocolType.Udp, Slot1.LocalAddress.ToString(),
							Resources.ServiceType_Selex + " '" + base.Name + "' " + Resources.Name_Analog,
							UsedPortInfo.PortShareModes.None);
					break;
				case RepeaterModes.TierIII:
					// TierIII takes the same single port as analog mode, with the TierIII mode
					// name as its label.
					if (Slot1.LocalPort != 0)
						yield return new UsedPortInfo(Slot1.LocalPort, 1, ProtocolType.Udp, Slot1.LocalAddress.ToString(),
							Resources.ServiceType_Selex + " '" + base.Name + "' " + Resources.StationMode_TierIII,
							UsedPortInfo.PortShareModes.None);
					break;
			}
		}
	}
}
