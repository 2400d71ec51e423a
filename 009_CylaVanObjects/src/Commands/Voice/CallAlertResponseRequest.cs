/*
 * Answers a call alert with the target contact, the chosen action, whether the answer was
 * automatic, and a reason text. On the wire the target travels as the string form from
 * SaveToString and is rebuilt with ContactInfo.Parse.
 */
using System.IO;
using BelneLin.Network;
using BelneLin.Objects;

namespace CylaVan.Objects.Commands.Voice
{
	/// <summary>
	/// Byte-backed, so each action is sent as one byte whose value follows declaration order:
	/// Accepted is 0 and RejectNotify is 6.
	/// </summary>
	public enum CallAlertProcessAction : byte
	{
		Accepted,
		Canceled,
		Rejected,
		Queued,
		Trying,
		Disabled,
		RejectNotify
	}

	public class CallAlertResponseRequest : RequestBase
	{
		private ContactInfo m_target;
		private CallAlertProcessAction m_action;
        private bool m_isAuto;
        private string m_reason = string.Empty;

        public override CommandEnum Command => CommandEnum.CmdCallAlertResponse;

		public ContactInfo Target => m_target;

		public CallAlertProcessAction Action => m_action;

        public bool IsAuto => m_isAuto;

        public string Reason => m_reason;

		/// <summary>
		/// Leaves the target unset; used when Deserialize fills the fields.
		/// </summary>
		public CallAlertResponseRequest()
		{
		}

        public CallAlertResponseRequest(ContactInfo target, CallAlertProcessAction action, bool auto, string reason)
        {
            m_target = target;
            m_action = action;
            m_isAuto = auto;
            m_reason = reason;
        }

        public override void Serialize(BinaryWriter writer)
		{
			writer.Write(m_target.SaveToString());
			writer.Write((byte) m_action);
            writer.Write(m_isAuto);
            // BinaryWriter rejects a null string, so reason must not be null; the field defaults
            // to empty.
            writer.Write(m_reason);
        }

		public override void Deserialize(BinaryReader reader)
		{
			m_target = ContactInfo.Parse(reader.ReadString());
			m_action = (CallAlertProcessAction) reader.ReadByte();
            m_isAuto = reader.ReadBoolean();
            m_reason = reader.ReadString();
        }
	}
}
