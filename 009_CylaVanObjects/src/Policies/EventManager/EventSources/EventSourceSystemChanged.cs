/*
 * Fires when a system and site pair changes, filtered by a list of selected system/site pairs.
 * TestSystem does the match while holding a lock on this instance. The list and the Detected flag
 * are saved as a count, then each 16-byte GUID with its Int32 site ID, then the flag.
 */
using GALVETIX.Lock;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    public class EventSourceSystemChanged : EventSource
    {
        private const byte C_VERSION = 3;


        [Category("EventSystemChangedParameters"),
            LocalDisplayName("/Property.Name.SelectedSystems"), LocalDescription("/Property.Descr.SelectedSystems")]
        public List<KeyValuePair<Guid, int>> SelectedSystems { get; } = new List<KeyValuePair<Guid, int>>();

        public EventSourceSystemChanged()
        {
        }

        public EventSourceSystemChanged(BinaryReader reader)
            : base(reader)
        {
        }

        public override EventSourceType SourceType
        {
            get { return EventSourceType.SystemChanged; }
        }

        [Category("EventSystemChangedParameters"),
            LocalDisplayName("/Property.Name.Detected"), LocalDescription("/Property.Descr.Detected")]
        public bool Detected { get; set; }

        /// <summary>
        /// Returns false when nothing changed. Detected picks the side to test: true tests the new
        /// pair and false the old one. With Detected true, a move from (A,2) to (B,5) matches an
        /// entry (B,0) or (B,5) but not (A,2).
        /// </summary>
        public bool TestSystem(Guid systemIdNew, int siteIdNew, Guid systemIdOld, int siteIdOld)
        {
            using (LockManager.Lock(this))
            {
                if (systemIdNew == systemIdOld && siteIdNew == siteIdOld)
                {
                    return false;
                }
                Guid systemId = Detected ? systemIdNew : systemIdOld;
                int siteId = Detected ? siteIdNew : siteIdOld;
                return SelectedSystems.Exists(kv => kv.Key.Equals(systemId) && (kv.Value == 0 || kv.Value == siteId));
            }
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(SelectedSystems.Count);
            foreach (var pair in SelectedSystems)
            {
                writer.Write(pair.Key.ToByteArray());
                writer.Write(pair.Value);
            }
            writer.Write(Detected);
        }

        protected override void deserialize(BinaryReader reader)
        {
            byte version = reader.ReadByte();
            // The list and the flag are read only from version 3 on. Earlier payloads stop after
            // the version byte and leave SelectedSystems and Detected as they were.
            if (version > 2)
            {
                // Clearing first stops a repeated deserialization from appending to entries
                // already in the list.
                SelectedSystems.Clear();
                int count = reader.ReadInt32();
                for (int i = 0; i < count; ++i)
                {
                    Guid id = new Guid(reader.ReadBytes(16));
                    int siteId = reader.ReadInt32();
                    SelectedSystems.Add(new KeyValuePair<Guid, int>(id, siteId));
                }
                Detected = reader.ReadBoolean();
            }
        }
    }
}
