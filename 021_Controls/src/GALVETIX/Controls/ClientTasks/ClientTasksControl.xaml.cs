/*
 * Gathers finished tasks into two lists, completed and failed, and opens a window listing either
 * one. Each instance subscribes to the static ClientTasksProvider.AllTagsCollectionChanged event,
 * which the provider raises on the dispatcher when a task is updated. The handler marks the task,
 * appends it to one list and raises notifications for the list and its count string. The two
 * commands wrap the control's own collection in a FinishedClientTasksControl, so an open window
 * keeps showing tasks added later.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using GALVETIX.Controls.Properties;
using Microsoft.Win32;
using System.Windows.Interactivity;
using GALVETIX.Common.WPF.Framework.Commands;

namespace GALVETIX.Controls.ClientTasks
{
    public class ClientTasksControl : Control, INotifyPropertyChanged
    {
        CollectionViewSource m_ClientTasksViewSource;
        /// <summary>
        /// Each control has its own lists, and every live control receives every finished task, so
        /// two controls hold the same task objects.
        /// </summary>
        private ObservableCollection<ClientTask> m_completedTasks = new ObservableCollection<ClientTask>();
        private ObservableCollection<ClientTask> m_failedTasks = new ObservableCollection<ClientTask>();
        ICommand m_ShowCompletedTasksCommand, m_ShowFailedTasksCommand;

        public ClientTasksControl()
        {
            // The event is static, so its handler holds this control only weakly. Each live control
            // receives every finished task into its own lists; once a control is collected, its
            // handler removes itself on the next finished task.
            var weakControl = new WeakReference<ClientTasksControl>(this);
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

        /// <summary>
        /// Only isSuccess picks the list; isFailed is not read. For example, isSuccess false with
        /// isFailed false still sets IsFailed and goes to the failed list.
        /// </summary>
        private void ClientTasksProvider_AllTagsCollectionChanged(ClientTask task, bool isSuccess, bool isFailed, string result)
        {
            if (isSuccess)
            {
                task.IsFinished = true;
                CompletedTasks.Add(task);
            }
            else
            {
                task.IsFailed = true;
                FailedTasks.Add(task);
            }
            // Set after the task is added to a list, so views already showing it update through
            // the task's own PropertyChanged.
            task.FinishDescription = result;
            // The collections are the same instances, but raising these names makes bindings
            // re-read the count strings, which are computed and raise nothing themselves.
            OnPropertyChanged("CompletedTasks");
            OnPropertyChanged("CompletedTasksCount");
            OnPropertyChanged("FailedTasks");
            OnPropertyChanged("FailedTasksCount");
        }

        #region public Properties
        public ObservableCollection<ClientTask> CompletedTasks
        {
            get { return m_completedTasks; }
            set
            {
                // Reference comparison: assigning the collection already held raises no
                // notifications.
                if (m_completedTasks == value)
                    return;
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
        /// With three completed tasks this returns " (3)", with the leading space and parentheses
        /// meant to follow a label.
        /// </summary>
        public string CompletedTasksCount
        {
            get { return " (" + m_completedTasks.Count.ToString() + ")"; }
        }

        public string FailedTasksCount
        {
            get { return " (" + m_failedTasks.Count.ToString() + ")"; }
        }


        /// <summary>
        /// Created on first read and reused, so every binding gets the same command instance.
        /// </summary>
        public ICommand ShowCompletedTasksCommand
        {
            get
            {
                if (m_ShowCompletedTasksCommand == null)
                    m_ShowCompletedTasksCommand = new DelegateCommand(onShowCompletedTasks);
                return m_ShowCompletedTasksCommand;
            }
        }

        public ICommand ShowFailedTasksCommand
        {
            get
            {
                if (m_ShowFailedTasksCommand == null)
                    m_ShowFailedTasksCommand = new DelegateCommand(onShowFailedTasks);
                return m_ShowFailedTasksCommand;
            }
        }

        #endregion public Properties      

        #region Private methods

        private void onShowFailedTasks(object obj)
        {
            // The field is passed by ref and the dialog content stores that same collection, so
            // tasks added while the window is open appear in it.
            CustomWindow dlg = new CustomWindow(new FinishedClientTasksControl(ref m_failedTasks, Properties.Resources.txtTasks_FailedTasks));
            // The resource string is a format string that receives the current count as its first
            // argument.
            dlg.Title = string.Format(Properties.Resources.txtTasks_FailedTasks, m_failedTasks.Count);
            dlg.MinHeight = 550;
            dlg.MinWidth = 450;
            dlg.Height = 550;
            dlg.Width = 450;
            // Manual sizing keeps the fixed 450 by 550 size instead of sizing the window to its
            // content.
            dlg.SizeToContent = SizeToContent.Manual;
            // Window.GetWindow returns null when the control is not hosted in a window, leaving
            // the dialog without an owner.
            dlg.Owner = Window.GetWindow(this);
            dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Show is non-modal, so several of these windows can be open at once.
            dlg.Show();
        }

        private void onShowCompletedTasks(object obj)
        {
            CustomWindow dlg = new CustomWindow(new FinishedClientTasksControl(ref m_completedTasks, Properties.Resources.txtTasks_CompletedTasks));
            dlg.Title = string.Format(Properties.Resources.txtTasks_CompletedTasks, m_completedTasks.Count);
            dlg.MinHeight = 550;
            dlg.MinWidth = 450;
            dlg.Height = 550;
            dlg.Width = 450;
            dlg.SizeToContent = SizeToContent.Manual;
            dlg.Owner = Window.GetWindow(this);
            dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            dlg.Show();
        }

        #endregion Private methods

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion INotifyPropertyChanged
    }
}
