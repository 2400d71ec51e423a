/*
 * Three messages for lockers: a request for the locker list with no payload, a response holding
 * that list, and a request to unlock one locker on a device. The list response frames its entries
 * as an Int32 count followed by each description. It rebuilds the list in place when reading.
 */
using System;
using System.IO;
using CylaVan.Objects.LANRINIX;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.LANRINIX
{
    public class GetLANRINIXLockersRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.GetLANRINIXLockers; } }
        public override void Serialize(BinaryWriter writer) { }
        public override void Deserialize(BinaryReader reader) { }
    }

    public class GetLANRINIXLockersResponse : ResponseBase
    {
        /// <summary>
        /// Readonly, with an initial capacity of 1. The List property exposes this same instance,
        /// so callers can fill or clear it but never replace it.
        /// </summary>
        readonly System.Collections.Generic.List<LANRINIXLockerDescription> m_list = new System.Collections.Generic.List<LANRINIXLockerDescription>( 1 );

        public System.Collections.Generic.List<LANRINIXLockerDescription> List
        {
            get { return m_list; }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_list.Count);
            foreach(var e in m_list)
                e.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            // Clearing first keeps a reused response from mixing old entries with the ones just
            // read.
            m_list.Clear();
            var count = reader.ReadInt32();
            for(var i = 0; i < count; ++i)
                m_list.Add(new LANRINIXLockerDescription(reader));
        }
    }

    public class UnlockLANRINIXRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.UnlockLANRINIX; } }
        public int DeviceID { get; set; }
        public int RequestID { get; set; }
        public ushort LockerNumber { get; set; }

        /// <summary>
        /// The order is device id, request id, then the locker number as a two-byte ushort.
        /// Deserialize must call ReadUInt16 at the same position.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(DeviceID);
            writer.Write(RequestID);
            writer.Write(LockerNumber);
        }

        public override void Deserialize(BinaryReader reader)
        {
            DeviceID = reader.ReadInt32();
            RequestID = reader.ReadInt32();
            LockerNumber = reader.ReadUInt16();
        }
    }
}
