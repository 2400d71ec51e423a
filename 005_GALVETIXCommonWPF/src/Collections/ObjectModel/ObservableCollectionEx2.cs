/*
 * Lets callers pause CollectionChanged: while muted, edits still change the list but only record
 * that something changed, and unmuting raises one Reset if anything did.
 */
using System.Collections.ObjectModel;
using System.Threading;

namespace GALVETIX.Common.WPF.Collections.ObjectModel
{
    /// <summary>
    /// Коллекция, с возможностью отключения обработчика CollectionChanged
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ObservableCollectionEx2<T> : ObservableCollection<T>
    {
        private int mute;
        private bool haveChanges;

        /// <summary>
        /// Muting is a flag, not a count, so a single unmute undoes any number of mutes.
        /// </summary>
        public void MuteCollectionChanged()
        {
            if (mute == 1)
                return;

            Interlocked.Exchange(ref mute, 1);
        }

        public void UnMuteCollectionChanged()
        {
            if (mute == 0)
                return;

            Interlocked.Exchange(ref mute, 0);

            if (!haveChanges)
                return;

            haveChanges = false;
            // One Reset stands for all muted edits, since their individual details were dropped.
            OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (mute == 1)
            {
                haveChanges = true;
                return;
            }

            base.OnCollectionChanged(e);
        }
    }
}
