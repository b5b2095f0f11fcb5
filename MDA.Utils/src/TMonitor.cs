/*
 * Keeps, per thread, a stack of open call records: Begin pushes a record for the calling method
 * and writes its start line to Trace, and End pops the top record and writes its end line with the
 * time spent. A per-thread stopwatch is stopped at each call, and its elapsed time is credited to
 * the innermost open record. On End a child's total is added to its parent, so reported times
 * include nested calls. Begin and End must be paired on the same thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace Welroren.MDA.Utils
{
    public static class TMonitor
    {
        /// <summary>
        /// Open records for this thread, where the index equals the nesting level and the last
        /// entry is the innermost call; ThreadStatic fields start null on every thread, hence the
        /// lazy creation in CheckPoint.
        /// </summary>
        [ThreadStatic]
        private static List<TMonitorInfo> FList;
        /// <summary>
        /// Runs only outside the tracer's own bookkeeping, so time spent writing to Trace is not
        /// counted.
        /// </summary>
        [ThreadStatic]
        private static Stopwatch FWatch;
        /// <summary>
        /// Suppression counter: Begin and End do nothing while it is above zero; it is raised
        /// around each write so a listener calling back in cannot recurse.
        /// </summary>
        [ThreadStatic]
        private static int FTracing;
        /// <summary>
        /// Last record ID handed out, shared by all threads.
        /// </summary>
        private static int FNextID;

        /// <summary>
        /// Must be set and return true for Begin, End and Reset to do anything; left null, tracing
        /// is off.
        /// </summary>
        public static GetTraceMode IsTrace;
        public static bool CanTrace
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Creates the per-thread objects on first use; otherwise stops the watch and credits the
        /// time since the last Begin or End to the innermost open record, then zeroes the watch.
        /// </summary>
        private static void CheckPoint()
        {
            if (FWatch == null)
                FWatch = new Stopwatch();
            else
                FWatch.Stop();
            if (FList == null)
                FList = new List<TMonitorInfo>();
            else if (FList.Count > 0)
                FList[FList.Count - 1].Delay += FWatch.Elapsed;
            FWatch.Reset();
        }

        /// <summary>
        /// Level is the record's index, so the first record gets 0 and a nested one copies the ID
        /// of the record below it as its ParentID.
        /// </summary>
        private static TMonitorInfo AddMessage(string text, MethodBase method)
        {
            TMonitorInfo info = new TMonitorInfo(text);
            info.ID = Interlocked.Increment(ref FNextID);
            info.MethodName = method.ReflectedType.Name + "." + method.Name;
            FList.Add(info);
            info.Level = FList.Count - 1;
            if (info.Level > 0)
                info.ParentID = FList[info.Level - 1].ID;
            return info;
        }

        [Conditional("TRACE")]
        public static void Begin()
        {
            Begin(null, 1);
        }

        [Conditional("TRACE")]
        public static void Begin(string text)
        {
            Begin(text, 1);
        }

        [Conditional("TRACE")]
        private static void Begin(string text, int index)
        {            
            if (IsTrace == null || !IsTrace() || FTracing > 0)
                return;
            CheckPoint();
            FTracing++;
            try
            {
                // Frame 0 is this overload and frame 1 the public Begin, so 1 + index with index 1
                // reaches frame 2, the method that called Begin.
                TMonitorInfo info = AddMessage(text, new StackFrame(1 + index).GetMethod());
                Trace.WriteLine(info);
            }
            finally
            {
                FTracing--;
                // Restarted after the write, so the next interval starts after the tracing
                // overhead.
                FWatch.Start();
            }
        }

        [Conditional("TRACE")]
        public static void End()
        {            
            if (IsTrace == null || !IsTrace() || FTracing > 0)
                return;
            CheckPoint();
            int index = FList.Count - 1;
            FTracing++;
            try
            {
                if (index != -1)
                {
                    TMonitorInfo info = FList[index];
                    FList.RemoveAt(index);
                    // Example: the outer record has 2 ms, and the inner one ends with 3 ms, so the
                    // outer becomes 5 ms; 1 ms more before its own End gives 6 ms.
                    if (index > 0)
                        FList[index - 1].Delay += info.Delay;
                    info.Ended = true;
                    Trace.WriteLine(info);
                }
            }
            finally
            {
                FTracing--;
                // With no record left open the watch stays stopped, so idle time between top-level
                // calls is credited to nothing.
                if (index > 0)
                    FWatch.Start();
            }
        }

        [Conditional("TRACE")]
        public static void Reset()
        {
            if (IsTrace == null || !IsTrace())//如果未开启跟踪，则退出
                return;
            if (FWatch != null)
                FWatch.Reset();
            if (FList != null)
                FList.Clear();
            // Open records are dropped without writing their end lines.
            Trace.Flush();
        }

        [Conditional("TRACE")]
        public static void Disable()
        {
            // Each Disable needs a matching Enable; the counter is per thread, so only the current
            // thread is silenced.
            FTracing++;
        }

        [Conditional("TRACE")]
        public static void Enable()
        {
            FTracing--;
        }
    }

    /// <summary>
    /// One call record; StartTime is captured at construction, and ToString picks the start or end
    /// line by Ended.
    /// </summary>
    [Serializable]
    public class TMonitorInfo
    {
        private int FID;
        private int FParentID;
        private int FLevel;
        private string FText;
        private string FMethodName;
        private bool FEnded;

        public static string TitleText
        {
            get
            {
                // Column header matching the layout of StartText and EndText.
                return "ThreadID\tTraceType\tMethod(:Text)\t(Delay)\tReqTime";
            }
        }

        private DateTime FStartTime = DateTime.Now;
        private TimeSpan FDelay = TimeSpan.Zero;
        public TMonitorInfo(string text)
        {
            FText = text;
        }


        public int ID
        {
            get
            {
                return FID;
            }
            set
            {
                FID = value;
            }
        }

        public int ParentID
        {
            get
            {
                return FParentID;
            }
            set
            {
                FParentID = value;
            }
        }

        public int Level
        {
            get
            {
                return FLevel;
            }
            set
            {
                FLevel = value;
            }
        }

        public DateTime StartTime
        {
            get
            {
                return FStartTime;
            }
            set
            {
                FStartTime = value;
            }
        }

        public string Text
        {
            get
            {
                return FText;
            }
            set
            {
                FText = value;
            }
        }

        public string MethodName
        {
            get
            {
                return FMethodName;
            }
            set
            {
                FMethodName = value;
            }
        }

        public string FullText
        {
            get
            {
                if (String.IsNullOrEmpty(FText))
                    return FMethodName;
                else
                    return FMethodName + ":" + FText;
            }
        }

        public TimeSpan Delay
        {
            get
            {
                return FDelay;
            }
            set
            {
                FDelay = value;
            }
        }

        public bool Ended
        {
            get
            {
                return FEnded;
            }
            set
            {
                FEnded = value;
            }
        }

        public string StartText
        {
            get
            {
                // Indented by one tab per Level; the thread id is read when the text is formatted,
                // not when the record was made.
                return String.Format("{0}{1}\tStart\t{2}\t\t{3}",
                    new string('\t', FLevel),
                    Thread.CurrentThread.ManagedThreadId,
                    FullText, FStartTime);
            }
        }

        public string EndText
        {
            get
            {
                // Delay is printed in seconds with three decimals, e.g. 6 ms prints 0.006; the
                // time shown is the moment of formatting.
                return String.Format("{0}{1}\tEnd\t{2}\t{3:f3}\t{4}",
                    new string('\t', FLevel),
                    Thread.CurrentThread.ManagedThreadId,
                    FullText, FDelay.TotalSeconds, DateTime.Now);
            }
        }

        public override string ToString()
        {
            return FEnded ? EndText : StartText;
        }
    }    
}
