/*
 * Shows a short list of bubble notifications copied from the shared
 * BubblesProvider.Instance.AllBubbles collection, with a capacity rule and timed expiry.
 * BubblesControl listens to the provider and passes new items to addBubble. A 200 ms timer, run on
 * the UI dispatcher, advances each timed Bubble's counter. It then removes bubbles whose lifetime
 * has ended, and request-to-talk bubbles flagged IsRemoving. Bubble raises PropertyChanged for its
 * IsAdding and IsRemoving lifecycle flags so bindings can react. The close command removes a
 * bubble at once.
 */
using GALVETIX.Common.WPF.Framework.Commands;
using GALVETIX.Controls.ClientTasks; using GALVETIX.Controls.Bubbles;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Timer = System.Timers.Timer;

namespace GALVETIX.Controls.CustomControls.Bubbles
{

    public class BubblesControl : Control, INotifyPropertyChanged
    {
        private ObservableCollection<IBubble> m_bubblesCollection = new ObservableCollection<IBubble>();
        /// <summary>
        /// When the shown list holds exactly this many items and a timed bubble arrives, the oldest
        /// Bubble is only flagged IsRemoving, not removed.
        /// </summary>
        private int m_Capacity = 5;

        /// <summary>
        /// Each Elapsed tick adds 200 to every timed Bubble's counter, so this interval sets the
        /// real length of a bubble's lifetime.
        /// </summary>
        public Timer Timer = new Timer(200);

        public BubblesControl()
            : base()
        {
            BubblesProvider.Instance.AllBubbles.CollectionChanged += AllBubbles_CollectionChanged;
            Timer.Start();
            Timer.Elapsed += Timer_Elapsed;
        }

        private List<IBubble> m_removableBubbles = new List<IBubble>();
        
        public ObservableCollection<IBubble> BubblesCollection
        {
            get => m_bubblesCollection;
            set
            {
                if (m_bubblesCollection == value) return;
                m_bubblesCollection = value;
                OnPropertyChanged("BubblesCollection");

            }
        }

        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the bound collection
            // is read and changed on the UI thread here.
            Dispatcher?.Invoke(() =>
            {
            // Removals are gathered first and applied after the loop, because removing from the
            // collection while enumerating it would throw.
            m_removableBubbles.Clear();
            foreach (IBubble bubble in BubblesCollection)
            {
                // TimerEllapsed runs only here, once per tick, so a bubble's age is counted in
                // ticks.
                if (bubble.TimerAllowed && (bubble as Bubble).TimerEllapsed())
                {
                    m_removableBubbles.Add(bubble);
                }
                else
                {
                    // Request-to-talk bubbles leave only after something else sets IsRemoving,
                    // such as the close command.
                    if (bubble.BubbleType == BubbleType.RequestToTalk && bubble.IsRemoving)
                    {
                        m_removableBubbles.Add(bubble);
                    }
                }
            }
            if (m_removableBubbles.Count > 0)
            {
                Dispatcher?.Invoke(() =>
                {
                    foreach (var bubble in m_removableBubbles)
                    {
                        BubblesCollection.Remove(bubble);
                    }
                });
            }
            });
        }
        
