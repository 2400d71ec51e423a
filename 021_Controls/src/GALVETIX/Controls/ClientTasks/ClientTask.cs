/*
 * Holds the state of one client task that WPF views bind to: caption, target, start time,
 * duration, icon, finish state and optional progress. Every settable property raises
 * PropertyChanged with its own name, so bindings refresh on each assignment. ClientTasksProvider
 * registers instances and later passes them to ClientTasksControl, which sets IsFinished or
 * IsFailed and FinishDescription. TaskId and StartTime are fixed by the constructor; everything
 * else can change afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using GALVETIX.Logger;
using GALVETIX.Time;
using GALVETIX.Controls.Properties;

namespace GALVETIX.Controls.ClientTasks
{
    public class ClientTask : INotifyPropertyChanged
    {
        string m_Caption;
        private System.Windows.Media.ImageSource m_Image;
        private bool m_IsFinished;
        private bool m_IsFailed;
        private string m_FinishDescription;
        bool m_HasProgress;
        double m_CurrentProgress;
        double m_MaxProgressValue;

        ClientTasksIconEnum m_iconEnum;
        /// <summary>
        /// Starts as an empty string rather than null, so bindings to Target show nothing until it
        /// is set.
        /// </summary>
        string m_target = string.Empty;
        /// <summary>
        /// Defaults to seven minutes (0 hours, 7 minutes, 0 seconds) until Duration is assigned.
        /// </summary>
        TimeSpan m_duration = new TimeSpan(0, 7, 0);

        /// <summary>
        /// Takes the start time from the caller; IconEnum keeps the enum's default value and
        /// HasProgress stays false.
        /// </summary>
        public ClientTask(int id, string caption, DateTimeEx startDateTime)
        {
            TaskId = id;
            Caption = caption;
            StartTime = startDateTime;
        }

        /// <summary>
        /// Stamps the start time as the moment of construction.
        /// </summary>
        public ClientTask(int id, string caption, ClientTasksIconEnum iconEnum)
        {
            TaskId = id;
            Caption = caption;
            StartTime = DateTimeEx.Now;
            IconEnum = iconEnum;
        }

        /// <summary>
        /// The ref doubles are read once and copied into the properties, so later changes to the
        /// caller's variables do not reach this task; progress must be pushed through
        /// CurrentProgress.
        /// </summary>
        public ClientTask(int id, string caption, ref double progressValue, ref double maxUploadingProgress)
        {
            TaskId = id;
            Caption = caption;
            StartTime = DateTimeEx.Now;
            HasProgress = true;
            CurrentProgress = progressValue;
            MaxProgressValue = maxUploadingProgress;
        }

        #region Public Properties

        public int TaskId { get; }
        public string Target { get => m_target; set { m_target = value; OnPropertyChanged("Target"); } }

        public string Caption { get => m_Caption; set { m_Caption = value; OnPropertyChanged("Caption"); } }
        public DateTimeEx StartTime { get; }
        /// <summary>
        /// Computed on each read with no change notification of its own; this is enough because
        /// StartTime never changes after construction.
        /// </summary>
        public string StartTimeUi => StartTime.ToString();
        public TimeSpan Duration { get => m_duration; set { m_duration = value; OnPropertyChanged("Duration"); } }
        public ImageSource Image
        {
            get
            {
                return m_Image;
            }
            // Only derived classes can assign the image, and no constructor does, so it stays null
            // until one does.
            protected set
            {
                m_Image = value; OnPropertyChanged("Image");
            }
        }

        public bool IsFinished { get => m_IsFinished; set { m_IsFinished = value; OnPropertyChanged("IsFinished"); } }
        public bool IsFailed { get => m_IsFailed; set { m_IsFailed = value; OnPropertyChanged("IsFailed"); } }
        public string FinishDescription { get => m_FinishDescription; set { m_FinishDescription = value; OnPropertyChanged("FinishDescription"); } }
        public bool HasProgress { get => m_HasProgress; set { m_HasProgress = value; OnPropertyChanged("HasProgress"); } }
        public double CurrentProgress { get => m_CurrentProgress; set { m_CurrentProgress = value; OnPropertyChanged("CurrentProgress"); } }
        public double MaxProgressValue { get => m_MaxProgressValue; set { m_MaxProgressValue = value; OnPropertyChanged("MaxProgressValue"); } }
        public ClientTasksIconEnum IconEnum { get => m_iconEnum; set { m_iconEnum = value; OnPropertyChanged("IconEnum"); } }

        #endregion Public Properties

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The event is raised even when the new value equals the old one.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion INotifyPropertyChanged
    }
}
