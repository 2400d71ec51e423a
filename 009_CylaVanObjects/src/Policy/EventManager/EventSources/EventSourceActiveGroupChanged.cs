/*
 * Describes an active-group-changed event source with one option, DoNotProcessEmptyActiveGroups,
 * on top of the EventSource base. Its payload is a version byte followed by that flag, written by
 * serialize and read back by deserialize in the same order.
 */
using System.IO;

namespace CylaVan.Objects.Policy.EventManager.EventSources
{
    public class EventSourceActiveGroupChanged : EventSource
    {
        #region Constants
        private const byte C_VERSION = 2;
        #endregion

        #region Public properties

        /// <summary>
        /// Defaults to true, and keeps that value when a version-1 payload is read, because no flag
        /// is stored there.
        /// </summary>
        public bool DoNotProcessEmptyActiveGroups { get; set; } = true;

        #endregion

        #region Public constructors and destructor

        public EventSourceActiveGroupChanged()
        {
			// Do nothing
        }

        public EventSourceActiveGroupChanged(BinaryReader reader)
            : base(reader)
        {
			// Do nothing
        }

        #endregion

        #region EventSource methods

        public override EventSourceType SourceType
        {
            get
            {
                return EventSourceType.ActiveGroupChanged;
            }
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(DoNotProcessEmptyActiveGroups);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // The flag is present from version 2 on; a version-1 payload is only the version byte.
            if (reader.ReadByte() > 1)
            {
                DoNotProcessEmptyActiveGroups = reader.ReadBoolean();
            }
        }

        #endregion


    }
}
