/*
 * Stores a list of scheduler IDs as the entire payload after the version byte; Description is
 * always empty.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    public class EventSourceScheduler : EventSource
    {
        private const byte C_VERSION = 1;

        /// <summary>
        /// A public field; serialize and deserialize both work on this single list instance through
        /// the BelneLin.Common list extensions.
        /// </summary>
        public List<int> Schedulers = new List<int>(1);

        public EventSourceScheduler() : base()  {}

        public EventSourceScheduler(BinaryReader reader) : base(reader) { }

        public override EventSourceType SourceType => EventSourceType.Scheduler;

        public override string Description => string.Empty;



        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            Schedulers.Serialize(writer);
          
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte();
            Schedulers.Deserialize(reader);
        }
    }
}
