/*
 * Describes a call-event trigger: the call stage (Action) that fires it and a CallFilter that
 * limits which calls count. The payload is a version byte, the action as one byte, then the
 * filter's own data. deserialize also upgrades the version-1 layout, which held a boolean in place
 * of the action.
 */
using System.IO;
using CylaVan.Objects.Voice;
using CylaVan.Objects.Properties;
using BelneLin;
using BelneLin.Objects;

namespace CylaVan.Objects.Policy.EventManager.EventSources 
{
    public class EventSourceCall : EventSource
    {
        #region Constants

        /// <summary>
        /// Written as the first payload byte; deserialize picks the layout by checking whether it
        /// is below 2.
        /// </summary>
        byte C_VERSION = 2;
        #endregion

        /// <summary>
        /// The values are 0, 1 and 2 in declaration order and serialize stores them as a byte, so
        /// reordering them changes what saved data means.
        /// </summary>
        public enum CallActions 
        {
            CallInitialize,
            CallStart,
            CallFinish 
        }

        #region Public properties
        public CallActions Action { get; set; }

        /// <summary>
        /// Not written by serialize, so it is not kept across a round trip.
        /// </summary>
        public string Source { get; set; } = string.Empty;

        public CallFilter Filter { get; } = new CallFilter();

        #endregion

        #region Public constructors and destructor

        public EventSourceCall()
        {
            // Do nothing
        }

        public EventSourceCall(BinaryReader reader)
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
                return EventSourceType.Call;
            }
        }

        public override string Description
        {
            get 
            {
                return Resources.Name_CustomEvent + ": " + EnumLocalizer2.Localize(Action);
            }
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write((byte)Action);
            // The filter data follows the action byte, and deserialize must read it in the same
            // order.
            Filter.Serialize(writer);
        }

        protected override void deserialize(BinaryReader reader)
        {
            var version = reader.ReadByte();
            if (version < 2)
            {
                // Version-1 payloads map true to CallFinish and false to CallStart; they can never
                // yield CallInitialize.
                Action = reader.ReadBoolean() ? CallActions.CallFinish : CallActions.CallStart;
            }
            else
            {
                Action = (CallActions)reader.ReadByte();
            }
            Filter.Deserialize(reader);
        }
        #endregion
    }
}
