/*
 * A public announcement zone that ties a radio group and an external zone number to the set of
 * subscriber IDs it serves. Additions to and removals from the stored set are reported to the
 * owning PublicAnnouncementZoneCollection, which keeps a reverse index from subscriber to zones.
 * When ExternID is 32767 the zone is the all-zone, and Subscribers then lists every ID in
 * CollectionProvider.PublicAnnouncementConfigs, ignoring the stored set. The binary form carries
 * the stored subscribers; the database parameters do not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Logger;
using BelneLin.Status;

namespace CylaVan.Objects.PublicAnnouncement
{
    public class PublicAnnouncementZone : ObjectBase, INotifyPropertyChanged
    {
        #region Properties

        private int m_RadioGroupID;
        public int RadioGroupID
        {
            get => m_RadioGroupID;
            set
            {
                m_RadioGroupID = value;
                OnPropertyChanged(nameof(RadioGroupID));
            }
        }

        private int m_externID;
        public int ExternID
        {
            get => m_externID;
            set
            {
                m_externID = value;
                OnPropertyChanged(nameof(ExternID));
            }
        }

        private bool m_IsEnabled = true;
        public bool IsEnabled
        {
            get => m_IsEnabled;
            set
            {
                m_IsEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        public bool AllZone => ExternID == 32767; //Int16.MaxValue;

        private ISet<int> subscribers { get; }

        /// <summary>
        /// For the all-zone a new set is built on each read, so items added to it are not kept and
        /// reach no handler; only the stored set is wired to the collection.
        /// </summary>
        public ISet<int> Subscribers => AllZone
            ? new HashSet<int>(CollectionProvider.PublicAnnouncementConfigs.Select(s => s.ID))
            : subscribers;

        #endregion

        #region Constructor

        public PublicAnnouncementZone()
        {
            // The set is given the two handlers below for additions and removals, which forward
            // each change to the owning collection's index.
            subscribers = new EventHashSet<int>(onSubscriberAdded, onSubscriberRemoved);
        }

        public PublicAnnouncementZone(BinaryReader reader) : this()
        {
            Deserialize(reader);
        }

        public PublicAnnouncementZone(DbDataReader reader) : this()
        {
            Deserialize(reader);
        }

        #endregion

        #region Private method

        /// <summary>
        /// Does nothing while the zone is not held by a PublicAnnouncementZoneCollection, since the
        /// as-cast then yields null; the same holds for the removal handler below.
        /// </summary>
        private void onSubscriberAdded(int subscriber)
        {
            (Collection as PublicAnnouncementZoneCollection)?.OnSubscriberAdded(subscriber, this);
        }

        private void onSubscriberRemoved(int subscriber)
        {
            (Collection as PublicAnnouncementZoneCollection)?.OnSubscriberRemoved(subscriber, this);
        }

        #endregion

        #region Serialization

        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);
                writer.Write(m_RadioGroupID);
                writer.Write(m_externID);
                writer.Write(IsEnabled);
                // Writes the stored set rather than Subscribers, so an all-zone writes only its
                // own members, not the expanded list.
                writer.Write(subscribers.Count);
                foreach (var subscriber in subscribers)
                {
                    writer.Write(subscriber);
                }
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);
                RadioGroupID = reader.ReadInt32();
                ExternID = reader.ReadInt32();
                IsEnabled = reader.ReadBoolean();
                // The stored set is emptied before refilling, so the stream replaces the
                // subscribers rather than merging with them.
                subscribers.Clear();
                var count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    subscribers.Add(reader.ReadInt32());
                }
            }
        }

        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                cmd.RemoveParameters();
                cmd.AddParameter("id", ID);
                cmd.AddParameter("name", Name);
                cmd.AddParameter("description", Description);
                cmd.AddParameter("radio_groupID", m_RadioGroupID);
                // Only identity, radio group and external ID are sent; IsEnabled and the
                // subscribers are not part of these parameters.
                cmd.AddParameter("extern_zone_id", m_externID);
            }
        }

        public void Deserialize(DbDataReader reader)
        {
            using (LockManager.Lock(this))
            {
                this.ID = reader.GetInt32(reader.GetOrdinal("id"));
                this.Name = reader.GetString(reader.GetOrdinal("name"));
                this.Description = reader.GetString(reader.GetOrdinal("description"));
                this.RadioGroupID = reader.GetInt32(reader.GetOrdinal("radio_groupID"));
                this.ExternID = reader.GetInt32(reader.GetOrdinal("extern_zone_id"));
            }
        }

        public override ObjectType ObjectType => ObjectType.PublicAnnouncementZone;


        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
