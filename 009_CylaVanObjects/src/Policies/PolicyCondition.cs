using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Xml;

using CylaVan.Objects.Devices;
using CylaVan.Objects.Telemetry;
using BelneLin.Common;
using BelneLin.ServerEvents;

namespace CylaVan.Objects.Policies
{
	/// <summary>Storing the status of a single condition.</summary>
	public class PolicyCondition
	{
		#region Serialization
		/// <summary>
		/// Binary format version written ahead of every record. Raise it when fields are appended,
		/// and gate the new reads in Deserialize on it, so records written by older versions still
		/// load.
		/// </summary>
		private const byte C_VERSION = 5;

		private bool m_allowTextMessage;
		private string m_textMessageValue = string.Empty;
		private bool m_allowDTMF;
		private string m_dtmfValue = string.Empty;
		private bool m_allowTelemetry;
		private int m_telemetryVK;
		private TLMEvents m_telemetryEvent;
		private bool m_allowRegistration;
		private ARSEvents m_registrationEvent = ARSEvents.Connect;
		/// <summary>
		/// Operator command is the only trigger enabled by default, which keeps a new condition
		/// from counting as IsEmpty.
		/// </summary>
		private bool m_allowOperatorCommand = true;
		private bool m_allowEmergency;
		private EmergencyEvents m_emergencyEvent;
		private bool m_allowStatus;

		/// <summary>Constructs default policy condition instance.</summary>
		public PolicyCondition() {}

		/// <summary>Constructs policy condition instance from binary stream.</summary>
		/// <param name="reader">Binary stream.</param>
		public PolicyCondition(BinaryReader reader)
		{
			Deserialize(reader);
		}

		/// <summary>Stores a policy condition into binary stream.</summary>
		/// <param name="writer">Binary stream.</param>
		public virtual void Serialize(BinaryWriter writer)
		{
			writer.Write(C_VERSION);

			writer.Write(m_allowOperatorCommand);

			writer.Write(m_allowTextMessage);
			// Each optional field is written only when its flag is set, so the reader must check
			// the same flag, in the same order, before reading it.
			if (m_allowTextMessage)
				writer.Write(m_textMessageValue);

			writer.Write(m_allowTelemetry);
			if (m_allowTelemetry)
			{
				// Only the low byte is stored, so a TelemetryVK above 255 comes back truncated;
				// for example, 300 is read back as 44.
				writer.Write((byte)m_telemetryVK);
				writer.Write((byte)m_telemetryEvent);
			}

			writer.Write(m_allowRegistration);
			if (m_allowRegistration)
			{
				writer.Write((byte)m_registrationEvent);
			}

			// DTMF is written after registration because it arrived in format version 2.
			// Appending, rather than inserting, keeps the version-gated reads in Deserialize
			// aligned.
			writer.Write(m_allowDTMF);
			if (m_allowDTMF)
				writer.Write(m_dtmfValue);

			writer.Write(m_allowEmergency);
			if (m_allowEmergency)
				writer.Write((byte)m_emergencyEvent);

			writer.Write(m_allowStatus);
			// Written as a ushort (two bytes) since version 5; version 4 records stored a single
			// byte here.
			if (m_allowStatus)
				writer.Write(StatusValue);
		}

