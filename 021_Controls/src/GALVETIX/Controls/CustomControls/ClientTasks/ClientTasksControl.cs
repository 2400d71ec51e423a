/*
 * Shows a summary of finished client tasks and opens windows that list them. Each instance
 * subscribes to the static completion event of ClientTasksProvider. When the provider retires a
 * task, the handler marks it finished or failed, appends it to the completed list (and also to the
 * failed list on failure), then announces the new counts. Two lazily built commands open a
 * non-modal CustomWindow that shows one of these live collections through
 * FinishedClientTasksControl, so tasks finishing later also appear in a window that is already
 * open.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using GALVETIX.Common.WPF.Framework.Commands;

namespace GALVETIX.Controls.CustomControls.ClientTasks
{
    /// <summary>
    /// Клаас -  элемент управления  окна задач
    /// </summary> 
    public class ClientTasksControl : Control, INotifyPropertyChanged
    {
        #region Members.

        private CollectionViewSource m_ClientTasksViewSource;
        /// <summary>
        /// Every retired task lands here, failed ones included, so this list always contains
        /// everything in m_failedTasks.
        /// </summary>
        ObservableCollection<ClientTask> m_completedTasks = new ObservableCollection<ClientTask>();
        ObservableCollection<ClientTask> m_failedTasks = new ObservableCollection<ClientTask>();
        ICommand m_ShowCompletedTasksCommand;
        ICommand m_ShowFailedTasksCommand;

        #endregion Protected Members.

        #region .ctor

        /// <summary>
        /// The static event holds each instance only weakly, so every live one records every
        /// finished task and a collected one drops its handler on the next finished task.
        /// </summary>
        public ClientTasksControl()
        {
            var weakControl = new System.WeakReference<ClientTasksControl>(this);
            // The variable is declared before the lambda is assigned so that the lambda can refer
            // to itself when it unsubscribes.
            ClientTasksProvider.AllTagsCollectionChangedDelegate handler = null;
            handler = (task, isSuccess, isFailed, result) =>
            {
                if (weakControl.TryGetTarget(out var control))
                    control.ClientTasksProvider_AllTagsCollectionChanged(task, isSuccess, isFailed, result);
                else
                    ClientTasksProvider.AllTagsCollectionChanged -= handler;
            };
            ClientTasksProvider.AllTagsCollectionChanged += handler;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Called from the provider's updateTaskUnsafe while the provider's lock is held, after the
        /// task has already been removed from AllTasks.
        /// </summary>
        private void ClientTasksProvider_AllTagsCollectionChanged(ClientTask task, bool isSuccess, bool isFailed, string result)
        {
            // Only isSuccess decides the branch. The isFailed argument is not read, so any task
            // not reported as a success is marked failed.
            if (isSuccess == true)
                task.IsFinished = true;
            else
            {
                task.IsFailed = true;
                this.FailedTasks.Add(task);
            }
            task.FinishDescription = result;

            // Added after the failed list, so a failed task appears in both collections and both
            // counts grow by one.
            this.CompletedTasks.Add(task);
            // The count properties are computed, so they must be announced by name after each
            // change. For example, with three completed tasks CompletedTasksCount becomes " (3)".
            OnPropertyChanged("CompletedTasks");
            OnPropertyChanged("CompletedTasksCount");
            OnPropertyChanged("FailedTasks");
            OnPropertyChanged("FailedTasksCount");
        }

        #endregion

        #region Properties

        public ObservableCollection<ClientTask> CompletedTasks
        {
            get { return m_completedTasks; }
            set
            {
                // Reference comparison, so assigning the same collection again raises nothing.
                if (m_completedTasks == value)
                    return;

                // Windows that are already open keep showing the collection they were given, not
                // the replacement.
                m_completedTasks = value;
                OnPropertyChanged("CompletedTasks");
                OnPropertyChanged("CompletedTasksCount");
            }
        }


        public ObservableCollection<ClientTask> FailedTasks
        {
            get { return m_failedTasks; }
            set
            {
                if (m_failedTasks == value)
                    return;

                m_failedTasks = value;
                OnPropertyChanged("FailedTasks");
                OnPropertyChanged("FailedTasksCount");
            }
        }

        /// <summary>
        /// Formatted with a leading space and parentheses so it can be appended to a caption; an
        /// empty list yields " (0)".
        /// </summary>
        public string CompletedTasksCount { get => " (" + m_completedTasks.Count.ToString() + ")"; }

        public string FailedTasksCount { get => " (" + m_failedTasks.Count.ToString() + ")"; }

        #endregion

        #region Commands

        public ICommand ShowCompletedTasksCommand
        {
            get
            {
                // Created on first access and then reused, so every binding sees the same command
                // instance.
                if (m_ShowCompletedTasksCommand == null)
                {
                    m_ShowCompletedTasksCommand = new DelegateCommand(onShowCompletedTasks);
                }
                return m_ShowCompletedTasksCommand;
            }
        }

        public ICommand ShowFailedTasksCommand
        {
            get
            {
                if (m_ShowFailedTasksCommand == null)
                {
                    m_ShowFailedTasksCommand = new DelegateCommand(onShowFailedTasks);
                }
                return m_ShowFailedTasksCommand;
            }
        }

        #endregion

        #region Prtected Methods

        /// <summary>
        /// The window receives the live collection rather than a copy, so it grows as more tasks
        /// fail. FinishedClientTasksControl rewrites the window title whenever that collection
        /// changes.
        /// </summary>
        private void onShowFailedTasks(object obj)
        {
            CustomWindow wnd = new CustomWindow(
                dialogContent: new FinishedClientTasksControl(ref this.m_failedTasks, Controls.Properties.Resources.txtTasks_FailedTasks))
            {
                Title = string.Format(Controls.Properties.Resources.txtTasks_FailedTasks, m_failedTasks.Count),
                MinHeight = 550,
                MinWidth = 450,
                Height = 550,
                Width = 450,
                SizeToContent = SizeToContent.Manual,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            // Show is non-modal, so each invocation opens another window over the same collection,
            // and all of them share that collection's default view and filter.
            wnd.Show();
        }

        private void onShowCompletedTasks(object obj)
        {
            CustomWindow wnd = new CustomWindow(
                dialogContent: new FinishedClientTasksControl(ref this.m_completedTasks, Controls.Properties.Resources.txtTasks_CompletedTasks))
            {
                Title = string.Format(Controls.Properties.Resources.txtTasks_CompletedTasks, m_completedTasks.Count),
                MinHeight = 550,
                MinWidth = 450,
                Height = 550,
                Width = 450,
                SizeToContent = SizeToContent.Manual,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            wnd.Show();
        }
        #endregion Protected Methods

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Private, so only this class raises its change notifications.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
