/*
 * Holds the settings for one cross patch. Nine flags choose which kinds of traffic it carries.
 * Three initiator rules each pair an on/off flag with a list of integer ids. ToString and Parse
 * use comma-separated Key=Value text, in which an initiator is written as its flag, optionally
 * followed by ':' and ids separated by ';', so neither inner separator clashes with the comma.
 * Serialize and Deserialize use a fixed-order binary layout in which an initiator's count and ids
 * follow its flag only when the flag is true. Update, Clear and both readers change the existing
 * lists in place, so the objects returned by the list properties stay the same.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace CylaVan.Objects.CrossPatch
{
	public class CrossPatchParams
	{
		/// <summary>
		/// The nine traffic flags start true for voice call, radio check, lock, call alert,
		/// emergency alert and text messages, and false for telemetry, location and user data.
		/// </summary>
		private bool m_voiceCall = true;
		private bool m_checkRadio = true;
		private bool m_lockRadio = true;
		private bool m_callAlert = true;
		private bool m_emergencyAlert = true;
		private bool m_textMessages = true;
		private bool m_telemetry = false;
		private bool m_location = false;
		private bool m_userData = false;
		/// <summary>
		/// By default only patch and radio initiation are on, and all three id lists start empty.
		/// </summary>
		private bool m_initFromDispatcher = false;
		private List<int> m_initDispatchers = new List<int>();
		private bool m_initFromPatch = true;
		private List<int> m_initPatches = new List<int>();
		private bool m_initFromRadio = true;
		private List<int> m_initRadios = new List<int>();

		public bool VoiceCall
		{
			get { return m_voiceCall; }
			set { m_voiceCall = value; }
		}

		public bool CheckRadio
		{
			get { return m_checkRadio; }
			set { m_checkRadio = value; }
		}

		public bool LockRadio
		{
			get { return m_lockRadio; }
			set { m_lockRadio = value; }
		}

		public bool CallAlert
		{
			get { return m_callAlert; }
			set { m_callAlert = value; }
		}

		public bool EmergencyAlert
		{
			get { return m_emergencyAlert; }
			set { m_emergencyAlert = value; }
		}

		public bool TextMessages
		{
			get { return m_textMessages; }
			set { m_textMessages = value; }
		}

		public bool Telemetry
		{
			get { return m_telemetry; }
			set { m_telemetry = value; }
		}

		public bool Location
		{
			get { return m_location; }
			set { m_location = value; }
		}

		public bool UserData
		{
			get { return m_userData; }
			set { m_userData = value; }
		}

		public bool InitFromDispatcher
		{
			get { return m_initFromDispatcher; }
			set { m_initFromDispatcher = value; }
		}

		/// <summary>
		/// There is no setter, so callers edit the list in place; every method in this class clears
		/// and refills it rather than replacing it.
		/// </summary>
		public List<int> InitDispatchers
		{
			get { return m_initDispatchers; }
		}

		public bool InitFromPatch
		{
			get { return m_initFromPatch; }
			set { m_initFromPatch = value; }
		}

		public List<int> InitPatches
		{
			get { return m_initPatches; }
		}

		public bool InitFromRadio
		{
			get { return m_initFromRadio; }
			set { m_initFromRadio = value; }
		}

		public List<int> InitRadios
		{
			get { return m_initRadios; }
		}

		/// <summary>
		/// This blank state differs from a new instance: every traffic flag and dispatcher
		/// initiation become false, while patch and radio initiation stay true with empty lists.
		/// </summary>
		public void Clear()
		{
			m_voiceCall = false;
			m_checkRadio = false;
			m_lockRadio = false;
			m_callAlert = false;
			m_emergencyAlert = false;
			m_textMessages = false;
			m_telemetry = false;
			m_location = false;
			m_userData = false;
			m_initFromDispatcher = false;
			m_initDispatchers.Clear();
			m_initFromPatch = true;
			m_initPatches.Clear();
			m_initFromRadio = true;
			m_initRadios.Clear();
		}

		/// <summary>
		/// Copies every field from source, copying lists by contents, so later edits to one
		/// instance's lists do not show in the other.
		/// </summary>
		public void Update(CrossPatchParams source)
		{
			m_voiceCall = source.m_voiceCall;
			m_checkRadio = source.m_checkRadio;
			m_lockRadio = source.m_lockRadio;
			m_callAlert = source.m_callAlert;
			m_emergencyAlert = source.m_emergencyAlert;
			m_textMessages = source.m_textMessages;
			m_telemetry = source.m_telemetry;
			m_location = source.m_location;
			m_userData = source.m_userData;
			m_initFromDispatcher = source.m_initFromDispatcher;
			m_initDispatchers.Clear();
			m_initDispatchers.AddRange(source.m_initDispatchers);
			m_initFromPatch = source.m_initFromPatch;
			m_initPatches.Clear();
			m_initPatches.AddRange(source.m_initPatches);
			m_initFromRadio = source.m_initFromRadio;
			m_initRadios.Clear();
			m_initRadios.AddRange(source.m_initRadios);
		}

		/// <summary>
		/// A new instance gives
		/// "VoiceCall=True,...,Telemetry=False,...,InitFromDispatcher=False,InitFromBridge=True,InitFromRadio=True",
		/// which Parse reads back.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("VoiceCall={0}", m_voiceCall);
			sb.AppendFormat(",CheckRadio={0}", m_checkRadio);
			sb.AppendFormat(",LockRadio={0}", m_lockRadio);
			sb.AppendFormat(",CallAlert={0}", m_callAlert);
			sb.AppendFormat(",EmergencyAlert={0}", m_emergencyAlert);
			sb.AppendFormat(",TextMessages={0}", m_textMessages);
			sb.AppendFormat(",Telemetry={0}", m_telemetry);
			sb.AppendFormat(",Location={0}", m_location);
			sb.AppendFormat(",UserData={0}", m_userData);
			sb.AppendFormat(",InitFromDispatcher={0}", boolListToString(m_initFromDispatcher, m_initDispatchers));
			// Patch fields are written under the key InitFromBridge, and Parse reads them back
			// from that same key.
			sb.AppendFormat(",InitFromBridge={0}", boolListToString(m_initFromPatch, m_initPatches));
			sb.AppendFormat(",InitFromRadio={0}", boolListToString(m_initFromRadio, m_initRadios));
			return sb.ToString();
		}

		/// <summary>
		/// Applies only the keys present, so fields not named in value keep their current values.
		/// Keys match case-insensitively, and unknown keys and entries with no '=' or nothing
		/// before it are skipped.
		/// </summary>
		public void Parse(string value)
		{
			foreach (string expr in value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int pos = expr.IndexOf('=');
				if (pos > 0)
				{
					string sKey = expr.Substring(0, pos).Trim();
					string sVal = expr.Substring(pos + 1).Trim();
					switch (sKey.ToLowerInvariant())
					{
						case "voicecall":
							// bool.TryParse sets the field to false when the text is not True or
							// False, so a bad entry turns the flag off instead of leaving it as it
							// was.
							bool.TryParse(sVal, out m_voiceCall);
							break;
						case "checkradio":
							bool.TryParse(sVal, out m_checkRadio);
							break;
						case "lockradio":
							bool.TryParse(sVal, out m_lockRadio);
							break;
						case "callalert":
							bool.TryParse(sVal, out m_callAlert);
							break;
						case "emergencyalert":
							bool.TryParse(sVal, out m_emergencyAlert);
							break;
						case "textmessages":
							bool.TryParse(sVal, out m_textMessages);
							break;
						case "telemetry":
							bool.TryParse(sVal, out m_telemetry);
							break;
						case "location":							
							bool.TryParse(sVal, out m_location);
							break;
						case "userdata":
							bool.TryParse(sVal, out m_userData);
							break;
						case "initfromdispatcher":
							// Initiator values carry a flag and optional ids, so they go through
							// boolListParse rather than bool.TryParse.
							boolListParse(sVal, ref m_initFromDispatcher, ref m_initDispatchers);
							break;
						case "initfrombridge":
							boolListParse(sVal, ref m_initFromPatch, ref m_initPatches);
							break;
						case "initfromradio":
							boolListParse(sVal, ref m_initFromRadio, ref m_initRadios);
							break;
					}
				}
			}
		}

		/// <summary>
		/// The result is the flag text alone, unless the flag is true and ids exist; then it is
		/// followed by ':' and the list built by ListToString with ';' as the separator.
		/// </summary>
		private string boolListToString(bool indicator, List<int> list)
		{
			string result = indicator.ToString();
			if (indicator && (list.Count > 0))
				result += ":" + BelneLin.Common.ConverterString.ListToString(list, (int v) => { return v.ToString(); }, ";");
			return result;
		}

		/// <summary>
		/// Reverses boolListToString: "True:4;9" sets the flag true and fills the list with 4 and
		/// 9. An empty value leaves the flag unchanged but still empties the list. A false flag
		/// drops any ids after the colon, and bad flag or id text makes bool.Parse or int.Parse
		/// throw out of Parse.
		/// </summary>
		private void boolListParse(string value, ref bool indicator, ref List<int> list)
		{
			string[] arr = value.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
			if (arr.Length > 0)
				indicator = bool.Parse(arr[0]);
			list.Clear();
			if (indicator && (arr.Length > 1))
				list.AddRange(BelneLin.Common.ConverterString.StringToList<int>(arr[1], (string v) => { return int.Parse(v); }, new char[] { ';' }));
		}

		/// <summary>
		/// The order here must match Deserialize exactly, since nothing in the stream names the
		/// fields. After the nine flags, each initiator writes its flag, then, only if the flag is
		/// true, an Int32 count and that many Int32 ids.
		/// </summary>
		public void Serialize(BinaryWriter writer)
		{
			writer.Write(m_voiceCall);
			writer.Write(m_checkRadio);
			writer.Write(m_lockRadio);
			writer.Write(m_callAlert);
			writer.Write(m_emergencyAlert);
			writer.Write(m_textMessages);
			writer.Write(m_telemetry);
			writer.Write(m_location);
			writer.Write(m_userData);
			writer.Write(m_initFromDispatcher);
			if (m_initFromDispatcher)
			{
				writer.Write(m_initDispatchers.Count);
				foreach (int id in m_initDispatchers)
					writer.Write(id);
			}
			writer.Write(m_initFromPatch);
			if (m_initFromPatch)
			{
				writer.Write(m_initPatches.Count);
				foreach (int id in m_initPatches)
					writer.Write(id);
			}
			writer.Write(m_initFromRadio);
			if (m_initFromRadio)
			{
				writer.Write(m_initRadios.Count);
				foreach (int id in m_initRadios)
					writer.Write(id);
			}
		}

		public void Deserialize(BinaryReader reader)
		{
			m_voiceCall = reader.ReadBoolean();
			m_checkRadio = reader.ReadBoolean();
			m_lockRadio = reader.ReadBoolean();
			m_callAlert = reader.ReadBoolean();
			m_emergencyAlert = reader.ReadBoolean();
			m_textMessages = reader.ReadBoolean();
			m_telemetry = reader.ReadBoolean();
			m_location = reader.ReadBoolean();
			m_userData = reader.ReadBoolean();
			m_initFromDispatcher = reader.ReadBoolean();
			// The list is cleared whatever the flag, so a false flag always leaves it empty,
			// matching Serialize writing no ids in that case.
			m_initDispatchers.Clear();
			if (m_initFromDispatcher)
			{
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
					m_initDispatchers.Add(reader.ReadInt32());
			}
			m_initFromPatch = reader.ReadBoolean();
			m_initPatches.Clear();
			if (m_initFromPatch)
			{
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
					m_initPatches.Add(reader.ReadInt32());
			}
			m_initFromRadio = reader.ReadBoolean();
			m_initRadios.Clear();
			if (m_initFromRadio)
			{
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
					m_initRadios.Add(reader.ReadInt32());
			}
		}
	}
}
