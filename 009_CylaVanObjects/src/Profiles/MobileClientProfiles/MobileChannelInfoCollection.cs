/*
 * Keeps mobile channels in an ordered list and, on demand, builds a key index over them plus a
 * cached reference to the first default channel. The index is a HashSet that uses the channel key
 * comparer. Every method that changes the list first calls clearIndexes. Every keyed read
 * (DefaultChannel, KeyExists, FindKey, IsKeyOverlapped) calls createIndexes when the m_indexed
 * flag is false, so the index is rebuilt at most once per batch of changes. Positional and
 * predicate operations, including Contains and IndexOf, go straight to the list and use full
 * channel equality rather than the key.
 */
namespace CylaVan.Objects.Profiles.MobileClientProfiles {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using BelneLin.Common;

    /// <summary>
    /// Channel info collection
    /// </summary>
    public class MobileChannelInfoCollection : ICollection<MobileChannelInfo>, IList<MobileChannelInfo> {
        private List<MobileChannelInfo> m_innerList = new List<MobileChannelInfo>();
        /// <summary>
        /// Key index. It compares only SystemId, SiteId and GroupId, so a later channel whose key
        /// is already present is not added.
        /// </summary>
        private HashSet<MobileChannelInfo.IChannelKey> m_index = new HashSet<MobileChannelInfo.IChannelKey>(MobileChannelInfo.KeyEqualityComparer.Instance);

        //cached values
        private bool m_indexed;  // if true then m_index is valid
        /// <summary>
        /// First channel in list order with IsDefault set, or null if there is none; valid only
        /// while m_indexed is true.
        /// </summary>
        private MobileChannelInfo m_default;

        public MobileChannelInfo this[int index] {
            get { return m_innerList[index]; }
            set {
                // The old channel's key and default flag may no longer apply after the
                // replacement, so the cached index is dropped.
                clearIndexes();
                m_innerList[index] = value;
            }
        }

        /// <summary>
        /// Count
        /// </summary>
        public int Count {
            get { return m_innerList.Count; }
        }

        /// <summary>
        /// Is read-only
        /// </summary>
        public bool IsReadOnly {
            get { return false; }
        }

        /// <summary>
        /// Add item
        /// </summary>
        /// <param name="item">Item</param>
        public void Add(MobileChannelInfo item) {
            clearIndexes();
            m_innerList.Add(item);
        }

        public void AddRange(IEnumerable<MobileChannelInfo> collection) {
            clearIndexes();
            m_innerList.AddRange(collection);
        }

        /// <summary>
        /// Clear
        /// </summary>
        public void Clear() {
            clearIndexes();
            m_innerList.Clear();
        }

        /// <summary>
        /// Contains
        /// </summary>
        /// <param name="item">Item</param>
        /// <returns>Found result</returns>
        public bool Contains(MobileChannelInfo item) {
            // Searches with the channel's IEquatable Equals, so every property must match, not
            // just the key.
            return m_innerList.Contains(item);
        }

        public void CopyTo(MobileChannelInfo[] array, int arrayIndex) {
            m_innerList.CopyTo(array, arrayIndex);
        }

        public IEnumerator<MobileChannelInfo> GetEnumerator() {
            return m_innerList.GetEnumerator();
        }

        public int IndexOf(MobileChannelInfo item) {
            return m_innerList.IndexOf(item);
        }

        public void Insert(int index, MobileChannelInfo item) {
            clearIndexes();
            m_innerList.Insert(index, item);
        }

        /// <summary>
        /// Remove
        /// </summary>
        public bool Remove(MobileChannelInfo item) {
            clearIndexes();
            return m_innerList.Remove(item);
        }

        public void RemoveAt(int index) {
            clearIndexes();
            m_innerList.RemoveAt(index);
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return m_innerList.GetEnumerator();
        }

        public MobileChannelInfo Find(Predicate<MobileChannelInfo> match) {
            return m_innerList.Find(match);
        }

        public bool Exists(Predicate<MobileChannelInfo> match) {
            return m_innerList.Exists(match);
        }

        public void ForEach(Action<MobileChannelInfo> action) {
            m_innerList.ForEach(action);
        }

        /// <summary>
        /// Drops the index and the cached default without rebuilding them; the next keyed read
        /// rebuilds both.
        /// </summary>
        private void clearIndexes() {
            m_indexed = false;
            m_index.Clear();
            m_default = null;
        }

        /// <summary>
        /// Lazy creation of indexes
        /// </summary>
        private void createIndexes() {
            // Starts from an empty set so that entries from earlier list contents cannot survive.
            clearIndexes();

            foreach (var channel in m_innerList) {
                // HashSet.Add ignores a channel whose key is already present, so FindKey returns
                // the first channel with a given key. For example, channels A and B with the same
                // SystemId, SiteId and GroupId leave only A in the index.
                m_index.Add(channel);
                // Only the first default is kept, even when several channels have IsDefault set.
                if (channel.IsDefault && m_default == null) {
                    m_default = channel;
                }
            }

            m_indexed = true;
        }

        /// <summary>
        /// Default channel
        /// </summary>
        public MobileChannelInfo DefaultChannel {
            get {
                if (!m_indexed) {
                    createIndexes();
                }
                return m_default;
            }
        }

        /// <summary>
        /// Key exist in collection
        /// </summary>
        /// <param name="systemId">SystemId</param>
        /// <param name="siteId">SiteId</param>
        /// <param name="groupId">GroupId</param>
        /// <returns>Found result</returns>
        public bool KeyExists(Guid systemId, int siteId, int groupId) {
            // A temporary ChannelKey carries the three values and its precomputed hash into the
            // set lookup.
            return KeyExists(new MobileChannelInfo.ChannelKey(systemId, siteId, groupId));
        }

        /// <summary>
        /// Key exist in collection
        /// </summary>
        /// <param name="key">Channel key</param>
        /// <returns>Found result</returns>
        public bool KeyExists(MobileChannelInfo.IChannelKey key) {
            if (!m_indexed) {
                createIndexes();
            }
            return m_index.Contains(key);
        }

        /// <summary>
        /// Find by Key
        /// </summary>
        /// <param name="systemId">SystemId</param>
        /// <param name="siteId">SiteId</param>
        /// <param name="groupId">GroupId</param>
        /// <returns>Found channel or default</returns>
        public MobileChannelInfo FindKey(Guid systemId, int siteId, int groupId) {
            return FindKey(new MobileChannelInfo.ChannelKey(systemId, siteId, groupId));
        }

        /// <summary>
        /// Find by Key
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns>Found channel or default</returns>
        public MobileChannelInfo FindKey(MobileChannelInfo.IChannelKey key) {
            if (!m_indexed) {
                createIndexes();
            }
            // TryGetValue returns the stored element. Only channels from m_innerList are put into
            // the index, so the cast to MobileChannelInfo holds.
            if (m_index.TryGetValue(key, out var index)) {
                return (MobileChannelInfo)index;
            }
            // Null when no channel has this key.
            return null;
        }

        /// <summary>
        /// Check other collection for key intersection
        /// </summary>
        /// <param name="other">Other collection</param>
        /// <returns>Overlapped flag</returns>
        public bool IsKeyOverlapped(MobileChannelInfoCollection other) {
            if (!m_indexed) {
                createIndexes();
            }
            // The private fields of other are reachable because it is the same class; both indexes
            // are built before the comparison.
            if (!other.m_indexed) {
                other.createIndexes();
            }
            // Overlaps uses this set's comparer, so true means at least one channel key appears in
            // both collections; an empty collection overlaps nothing.
            return m_index.Overlaps(other.m_index);
        }
    }
}
