/*
 * Triggers on a call transcription at PttEnd or CallEnd, optionally only when the text contains a
 * phrase. TestTextMessage does the phrase check. The event kind and the phrase are stored behind a
 * version byte.
 */
using System.ComponentModel;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    public class EventSourceCallTranscription : EventSource
    {
        public enum Events { PttEnd, CallEnd }

        private const byte C_VERSION = 2;

        [CategoryLocalized("/Property.Category.Event", 10), Location("/Property.Fields.Event")]
        public Events Event { get; set; } = Events.CallEnd;

        [CategoryLocalized("/Property.Category.Event", 10), Location("/Property.Name.Text")]
        public string Text { get; set; } = string.Empty;

        public EventSourceCallTranscription() { }

        public EventSourceCallTranscription(BinaryReader reader) : base(reader) { }

        public override EventSourceType SourceType { get { return EventSourceType.CallTranscription; } }

        public override string Description
        {
            get
            {
                return $"{base.Description}{Properties.Resources.Text_Txt}: {(string.IsNullOrWhiteSpace(Text) ? $"[{Properties.Resources.Text_Any}]" : Text)}";
            }
        }

        public bool TestTextMessage(string text)
        {
            // Case-insensitive substring match, done by upper-casing both sides: Text "help"
            // matches "Need HELP now". A blank Text matches everything; otherwise text must be
            // non-null.
            return string.IsNullOrWhiteSpace(Text) || (text.ToUpper().Contains(Text.ToUpper()));
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write((byte)Event);
            writer.Write(Text);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // Version 1 records hold only the text, so Event is read only from version 2 on and
            // otherwise keeps its current value (CallEnd on a new instance).
            if (reader.ReadByte() >= 2)
                Event = (Events)reader.ReadByte();

            Text = reader.ReadString();
        }
    }
}
