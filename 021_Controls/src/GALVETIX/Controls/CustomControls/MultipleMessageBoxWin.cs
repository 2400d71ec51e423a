/*
 * Shows a queue of messages one at a time in a single shared control hosted in a popup window,
 * with back and next navigation and a title giving the position and the total. ShowMessage appends
 * an entry: the first entry builds and shows the window, and later ones only enable next. The
 * static index marks the displayed entry, and the routed command handlers move it and copy that
 * entry's fields into the dependency properties. Unloading the control clears the queue and resets
 * index and both flags, so the next ShowMessage opens a new window.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GALVETIX.Controls.Properties;
using GALVETIX.Controls.Resources.Enterprise.Helpers;

namespace GALVETIX.Controls.CustomControls
{
    public class MultipleMessageBoxWin : Control, INotifyPropertyChanged
    {
        /// <summary>
        /// Position of the displayed entry in ErrorsCollection, shared by every static handler;
        /// titles show it as index + 1.
        /// </summary>
        public static int index = 0;

        /// <summary>
        /// The one control, created in the static constructor through getInstance; all static
        /// handlers read and change it.
        /// </summary>
        private static MultipleMessageBoxWin instance = null;

        public static readonly DependencyProperty MessageDescriptionProperty =
            DependencyProperty.Register("MessageDescription", typeof(string),
                typeof(MultipleMessageBoxWin)
                , new PropertyMetadata());

        public static readonly DependencyProperty MessageTextProperty =
     DependencyProperty.Register("MessageText", typeof(string),
         typeof(MultipleMessageBoxWin),
         new PropertyMetadata());

        public static readonly DependencyProperty TimeMessageTextProperty =
DependencyProperty.Register("TimeMessageText", typeof(string),
typeof(MultipleMessageBoxWin),
new PropertyMetadata());

        public static readonly DependencyProperty MessageBoxIconProperty =
      DependencyProperty.Register("MessageBoxIcon", typeof(NS_MessageBoxIcon),
          typeof(MultipleMessageBoxWin),
          new PropertyMetadata(NS_MessageBoxIcon.None));

        /// <summary>
        /// Backing fields for next and back, which read and write them through instance rather than
        /// this.
        /// </summary>
        private bool IsNext;

        private bool IsBack;

        /// <summary>
        /// Entries in the order they arrived; index points into this collection.
        /// </summary>
        public ObservableCollection<ErrorItem> ErrorsCollection = new ObservableCollection<ErrorItem>();

        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Construction happens only through getInstance, so these handlers are attached to the
        /// single instance.
        /// </summary>
        private MultipleMessageBoxWin()
        {
            Settings.CurrentCultureChanged += Settings_CurrentCultureChanged;
            this.Unloaded += MultipleMessageBoxWin_Unloaded;
            this.KeyDown += ErrorsMessageBoxWin_KeyDown;
        }

        /// <summary>
        /// Commands are registered before the instance exists, and the instance then exists before
        /// any static member runs, so ShowMessage can use instance directly.
        /// </summary>
        static MultipleMessageBoxWin()
        {
            InitilizeButtonsCommands();
            getInstance();
        }

        public string MessageDescription
        {
            get { return (string)GetValue(MessageDescriptionProperty); }
            set { SetValue(MessageDescriptionProperty, value); }
        }

        public string MessageText
        {
            get { return (string)GetValue(MessageTextProperty); }
            set { SetValue(MessageTextProperty, value); }
        }

        public string TimeMessageText
        {
            get { return (string)GetValue(TimeMessageTextProperty); }
            set { SetValue(TimeMessageTextProperty, value); }
        }

        public NS_MessageBoxIcon MessageBoxIcon
        {
            get { return (NS_MessageBoxIcon)GetValue(MessageBoxIconProperty); }
            set { SetValue(MessageBoxIconProperty, value); }
        }

        /// <summary>
        /// Raises PropertyChanged so anything bound to "next" is updated when navigation or a new
        /// message changes it.
        /// </summary>
        public bool next
        {
            get { return instance.IsNext; }
            set
            {
                instance.IsNext = value;
                OnPropertyChanged("next");
            }
        }

        public bool back
        {
            get { return instance.IsBack; }
            set
            {
                instance.IsBack = value;
                OnPropertyChanged("back");
            }
        }

        public static RoutedCommand CancelCommand { get; private set; }
        public static RoutedCommand PrevCommand { get; private set; }
        public static RoutedCommand NextCommand { get; private set; }

        /// <summary>
        /// If the control is not in a window, nothing is updated. Otherwise the title is rebuilt,
        /// so with index 1 and three entries the format arguments are 2 and 3.
        /// </summary>
        void Settings_CurrentCultureChanged(object sender, EventArgs e)
        {
            var tmpwnd = WindowHelper.FindWindow(instance);
            if (tmpwnd == null) return;
            tmpwnd.Title = string.Format(
            Properties.Resources.txt_CountMessages,
                                 index + 1,
                                 instance.ErrorsCollection.Count);
            // The displayed entry's time is formatted again under the new UI culture.
            instance.TimeMessageText = instance.ErrorsCollection[index].TimeMessage.ToString(CultureInfo.CurrentUICulture.DateTimeFormat);
        }

        /// <summary>
        /// Class-level bindings attach the handlers to the type, and each handler acts on the
        /// shared instance, not on the sender.
        /// </summary>
        private static void InitilizeButtonsCommands()
        {
            CancelCommand = new RoutedCommand("CancelCommand", typeof(MultipleMessageBoxWin));
            CommandManager.RegisterClassCommandBinding(typeof(MultipleMessageBoxWin), new CommandBinding(CancelCommand, OnCancelCommand));

            PrevCommand = new RoutedCommand("PrevCommand", typeof(MultipleMessageBoxWin));
            CommandManager.RegisterClassCommandBinding(typeof(MultipleMessageBoxWin), new CommandBinding(PrevCommand, OnPrevCommand));

            NextCommand = new RoutedCommand("NextCommand", typeof(MultipleMessageBoxWin));
            CommandManager.RegisterClassCommandBinding(typeof(MultipleMessageBoxWin), new CommandBinding(NextCommand, OnNextCommand));
        }

        /// <summary>
        /// Rebuilds the title after the collection changes. With index 0 and a second message
        /// added, the arguments become 1 and 2.
        /// </summary>
        private void ErrorsCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            WindowHelper.FindWindow(instance).Title = string.Format(Properties.Resources.txt_CountMessages, index + 1, instance.ErrorsCollection.Count);
        }

        /// <summary>
        /// Clearing the entries, setting index to 0 and turning off both flags means the next
        /// ShowMessage finds a count of 1 and creates a fresh window.
        /// </summary>
        void MultipleMessageBoxWin_Unloaded(object sender, RoutedEventArgs e)
        {
            instance.ErrorsCollection.Clear();
            index = 0;
            instance.back = false;
            instance.next = false;
        }

        private static object syncRoot = new object();

        /// <summary>
        /// Double-checked locking: the outer test skips the lock once the instance exists, and the
        /// inner test stops a second thread from creating another.
        /// </summary>
        public static MultipleMessageBoxWin getInstance()
        {
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new MultipleMessageBoxWin();
                }
            }
            return instance;
        }

        /// <summary>
        /// Only a sender that is the control itself is handled; Escape closes the window that hosts
        /// it.
        /// </summary>
        private void ErrorsMessageBoxWin_KeyDown(object sender, KeyEventArgs e)
        {
            MultipleMessageBoxWin window = sender as MultipleMessageBoxWin;
            if (window == null) return;

            if (Keyboard.IsKeyDown(Key.Escape))
            {
                WindowHelper.FindWindow(window).Close();
            }
        }

        /// <summary>
        /// Assumes index + 1 is a valid entry, which holds while next is only true when a later
        /// entry exists. With three entries and index 1, entry 2 is shown, 2 equals Count - 1 so
        /// next turns off, index becomes 2 and the title arguments are 3 and 3.
        /// </summary>
        private static void OnNextCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Window subwindow = WindowHelper.FindWindow(instance);
            subwindow.Topmost = false;
            instance.MessageDescription = instance.ErrorsCollection[index + 1].MessageDescription;
            instance.MessageText = instance.ErrorsCollection[index + 1].MessageText;
            instance.MessageBoxIcon = instance.ErrorsCollection[index + 1].MessageIcon;
            instance.TimeMessageText = instance.ErrorsCollection[index + 1].TimeMessage.ToString(CultureInfo.CurrentUICulture.DateTimeFormat);
            instance.back = true;
            // The test uses the position before index is incremented, so it asks whether the entry
            // just shown is the last one.
            if ((index + 1) == (instance.ErrorsCollection.Count - 1))
            {
                instance.next = false;
            }
            subwindow.Topmost = true;
            index++;
            subwindow.Title = string.Format(Properties.Resources.txt_CountMessages, index + 1, instance.ErrorsCollection.Count);
        }

        /// <summary>
        /// Mirrors OnNextCommand and assumes index is at least 1. From index 1, entry 0 is shown,
        /// back turns off, index becomes 0 and the title arguments are 1 and the count.
        /// </summary>
        private static void OnPrevCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Window subwindow = WindowHelper.FindWindow(instance);
            subwindow.Topmost = false;
            instance.MessageDescription = instance.ErrorsCollection[index - 1].MessageDescription;
            instance.MessageText = instance.ErrorsCollection[index - 1].MessageText;
            instance.MessageBoxIcon = instance.ErrorsCollection[index - 1].MessageIcon;
            instance.TimeMessageText = instance.ErrorsCollection[index - 1].TimeMessage.ToString(CultureInfo.CurrentUICulture.DateTimeFormat);
            instance.next = true;
            if ((index - 1) == 0)
            {
                instance.back = false;
            }
            subwindow.Topmost = true;
            index--;
            subwindow.Title = string.Format(Properties.Resources.txt_CountMessages, index + 1, instance.ErrorsCollection.Count);
        }

        /// <summary>
        /// Closing the window unloads the control, and its Unloaded handler then resets the queue.
        /// </summary>
        private static void OnCancelCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Window subwindow = WindowHelper.FindWindow(instance);
            subwindow.Close();
        }

        /// <summary>
        /// A later entry does not replace the one on screen. It only enables next, and the title is
        /// updated through CollectionChanged. The handler is attached after the Add, so the first
        /// entry's title comes from CreateMessageWin.
        /// </summary>
        public static void ShowMessage(string messageText, string messageDesctiption, NS_MessageBoxIcon messageIcon)
        {
            instance.ErrorsCollection.Add(new ErrorItem(messageText, messageDesctiption, messageIcon));
            instance.ErrorsCollection.CollectionChanged += instance.ErrorsCollection_CollectionChanged;
            // Only the first entry in an empty queue opens a window; any later one joins the
            // existing window.
            if (instance.ErrorsCollection.Count > 1)
            {
                instance.next = true;
            }
            else
                CreateMessageWin();
        }

        /// <summary>
        /// Always starts at entry 0 and copies its fields into the shared control before the window
        /// is built around it.
        /// </summary>
        private static void CreateMessageWin()
        {
            index = 0;
            MultipleMessageBoxWin moreMsgWindow = instance;
            // The shared instance is taken out of the closed window that last held it.
            if (instance.Parent is ContentControl closedWindow) closedWindow.Content = null;
            moreMsgWindow.MessageText = instance.ErrorsCollection[0].MessageText;
            moreMsgWindow.MessageDescription = instance.ErrorsCollection[0].MessageDescription;
            moreMsgWindow.MessageBoxIcon = instance.ErrorsCollection[0].MessageIcon;
            // The time is formatted with the UI culture's date format; the culture handler formats
            // it again from the entry when the culture changes.
            moreMsgWindow.TimeMessageText = instance.ErrorsCollection[0].TimeMessage.ToString(CultureInfo.CurrentUICulture.DateTimeFormat);

            // A fixed 500 by 260 window without resize, full-screen or minimize buttons, centered
            // on screen and kept on top.
            var subwindow = new CustomWindow
            {
                Title = string.Format(Properties.Resources.txt_CountMessages, index + 1, instance.ErrorsCollection.Count),
                TitleLeft = true,
                SizeToContent = SizeToContent.Manual,
                Width = 500,
                Height = 260,
                ResizeMode = ResizeMode.NoResize,
                ShowFullScreenButton = false,
                ShowMinimizeButton = false,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Content = moreMsgWindow,
                Topmost = true
            };
            // Show is not modal, so ShowMessage returns while the window stays open and further
            // messages can join it.
            subwindow.Show();
        }
    }
}
