/*
 * Stores license-expiration warning settings: a list of scheduler IDs, four flags for license
 * kinds and a day count. They are written and read back in one fixed order behind a version byte.
 * Description is always empty.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    public class EventSourceLicenseExpiration : EventSource
    {
        private const byte C_VERSION = 1;

        /// <summary>
        /// A public field handled by the BelneLin.Common list Serialize/Deserialize extensions;
        /// Deserialize is called on this same instance rather than assigning a new list.
        /// </summary>
        public List<int> Schedulers = new List<int>(1);

        [LocalDisplayName("/Properties.Name.DaysBeforeLicenseExpiration")]
        [LocalDescription("/Properties.Description.DaysBeforeLicenseExpiration")]
        public int DaysToLicenseExpiration { get; set; } = 30;
        public EventSourceLicenseExpiration()
        { }

        public EventSourceLicenseExpiration(BinaryReader reader) : base(reader)
        { }

        public override EventSourceType SourceType => EventSourceType.LicenseExpiration;

        public override string Description => string.Empty;

        public bool DemoLicense { get; set; } 

        public bool SupportLicense { get; set; }

        public bool MobileLicense { get; set; }

        public bool TrboSosLicense { get; set; }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            Schedulers.Serialize(writer);

            writer.Write(DemoLicense);
            writer.Write(SupportLicense);
            writer.Write(MobileLicense);
            writer.Write(TrboSosLicense);

            writer.Write(DaysToLicenseExpiration);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // Reads must mirror serialize: version, schedulers, the flags in the order Demo,
            // Support, Mobile, TrboSos, then the day count.
            reader.ReadByte();
            Schedulers.Deserialize(reader);

            DemoLicense = reader.ReadBoolean();
            SupportLicense = reader.ReadBoolean();
            MobileLicense = reader.ReadBoolean();
            TrboSosLicense = reader.ReadBoolean();

            DaysToLicenseExpiration = reader.ReadInt32();
        }
    }
}
