/*
 * Describes a trigger on a change of system and site, matched against a list of system IDs with
 * site IDs. TestSystem compares the old and new values while holding a lock on this object.
 * serialize and deserialize store the list, then the Detected flag, after a version byte.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GALVETIX.Lock;

namespace CylaVan.Objects.Policy.EventManager.EventSources
{
    public class EventSourceSystemChanged : EventSource
    {
        #region Constants

        private const byte C_VERSION = 3;

        #endregion

        #region Public properties

        /// <summary>
        /// Each entry is a system Guid and a site ID; site 0 matches every site of that system.
        /// </summary>
        public List<KeyValuePair<Guid, int>> SelectedSystems { get; } = new List<KeyValuePair<Guid, int>>();

        public EventSourceSystemChanged()
        {
            // Do nothing
        }

        public EventSourceSystemChanged(BinaryReader reader)
            : base(reader)
        {
        }

        #endregion

        #region EventSource methods

        public override EventSourceType SourceType
        {
            get
            {
                return EventSourceType.SystemChanged;
            }
        }

        /// <summary>
        /// When true, TestSystem checks the new system and site; when false, the old ones.
        /// </summary>
        public bool Detected { get; set; }

        public bool TestSystem(
            Guid systemIdNew,
            int siteIdNew,
            Guid systemIdOld,
            int siteIdOld)
        {
            using (LockManager.Lock(this))
            {
                // If nothing changed, the result is false whatever the list holds.
                if (systemIdNew == systemIdOld && siteIdNew == siteIdOld)
                {
                    return false;
                }

                Guid systemId = Detected ? systemIdNew : systemIdOld;
                int siteId = Detected ? siteIdNew : siteIdOld;

                // Example: the list holds {(G, 0)}, Detected is true, new is (G, 5) and old is (H,
                // 1). systemId is G, the entry's site 0 accepts 5, so the result is true.
                return SelectedSystems.Exists(kv => (kv.Key.Equals(systemId) && (kv.Value == 0 || kv.Value == siteId)));
            }
        }

        protected override void serialize(BinaryWriter writer)
        {
            // Version
            writer.Write(C_VERSION);

            writer.Write(SelectedSystems.Count);
            foreach (var pair in SelectedSystems)
            {
                // Guid.ToByteArray yields 16 bytes, which deserialize reads back with
                // ReadBytes(16).
                writer.Write(pair.Key.ToByteArray());
                writer.Write(pair.Value);
            }

            writer.Write(Detected);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // Version
            if (reader.ReadByte() > 2)
            {
                // Reached only for version 3 and later, where the stored list replaces the current
                // one. Older payloads end after the version byte and leave SelectedSystems and
                // Detected unchanged.
                SelectedSystems.Clear();

                // The count is a 32-bit integer; each entry is 16 Guid bytes plus a 32-bit site
                // ID.
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    var id = new Guid(reader.ReadBytes(16));
                    int siteId = reader.ReadInt32();

                    SelectedSystems.Add(new KeyValuePair<Guid, int>(id, siteId));
                }

                Detected = reader.ReadBoolean();
            }
        }

        #endregion
    }
}
