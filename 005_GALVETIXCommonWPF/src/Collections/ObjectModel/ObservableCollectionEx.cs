/*
 * Subscribes to PropertyChanged of every item it holds and re-raises each item's notification as
 * the collection's own PropertyChanged. Subscriptions are tracked in OnCollectionChanged from each
 * change's OldItems and NewItems. ClearItems is handled separately because a Reset carries no old
 * items.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace GALVETIX.Common.WPF.Collections.ObjectModel
{
    /// <summary>
    /// Расширенная коллекция по наблюдению за элементами, не только за самой коллекцией
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ObservableCollectionEx<T> : ObservableCollection<T>
        where T : INotifyPropertyChanged
    {
        /// <summary>
        /// Unsubscribing before subscribing means a Move, which lists the same item as both old and
        /// new, ends with exactly one subscription.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            Unsubscribe(e.OldItems);
            Subscribe(e.NewItems);
            base.OnCollectionChanged(e);
        }

        public ObservableCollectionEx() { }

        /// <summary>
        /// Items are added one at a time so each passes through OnCollectionChanged and gets
        /// subscribed.
        /// </summary>
        public ObservableCollectionEx(IEnumerable<T> collection)
        {
            foreach (T item in collection)
            {
                Add(item);
            }
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                item.PropertyChanged -= ContainedElementChanged;
            }
            base.ClearItems();
        }

        private void Subscribe(IList list)
        {
            if (list != null)
            {
                foreach (T item in list)
                {
                    item.PropertyChanged += ContainedElementChanged;
                }
            }
        }

        private void Unsubscribe(IList list)
        {
            if (list != null)
            {
                foreach (T item in list)
                {
                    item.PropertyChanged -= ContainedElementChanged;
                }
            }
        }

        /// <summary>
        /// The forwarded args keep the item's property name, so listeners on the collection see
        /// item property names rather than collection ones.
        /// </summary>
        public virtual void ContainedElementChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e);
        }
    }
}
