/*
 * Loads public announcement zones with their subscribed units from the database and keeps a
 * reverse index from each subscriber ID to the zones that list it. The index follows zones as they
 * are inserted, replaced, removed or cleared through the collection overrides, and follows
 * subscriber changes reported by the zones themselves. Lookups copy the matching zones under the
 * set's lock into a new list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using BelneLin.Database;
using BelneLin.Logger;

namespace CylaVan.Objects.PublicAnnouncement
{
    public class PublicAnnouncementZoneCollection : ObjectCollectionBase<PublicAnnouncementZone>
    {
        /// <summary>
        /// Two commands are needed because cmd's reader stays open across the whole zone loop while
        /// cmdObjects runs one subscriber query per zone.
        /// </summary>
        public void Load(TrboCommand cmd, TrboCommand cmdObjects)
        {
            BeginMuchChanges();
            try
            {
                Clear();
                BeginWrite();
                BeginMuchChanges();
                try
                {
                    cmd.CommandText = "sp_GetPublicAnnouncementZones";
                    var reader = cmd.ExecuteReader();
                    try
                    {
                        while (reader.Read())
                        {
                            PublicAnnouncementZone pubAnnounceZone = new PublicAnnouncementZone(reader);
                            cmdObjects.CommandText = "sp_GetPublicAnnouncementUnitsByZone";
                            // Clears the previous zone's parameter so only the current zone_id is
                            // sent.
                            cmdObjects.RemoveParameters();
                            cmdObjects.AddParameter("@zone_id", System.Data.SqlDbType.Int, pubAnnounceZone.ID);
                            var readerObjs = cmdObjects.ExecuteReader();
                            try
                            {
                                while (readerObjs.Read())
                                {
                                    // Subscribers are added before the zone joins the collection;
                                    // InsertItem then walks Subscribers and records each one in
                                    // the index.
                                    pubAnnounceZone.Subscribers.Add(Convert.ToInt32(readerObjs["unit_id"]));
                                }
                            }
                            finally
                            {
                                cmdObjects.CloseReader();
                            }
                            this.Add(pubAnnounceZone);
                        }
                    }
                    finally
                    {
                        cmd.CloseReader();
                    }
                }
                finally
                {
                    EndMuchChanges();
                    EndWrite();
                }
            }
            finally
            {
                EndMuchChanges();
            }

        }

        /// <summary>
        /// Keyed by subscriber ID; each value is a set of zones guarded by locking on that set
        /// itself.
        /// </summary>
        private ConcurrentDictionary<int, HashSet<PublicAnnouncementZone>> m_dict = new ConcurrentDictionary<int, HashSet<PublicAnnouncementZone>>();
        /// <summary>
        /// Get all zones which is borders with selected device
        /// </summary>
        public List<PublicAnnouncementZone> GetPublicAnnouncementZones(PublicAnnouncementUnit obj)
        {
            List<PublicAnnouncementZone> comZones = new List<PublicAnnouncementZone>();
            HashSet<PublicAnnouncementZone> zones;
            // An unknown unit yields an empty list, as does a unit whose zones were all removed,
            // since its key then holds an empty set.
            if (m_dict.TryGetValue(obj.ID, out zones))
                lock (zones)
                    comZones.AddRange(zones);
            return comZones;
        }

        /// <summary>
        /// Get all zone ids which is borders with selected device
        /// </summary>
        public List<int> GetPublicAnnouncementZoneIds(PublicAnnouncementUnit obj)
        {
            List<int> zonesIds = new List<int>();
            foreach (PublicAnnouncementZone zone in GetPublicAnnouncementZones(obj))
                zonesIds.Add(zone.ID);
            return zonesIds;
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            // The whole index is dropped after the items, so no subscriber entries outlive the
            // zones.
            m_dict.Clear();
        }

        protected override void InsertItem(int index, PublicAnnouncementZone item)
        {
            base.InsertItem(index, item);
            foreach (var subscriber in item.Subscribers)
                OnSubscriberAdded(subscriber, item);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            // Unregisters while this[index] still refers to the zone being removed; after base
            // removal that index would point at another zone.
            foreach (var subscriber in item.Subscribers)
                OnSubscriberRemoved(subscriber, item);
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, PublicAnnouncementZone item)
        {
            var oldItem = this[index];
            // The old zone's entries go first, so a subscriber common to both zones ends up
            // pointing only at the new one.
            foreach (var subscriber in oldItem.Subscribers)
                OnSubscriberRemoved(subscriber, oldItem);
            base.SetItem(index, item);
            foreach (var subscriber in item.Subscribers)
                OnSubscriberAdded(subscriber, item);
        }

        /// <summary>
        /// An unseen subscriber gets a new set holding just this zone; otherwise the zone joins the
        /// existing set, where a repeated add changes nothing.
        /// </summary>
        internal void OnSubscriberAdded(int obj, PublicAnnouncementZone PublicAnnouncementZone)
        {
            // The update delegate mutates a shared HashSet. ConcurrentDictionary may run it more
            // than once under contention, and HashSet itself is not thread-safe, so every access
            // to the set takes a lock on it.
            m_dict.AddOrUpdate(obj, o => new HashSet<PublicAnnouncementZone> { PublicAnnouncementZone }, (o, set) =>
            {
                lock (set)
                    set.Add(PublicAnnouncementZone);
                return set;
            });
        }

        internal void OnSubscriberRemoved(int obj, PublicAnnouncementZone PublicAnnouncementZone)
        {
            // Removing from an unknown subscriber still creates an empty set for it, so keys leave
            // the index only through ClearItems.
            m_dict.AddOrUpdate(obj, o => new HashSet<PublicAnnouncementZone>(), (o, set) =>
            {
                lock (set)
                    set.Remove(PublicAnnouncementZone);
                return set;
            });
        }
    }
}
