/*
 * Keeps the registry of running client tasks for the whole process through a singleton created on
 * first access. A dictionary keyed by TaskId, guarded by a lock on itself, answers lookups from
 * any thread. The observable AllTasks collection and the TasksCount dependency property are
 * changed only on the dispatcher thread, where UI bindings read them. AddTask registers a task and
 * shows a bubble. UpdateTask removes the task from both stores and raises the static event that
 * ClientTasksControl instances use to file it as completed or failed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;

using GALVETIX.Controls.Bubbles; using GALVETIX.Controls.CustomControls.Bubbles;
using GALVETIX.Lock;
using GALVETIX.Common.Helpers.UIHelpers;
using System.Windows.Threading;
using GALVETIX.Logger;
using System.Collections.ObjectModel;

namespace GALVETIX.Controls.ClientTasks
{
    public class ClientTasksProvider : DependencyObject
    {
        public delegate void AllTagsCollectionChangedDelegate(ClientTask task, bool isSuccess, bool isFailed, string result);
        /// <summary>
        /// Raised on the dispatcher thread while the manager lock is held, so handlers run before
        /// TasksCount is recalculated.
        /// </summary>
        public static event AllTagsCollectionChangedDelegate AllTagsCollectionChanged;

        /// <summary>
        /// Holds the running task count as text, starting at "0".
        /// </summary>
        public static DependencyProperty TasksCountProperty = DependencyProperty.Register(
            "TasksCount", typeof(string), typeof(ClientTasksProvider), new PropertyMetadata("0"));

        public ObservableCollection<ClientTask> AllTasks { get; } = new ObservableCollection<ClientTask>();
        private static ClientTasksProvider s_instance;
        private object m_managerLockObject = new object();
        private Dictionary<int, ClientTask> m_dicAllTasks = new Dictionary<int, ClientTask>();

        private ClientTasksProvider()
        {
        }

        public static ClientTasksProvider Instance
        {
            get { return s_instance ?? (s_instance = new ClientTasksProvider()); }
        }

        public string TasksCount
        {
            get { return (string)GetValue(TasksCountProperty); }
            set { SetValue(TasksCountProperty, value); }
        }

        public void Start()
        {

        }

        public void Stop()
        {

        }

        /// <summary>
        /// A task whose TaskId is already registered is ignored entirely: it is not added to
        /// AllTasks and gets no bubble.
        /// </summary>
        public void AddTask(ClientTask task)
        {
            lock (m_dicAllTasks)
            {
                if (m_dicAllTasks.ContainsKey(task.TaskId))
                    return;

                m_dicAllTasks.Add(task.TaskId, task);
            }
            // Calls from other threads are marshalled to the dispatcher at Send priority; a
            // dispatcher-thread caller adds directly.
            if (Thread.CurrentThread != Application.Current.Dispatcher.Thread)
            {
                SyncContextExtensions.InvokeInDispatcherThread(() => { addTaskUnsafe(task); }, DispatcherPriority.Send);
            }
            else
            {
                addTaskUnsafe(task);
            }

            // The bubble is pushed on the calling thread, after the task is in AllTasks.
            BubblesProvider.Instance.PushBubble(new Bubble(task.TaskId, task.Caption, task.StartTime));

        }

        /// <summary>
        /// A null task or an id no longer registered returns early, so each registered task raises
        /// the completion event at most once.
        /// </summary>
        public void UpdateTask(ClientTask task, bool isSuccess, bool isFailed, string result)
        {
            if (task == null)
                return;

            lock (m_dicAllTasks)
            {
                if (!m_dicAllTasks.ContainsKey(task.TaskId))
                    return;

                m_dicAllTasks.Remove(task.TaskId);
            }
            if (Thread.CurrentThread != Application.Current?.Dispatcher.Thread)
            {
                SyncContextExtensions.InvokeInDispatcherThread(() => { updateTaskUnsafe(task, isSuccess, isFailed, result); }, DispatcherPriority.Send);
            }
            else
            {
                updateTaskUnsafe(task, isSuccess, isFailed, result);
            }
        }

        /// <summary>
        /// Expects to run on the dispatcher thread, because it changes a bound collection and a
        /// dependency property.
        /// </summary>
        private void addTaskUnsafe(ClientTask task)
        {
            using (LockManager.Lock(m_managerLockObject))
            {
                AllTasks.Add(task);
                TasksCount = AllTasks.Count.ToString();
            }

        }

        private void updateTaskUnsafe(ClientTask task, bool isSuccess, bool isFailed, string result)
        {
            using (LockManager.Lock(m_managerLockObject))
            {
                AllTasks.Remove(task);
                // After the removal; for example, with three running tasks, updating one raises
                // the event and then sets TasksCount to "2".
                AllTagsCollectionChanged?.Invoke(task, isSuccess, isFailed, result);
                TasksCount = AllTasks.Count.ToString();
            }
        }

        /// <summary>
        /// Cleared tasks raise no completion event, and a later UpdateTask for any of them returns
        /// early because its id is gone.
        /// </summary>
        public void ClearTasks()
        {
            lock (m_dicAllTasks)
            {
                m_dicAllTasks.Clear();
            }
            // AllTasks is bound by the UI, so it is cleared on the dispatcher like the adds.
            SyncContextExtensions.InvokeInDispatcherThread(() =>
            {
                using (LockManager.Lock(m_managerLockObject))
                {
                    AllTasks.Clear();
                    TasksCount = AllTasks.Count.ToString();
                }
            }, DispatcherPriority.Send);
        }

        /// <summary>
        /// Возвращает ссылку на задачу с указанным Id, иначе null. Поиск осуществляется только по активным задачам.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ClientTask FindTaskById(int id)
        {
            lock (m_dicAllTasks)
            {
                // Returns the registered instance itself, so callers can change its properties and
                // bound views will see the change.
                if (m_dicAllTasks.ContainsKey(id))
                    return m_dicAllTasks[id];
                else
                    return null;
            }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion INotifyPropertyChanged
    }
}
