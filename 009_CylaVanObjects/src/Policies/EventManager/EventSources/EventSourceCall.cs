/*
 * Configures a call trigger from a call phase (Action) and a CallFilter. It persists them as a
 * version byte, the action byte and the filter's own serialized form.
 */
using CylaVan.Objects.Voice;
using System.ComponentModel;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    public class EventSourceCall : EventSource
    {
        /// <summary>
        /// Stored as a byte, so the order of the members fixes the saved values; reordering them
        /// would change how saved policies load.
        /// </summary>
        public enum CallActions { CallInitialize, CallStart, CallFinish };

        private byte C_VERSION = 2;

        [CategoryLocalized(@"/Property.Category.Event", 10), Location(@"/Property.Name.Action", @"/Property.Descr.Action")]
        public CallActions Action { get; set; }

        [CategoryLocalized(@"/Property.Category.Event", 10), 
            Location(@"/Property.Name.Sources", @"/Property.Descr.Sources"),
            Editor(typeof(DFilter), typeof(DFilter))]
        public CallFilter Filter { get; } = new CallFilter();

        [CategoryLocalized(@"/Property.Category.Event", 10), Location(@"/Property.Alarm.Name", @"/Property.Descr.Alarm.Name")]
        public string Source { get; set; } = string.Empty;

        public EventSourceCall()
        {
        }

        public EventSourceCall(BinaryReader reader)
            : base(reader)
        {
        }

        public override EventSourceType SourceType { get { return EventSourceType.Call; } }

        public override string Description
        {
            get
            {
                return Properties.Resources.Name_CustomEvent + ": " + Action.Localize();
            }
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write((byte)Action);
            Filter.Serialize(writer);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // Payloads below version 2 hold a boolean rather than an action: true maps to
            // CallFinish and false to CallStart. CallInitialize can therefore come only from a
            // version 2 or later record.
            if (reader.ReadByte() < 2) //C_VERSION
            {
                Action = reader.ReadBoolean() ? CallActions.CallFinish : CallActions.CallStart;
            }
            else
            {
                Action = (CallActions)reader.ReadByte();
            }

            Filter.Deserialize(reader);
        }
    }
}
