/*
 * Describes an obsolete SIP call trigger that matches a caller ID and can be turned into an
 * equivalent EventSourceCall. Test decides whether a caller matches, serialize and deserialize
 * store the source string after a version byte, and ConvertToCall builds the replacement source.
 */
using CylaVan.Objects.Voice;
using CylaVan.Objects.Properties;
using System;
using System.IO;
using BelneLin.Objects;

namespace CylaVan.Objects.Policy.EventManager.EventSources
{
    [Obsolete("Use EventSourceCall instead")]
    public class EventSourceSipCall : EventSource
    {
        #region Constants
        private byte C_VERSION = 1;
        #endregion

        #region Public properties

        /// <summary>
        /// When empty, every caller matches, both in Test and in Description.
        /// </summary>
        public string Source { get; set; } = string.Empty;
        #endregion

        #region Public constructors and destructor

        public EventSourceSipCall()
        {
			// Do nothing
        }

        public EventSourceSipCall(BinaryReader reader)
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
                return EventSourceType.SipCall;
            }
        }

        public override string Description
        {
            get
            {
                return string.Format(Resources.Text_SourceSipId, Source.Length == 0 ? Resources.Text_All : Source);
            }
        }

        public bool Test(string source)
        {
            // A null or empty Source matches any caller. Otherwise the comparison is ordinal and
            // ignores case, so Source "Abc" matches "aBC".
            return string.IsNullOrEmpty(Source) ||
                string.Compare(Source, source, StringComparison.OrdinalIgnoreCase) == 0;
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            // BinaryWriter prefixes the string with its length, which ReadString uses to read it
            // back.
            writer.Write(Source);
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte(); // Version
            Source = reader.ReadString();
        }
#endregion

        /// <summary>
        /// Copies only Active and the source. The new object starts as CallInitialize, with an
        /// empty SIP contact among its initializers.
        /// </summary>
        public EventSourceCall ConvertToCall()
        {
            EventSourceCall call = new EventSourceCall();
            call.Active = Active;
            call.Action = EventSourceCall.CallActions.CallInitialize;
            call.Filter.Initializers.Add(new ContactInfo(ContactTypes.Sip, string.Empty, string.Empty));
            // A whitespace-only Source adds no phone, so the SIP contact is the only filter entry.
            if (!string.IsNullOrWhiteSpace(Source))
            {
                call.Filter.InitializerPhones.Add(Source);
            }
            return call;
        }
    }
}
