/*
 * A unit of scheduled work whose due time is an offset on ThreadManager.SyncTime. The constructor,
 * Reset and both Now overloads only move NextTime. Execute runs the delegate and, for the length
 * of that run, records its start time and thread. NotifyIfTimeout uses these to log one error with
 * that thread's stack once the run lasts longer than Timeout. Execute does not set InProgress, but
 * NotifyIfTimeout only reports while it is true.
 */
using System;
using System.Threading;
using GALVETIX.Logger;
using BelneLin.Common;

namespace BelneLin.Scheduler
{
    public class SchedulerTask
    {
        private TimeSpan m_nextTime;
        private TimeSpan m_duration;
        private bool m_repeatable;
        private Action m_taskMethod;
        private bool m_inProgress;
        private bool m_enabled = true;
        private bool m_notifyTimeout;
        private Thread m_execThread;

        private TimeSpan m_startTime = TimeSpan.Zero;
        private TimeSpan m_timeout = TimeSpan.FromSeconds(60);

        public SchedulerTask(TimeSpan duration, bool repeatable, Action taskMethod)
        {
            m_nextTime = ThreadManager.SyncTime + duration;
            m_duration = duration;
            m_repeatable = repeatable;
            m_taskMethod = taskMethod;
        }

        public TimeSpan NextTime { get { return m_nextTime; } }
        public TimeSpan Duration { get { return m_duration; } }

        public TimeSpan Timeout
        {
            get { return m_timeout; }
            set { m_timeout = value; }
        }

        public bool Repeatable
        {
            get { return m_repeatable; }
            protected set { m_repeatable = value; }
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                // Turning the task back on calls Reset, so it falls due one Duration from now
                // rather than at a time that passed while it was disabled.
                if (m_enabled != value)
                {
                    m_enabled = value;
                    if (m_enabled)
                        Reset();
                }
            }
        }

        public bool InProgress
        {
            get { return m_inProgress; }
            set { m_inProgress = value; }
        }

        public void NotifyIfTimeout()
        {
            // Reports at most once per Execute because the flag is cleared here, and a zero
            // Timeout turns the check off. Example: with a start at 100 s and a 60 s timeout, a
            // call at 161 s logs and a second call at 170 s does not.
            if (m_notifyTimeout && m_inProgress &&
                m_startTime != TimeSpan.Zero && m_timeout != TimeSpan.Zero &&
                ThreadManager.SyncTime - m_startTime > m_timeout)
            {
                m_notifyTimeout = false;
                Settings.Logger.WriteLog(LogSeverity.Error, "Scheduled task timeout. Stack trace:" + Environment.NewLine +
                    ThreadManager.DumpThread(m_execThread));
            }
        }

        public void Reset()
        {
            m_nextTime = ThreadManager.SyncTime + m_duration;
        }

        public void Now()
        {
            m_nextTime = ThreadManager.SyncTime;
        }

        public void Now(TimeSpan duration)
        {
            // Sets a one-off due time without changing Duration, so the next Reset returns to the
            // normal interval.
            m_nextTime = ThreadManager.SyncTime + duration;
        }

        public virtual void Execute()
        {
            m_startTime = ThreadManager.SyncTime;
            m_execThread = Thread.CurrentThread;
            m_notifyTimeout = true;
            try
            {
                if (m_taskMethod != null)
                {
                    m_taskMethod();
                }
            }
            finally
            {
                // Cleared even when the delegate throws, so a finished or failed run is never
                // reported as a timeout. The exception still reaches the caller.
                m_notifyTimeout = false;
                m_startTime = TimeSpan.Zero;
                m_execThread = null;
            }
        }
    }
}
