/*
 * Provides dialog content that lists one collection of finished tasks and filters it by caption.
 * It takes the collection owned by ClientTasksControl, puts a filter on that collection's default
 * view, and refreshes the view whenever filterText changes. The filter keeps tasks whose caption
 * contains the text, ignoring case. Changes to the collection rewrite the hosting CustomWindow's
 * title as the given title plus the count. OnApply, OnCancel and CancelCommand each close the
 * hosting window.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;

using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using GALVETIX.Controls.Properties;
using GALVETIX.Common.WPF.Framework.Commands;

namespace GALVETIX.Controls.ClientTasks
{
    public class FinishedClientTasksControl : Control, INotifyPropertyChanged, IDialogContent
    {
        private ObservableCollection<ClientTask> m_TasksCollection = new ObservableCollection<ClientTask>();
        private ICommand m_CancelCommand;
        string m_title;

        public FinishedClientTasksControl(ref ObservableCollection<ClientTask> clientTasks, string title)
        {
            // Parent is still null here, so the setter's title update does not run; the window
            // title comes from the caller until the collection changes.
            TasksCollection = clientTasks;
            m_title = title;
            // The filter goes on the default view, which every binding to this same collection
            // shares. Other views of that collection are filtered too while this control is loaded.
            var view = CollectionViewSource.GetDefaultView(TasksCollection) as CollectionView;
            view.Filter = CustomFilter;
            // Loading reinstalls the filter in case another user of the view replaced it.
            // Unloading removes it only if it is still this control's filter, so a filter set by
            // someone else is kept.
            Loaded += (s, e) => view.Filter = CustomFilter;
            Unloaded += (s, e) => { if (view.Filter == (Predicate<object>)CustomFilter) view.Filter = null; };
            // Each add to the collection refreshes the hosting window's title with the new count.
            clientTasks.CollectionChanged += ClientTasks_CollectionChanged;
        }

        #region public Properties

        public ObservableCollection<ClientTask> TasksCollection
        {
            get { return m_TasksCollection; }
            set
            {
                if (m_TasksCollection == value)
                    return;

                m_TasksCollection = value;
                OnPropertyChanged("TasksCollection");
                OnPropertyChanged("FinishedTasksCount");
                if (Parent is CustomWindow) (Parent as CustomWindow).Title = FinishedTasksCount;
            }
        }


        /// <summary>
        /// Counts every item in the collection, including ones the filter hides; five items give "
        /// (5)".
        /// </summary>
        public string FinishedTasksCount
        {
            get { return " (" + m_TasksCollection.Count.ToString() + ")"; }
        }

        /// <summary>
        /// No default value is given, so filterText starts null, which the filter treats as showing
        /// everything.
        /// </summary>
        public static DependencyProperty filterTextProperty = DependencyProperty.Register(
           "filterText", typeof(string), typeof(FinishedClientTasksControl), new PropertyMetadata(filterTextChanged));

        /// <summary>
        /// Refreshing the shared default view re-runs CustomFilter on every item.
        /// </summary>
        static void filterTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var cc = d as FinishedClientTasksControl;
             CollectionViewSource.GetDefaultView(cc.TasksCollection).Refresh();
        }

        public string filterText
        {
            get
            {
                return (string)GetValue(filterTextProperty);
            }
            set
            {
                SetValue(filterTextProperty, value);
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (m_CancelCommand == null)
                    m_CancelCommand = new DelegateCommand(onCancel);
                return m_CancelCommand;
            }
        }

        private void onCancel(object obj)
        {
            OnCancel();
        }

        #endregion public Properties

        /// <summary>
        /// Apply has nothing to save and closes the window exactly as cancel does.
        /// </summary>
        public void OnApply()
        {
            if (Parent is CustomWindow)
            {
                (Parent as CustomWindow).Close();
            }
        }

        public void OnCancel()
        {
            if (Parent is CustomWindow)
            {
                (Parent as CustomWindow).Close();
            }
        }

        #region Private methods

        /// <summary>
        /// With title "Failed" and four tasks, the window title becomes "Failed (4)".
        /// </summary>
        private void ClientTasks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Parent is CustomWindow)
            {
                (Parent as CustomWindow).Title = m_title + FinishedTasksCount;
            }
        }

        /// <summary>
        /// Items that are not ClientTask are hidden. With filterText "upl", a caption such as
        /// "Uploading file" matches because the search ignores case.
        /// </summary>
        private bool CustomFilter(object obj)
        {
            ClientTask retVal = obj as ClientTask;
            if (retVal == null)
                return false;
            else if (string.IsNullOrEmpty(filterText))
            {
                return true;
            }
            else
            {
                return retVal.Caption.IndexOf(filterText, StringComparison.OrdinalIgnoreCase) >= 0;
            }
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