        private void AllBubbles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A provider Reset empties the local list too, so no stale bubbles stay on screen.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                BubblesCollection.Clear();
                return;
            }
            // Any event carrying NewItems is treated as an addition, so a Replace also adds its
            // new items.
            if (e.Action == NotifyCollectionChangedAction.Add || e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    addBubble(item as IBubble);
                }
            }
        }
        
        private void addBubble(IBubble bubble)
        {
            // For example, with 5 bubbles shown and a new timed one arriving, the first Bubble in
            // the list is flagged IsRemoving and the new one is appended. The list then holds 6
            // items until the timer removes some.
            if (m_bubblesCollection.Count == m_Capacity && bubble.TimerAllowed)
            {
                var bubbleVar = m_bubblesCollection.FirstOrDefault(t => t is Bubble);
                if (bubbleVar != null)
                    bubbleVar.IsRemoving = true;
            }
            // The Contains check stops a bubble raised twice by the provider from being shown
            // twice. IsAdding is set only for bubbles actually inserted.
            if (!m_bubblesCollection.Contains(bubble))
            {
                m_bubblesCollection.Add(bubble);
                bubble.IsAdding = true;
            }
        }

        private ICommand m_CloseBubbleCommand;
        public ICommand CloseBubbleCommand
        {
            get
            {
                if (m_CloseBubbleCommand == null)
                {
                    // The command is created on first access and the same instance is returned
                    // afterwards.
                    m_CloseBubbleCommand = new DelegateCommand(onCloseBubbleCommand);
                }
                return m_CloseBubbleCommand;
            }
        }

        private void onCloseBubbleCommand(object obj)
        {
            var bubble = obj as IBubble;
            if (bubble == null) return;

            // Request-to-talk bubbles get IsRemoving set before removal, so anything observing
            // that flag sees the close.
            if (bubble.BubbleType == BubbleType.RequestToTalk)
            {
                bubble.IsRemoving = true;
            }
            
            m_bubblesCollection.Remove(bubble);
        }

        #region INotifyPropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

    }

    public class Bubble : Control, INotifyPropertyChanged, IBubble
    {
        private string m_Caption;
        private ImageSource m_Image;
        private bool m_IsRemoving;
        private bool m_IsAdding;
        private string m_FinishDescription;
        private bool m_isNotification;

        private double m_CurrentProgress;
        private double m_MaxProgressValue;
        
        public Timer Timer = new Timer(600);

        /// <summary>
        /// The three constructors differ only in which optional flag they set. The last two are
        /// told apart by parameter order.
        /// </summary>
        public Bubble(int id, string caption, DateTime startDateTime)
        {
            BubbleId = id;
            Caption = caption;
            StartTime = startDateTime;
        }

        private bool m_isWarning;

        public Bubble(int id, string caption, DateTime startDateTime, bool isWarning)
        {
            BubbleId = id;
            Caption = caption;
            StartTime = startDateTime;
            IsWarning = isWarning;
        }
        
        public Bubble(int id, bool isNotification, string caption, DateTime startDateTime)
        {
            BubbleId = id;
            Caption = caption;
            StartTime = startDateTime;
            IsNotification = isNotification;
        }

        /// <summary>
        /// BubbleId and StartTime are fixed by the constructor and cannot change later.
        /// </summary>
        public int BubbleId { get; }

        public string Caption
        {
            get => m_Caption;
            set
            {
                m_Caption = value;
                OnPropertyChanged("Caption");
            }
        }
        public DateTime StartTime { get; }

        public bool IsRemoving
        {
            get => m_IsRemoving;
            set
            {
                m_IsRemoving = value;
                OnPropertyChanged("IsRemoving");
            }
        }

        public bool IsAdding
        {
            get => m_IsAdding;
            set
            {
                m_IsAdding = value;
                OnPropertyChanged("IsAdding");
            }
        }

        public bool IsWarning
        {
            get => m_isWarning;
            set
            {
                m_isWarning = value;
                OnPropertyChanged("IsWarning");
            }
        }

        public bool IsNotification
        {
            get => m_isNotification;
            set
            {
                m_isNotification = value;
                OnPropertyChanged("IsNotification");
            }
        }

        /// <summary>
        /// Bubble always reports Default type and a permitted timer, so the control's tick loop
        /// treats it as timed.
        /// </summary>
        public BubbleType BubbleType => BubbleType.Default;

        public bool TimerAllowed => true;

        private int timerCounter = 0;

        /// <summary>
        /// Each call adds 200 and compares the total with exact values, so the step must divide 600
        /// and 5600. On the 3rd call (600) IsAdding clears. On the 28th call (5600) IsRemoving is
        /// set. From the 36th call (7200) on, it returns true. With 200 ms ticks that is 0.6 s, 5.6
        /// s and 7.2 s.
        /// </summary>
        public bool TimerEllapsed()
        {
            timerCounter += 200;
            if (timerCounter == 600)
            {
                IsAdding = false;
            } else if (timerCounter == 5600)
            {
                IsRemoving = true;
            }
            else if (timerCounter >= 7200)
            {
                
                return true;
            }

            return false;
        }

        #region INotifyPropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

    }
}
