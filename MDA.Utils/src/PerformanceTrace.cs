/*
 * Times code regions and keeps one record per timed run. PerformanceInfo is the record type:
 * thread id, description, elapsed time and count. PerformanceTrace is a single shared instance
 * that matches Start and Stop either by the calling managed thread or by a caller-supplied Guid.
 * Each Stop appends a record to one list under a lock. That list can be printed raw, grouped by
 * description into totals, or written to a file. The grouped list is rebuilt from the raw records
 * each time it is read.
 */
#region Using Directives

using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading;

#endregion

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// <c>PerformanceInfo</c> 实例中包含了对象的执行信息。
    /// </summary>
    public class PerformanceInfo
    {
        /// <summary>
        /// 执行动作的线程
        /// </summary>
        public int ThreadID;

        /// <summary>
        /// 执行动作的描述
        /// </summary>
        public string Description;

        /// <summary>
        /// 执行动作所用的时间
        /// </summary>
        public TimeSpan Elapsed;

        /// <summary>
        /// 执行动作的次数
        /// </summary>
        public int Count;
        
        /// <summary>
        /// 初始化 <see cref="PerformanceInfo.PerformanceInfo"/>.
        /// </summary>
        /// <param name="threadID">执行动作的线程.</param>
        /// <param name="description">执行动作的描述.</param>
        /// <param name="elapsed">执行动作所用的时间.</param>
        /// <param name="count">执行的次数.</param>
        public PerformanceInfo(int threadID, string description, TimeSpan elapsed, int count)
        {
            ThreadID = threadID;
            Description = description;
            Elapsed = elapsed;
            Count = count;
        }

        /// <summary>
        /// 转换成字符串格式.
        /// </summary>
        /// <returns>返回数据的字符串格式.</returns>
        public override string ToString()
        {
            // Example: thread 5, count 1, 12.5 ms and "Load" give "5  1 12.5  Load\n". The number
            // formats use the current culture.
            return ThreadID.ToString() + "  " + Count.ToString() + " "
                    + Elapsed.TotalMilliseconds.ToString() + "  " + Description + "\n";
        }
    }

    /// <summary>
    /// 跟踪程序的性能并提供基本的性能指标 .
    /// </summary>
    /// <remarks>
    /// 此类是一个单一实例的类，可通过 <c>Current</c> 静态属性获取它的实例.
    /// 在需要进行跟踪的的代码区域前面加上 <b>PerformanceTrace.Current.Start()</b><br></br>
    /// 在需要进行跟踪的的代码区域后面加上 <b>PerformanceTrace.Current.Stop()</b><br></br>
    /// 注意:此类是通过线程进行区分的，无论有多少线程使用，就会统计多少次。
    /// </remarks>
    public class PerformanceTrace
    {
        /// <summary>
        /// One reusable stopwatch and the latest description per managed thread id. The Guid-keyed
        /// pair serves spans whose Start and Stop may run on different threads. All four maps and
        /// the record list are changed only inside lock(syncRoot).
        /// </summary>
        private Dictionary<int, Stopwatch> threadStopwatchs = new Dictionary<int, Stopwatch>();
        private Dictionary<int, string> threadDescriptions = new Dictionary<int, string>();
        private Dictionary<Guid, Stopwatch> guidThreadStopwatchs = new Dictionary<Guid, Stopwatch>();
        private Dictionary<Guid, string> guidThreadDescriptions = new Dictionary<Guid, string>();
        /// <summary>
        /// Raw records in the order Stop produced them; only Clear empties the list.
        /// </summary>
        private List<PerformanceInfo> performanceInfoList = new List<PerformanceInfo>();
        private readonly object syncRoot = new object();

        /// <summary>
        /// Created once with the type, so every caller of Current shares the same maps and records.
        /// </summary>
        private static PerformanceTrace _current = new PerformanceTrace();
        /// <summary>
        /// <c>PerformanceTrace</c> 的实例.
        /// </summary>
        /// <value>返回 <c>PerformanceTrace</c> 对象的实例.</value>
        public static PerformanceTrace Current
        {
            get
            {
                return _current;
            }
        }

        /// <summary>
        /// 启动跟踪，通常可写在块的开始.
        /// </summary>
        /// <param name="description">动作描述</param>
        public void Start(string description)
        {
            Stopwatch stopwatch;
            int currentThreadID = Thread.CurrentThread.ManagedThreadId;

            lock (syncRoot)
            {
                // The stopwatch for a thread is reused. A second Start before Stop on the same
                // thread restarts the timing and replaces the description, so nested regions on
                // one thread cannot be timed separately.
                if (threadStopwatchs.ContainsKey(currentThreadID))
                {
                    stopwatch = threadStopwatchs[currentThreadID];
                }
                else
                {
                    stopwatch = new Stopwatch();

                    threadStopwatchs[currentThreadID] = stopwatch;
                }
                
                threadDescriptions[currentThreadID] = description;

                // Reset before Start makes Elapsed cover only this run, not the time left over
                // from earlier runs.
                stopwatch.Reset();
                stopwatch.Start();
            }
        }

        /// <summary>
        /// 停止跟踪，通常可写在块的结束.
        /// </summary>
        public void Stop()
        {
            int currentThreadID = Thread.CurrentThread.ManagedThreadId;

            lock (syncRoot)
            {
                // Stop on a thread that never called Start records nothing. Because the stopwatch
                // is stopped but not reset, a second Stop records the same elapsed time again.
                if (!threadStopwatchs.ContainsKey(currentThreadID))
                    return;

                Stopwatch stopwatch = threadStopwatchs[currentThreadID];

                stopwatch.Stop();

                // Every record carries a count of 1, so summed counts equal the number of matching
                // records.
                performanceInfoList.Add(new PerformanceInfo(
                    currentThreadID, 
                    threadDescriptions[currentThreadID].ToString(), 
                    stopwatch.Elapsed, 
                    1));
            }
        }

        /// <summary>
        /// 启动跟踪，通常可写在块的开始.
        /// </summary>
        /// <param name="description">动作描述</param>
        public void Start(Guid guid, string description)
        {
            Stopwatch stopwatch;

            lock (syncRoot)
            {
                // Same reuse rule as the thread-keyed Start, but keyed by the caller's Guid.
                if (guidThreadStopwatchs.ContainsKey(guid))
                {
                    stopwatch = guidThreadStopwatchs[guid];
                }
                else
                {
                    stopwatch = new Stopwatch();

                    guidThreadStopwatchs[guid] = stopwatch;
                }

                guidThreadDescriptions[guid] = description;
                stopwatch.Reset();
                stopwatch.Start();
            }
        }


        /// <summary>
        /// 停止跟踪，通常可写在块的结束.
        /// </summary>
        public void Stop(Guid guid)
        {
            lock (syncRoot)
            {
                if (!guidThreadStopwatchs.ContainsKey(guid)) return;
                Stopwatch stopwatch = guidThreadStopwatchs[guid];
                stopwatch.Stop();

                // The thread id stored is that of the thread calling Stop, which may differ from
                // the thread that called Start.
                performanceInfoList.Add(new PerformanceInfo(
                    Thread.CurrentThread.ManagedThreadId,
                    guidThreadDescriptions[guid].ToString(), stopwatch.Elapsed, 1));
            }
        }

        /// <summary>
        /// 清除已跟踪的信息.
        /// </summary>
        public void Clear()
        {
            // Reading PerformanceInfoListSum rebuilds the totals from the list that was just
            // emptied, so the totals end up empty as well. The getter creates the list, so the
            // null check never skips.
            performanceInfoList.Clear();
            if(PerformanceInfoListSum!=null) performanceInfoListSum.Clear();
        }

        /// <summary>
        /// 列出所有的执行的性能信息
        /// </summary>
        /// <returns>返回性能信息的字符串</returns>
        public override string ToString()
        {
            // Records are concatenated in order, and each one ends with its own newline.
            string result = "";

            foreach (var item in performanceInfoList)
            {
                result += item.ToString();
            }

            return result;
        }

        /// <summary>
        /// 列出所有的执行的性能信息的统计情况
        /// </summary>
        /// <returns>返回性能信息统计结果</returns>
        public string SumToString()
        {
            string result = "";

            // Reading the property regroups every raw record on each call.
            foreach (var item in PerformanceInfoListSum)
            {
                result += item.ToString();
            }

            return result;
        }

        /// <summary>
        /// 把所有的执行的性能信息导出到文件
        /// </summary>
        /// <param name="filename">指定的文件名</param>
        public void ExportFile(string filename)
        {
            ExportFile(filename, false);
        }

        /// <summary>
        /// 把所有的执行的性能信息导出到文件
        /// </summary>
        /// <param name="filename">指定的文件名</param>
        /// <param name="sumflag">是否统计</param>
        public void ExportFile(string filename, bool sumflag)
        {
            // FileMode.Create overwrites any existing file, so each export replaces the earlier
            // content.
            using (FileStream fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                if (sumflag)
                    AddText(fileStream, SumToString());
                else
                    AddText(fileStream, ToString());
            }
        }

        private void AddText(FileStream fs, string value)
        {
            // GetBytes returns only the UTF-8 text; the byte-order-mark flag affects GetPreamble,
            // which is not written here.
            byte[] bytes = new System.Text.UTF8Encoding(true).GetBytes(value);
            fs.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// The same list instance is cleared and refilled on each read, so a list returned earlier
        /// changes when the property is read again.
        /// </summary>
        private List<PerformanceInfo> performanceInfoListSum;

        /// <summary>
        /// 得到统计信息.
        /// </summary>
        /// <returns>返回性能信息统计结果的列表</returns>
        public List<PerformanceInfo> PerformanceInfoListSum
        {
            get
            {
                bool flag = false;

                // Records are grouped by description, ignoring case under the current culture.
                // Example: "Load" at 10 ms and "load" at 5 ms give one entry "Load" with Count 2,
                // Elapsed 15 ms and the first record's ThreadID.
                if (performanceInfoListSum == null) performanceInfoListSum = new List<PerformanceInfo>();

                performanceInfoListSum.Clear();

                foreach (var item in performanceInfoList)
                {
                    flag = false;

                    foreach (var itemsum in performanceInfoListSum)
                    {
                        if (itemsum.Description.Equals(item.Description, StringComparison.CurrentCultureIgnoreCase))
                        {
                            // Count goes up by one per matching record rather than by that
                            // record's Count; the two agree because Stop writes 1.
                            itemsum.Count += 1;
                            itemsum.Elapsed = itemsum.Elapsed.Add(item.Elapsed);
                            flag = true;
                            break;
                        }
                    }

                    // The first record of each description is copied, not added by reference, so
                    // the sums never change the raw records.
                    if (!flag) performanceInfoListSum.Add(
                            new PerformanceInfo(item.ThreadID, item.Description, item.Elapsed, item.Count));
                }

                return performanceInfoListSum;
            }
        }
    }
}
