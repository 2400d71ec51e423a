/*
 * Holds the observable state of one client task: an id and a start time fixed at construction,
 * plus caption, target, icon, progress and finish fields that raise PropertyChanged on every
 * assignment so that bound views refresh. ClientTasksProvider registers and retires instances by
 * TaskId. When a task is retired, ClientTasksControl sets IsFinished or IsFailed and
 * FinishDescription on it.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;

namespace GALVETIX.Controls.CustomControls.ClientTasks
{
  
        public class ClientTask : INotifyPropertyChanged
        {
            #region Fields

            /// <summary>
            /// Target starts as an empty string rather than null, so a binding to it shows nothing
            /// until it is assigned.
            /// </summary>
            private string m_target = string.Empty;

            private string m_Caption;
            private ImageSource m_Image;
            private bool m_IsFinished;
            private bool m_IsFailed;
            private string m_FinishDescription;

            /// <summary>
            /// Defaults to seven minutes; only an assignment to Duration changes it.
            /// </summary>
            private TimeSpan m_duration = new TimeSpan(0, 7, 0);

            private bool m_HasProgress;
            private double m_CurrentProgress;
            private double m_MaxProgressValue;
            private ClientTasksIconEnum m_iconEnum;

            #endregion Fields

            #region .ctor

            /// <summary>
            /// Sets neither the icon nor the progress, so IconEnum keeps the enum's default value
            /// and HasProgress stays false.
            /// </summary>
            public ClientTask(int id, string caption, DateTime startDateTime)
            {
                TaskId = id;
                Caption = caption;
                StartTime = startDateTime;
            }

            public ClientTask(int id, string caption, ClientTasksIconEnum iconEnum)
            {
                TaskId = id;
                Caption = caption;
                // StartTime comes from the local clock at construction and cannot change
                // afterwards, since the property has only a getter.
                StartTime = DateTime.Now;
                IconEnum = iconEnum;
            }

            /// <summary>
            /// The ref parameters are only read. The double values are copied into the fields, so
            /// later changes to the caller's variables do not reach the task, and progress must be
            /// pushed through CurrentProgress instead.
            /// </summary>
            public ClientTask(int id, string caption, ref double progressValue, ref double maxUploadingProgress)
            {
                TaskId = id;
                Caption = caption;
                StartTime = DateTime.Now;
                HasProgress = true;
                CurrentProgress = progressValue;
                MaxProgressValue = maxUploadingProgress;
            }
            #endregion .ctor

            #region Propertires

            /// <summary>
            /// Get-only and set once. The provider uses it as its dictionary key, so two tasks with
            /// the same id cannot both be registered.
            /// </summary>
            public int TaskId { get; }

            public string Target
            {
                get { return m_target; }
                // Like every setter here, it raises PropertyChanged on each assignment, even when
                // the new value equals the old one.
                set
                {
                    m_target = value;
                    OnPropertyChanged("Target");
                }
            }

            public string Caption
            {
                get { return m_Caption; }
                set
                {
                    m_Caption = value;
                    OnPropertyChanged("Caption");
                }
            }

            public DateTime StartTime { get; }

            public TimeSpan Duration
            {
                get { return m_duration; }
                set
                {
                    m_duration = value;
                    OnPropertyChanged("Duration");
                }
            }

            public ImageSource Image
            {
                get { return m_Image; }
                // Only this class or a subclass can assign the image.
                protected set
                {
                    m_Image = value;
                    OnPropertyChanged("Image");
                }
            }

            public bool IsFinished
            {
                get { return m_IsFinished; }
                // IsFinished and IsFailed are independent flags; nothing in this class keeps them
                // mutually exclusive.
                set
                {
                    m_IsFinished = value;
                    OnPropertyChanged("IsFinished");
                }
            }

            public bool IsFailed
            {
                get { return m_IsFailed; }
                set
                {
                    m_IsFailed = value;
                    OnPropertyChanged("IsFailed");
                }
            }

            public string FinishDescription
            {
                get { return m_FinishDescription; }
                set
                {
                    m_FinishDescription = value;
                    OnPropertyChanged("FinishDescription");
                }
            }

            public bool HasProgress
            {
                get { return m_HasProgress; }
                set
                {
                    m_HasProgress = value;
                    OnPropertyChanged("HasProgress");
                }
            }

            public double CurrentProgress
            {
                get { return m_CurrentProgress; }
                set
                {
                    m_CurrentProgress = value;
                    OnPropertyChanged("CurrentProgress");
                }
            }

            /// <summary>
            /// Nothing ties CurrentProgress to the range from zero to MaxProgressValue. For
            /// example, with 30 of 120, a progress bar bound to both properties shows a quarter.
            /// </summary>
            public double MaxProgressValue
            {
                get { return m_MaxProgressValue; }
                set
                {
                    m_MaxProgressValue = value;
                    OnPropertyChanged("MaxProgressValue");
                }
            }

            public ClientTasksIconEnum IconEnum
            {
                get { return m_iconEnum; }
                set
                {
                    m_iconEnum = value;
                    OnPropertyChanged("IconEnum");
                }
            }
            #endregion Propertires

            #region INotifyPropertyChanged Members

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Public, so outside code can raise a change notification for any property name; with
            /// no subscribers the call does nothing.
            /// </summary>
            public void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            #endregion
        }
    }
