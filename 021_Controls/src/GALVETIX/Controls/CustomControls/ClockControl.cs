using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace GALVETIX.Controls.CustomControls
{
    public class ClockControl : Control
    {
        #region Public Properties


        /// <summary>
        /// 時計表時刻
        /// </summary>
        public DateTime ClockTime
        {
            get { return (DateTime)GetValue(ClockTimeProperty); }
            set { SetValue(ClockTimeProperty, value); }
        }

        // Using a DependencyProperty as the backing store for ClockTime.  This enables animation, styling, binding, etc...
        public static DependencyProperty ClockTimeProperty =
            DependencyProperty.Register("ClockTime",
                                        typeof(DateTime),
                                        typeof(ClockControl));



        /// <summary>
        /// 現在時刻
        /// </summary>
        public static DateTime LocalTime
        {
            get { return s_localTime; }
            set
            {
                if (s_localTime == value)
                {
                    return;
                }
                s_localTime = value;
            }
        }
        /// <summary>
        /// Shared by every ClockControl instance.
        /// </summary>
        private static DateTime s_localTime;
        #endregion

        public ClockControl()
        {
            // The clock runs from the time the control is loaded, one update a second.
            Loaded += (s, e) => startClock(1000);
        }

        /// <summary>
        /// ローカルタイマースタート
        /// </summary>
        /// <param name="interval"></param>
        private void startClock(double interval)
        {
            // A running timer is stopped and detached first so that it does not keep firing
            // alongside the new one.
            if (m_LocalClockTimer != null && m_LocalClockTimer.Enabled)
            {
                stopClock();
            }
            m_LocalClockTimer = new Timer(interval);
            // With AutoReset, Elapsed repeats every interval milliseconds until stopped; 1000
            // gives one update per second.
            m_LocalClockTimer.AutoReset = true;
            m_LocalClockTimer.Elapsed += m_LocalClockTimer_Elapsed;
            m_LocalClockTimer.Start();
        }

        /// <summary>
        /// ローカルタイマーストップ
        /// </summary>
        private void stopClock()
        {
            // Expects a non-null timer and leaves the field null afterwards.
            m_LocalClockTimer.Elapsed -= m_LocalClockTimer_Elapsed;
            m_LocalClockTimer.Enabled = false;
            m_LocalClockTimer.Stop();
            m_LocalClockTimer = null;
        }

        /// <summary>
        /// ローカル時計時刻更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_LocalClockTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed runs on a thread-pool thread rather than the UI thread, so the dependency
            // property ClockTime is set through the control's dispatcher.
            LocalTime = DateTime.Now;
            Dispatcher.BeginInvoke(new Action(() => ClockTime = LocalTime));
        }

        private Timer m_LocalClockTimer;

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Raises nothing when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
