/*
 * Starts a SIP call. The payload is the UInt32 SSRC, then the contact's own serialized form, then
 * a video flag. Deserialize reads them in the same order and creates a new ContactInfo from the
 * reader.
 */
using System.IO;
using BelneLin.Network;
using BelneLin.Objects;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipInviteRequest : RequestBase
    {
        public SipInviteRequest()
        {
        }

        public SipInviteRequest(uint ssrc, ContactInfo contact, bool hasVideo)
        {
            Ssrc = ssrc;
            Contact = contact;
            HasVideo = hasVideo;
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.SipInvite; }
        }

        public uint Ssrc { get; set; }

        /// <summary>
        /// Must be set before Serialize, which calls Contact.Serialize directly.
        /// </summary>
        public ContactInfo Contact { get; set; }

        public bool HasVideo { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(Ssrc);
            Contact.Serialize(writer);
            writer.Write(HasVideo);
        }

        public override void Deserialize(BinaryReader reader)
        {
            Ssrc = reader.ReadUInt32();
            Contact = new ContactInfo(reader);
            HasVideo = reader.ReadBoolean();
        }
    }
}
