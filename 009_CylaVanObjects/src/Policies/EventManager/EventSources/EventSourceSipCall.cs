/*
 * Marked obsolete, this source matches a single SIP identifier. Test compares a caller against it,
 * and serialize stores a version byte and the string. ConvertToCall builds an EventSourceCall with
 * the same meaning from it.
 */
using CylaVan.Objects.Voice;
using BelneLin.Objects;
using System;
using System.ComponentModel;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    [Obsolete("Use EventSourceCall instead")]
    public class EventSourceSipCall : EventSource
    {
        private byte C_VERSION = 1;

        [CategoryLocalized(@"/Property.Category.Event", 10),
            Location(@"/Property.Fields.SipId", @"/Property.Descr.Fields.SipId")]
        public string Source { get; set; } = string.Empty;

        public EventSourceSipCall()
        {
        }

        public EventSourceSipCall(BinaryReader reader)
            : base(reader)
        {
        }

        public override EventSourceType SourceType { get { return EventSourceType.SipCall; } }

        public override string Description
        {
            get
            {
                // An empty Source is shown as the localized "all" text inside the formatted SipId
                // caption.
                return string.Format(Properties.Resources.Text_SourceSipId, Source.Length == 0 ? Properties.Resources.Text_All : Source);
            }
        }

        public bool Test(string source)
        {

            // A null or empty Source accepts every caller. Otherwise the match is ordinal and
            // ignores case, so "Ext100" equals "EXT100".
            return string.IsNullOrEmpty(Source) || string.Compare(Source, source, StringComparison.OrdinalIgnoreCase) == 0;
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(Source);
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte();
            Source = reader.ReadString();
        }

        /// <summary>
        /// Returns a new CallInitialize source with the same Active state and a VoIP initializer
        /// entry with empty fields. Source is added as an initializer phone only when it is not
        /// blank.
        /// </summary>
        public EventSourceCall ConvertToCall()
        {
            EventSourceCall call = new EventSourceCall();
            call.Active = Active;
            call.Action = EventSourceCall.CallActions.CallInitialize;
            call.Filter.Initializers.Add(new ContactInfo(ContactTypes.VoIP, string.Empty, string.Empty));
            if (!string.IsNullOrWhiteSpace(Source))                
                call.Filter.InitializerPhones.Add(Source);
            return call;
        }
    }
}
