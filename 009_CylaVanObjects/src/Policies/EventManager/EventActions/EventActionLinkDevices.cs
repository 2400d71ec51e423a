/*
 * Event action holding settings for linking devices: two device ids, two flags and two
 * slave-location enums. They are written after a version byte as a fixed 19-byte record (1 + 4 + 4
 * + 1 + 1 + 4 + 4).
 */
using System;
using System.IO;
using CylaVan.Objects.Devices;
using BelneLin.Common;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionLinkDevices : EventAction
    {
        private const Byte C_VERSION = 1;

        public EventActionLinkDevices() { }

        public EventActionLinkDevices(BinaryReader reader)
            : base()
        {
            Deserialize(reader);
        }

        public override ActionType EventType => ActionType.LinkDevices;

        public Boolean SenderAsRecipient { get; set; }

        public Boolean UnlinkIfLinked { get; set; }

        public Int32 MasterId { get; set; }

        public Int32 TeltonikaId { get; set; }

        public SlaveLocationPriority LocationPriority { get; set; }

        public SlaveLocationModeSource LocationModeSource { get; set; }

        protected override void serialize(BinaryWriter writer)
        {
            // Field order here must match deserialize exactly, since nothing in the record marks
            // where one field ends; the flags take one byte each and both enums are widened to
            // 4-byte integers.
            writer.Write(C_VERSION);
            writer.Write(MasterId);
            writer.Write(TeltonikaId);
            writer.Write(SenderAsRecipient);
            writer.Write(UnlinkIfLinked);
            writer.Write((Int32)LocationPriority);
            writer.Write((Int32)LocationModeSource);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // The version byte is skipped without checking.
            reader.ReadByte();
            MasterId = reader.ReadInt32();
            TeltonikaId = reader.ReadInt32();
            SenderAsRecipient = reader.ReadBoolean();
            UnlinkIfLinked = reader.ReadBoolean();
            LocationPriority = (SlaveLocationPriority)reader.ReadInt32();
            LocationModeSource = (SlaveLocationModeSource)reader.ReadInt32();
        }
    }
}
