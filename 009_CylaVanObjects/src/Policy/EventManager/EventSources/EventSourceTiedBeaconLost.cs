/*
 * Describes the tied-beacon-lost trigger, which has no settings of its own. Its serialize and
 * deserialize write and read nothing, so its stored data is only what the EventSource base adds.
 */
using System.IO;

namespace CylaVan.Objects.Policy.EventManager.EventSources
{
    public class EventSourceTiedBeaconLost : EventSource
    {
        #region EventSource methods

        public override EventSourceType SourceType
        {
            get
            {
                return EventSourceType.TiedBeaconLost;
            }
        }
        #endregion

        #region Public constructors and destructor

        public EventSourceTiedBeaconLost()
        {
			// Do nothing
        }

        public EventSourceTiedBeaconLost(BinaryReader reader)
            : base(reader)
        {
			// Do nothing
        }

        #endregion

        #region EventSource methods

        /// <summary>
        /// Writes no bytes, so deserialize must not read any either.
        /// </summary>
        protected override void serialize(BinaryWriter writer)
        {
        }

        protected override void deserialize(BinaryReader reader)
        {
        }
        #endregion
    }
}
