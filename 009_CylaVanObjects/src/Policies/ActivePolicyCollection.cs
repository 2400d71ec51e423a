/*
 * Keeps the active policy entries and a separate list of recently removed ones, so lookups can
 * still reach an entry after it has been deleted. Collection change events keep the two lists
 * apart: a deletion copies the entry into the removed list, and re-adding the same policy and
 * device pair drops it again. Callers choose per lookup whether removed entries take part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CylaVan.Objects.Devices;
using BelneLin.Common;

namespace CylaVan.Objects.Policies
{
    public class ActivePolicyCollection : ObjectCollectionBase<ActivePolicyInfo>
    {
        /// <summary>
        /// Receives entries only from OnCollectionChanged. It is created with a limit argument of
        /// 10 and is emptied whenever the live collection is cleared.
        /// </summary>
        private LimitedList<ActivePolicyInfo> m_deletedActivePolicies = new LimitedList<ActivePolicyInfo>(10);

        /// <summary>
        /// Does a linear scan in enumeration order and returns a new list, which is empty when no
        /// entry has this device's ID. A null device throws on the first entry.
        /// </summary>
        public List<ActivePolicyInfo> GetDevicePolicies(Device device)
        {
            var items = new List<ActivePolicyInfo>();
            foreach (var policy in this)
            {
                if (policy.DeviceID.Equals(device.ID))
                    items.Add(policy);
            }

            return items;
        }

        protected override void OnCollectionChanged(BindableCollectionEventArgs2<int, ActivePolicyInfo> e)
        {
            switch (e.Action)
            {
                case ChangeAction.Added:
                    // Removes every stored copy for the same policy ID and device ID. A policy
                    // re-added to a device then cannot also turn up from the removed list.
                    m_deletedActivePolicies.RemoveAll(p => p.Policy.ID == e.ChangedObject.Policy.ID && p.DeviceID == e.ChangedObject.DeviceID);
                    break;

                case ChangeAction.Deleted:
                    m_deletedActivePolicies.Add(e.ChangedObject);
                    break;

                case ChangeAction.Cleared:
                    m_deletedActivePolicies.Clear();
                    break;
            }

            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Live entries are checked first. The deleted list is searched only when nothing live
        /// matches and includeDeleted is true.
        /// </summary>
        public ActivePolicyInfo Find(Predicate<ActivePolicyInfo> predicate, bool includeDeleted)
        {
            ActivePolicyInfo policy = Find(predicate);
            // The removed entries are searched in the order they were added, so the first match
            // wins. The predicate may therefore run twice over a policy, once on the live set and
            // once on the removed set.
            return policy ?? (includeDeleted ? m_deletedActivePolicies.FirstOrDefault(p_ => predicate(p_)) : null);
        }
    }
}
