/*
 * Request for the SipRedirectCall command whose properties Serialize and Deserialize write and
 * read in one fixed binary order.
 */
using CylaVan.Objects.Sip;
using BelneLin.Network;
using System;
using System.IO;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipRedirectRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.SipRedirectCall; }
        }

        public Guid TransmitId { get; set; }
        public ContactType AbonentType { get; set; }
        public int AbonentId { get; set; }
        public Guid SystemId { get; set; }
        public int SiteId { get; set; }

        public string AbonentName { get; set; }
        public bool AliveInCall { get; set; }
        public int RequestID { get; set; }

        public SipRedirectRequest()
            : base()
        {
        }

        public SipRedirectRequest(Guid transmitId, ContactType type, int abonentId,
                                    Guid systemId, int siteId, string abonentName, bool aliveInCall, int requestId)
            : this()
        {
            TransmitId = transmitId;
            AbonentType = type;
            AbonentId = abonentId;
            SystemId = systemId;
            SiteId = siteId;
            AbonentName = abonentName;
            AliveInCall = aliveInCall;
            RequestID = requestId;
        }

        /// <summary>
        /// The wire order differs from the declaration order: AbonentName comes right after
        /// AbonentId and before SystemId, so both methods must change together. Guids take 16 bytes
        /// each, and AbonentType takes one byte, which holds every ContactType value from 0 to 6.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(TransmitId.ToByteArray());
            writer.Write((byte)AbonentType);
            writer.Write(AbonentId);
            // BinaryWriter rejects a null string, so AbonentName must be set, at least to empty,
            // before serializing.
            writer.Write(AbonentName);
            writer.Write(SystemId.ToByteArray());
            writer.Write(SiteId);
            writer.Write(AliveInCall);
            writer.Write(RequestID);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // At the end of the stream ReadBytes returns fewer than 16 bytes, and the Guid
            // constructor then throws.
            TransmitId = new Guid(reader.ReadBytes(16));
            AbonentType = (ContactType)reader.ReadByte();
            AbonentId = reader.ReadInt32();
            AbonentName = reader.ReadString();
            SystemId = new Guid(reader.ReadBytes(16));
            SiteId = reader.ReadInt32();
            AliveInCall = reader.ReadBoolean();
            RequestID = reader.ReadInt32();

        }
    }

}
