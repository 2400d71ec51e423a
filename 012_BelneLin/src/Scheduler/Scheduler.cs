using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelneLin.Common;

namespace BelneLin.Scheduler
{
    /// <summary>
    /// Runs its tasks on one worker thread: every 100 ms each enabled task whose NextTime has come
    /// is executed; a repeatable task is then due again one Duration later, any other task is
    /// removed. A task's error is swallowed so that the other tasks keep running.
    /// </summary>
    public class Scheduler
    {
        private readonly List<SchedulerTask> m_tasks = new List<SchedulerTask>();
        private volatile bool m_started;
        private Task m_worker;

        public Scheduler()
        {
            Start();
        }

        public void AddTask(SchedulerTask task)
        {
            lock (m_tasks)
            {
                if (!m_tasks.Contains(task))
                {
                    task.Reset();
                    m_tasks.Add(task);
                }
            }
        }

        public void Start()
        {
            lock (m_tasks)
            {
                if (m_started) return;
                m_started = true;
                m_worker = ThreadManager.StartTask("Scheduler", run);
            }
        }

        /// <summary>
        /// Stops the worker; the tasks stay. A task running now finishes first.
        /// </summary>
        public void Stop()
        {
            Task worker;
            lock (m_tasks)
            {
                m_started = false;
                worker = m_worker;
                m_worker = null;
            }
            if (worker != null && worker.Id != Task.CurrentId)
                worker.Wait(TimeSpan.FromSeconds(1));
        }

        private void run()
        {
            while (m_started)
            {
                SchedulerTask[] tasks;
                lock (m_tasks) tasks = m_tasks.ToArray();
                foreach (SchedulerTask task in tasks)
                {
                    if (!m_started) break;
                    if (!task.Enabled || task.NextTime > ThreadManager.SyncTime) continue;
                    task.InProgress = true;
                    try { task.Execute(); }
                    catch { }
                    finally { task.InProgress = false; }
                    if (task.Repeatable) task.Reset();
                    else lock (m_tasks) m_tasks.Remove(task);
                }
                Thread.Sleep(100);
            }
        }
    }
}