		/// <summary>Restores a policy condition from binary stream.</summary>
		/// <param name="reader">Binary stream.</param>
		public virtual void Deserialize(BinaryReader reader)
		{
			try
			{
				// Older records lack the later blocks. Fields gated on a higher version keep their
				// current values rather than being reset.
				byte ver = reader.ReadByte();

				m_allowOperatorCommand = reader.ReadBoolean();

				m_allowTextMessage = reader.ReadBoolean();
				if (m_allowTextMessage)
					m_textMessageValue = reader.ReadString();

				m_allowTelemetry = reader.ReadBoolean();
				if (m_allowTelemetry)
				{
					m_telemetryVK = reader.ReadByte();
					m_telemetryEvent = (TLMEvents)reader.ReadByte();
				}

				m_allowRegistration = reader.ReadBoolean();
				if (m_allowRegistration)
					m_registrationEvent = (ARSEvents)reader.ReadByte();

				if (ver >= 2)
				{
					m_allowDTMF = reader.ReadBoolean();
					if (m_allowDTMF)
						m_dtmfValue = reader.ReadString();
				}

				if (ver >= 3)
				{
					m_allowEmergency = reader.ReadBoolean();
					if (m_allowEmergency)
						m_emergencyEvent = (EmergencyEvents)reader.ReadByte();
				}

				if (ver >= 4)
				{
					m_allowStatus = reader.ReadBoolean();
					if (m_allowStatus)
						if(ver >= 5)
							StatusValue = reader.ReadUInt16();
						else
							StatusValue = reader.ReadByte();
				}
			}
			catch
			{
				// Any read failure, including a truncated stream, leaves the condition fully
				// disabled instead of half loaded. The stream position is then undefined for
				// whatever is read after this condition.
				Clear();
			}
		}

		/// <summary>Stores a policy condition into XML container.</summary>
		/// <param name="node">Parent XML node.</param>
		public virtual void Serialize(XmlElement node)
		{
			// The XML attribute name "AllowManual" differs from the property name. Renaming it
			// would make existing files fall back to the current value.
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowManual", m_allowOperatorCommand);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowTextMessage", m_allowTextMessage);
			if (m_allowTextMessage)
			{
				XmlElement textMessageElement = XmlHelper.AppendElement(node.OwnerDocument, node, "TextMessage");
				XmlHelper.AppendAttribute(node.OwnerDocument, textMessageElement, "Value", m_textMessageValue);
			}

			XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowTelemetry", m_allowTelemetry);
			if (m_allowTelemetry)
			{
				XmlElement telemetryElement = XmlHelper.AppendElement(node.OwnerDocument, node, "Telemetry");
				XmlHelper.AppendAttribute(node.OwnerDocument, telemetryElement, "VIO", m_telemetryVK);
				XmlHelper.AppendAttribute(node.OwnerDocument, telemetryElement, "Event", (int)(byte)m_telemetryEvent);
			}

			XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowRegistration", m_allowRegistration);
			if (m_allowRegistration)
			{
				XmlElement regsterElement = XmlHelper.AppendElement(node.OwnerDocument, node, "Registration");
				XmlHelper.AppendAttribute(node.OwnerDocument, regsterElement, "Event", (int)m_registrationEvent);
			}

			XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowDTMF", m_allowDTMF);
			if (m_allowDTMF)
			{
				XmlElement dtmfElement = XmlHelper.AppendElement(node.OwnerDocument, node, "DTMF");
				XmlHelper.AppendAttribute(node.OwnerDocument, dtmfElement, "Value", m_dtmfValue);
			}

			XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowEmergency", m_allowEmergency);
			if (m_allowEmergency)
			{
				XmlElement emergencyElement = XmlHelper.AppendElement(node.OwnerDocument, node, "Emergency");
				XmlHelper.AppendAttribute(node.OwnerDocument, emergencyElement, "Event", (int)m_emergencyEvent);
			}

			XmlHelper.AppendAttribute(node.OwnerDocument, node, "AllowStatus", m_allowStatus);
			if (m_allowStatus)
			{
				XmlElement statusElement = XmlHelper.AppendElement(node.OwnerDocument, node, "Status");
				XmlHelper.AppendAttribute(node.OwnerDocument, statusElement, "Value", StatusValue);
			}
		}

