/*
 * Holds one notification setting: whether to send an alert, and whether to send a text message and
 * with what text. It is written as a version byte, the text flag, the text only when that flag is
 * set, and then the alert flag. Add merges another setting into this one and Clear resets it, so
 * callers can accumulate several settings into a single one.
 */
using System;
using System.IO;
// ReSharper disable InconsistentNaming

namespace CylaVan.Objects.Policies
{
    public class PolicyNotification
    {
        #region Class Attributes

        private const byte C_VERSION = 1;

        #endregion

        #region Class Members

        private bool m_sendTextMessage;
        private bool m_sendAlert;
        private string m_textMessageValue = string.Empty;

        #endregion

        #region Constructor

        public PolicyNotification()
        {
        }
        public PolicyNotification(BinaryReader reader)
        {
            Deserialize(reader);
        }

        #endregion
        #region Serialization

        public virtual void Serialize(BinaryWriter writer)
        {
            // The version byte is written, but Deserialize reads it without branching on it.
            writer.Write(C_VERSION);
            // version 1
            writer.Write(m_sendTextMessage);
            // The text is stored only when sending is enabled; otherwise Deserialize leaves the
            // text at its previous value.
            if (m_sendTextMessage)
            {
                writer.Write(m_textMessageValue);
            }

            writer.Write(m_sendAlert);
            // end version 1
        }

        public virtual void Deserialize(BinaryReader reader)
        {
            // ReSharper disable once UnusedVariable
            byte version = reader.ReadByte();
            // version 1
            m_sendTextMessage = reader.ReadBoolean();
            if (m_sendTextMessage)
            {
                m_textMessageValue = reader.ReadString();
            }

            m_sendAlert = reader.ReadBoolean();
            // end version 1
        }
        #endregion

        #region Class Properties

        /// <summary>
        /// Ignores the text, so a setting that has text but both flags false counts as empty.
        /// </summary>
        public virtual bool IsEmpty
        {
            get
            {
                return !m_sendAlert && !m_sendTextMessage;
            }
        }
        #endregion

        #region Properties

        public bool SendTextMessage
        {
            get { return m_sendTextMessage; }
            set { m_sendTextMessage = value; }
        }

        public string TextMessageValue
        {
            get { return m_textMessageValue; }
            set { m_textMessageValue = value; }
        }

        public bool SendAlert
        {
            get { return m_sendAlert; }
            set { m_sendAlert = value; }
        }
        #endregion

        #region Class Methods

        /// <summary>
        /// ORs the flags and joins the texts with a newline unless one of them is empty. "A" and
        /// "B" give "A" + NewLine + "B"; an empty current text takes the other's text as it is.
        /// </summary>
        public void Add(PolicyNotification policyNotification)
        {
            m_sendAlert = m_sendAlert || policyNotification.SendAlert;
            m_sendTextMessage = m_sendTextMessage || policyNotification.SendTextMessage;

            if (string.IsNullOrEmpty(m_textMessageValue))
            {
                m_textMessageValue = policyNotification.m_textMessageValue;
            }
            else if (!string.IsNullOrEmpty(policyNotification.m_textMessageValue))
            {
                m_textMessageValue += Environment.NewLine + policyNotification.m_textMessageValue;
            }
        }

        /// <summary>
        /// Puts the setting back to the state of a new instance, with the flags false and the text
        /// empty.
        /// </summary>
        public void Clear()
        {
            m_sendTextMessage = false;
            m_textMessageValue = string.Empty;
            m_sendAlert = false;
        }

        #endregion
    }
}
