/*
 * Keeps one shared, observable list of bubbles that any thread can add to. Calls made off the
 * application's dispatcher thread are forwarded to that thread, and each add runs under a lock on
 * a private object.
 */
using GALVETIX.Common.Helpers.UIHelpers;
using GALVETIX.Controls.Bubbles;
using GALVETIX.Lock;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;

namespace GALVETIX.Controls.ClientTasks
{
    public class BubblesProvider : DependencyObject
    {
        private static BubblesProvider s_instance;
        /// <summary>
        /// Текущий экземпляр менеджера пузырей
        /// </summary>
        public static BubblesProvider Instance
        {
            // Created on the first read of Instance; later reads return the same object.
            get { return s_instance ?? (s_instance = new BubblesProvider()); }
        }
        public ObservableCollection<IBubble> AllBubbles { get; } = new ObservableCollection<IBubble>();
        private object m_managerLockObject = new object();
        public void PushBubble(IBubble bubble)
        {
            // A WPF-bound ObservableCollection must be changed on the dispatcher thread, so calls
            // from other threads are handed over at Send, the highest dispatcher priority.
            if (System.Threading.Thread.CurrentThread != Application.Current.Dispatcher.Thread)
            {
                SyncContextExtensions.InvokeInDispatcherThread(() =>
                {
                    addBubble(bubble);
                }, DispatcherPriority.Send);
            }
            else
            {
                addBubble(bubble);
            }
        }

        private void addBubble(IBubble bubble)
        {
            using (Lock.LockManager.LockItem l = Lock.LockManager.Lock(m_managerLockObject))
            {
                AllBubbles.Add(bubble);
            }
        }
    }
}