		/// <summary>Restores a policy condition from XML container.</summary>
		/// <param name="node">Parent XML node.</param>
		public virtual void Deserialize(XmlElement node)
		{
			// Each attribute defaults to the current field value, so a missing attribute keeps the
			// existing setting. An attribute that is present but malformed makes bool.Parse throw;
			// nothing here catches it.
			m_allowOperatorCommand = bool.Parse(XmlHelper.GetAttributeValue(node, "AllowManual", m_allowOperatorCommand.ToString()));

			m_allowTextMessage = bool.Parse(XmlHelper.GetAttributeValue(node, "AllowTextMessage", m_allowTextMessage.ToString()));
			if (m_allowTextMessage)
			{
				// If the child element is missing while the flag is true, the previous value is
				// kept.
				XmlElement textMessageElement = node.SelectSingleNode("TextMessage") as XmlElement;
				if (textMessageElement != null)
					m_textMessageValue = XmlHelper.GetAttributeValue(textMessageElement, "Value", m_textMessageValue);
			}

			m_allowTelemetry = bool.Parse(XmlHelper.GetAttributeValue(node, "AllowTelemetry", m_allowTelemetry.ToString()));
			if (m_allowTelemetry)
			{
				XmlElement telemetryElement = node.SelectSingleNode("Telemetry") as XmlElement;
				if(telemetryElement != null)
				{
					// Parsed as a byte, so a stored value above 255 throws even though the field
					// is an int.
					m_telemetryVK = byte.Parse(XmlHelper.GetAttributeValue(telemetryElement, "VIO", m_telemetryVK.ToString()));
					m_telemetryEvent = (TLMEvents)(byte)int.Parse(XmlHelper.GetAttributeValue(telemetryElement, "Event", ((byte)m_telemetryEvent).ToString()));
				}
			}

			m_allowRegistration = bool.Parse(XmlHelper.GetAttributeValue(node, "AllowRegistration", m_allowRegistration.ToString()));
			if (m_allowRegistration)
			{
				XmlElement registrationElement = node.SelectSingleNode("Registration") as XmlElement;
				if (registrationElement != null)
					m_registrationEvent = (ARSEvents)(byte)int.Parse(XmlHelper.GetAttributeValue(registrationElement, "Event", ((int)m_registrationEvent).ToString()));
			}

			m_allowDTMF = bool.Parse(XmlHelper.GetAttributeValue(node, "AllowDTMF", m_allowDTMF.ToString()));
			if (m_allowDTMF)
			{
				XmlElement dtmfElement = node.SelectSingleNode("DTMF") as XmlElement;
				if (dtmfElement != null)
					m_dtmfValue = XmlHelper.GetAttributeValue(dtmfElement, "Value", m_dtmfValue);
			}

			m_allowEmergency = bool.Parse(XmlHelper.GetAttributeValue(node, "AllowEmergency", m_allowEmergency.ToString()));
			if (m_allowEmergency)
			{
				XmlElement emergencyElement = node.SelectSingleNode("Emergency") as XmlElement;
				if(emergencyElement != null)
					m_emergencyEvent = (EmergencyEvents)(byte)int.Parse(XmlHelper.GetAttributeValue(emergencyElement, "Event", ((int)m_emergencyEvent).ToString()));
			}

			m_allowStatus = bool.Parse(XmlHelper.GetAttributeValue(node, "AllowStatus", m_allowStatus.ToString()));
			if (m_allowStatus)
			{
				XmlElement statusElement = node.SelectSingleNode("Status") as XmlElement;
				if (statusElement != null)
					StatusValue = ushort.Parse(XmlHelper.GetAttributeValue(statusElement, "Value", StatusValue.ToString()));
			}
		}
		#endregion

		/// <summary>Get true if the condition object does not control something.</summary>
		public bool IsEmpty
		{
			// True only when every trigger is disabled, which a freshly constructed instance never
			// is because operator command defaults to true.
			get { return !m_allowOperatorCommand && !m_allowRegistration && !m_allowTelemetry && !m_allowTextMessage && !m_allowDTMF && !m_allowEmergency && !m_allowStatus; }
		}

