/*
 * Holds one scheduled callback for TWorker: the delegate, its argument, the next due time and the
 * repeat period. TWorker picks tasks by RunAT, calls OnStartRun before the callback and
 * OnRunComplete after it, which sets the next due time.
 */
using System;
using System.Threading;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 后台工作任务
    /// </summary>
    public class BackgroundTask
    {
        readonly WaitCallback m_DoWork;
        private DateTime m_RunAt;
        private int m_Period;
        readonly object m_Argue;
        private bool m_IsRunning;
        internal BackgroundTask(WaitCallback onWork, int delayMillisecond, int period, object argue)
        {
            // The due time is absolute, taken from the clock now. A delay of 0 or less makes the
            // task due at once.
            m_RunAt = DateTime.Now.AddMilliseconds(delayMillisecond);
            m_DoWork = onWork;
            m_Period = period;
            m_Argue = argue;
            m_IsRunning = false;
        }

        /// <summary>
        /// 是否正在执行
        /// </summary>
        public bool IsRunning
        {
            get { return m_IsRunning; }
        }

        internal DateTime RunAT
        {
            get { return m_RunAt; }
        }

        /// <summary>
        /// 周期
        /// </summary>
        public int Period
        {
            get { return m_Period; }
        }

        internal WaitCallback DoWork
        {
            get { return m_DoWork; }
        }

        /// <summary>
        /// 传递的参数
        /// </summary>
        public object Argue
        {
            get { return m_Argue; }
        }

        internal void OnStartRun()
        {
            m_IsRunning = true;
        }

        /// <summary>
        /// Period counts from completion, not from start. With Period 1000 and a run ending at t =
        /// 5.3 s, the task is next due at t = 6.3 s. A period of 0 or less gives DateTime.MaxValue,
        /// so the task never becomes due again.
        /// </summary>
        internal void OnRunComplete()
        {
            m_IsRunning = false;
            if (this.Period > 0)
                m_RunAt = DateTime.Now.AddMilliseconds(Period);
            else
                m_RunAt = DateTime.MaxValue;
        }

        /// <summary>
        /// Changes only due time and period; the running flag is left as it is.
        /// </summary>
        internal void ReSchedule(int millisecond, int period)
        {
            m_RunAt = DateTime.Now.AddMilliseconds(millisecond);
            m_Period = period;
        }
    }
}
