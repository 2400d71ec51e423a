/*
 * Keeps the process-wide list of running client tasks behind the lazily created Instance. AddTask
 * and UpdateTask first record or drop the task id in a dictionary under a lock, which rejects
 * duplicate adds and repeated updates. They then change the bindable AllTasks collection and the
 * TasksCount text on the application dispatcher thread. Retiring a task raises the static
 * AllTagsCollectionChanged event, through which each ClientTasksControl records the finished task.
 * The expected order is one add, then one update; an update for an unknown id is ignored.
 */
using GALVETIX.Lock;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows;

namespace GALVETIX.Controls.CustomControls.ClientTasks
{
    public class ClientTasksProvider : DependencyObject
    {
        /// <summary>
        /// The arguments are the retired task, two outcome flags and the result text.
        /// </summary>
        public delegate void AllTagsCollectionChangedDelegate(ClientTask task, bool isSuccess, bool isFailed, string result);

        /// <summary>
        /// Static, so subscribers receive completions without holding a reference to the instance;
        /// a subscriber that never unsubscribes stays reachable from the event.
        /// </summary>
        public static event AllTagsCollectionChangedDelegate AllTagsCollectionChanged;
        /// <summary>
        /// The count is stored as a string, starting at "0", so it can be bound directly as text.
        /// </summary>
        public static DependencyProperty TasksCountProperty = DependencyProperty.Register("TasksCount", typeof(string), typeof(ClientTasksProvider), new PropertyMetadata("0"));

        #region Fields
        static ClientTasksProvider s_instance;
        #endregion
        #region private fields
        /// <summary>
        /// Tracks the same tasks by id but is updated on the calling thread before the dispatcher
        /// work, so duplicate checks never wait for the UI thread.
        /// </summary>
        Dictionary<int, ClientTask> m_dicAllTasks = new Dictionary<int, ClientTask>();

        /// <summary>
        /// Данные для блокировки  списка <see cref="AllTasks"/> и <see cref="m_dicAllTasks"/>.
        /// </summary>
        private object m_managerLockObject = new object();
        #endregion
        #region Properties

        /// <summary>
        /// Список всех задач
        /// </summary>
        public ObservableCollection<ClientTask> AllTasks { get; } = new ObservableCollection<ClientTask>();


        public string TasksCount
        {
            get { return (string)GetValue(TasksCountProperty); }
            set { SetValue(TasksCountProperty, value); }
        }

        #endregion

        #region .ctor
        private ClientTasksProvider()
        {
        }
        #endregion
        #region public methods
        public static ClientTasksProvider Instance
        {
            get
            {
                // The instance is created on first access; this null-coalescing assignment is not
                // locked.
                return s_instance ?? (s_instance = new ClientTasksProvider());
            }
        }
        public void Start()
        {
        }


        public void Stop()
        {
        }

        /// <summary>
        /// Добавляет задачу <see cref="ClientTask"/>
        /// </summary>
        /// <param name="task">Экземпляр задачи</param> 
        public void AddTask(ClientTask task)
        {
            lock (m_managerLockObject)
            {
                // A second add with the same id returns before the collection or the bubble is
                // touched.
                if (m_dicAllTasks.ContainsKey(task.TaskId))
                    return;

                m_dicAllTasks.Add(task.TaskId, task);
            }

            // AllTasks is bound to the UI, so it is changed on the dispatcher thread. Invoke
            // blocks the caller until the add has run.
            if (Thread.CurrentThread != Application.Current.Dispatcher.Thread)
                Application.Current.Dispatcher.Invoke(() => addTaskUnsafe(task));
            else
                addTaskUnsafe(task);

            // The bubble is pushed from the caller's thread after AllTasks already holds the task.
            BubblesProvider.Instance.PushBubble(new Bubbles.Bubble(task.TaskId, task.Caption, task.StartTime));
        }