		/// <summary>Clears an instance of PolicyCondition.</summary>
		public void Clear()
		{
			// Unlike the constructor defaults, this also turns operator command off, so a cleared
			// condition is IsEmpty.
			m_allowOperatorCommand = false;

			m_allowTextMessage = false;
			m_textMessageValue = string.Empty;

			m_allowDTMF = false;
			m_dtmfValue = string.Empty;

			m_allowTelemetry = false;
			m_telemetryVK = 0;
			m_telemetryEvent = TLMEvents.None;

			m_allowRegistration = false;
			m_registrationEvent = ARSEvents.Connect;

			m_allowEmergency = false;
			m_emergencyEvent = EmergencyEvents.None;

			m_allowStatus = false;
			StatusValue = 0;
		}

		/// <summary>Updates this condition with specified condition.</summary>
		/// <param name="source">Source condition.</param>
		public void Update(PolicyCondition source)
		{
			// Copies every field, including values whose flag is off, so both conditions end up
			// with identical binary and XML output.
			m_allowOperatorCommand = source.m_allowOperatorCommand;

			m_allowTextMessage = source.m_allowTextMessage;
			m_textMessageValue = source.m_textMessageValue;

			m_allowDTMF = source.m_allowDTMF;
			m_dtmfValue = source.m_dtmfValue;

			m_allowTelemetry = source.m_allowTelemetry;
			m_telemetryVK = source.m_telemetryVK;
			m_telemetryEvent = source.m_telemetryEvent;

			m_allowRegistration = source.m_allowRegistration;
			m_registrationEvent = source.m_registrationEvent;

			m_allowEmergency = source.m_allowEmergency;
			m_emergencyEvent = source.m_emergencyEvent;

			m_allowStatus = source.m_allowStatus;
			StatusValue = source.StatusValue;
		}

		#region Operator Command

		/// <summary>Get or sets whether allow operator command.</summary>
		[NotifyParentProperty(true)]
		[DefaultValue(true)]
		[LocalizedDisplayName("PropName_AllowOperatorCommand", typeof(Properties.Resources))]
		[LocalizedCategory("PropCatData", typeof(Properties.Resources))]
		[LocalizedDescription("PropDesc_AllowOperatorCommand", typeof(Properties.Resources))]
		public bool AllowOperatorCommand
		{
			get { return m_allowOperatorCommand; }
			set { m_allowOperatorCommand = value; }
		}

		#endregion

		#region Text Message

