/*
 * Event action naming a camera id and a list of dispatcher ids. It is stored as a version byte,
 * the 4-byte camera id, then the list through its Serialize extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionOpenCameraInWindow : EventAction
    {
        private const Byte C_VERSION = 1;

        public List<Int32> Dispatchers { get; set; } = new List<Int32>();

        public EventActionOpenCameraInWindow() { }

        public EventActionOpenCameraInWindow(BinaryReader reader)
            : base()
        {
            Deserialize(reader);
        }

        public override ActionType EventType => ActionType.OpenCameraInWindow;

        public Int32 CameraId { get; set; }
        
        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(CameraId);
            Dispatchers.Serialize(writer);
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte();
            CameraId = reader.ReadInt32();
            // Reads the list at the same position serialize wrote it, through the matching
            // Deserialize extension.
            Dispatchers.Deserialize(reader);
        }
    }
}
