/*
 * Runs background tasks through one shared instance. A timer polls the task list, picks the task
 * with the earliest due time and queues it on the thread pool if it is due and no other task is
 * running. After a run, one-shot tasks leave the list and periodic tasks get a new due time.
 * RunOutTask drains the one-shot tasks on the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 负责执行台面时间任务或顺序队列任务的类
    /// </summary>
    public class TWorker : IDisposable
    {
        /// <summary>
        /// Polling interval in milliseconds. A task can start up to about this long after it is
        /// due, and Add and ReSchedule poll at once when the delay is within it.
        /// </summary>
        static int RunEveryMillisecond = 200;

        /// <summary>
        /// 当前工作者实例
        /// </summary>
        public static TWorker Current = new TWorker();

        private List<BackgroundTask> m_WorkList;
        /// <summary>
        /// 任务列表
        /// </summary>
        public List<BackgroundTask> WorkList
        {
            get { return m_WorkList; }
        }

        private Timer m_timer;
        [NonSerialized]
        private BackgroundTask m_RuningTask;
        private TWorker()
        {
            m_WorkList = new List<BackgroundTask>();
            // The first poll comes after one second, then one every RunEveryMillisecond.
            m_timer = new Timer(new TimerCallback(Timer_Run), this, 1000, RunEveryMillisecond);
        }

        /// <summary>
        /// 添加一个任务
        /// </summary>
        /// <param name="onWork">执行的任务</param>
        /// <param name="delayMillisecond">延时时间，毫秒</param>
        /// <param name="periodMillisecond">周期，意思是每隔多少毫秒运行一次，小于等于0只运行一次</param>
        /// <returns>返回工作任务</returns>
        public BackgroundTask Add(WaitCallback onWork, int delayMillisecond, int periodMillisecond)
        {
            return Add(onWork, delayMillisecond, periodMillisecond, null);
        }

        /// <summary>
        /// 删除一个任务
        /// </summary>
        /// <param name="task">任务对象</param>
        public void Remove(BackgroundTask task)
        {
            lock (m_WorkList)
                WorkList.Remove(task);
        }

        /// <summary>
        /// 添加一个任务
        /// </summary>
        /// <param name="onWork">执行的任务</param>
        /// <param name="delayMillisecond">延时时间，毫秒</param>
        /// <param name="periodMillisecond">周期，意思是每隔多少毫秒运行一次，小于等于0只运行一次</param>
        /// <param name="argue">传递的参数</param>
        /// <returns>返回工作任务</returns>
        public BackgroundTask Add(WaitCallback onWork, int delayMillisecond, int periodMillisecond, object argue)
        {
            BackgroundTask task = new BackgroundTask(onWork, delayMillisecond, periodMillisecond, argue);
            lock (m_WorkList)
                WorkList.Add(task);
            // A delay of 200 ms or less triggers an immediate poll on the caller's thread. With a
            // delay above 0 the task is not yet due, so that poll starts nothing and a later timer
            // tick picks it up.
            if (delayMillisecond <= RunEveryMillisecond)
                Timer_Run(this);
            return task;
        }

        /// <summary>
        /// Puts a task back on the schedule, adding it to the list again if, as a finished one-shot
        /// task, it had been removed.
        /// </summary>
        public void ReSchedule(BackgroundTask work, int millisecond, int period)
        {
            work.ReSchedule(millisecond, period);
            lock (m_WorkList)
            {
                if (!Exist(work))
                    WorkList.Add(work);
            }
            if (millisecond <= RunEveryMillisecond)
                Timer_Run(this);
        }

        private void Timer_Run(object state)
        {
            lock (m_WorkList)
            {
                // One task at a time: while a task is running, no other task starts, even if
                // several are due.
                if (m_RuningTask != null) return;
                if (WorkList.Count == 0) return; 
                BackgroundTask work = WorkList[0];
                // Linear scan for the earliest RunAT. With tasks due at +50 ms and -10 ms, the
                // second wins and, being past due, is queued.
                foreach (BackgroundTask task in m_WorkList)
                {
                    if (work.RunAT > task.RunAT) work = task;
                }
                if (work == null || work == m_RuningTask)
                    return;
                if (work.RunAT <= DateTime.Now)
                {
                    m_RuningTask = work;
                    ThreadPool.QueueUserWorkItem(new WaitCallback(run_Task), work);
                }
            }
        }

        private void run_Task(object state)
        {
            BackgroundTask task = state as BackgroundTask;
            if (task == null) return;
            task.OnStartRun();
            m_RuningTask = task;
            try
            {
                if (task.DoWork != null)
                    task.DoWork(task.Argue);
            }
            finally
            {
                // The running marker is cleared and the next due time is set under the list lock,
                // so a poll sees both changes together. This happens even when DoWork throws.
                lock (m_WorkList)
                {
                    m_RuningTask = null;
                    task.OnRunComplete();
                    // One-shot tasks (Period 0 or less) leave the list here. OnRunComplete has
                    // already set their RunAT to MaxValue.
                    if (task.Period <= 0)
                        WorkList.Remove(task);
                }
            }
        }


        private bool Exist(BackgroundTask work)
        {
            foreach (BackgroundTask item in WorkList)
            {
                if (work == item)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 遍历并执行所有的非周期性任务
        /// </summary>
        public void RunOutTask()
        {
            if (m_WorkList == null) return;
            while (true)
            {
                if (WorkList.Count == 0) return;
                BackgroundTask task = null;
                lock (m_WorkList)
                {
                    foreach (BackgroundTask task1 in m_WorkList)
                    {
                        // Picks the earliest one-shot task without checking its due time, so
                        // delayed one-shot tasks run now.
                        if (task1.Period <= 0 && (task == null || task.RunAT > task1.RunAT))
                        {
                            task = task1;
                        }
                    }
                }
                if (task == null || task.Period > 0) return;
                // If the chosen task is running on the pool, the loop yields and re-checks until
                // that task is removed. Otherwise the task runs on this thread, and an exception
                // from DoWork propagates out of RunOutTask.
                if (task == m_RuningTask)
                    Thread.Sleep(0);
                else
                    run_Task(task);
            }
        }

        #region IDisposable 成员
        public void Dispose()
        {
            if (m_timer != null) m_timer.Dispose();
        }

        /// <summary>
        /// True while a task is running or any one-shot task is still listed.
        /// </summary>
        private bool HasNeedRunTask()
        {
            if (m_RuningTask != null) return true;

            foreach (BackgroundTask task1 in m_WorkList)
            {
                if (task1.Period <= 0)
                {
                    return true;
                }
            }

            return false;
        } 
        #endregion
    }
}
