/*
 * Describes a scheduler trigger that refers to schedulers by integer ID. Its payload is a version
 * byte followed by the ID list, written through the list Serialize helper. Description returns an
 * empty string instead of the base text.
 */
using System.Collections.Generic;
using System.IO;
using GALVETIX.Lock;
using BelneLin;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policy.EventManager.EventSources
{
    public class EventSourceScheduler : EventSource
    {
        #region Constants

        private const byte C_VERSION = 1;

        #endregion

        #region Public properties

        /// <summary>
        /// Public, mutable list of scheduler IDs, created with room for one entry.
        /// </summary>
        public List<int> Schedulers = new List<int>(1);

        #endregion

        #region Public constructors and destructor

        public EventSourceScheduler()
        {
            // Do nothing
        }

        public EventSourceScheduler(BinaryReader reader)
            : base(reader)
        {
        }

        #endregion

        #region EventSource methods

        public override EventSourceType SourceType
        {
            get
            {
                return EventSourceType.Scheduler;
            }
        }

        public override string Description
        {
            get
            {
                return string.Empty;
            }
        }

        protected override void serialize(BinaryWriter writer)
        {
            // Version
            writer.Write(C_VERSION);

            Schedulers.Serialize(writer);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // Version
            reader.ReadByte();

            // Reads into the existing list through the helper; the version value is not checked.
            Schedulers.Deserialize(reader);
        }

        #endregion
    }
}
