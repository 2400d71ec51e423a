/*
 * Sends a ChangeAction and a SipProfile. The action goes as one byte, then the profile in its own
 * format, and the profile is rebuilt with the SipProfile reader constructor.
 */
using System.IO;
using CylaVan.Objects.Sip;
using BelneLin.Common;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipModifyProfileRequest : RequestBase
    {
        /// <summary>
        /// Must be set before Serialize, because it is serialized without a null check.
        /// </summary>
        private SipProfile m_profile;
        /// <summary>
        /// A request sent without setting Action carries ChangeAction.Add.
        /// </summary>
        private ChangeAction m_action = ChangeAction.Add;

        public override CommandEnum Command
        {
            get { return CommandEnum.SipModifyProfile; }
        }

        public ChangeAction Action
        {
            get { return m_action; }
            set { m_action = value; }
        }

        public SipProfile Profile
        {
            get { return m_profile; }
            set { m_profile = value; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write((byte)m_action);
            m_profile.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_action = (ChangeAction)reader.ReadByte();
            m_profile = new SipProfile(reader);
        }
    }
}