        /// <summary>
        /// Обновляет задачу <see cref="ClientTask"/>
        /// </summary>
        /// <param name="task">Экземпляр обновляемой задачи</param>
        /// <param name="isSuccess">Признак того, что загрузка успешно завершена</param>
        /// <param name="isFailed">Признак того, что загрузка завершена с ошибкой</param>
        /// <param name="result">Результат выполнения задачи</param>
        public void UpdateTask(ClientTask task, bool isSuccess, bool isFailed, string result)
        {
            if (task == null)
                return;

            lock (m_managerLockObject)
            {
                // Makes each task retire only once: a second update, or an update for a task that
                // was never added, finds no id and returns.
                if (!m_dicAllTasks.ContainsKey(task.TaskId))
                    return;

                m_dicAllTasks.Remove(task.TaskId);
            }

            // If Application.Current is null, the comparison is true and the null-conditional
            // Invoke does nothing. The dictionary entry is then gone, but AllTasks and the event
            // are left untouched.
            if (Thread.CurrentThread != Application.Current?.Dispatcher.Thread)
                Application.Current?.Dispatcher.Invoke(() => updateTaskUnsafe(task, isSuccess, isFailed, result));
            else
                updateTaskUnsafe(task, isSuccess, isFailed, result);
        }

        /// <summary> 
        /// Удаляет все задачи
        /// </summary>
        public void ClearTasks()
        {
            lock (m_managerLockObject)
            {
                // Cleared tasks are not reported through AllTagsCollectionChanged, so no control
                // records them as finished.
                m_dicAllTasks.Clear();
            }

            var dispatcher = Application.Current?.Dispatcher;
            // When there is no application dispatcher, the clear runs on the calling thread.
            if (dispatcher != null && !dispatcher.CheckAccess())
                dispatcher.Invoke(() => clearTasksUnsafe());
            else
                clearTasksUnsafe();
        }

        /// <summary> 
        /// Ищет задачу по идентификатору
        /// </summary>
        /// <param name="id">Идентификатор задачи</param>
        /// <return>Искомая задача<see cref="ClientTask"/>,  в случае отсутствия задачи <c>null</c></return>
        public ClientTask FindTaskById(int id)
        {
            lock (m_managerLockObject)
            {
                // Returns only tasks that were added and not yet updated or cleared; otherwise it
                // returns null.
                if (m_dicAllTasks.ContainsKey(id))
                    return m_dicAllTasks[id];
                return null;
            }
        }
        #endregion

        #region private methods

        private void clearTasksUnsafe()
        {
            // Locks the same object as the public methods and holds it across both the collection
            // change and the count update.
            using (LockManager.LockItem lm = LockManager.Lock(this.m_managerLockObject))
            {
                this.AllTasks.Clear();
                this.TasksCount = AllTasks.Count.ToString();
            }
        }

        private void addTaskUnsafe(ClientTask task)
        {
            
            using (LockManager.LockItem lm = LockManager.Lock(this.m_managerLockObject))
            {
                AllTasks.Add(task);
                this.TasksCount = AllTasks.Count.ToString();
            }
            
        }

        private void updateTaskUnsafe(ClientTask task, bool isSuccess, bool isFailed, string result)
        {
            
            using (LockManager.LockItem lm = LockManager.Lock(this.m_managerLockObject))
            {
                // Remove matches by reference, because ClientTask does not override Equals. The
                // caller must pass the instance that was added, for example one obtained from
                // FindTaskById; a different object with the same id leaves AllTasks unchanged.
                AllTasks.Remove(task);
                // Subscribers run inside the lock and before TasksCount is refreshed. For example,
                // going from three tasks to two, AllTasks.Count is already 2 during the event
                // while TasksCount still reads "3".
                AllTagsCollectionChanged?.Invoke(task, isSuccess, isFailed, result);
                this.TasksCount = AllTasks.Count.ToString();
            }
            
        }

        #endregion
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
