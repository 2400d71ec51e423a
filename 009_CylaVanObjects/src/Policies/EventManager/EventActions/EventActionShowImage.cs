/*
 * Event action that shows one image resource to dispatchers. It stores a description, a dispatcher
 * id list and an image resource id, and reports that id as its only resource through
 * GetResourceIds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionShowImage : ResourcedEventAction
    {
        public List<Int32> Dispatchers { get; } = new List<Int32>();

        public String Description { get; set; } = String.Empty;
        
        private const Byte C_VERSION = 1;

        public const Int32 C_MAX_IMAGE_WIDTH = 1280;
        public const Int32 C_MAX_IMAGE_HEIGHT = 1024;

        public EventActionShowImage() { }

        public EventActionShowImage(BinaryReader reader)
            : base()
        {
            Deserialize(reader);
        }

        public override ActionType EventType => ActionType.ShowImage;

        public Int32 ImageResourceId { get; set; }

        public Boolean DispatcherAllowed(Int32 dispatcherId)
        {
            // An empty list means no restriction: with no dispatchers every id passes, while with
            // [3, 5] id 5 passes and id 7 does not.
            return Dispatchers.Count == 0 || Dispatchers.Contains(dispatcherId);
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(Description);
            Dispatchers.Serialize(writer);
            writer.Write(ImageResourceId);
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte();
            Description = reader.ReadString();
            Dispatchers.Deserialize(reader);
            ImageResourceId = reader.ReadInt32();
        }

        /// <summary>
        /// Yields exactly one id, the current ImageResourceId, even when it is 0.
        /// </summary>
        public override IEnumerable<Int32> GetResourceIds()
        {
            yield return ImageResourceId;
        }
    }
}