		/// <summary>Gets or sets whether text message has to be observed.</summary>
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDisplayName("PropName_TextMessage", typeof(Properties.Resources))]
		[LocalizedCategory("PropCatData", typeof(Properties.Resources))]
		[LocalizedDescription("PropDesc_TextMessage", typeof(Properties.Resources))]
		public bool AllowTextMessage
		{
			get { return m_allowTextMessage; }
			set { m_allowTextMessage = value; }
		}

		/// <summary>Gets or sets text message that has to be observed.</summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDisplayName("PropName_TextMessageValue", typeof(Properties.Resources))]
		[LocalizedCategory("PropCatData", typeof(Properties.Resources))]
		[LocalizedDescription("PropDesc_TextMessageValue", typeof(Properties.Resources))]
		public string TextMessageValue
		{
			get { return m_textMessageValue; }
			set { m_textMessageValue = value; }
		}

		/// <summary>Check specified text message.</summary>
		/// <param name="message">Text message to check.</param>
		/// <returns>True, if this consider that policy has to be started; False, otherwise.</returns>
		public bool TestTextMessage(string message)
		{
			// The incoming message is trimmed and the stored value is not, so a configured value
			// with surrounding spaces never matches. A null message throws.
			return m_allowTextMessage && string.Equals(m_textMessageValue, message.Trim(), StringComparison.CurrentCultureIgnoreCase);
		}

		#endregion

		#region DTMF (Dual-Tone Multi-Frequency)

		/// <summary>Gets or sets whether DTMF has to be observed.</summary>
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDisplayName("PropName_DTMF", typeof(Properties.Resources))]
		[LocalizedCategory("PropCatData", typeof(Properties.Resources))]
		[LocalizedDescription("PropDesc_DTMF", typeof(Properties.Resources))]
		public bool AllowDTMF
		{
			get { return m_allowDTMF; }
			set { m_allowDTMF = value; }
		}

		/// <summary>Gets or sets DTMF value that has to be observed.</summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDisplayName("PropName_DTMFValue", typeof(Properties.Resources))]
		[LocalizedCategory("PropCatData", typeof(Properties.Resources))]
		[LocalizedDescription("PropDesc_DTMFValue", typeof(Properties.Resources))]
		public string DTMFValue
		{
			get { return m_dtmfValue; }
			set { m_dtmfValue = value; }
		}

		/// <summary>Check whether DTMF data matches the condition.</summary>
		/// <param name="data">Detected DTMF data. Normally this is just one character from [0-9A-Da-d].</param>
		/// <returns>True, if this consider that policy has to be started; False, otherwise.</returns>
		public bool TestDTMF(string data)
		{
			// Case-insensitive, so "a" matches "A". A null data value throws.
			return m_allowDTMF && string.Compare(m_dtmfValue, data.Trim(), true) == 0;
		}

		#endregion

		#region Telemetry

		/// <summary>Gets or sets whether telemetry has to be observed.</summary>
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDisplayName("PropName_Telemetry", typeof(Properties.Resources))]
		[LocalizedCategory("PropCatData", typeof(Properties.Resources))]
		[LocalizedDescription("PropDesc_Telemetry", typeof(Properties.Resources))]
		public bool AllowTelemetry
		{
			get { return m_allowTelemetry; }
			set { m_allowTelemetry = value; }
		}

		/// <summary>Gets or sets telemetry VIO/sensor index that has to be observed.</summary>
		[NotifyParentProperty(true)]
		[DefaultValue((byte)0)]
		[LocalizedDisplayName("PropName_TelemetryVK", typeof(Properties.Resources))]
		[LocalizedCategory("PropCatData", typeof(Properties.Resources))]
		[LocalizedDescription("PropDesc_TelemetryVK", typeof(Properties.Resources))]
		public int TelemetryVK
		{
			get { return m_telemetryVK; }
			set { m_telemetryVK = value; }
		}

		/// <summary>Gets or sets telemetry event that has to be observed.</summary>
		[NotifyParentProperty(true)]
		[DefaultValue(TLMEvents.None)]
		[LocalizedDisplayName("PropName_TelemetryEvent", typeof(Properties.Resources))]
		[LocalizedCategory("PropCatData", typeof(Properties.Resources))]
		[LocalizedDescription("PropDesc_TelemetryEvent", typeof(Properties.Resources))]
		public TLMEvents TelemetryEvent
		{
			get { return m_telemetryEvent; }
			set { m_telemetryEvent = value; }
		}

		/// <summary>Check whether pair telemetry VIO/sensor index and telemetry event matches the condition.</summary>
		/// <param name="telemetryVK">Telemetry VIO/sensor index.</param>
		/// <param name="telemetryEvent">Observing telemetry event</param>
		/// <returns>True, if this consider that policy has to be started; False, otherwise.</returns>
		public bool TestTelemetry(int telemetryVK, TLMEvents telemetryEvent)
		{
			if (m_allowTelemetry)
			{
				// Zero acts as a wildcard: a condition with VK 0 matches telemetry from any index.
				if (m_telemetryVK == 0 || m_telemetryVK == telemetryVK)
				{
					// TLMEvents.None matches any event; for example, VK 0 with None fires on every
					// telemetry report while telemetry is allowed.
					return m_telemetryEvent == TLMEvents.None || m_telemetryEvent == telemetryEvent;
				}
			}
			return false;
		}

		#endregion

		#region Registration ReportService

		/// <summary>Gets or sets whether registration event has to be observed.</summary>
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDisplayName("PropName_Registration", typeof(Properties.Resources))]
		[LocalizedCategory("PropCatData", typeof(Properties.Resources))]
		[LocalizedDescription("PropDesc_Registration", typeof(Properties.Resources))]
		public bool AllowRegistration
		{
			get { return m_allowRegistration; }
			set { m_allowRegistration = value; }
		}

		/// <summary>Gets or sets registration event that has to be observed.</summary>
		[NotifyParentProperty(true)]
		[DefaultValue(ARSEvents.Connect)]
		[TypeConverter(typeof(ARSEventsTypeConverter))]
		[LocalizedDisplayName("PropName_RegistrationEvent", typeof(Properties.Resources))]
		[LocalizedCategory("PropCatData", typeof(Properties.Resources))]
		[LocalizedDescription("PropDesc_RegistrationEvent", typeof(Properties.Resources))]
		public ARSEvents RegistrationEvent
		{
			get { return m_registrationEvent; }
			set { m_registrationEvent = value; }
		}

		/// <summary>Check whether registration event matches the condition.</summary>
		/// <param name="registrationEvent">Registration event.</param>
		/// <returns>True, if this consider that policy has to be started; False, otherwise.</returns>
		public bool TestRegistration(ARSEvents registrationEvent)
		{
			return m_allowRegistration && m_registrationEvent == registrationEvent;
		}

		#endregion

		#region Emergency

		/// <summary>Gets or sets whether emergency event has to be observed.</summary>
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDisplayName("PropName_Emergency", typeof(Properties.Resources))]
		[LocalizedCategory("PropCatData", typeof(Properties.Resources))]
		[LocalizedDescription("PropDesc_Emergency", typeof(Properties.Resources))]
		public bool AllowEmergency
		{
			get { return m_allowEmergency; }
			set { m_allowEmergency = value; }
		}

		/// <summary>Gets or sets emergency event that has to be observed.</summary>
		[NotifyParentProperty(true)]
		[DefaultValue(EmergencyEvents.None)]
		[TypeConverter(typeof(EmergencyEventsTypeConverter))]
		[LocalizedDisplayName("PropName_EmergencyEvent", typeof(Properties.Resources))]
		[LocalizedCategory("PropCatData", typeof(Properties.Resources))]
		[LocalizedDescription("PropDesc_EmergencyEvent", typeof(Properties.Resources))]
		public EmergencyEvents EmergencyEvent
		{
			get { return m_emergencyEvent; }
			set { m_emergencyEvent = value; }
		}

		/// <summary>Check whether emergency event matches the condition.</summary>
		/// <param name="evt">Emergency event.</param>
		/// <returns>True, if this consider that policy has to be started; False, otherwise.</returns>
		public bool TestEmergency(EmergencyEvents evt)
		{
			// EmergencyEvents.None matches any emergency event. Registration has no such wildcard
			// and needs an exact match.
			return m_allowEmergency && (m_emergencyEvent == EmergencyEvents.None || m_emergencyEvent == evt);
		}

		#endregion

		#region Status

		/// <summary>Gets or sets whether event with certain status has to be observed.</summary>
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDisplayName("PropName_Status", typeof(Properties.Resources))]
		[LocalizedCategory("PropCatData", typeof(Properties.Resources))]
		[LocalizedDescription("PropDesc_Status", typeof(Properties.Resources))]
		public bool AllowStatus
		{
			get { return m_allowStatus; }
			set { m_allowStatus = value; }
		}

		/// <summary>Gets or sets status value that has to be observed.</summary>
		[NotifyParentProperty(true)]
		[DefaultValue(0)]
		[Editor(typeof(BelneLin.Controls.ius_P25StatusEditor), typeof(UITypeEditor))]
		[LocalizedDisplayName("PropName_StatusValue", typeof(Properties.Resources))]
		[LocalizedCategory("PropCatData", typeof(Properties.Resources))]
		[LocalizedDescription("PropDesc_StatusValue", typeof(Properties.Resources))]
		public ushort StatusValue { get; set; }

		/// <summary>Check whether event status matches the condition.</summary>
		/// <param name="statusValue">Event status value.</param>
		/// <returns>True, if this consider that policy has to be started; False, otherwise.</returns>
		public bool TestStatus(int statusValue)
		{
			// Compared as int, so a status above 65535 can never match the stored ushort.
			return m_allowStatus && StatusValue == statusValue;
		}
		#endregion
	}
}
