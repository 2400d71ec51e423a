/*
 * Lists one collection of finished client tasks inside a CustomWindow and offers a
 * case-insensitive caption filter. The constructor installs CustomFilter on the collection's
 * default view and keeps it in place across Loaded and Unloaded. Changing filterText refreshes
 * that view so the filter runs again. Each change to the collection rewrites the host window title
 * as the given title followed by the item count, and the cancel command or either dialog method
 * closes the host window.
 */
using GALVETIX.Common.WPF.Framework.Commands;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace GALVETIX.Controls.CustomControls.ClientTasks
{
    public class FinishedClientTasksControl : Control, INotifyPropertyChanged, IDialogContent
    {
        #region .ctor
        /// <summary>
        /// The ref only passes the caller's variable. The control keeps the collection reference,
        /// so items added later appear here, but a later replacement of the caller's field is not
        /// seen.
        /// </summary>
        public FinishedClientTasksControl(ref System.Collections.ObjectModel.ObservableCollection<ClientTask> clientTasks, string title)
        {
            TasksCollection = clientTasks;
            m_title = title;
            // GetDefaultView returns one view per collection. This filter therefore applies to
            // every control bound to that collection's default view, including other windows
            // opened on it, while this control is loaded.
            CollectionView view = CollectionViewSource.GetDefaultView(TasksCollection) as CollectionView;
            view.Filter = CustomFilter;
            // Reinstalled on each load, because another instance unloading may have cleared it.
            Loaded += (s, e) => view.Filter = CustomFilter;
            // Clears the filter only while this control's filter is still set. Delegate equality
            // compares target and method, so a filter installed by another instance is left alone.
            Unloaded += (s, e) => { if (view.Filter == (Predicate<object>)CustomFilter) view.Filter = null; };
            // The handler only retitles the host window; the list itself updates through the
            // binding.
            clientTasks.CollectionChanged += ClientTasks_CollectionChanged;
        }
        #endregion
        #region Properties
        public System.Collections.ObjectModel.ObservableCollection<ClientTask> TasksCollection
        {
            get { return m_TasksCollection; }
            set
            {
                if (m_TasksCollection == value)
                    return;

                m_TasksCollection = value;
                OnPropertyChanged("TasksCollection");
                OnPropertyChanged("FinishedTasksCount");
                // When this runs from the constructor the control has no parent yet, so no title
                // is set at that point.
                if (this.Parent is CustomWindow)
                    ((this.Parent as CustomWindow).Title = FinishedTasksCount);
            }
        }
        /// <summary>
        /// For example, four tasks give " (4)".
        /// </summary>
        public string FinishedTasksCount { get => " (" + m_TasksCollection.Count.ToString() + ")"; }

        public static DependencyProperty filterTextProperty = DependencyProperty.Register(nameof(filterText), typeof(string),
typeof(FinishedClientTasksControl), new PropertyMetadata(new PropertyChangedCallback(filterTextChanged)));

        private static void filterTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Refresh runs CustomFilter again for every item of the shared default view.
            CollectionViewSource.GetDefaultView((d as FinishedClientTasksControl).TasksCollection).Refresh();
        }

        public string filterText { get => (string)GetValue(filterTextProperty); set => SetValue(filterTextProperty, value); }
        #endregion Properties

        #region Commands
        public ICommand CancelCommand
        {
            get
            {
                if (m_CancelCommand == null)
                {
                    m_CancelCommand = new DelegateCommand(onCancel);
                }
                return m_CancelCommand;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Имитирует нажатие на кнопку отмены
        /// </summary>
        /// <param name="obj"> Объект</param>
        private void onCancel(object obj)
        {
            // Routes the command to OnCancel, so the button and the dialog path close the window
            // the same way.
            OnCancel();
        }

        #endregion Public Methods

        #region Virtual Methods
        /// <summary>
        /// Метод при применении данных
        /// </summary>
        public void OnApply()
        {
            // Closes the window only when the control is hosted directly in a CustomWindow;
            // otherwise the call does nothing.
            if (this.Parent is CustomWindow)
                (this.Parent as CustomWindow).Close();

        }

        /// <summary>
        /// Метод при отмене данных
        /// </summary>
        public void OnCancel()
        {
            if (this.Parent is CustomWindow)
                (this.Parent as CustomWindow).Close();
        }
        #endregion Virtual Methods

        #region Members.

        System.Collections.ObjectModel.ObservableCollection<ClientTask> m_TasksCollection = new System.Collections.ObjectModel.ObservableCollection<ClientTask>();
        ICommand m_CancelCommand;
        string m_title;
        #endregion Protected Members.

        #region Protected Methods

        /// <summary>
        /// Обработка события изменения коллекции <see cref="ClientTask"/>.
        /// </summary>
        /// <param name="sender"> Объект</param>
        /// <param name="e"> Аргумент собтия</param>
        private void ClientTasks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.Parent is CustomWindow)
                (this.Parent as CustomWindow).Title = m_title + FinishedTasksCount;
        }
        #endregion

        #region Private helping Methods
        private bool CustomFilter(object obj)
        {
            ClientTask task = obj as ClientTask;

            // Items that are not ClientTask instances are hidden.
            if (task == null)
                return false;

            // A null or empty filter shows every task.
            if (String.IsNullOrEmpty(filterText))
                return true;

            // Matches a substring of the caption while ignoring case, so the filter "load" matches
            // the caption "Upload file".
            return (task.Caption.IndexOf(filterText, StringComparison.OrdinalIgnoreCase) >= 0);
        }
        #endregion


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
