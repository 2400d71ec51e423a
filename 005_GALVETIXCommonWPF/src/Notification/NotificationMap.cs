/*
 * Keeps a list of notifications for each UI object so they can be hidden together later. Add
 * appends to the object's list, and TryRemove drops one entry. TryHide hides and forgets
 * everything for one object, and HideAll does the same for every object. A key exists only while
 * its list has at least one entry.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using DevExpress.Mvvm;

namespace GALVETIX.Common.WPF.Notification
{
    public class NotificationMap
    {
        /// <summary>
        /// Adding the same notification twice stores it twice, and TryRemove then removes only the
        /// first occurrence.
        /// </summary>
        readonly Dictionary<DependencyObject, List<INotification>> m_map = new Dictionary<DependencyObject, List<INotification>>();
        public NotificationMap()
        {

        }

        public void Add(DependencyObject obj, INotification n)
        {
            if (m_map.ContainsKey(obj))
            {
                m_map[obj].Add(n);
            }
            else
            {
                m_map.Add(obj, new List<INotification>() { n });
            }
        }

        public void TryRemove(DependencyObject obj, INotification n)
        {
            if (m_map.ContainsKey(obj))
            {
                m_map[obj].Remove(n);
                // Removing the emptied key keeps the rule that every key holds a non-empty list.
                if (!m_map[obj].Any())
                {
                    m_map.Remove(obj);
                }
            }
        }

        public void TryHide(DependencyObject source)
        {
            if (m_map.ContainsKey(source))
            {
                m_map[source].ForEach(x =>
                {
                    x.Hide();
                });
                m_map[source].Clear();
                m_map.Remove(source);
            }
        }

        public void HideAll()
        {
            foreach (var listN in m_map.Values)
            {
                // Reverse works in place, so within each object the most recently added
                // notification is hidden first; the lists are discarded right after.
                listN.Reverse();
                foreach (var n in listN)
                {
                    n.Hide();
                }
            }
            m_map.Clear();
        }
    }
}
