/*
 * Holds the options of a tag-management supervisor action: three delivery flags for email, phone
 * and radio, and a text. It writes the version byte, then the three flags as one byte each in that
 * order, then the text as a length-prefixed string. Reading takes them back in the same order.
 */
using System.IO;

namespace CylaVan.Objects.Policy.EventManager.EventActions
{
    public class EventActionTagMgmtSup : EventAction
    {
        private const byte C_VERSION = 1;

        private bool m_sendByEmail;
        private bool m_sendByPhone;
        private bool m_sendByRadio;
        /// <summary>
        /// Starts empty so a new object can be written without setting Text first.
        /// </summary>
        private string m_text = string.Empty;

        public EventActionTagMgmtSup()
        {
        }

        public EventActionTagMgmtSup(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public bool SendByEmail
        {
            get { return m_sendByEmail; }
            set { m_sendByEmail = value; }
        }

        public bool SendByPhone
        {
            get { return m_sendByPhone; }
            set { m_sendByPhone = value; }
        }

        public bool SendByRadio
        {
            get { return m_sendByRadio; }
            set { m_sendByRadio = value; }
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public override ActionType EventType
        {
            get { return ActionType.TagMgmtSup; }
        }


        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);

            writer.Write(m_sendByEmail);
            writer.Write(m_sendByPhone);
            writer.Write(m_sendByRadio);
            // A null Text makes BinaryWriter throw here.
            writer.Write(m_text);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // The version is read, but the layout read after it does not depend on it.
            byte version = reader.ReadByte();

            m_sendByEmail = reader.ReadBoolean();
            m_sendByPhone = reader.ReadBoolean();
            m_sendByRadio = reader.ReadBoolean();
            m_text = reader.ReadString();
        }
    }
}
