/*
 * In-process cache split by section ID, where each section's MemCacheImplement is created on first
 * request. Section 0 is the public section, and the other sections are chosen from the current
 * environment's section. _InstanceList is guarded by _InstanceLock. Creating a section starts a
 * background thread if none is alive. Every DelayTime seconds that thread runs any refresh actions
 * that are due and scavenges all sections. It ends itself once AppEnv.State is None or Stopping.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Utils;
using System.Threading;

namespace Welroren.MDA.Base
{
    //系统级内存式缓存服务，用于缓存会话外的数据
    public static class MemCacheService
    {
        const int PublicSection_ID = 0;

        private static readonly object _InstanceLock = new object();

        /// <summary>
        /// Stays null until the first GetInstance call. Clear removes the sections that end up
        /// empty.
        /// </summary>
        private static Dictionary<int, MemCacheImplement> _InstanceList;

        private static Thread _ScavageThread;

        /// <summary>
        /// Managed thread ID of the most recently started scavenge thread.
        /// </summary>
        public static int ThreadID;

        //从MemCacheService获取MemCache
        public static MemCacheImplement GetInstance(int SectionID)
        {
            lock (_InstanceLock)
            {
                if (_InstanceList == null)
                    _InstanceList = new Dictionary<int, MemCacheImplement>(1);
                MemCacheImplement instanceValue;
                if (!_InstanceList.TryGetValue(SectionID, out instanceValue))
                {
                    instanceValue = new MemCacheImplement(SectionID);
                    _InstanceList[SectionID] = instanceValue;
                    // Called for every new section, but a new thread starts only when none is
                    // alive. The check is covered by the lock held here.
                    StartScavage();
                }
                return instanceValue;
            }
        }

        static List<RefreshAction> _ListRefresh = new List<RefreshAction>();
        /// <summary>
        /// The first run is StartSecond seconds from now, and later runs are Seconds apart. Actions
        /// are checked only on scavenge loop ticks, so they run only after some section has started
        /// the thread. No code in this class removes them.
        /// </summary>
        public static void AddRefresh(int StartSecond, int Seconds, Action Refresh)
        {
            RefreshAction action = new RefreshAction();
            action.NextRunTime = DateTime.Now.AddSeconds(StartSecond);
            action.Refresh = Refresh;
            action.Seconds = Seconds;
            lock (_ListRefresh)
                _ListRefresh.Add(action);
        }

        private static MemCacheImplement GetInstance(bool IsPublic)
        {
            if (IsPublic)
                return GetInstance(PublicSection_ID);
            else
                return GetInstance(AppEnv.Current.Section.ID);
        }


        /// <summary>
        /// Seconds the scavenge loop sleeps between ticks. Add lowers it only to a positive
        /// keepSeconds that is smaller than the current value. With the default of 1 no positive
        /// int qualifies, so it changes only after being set higher.
        /// </summary>
        public static int DelayTime = 1;

        /// <summary>
        /// The second loop removes entries because changing a Dictionary while enumerating it
        /// throws. Sections that are still non-empty after Clear stay registered.
        /// </summary>
        public static void Clear()
        {
            lock (_InstanceLock)
            if (_InstanceList != null)
            {
                List<int> removeList = new List<int>();
                foreach (var item in _InstanceList.Values)
                {
                    item.Clear();
                    if (item.IsEmpty())
                        removeList.Add(item.Section_ID);
                }
                foreach (Int32 item in removeList)
                {
                    MemCacheImplement implement = _InstanceList[item];
                    implement.Dispose();
                    _InstanceList.Remove(item);
                }
            }
        }

        //在第一次引用时启动线程
        private static void StartScavage()
        {
            if (_ScavageThread != null && _ScavageThread.IsAlive)
                return;
            Thread td = new Thread(ScavageThread);
            _ScavageThread = td;
            ThreadID = td.ManagedThreadId;
            td.Start();
        }

        //线程方法
        private static void ScavageThread()
        {
            while (true)
            {
                if (AppEnv.State == AppEnvState.None || AppEnv.State == AppEnvState.Stopping)
                {
                    Thread.CurrentThread.Abort();
                    break;
                }
                if (_InstanceList == null)
                {
                    Thread.Sleep(DelayTime * 1000);
                    continue;
                }
                else
                {
                    Thread.Sleep(DelayTime * 1000);
                    RefreshAction[] refreshList;
                    // Copies the list under the lock so the callbacks run without holding it, and
                    // AddRefresh is not blocked meanwhile.
                    lock (_ListRefresh)
                        refreshList = _ListRefresh.ToArray();
                    foreach (RefreshAction item in refreshList)
                    {
                        item.ChechRun();
                    }
                    if(_InstanceList == null)
                    {
                        continue;
                    }
                    // Exceptions from scavenging are swallowed so the loop keeps running.
                    try
                    {
                        foreach (MemCacheImplement item in GetInstances())
                            item.Scavage();
                    }
                    catch
                    {
                    }
                }
            }
        }

        public static void Add(bool IsPublic, String Key, Object Data)
        {
            MemCacheService.GetInstance(IsPublic).Add(Key, Data);
        }

        public static void Add(String Key, Object Data, int keepSeconds, MemCacheItemOption storageType)
        {
            Add(false, Key, Data, keepSeconds, storageType);
        }

        public static void Add(bool IsPublic, String Key, Object Data,
            int keepSeconds, MemCacheItemOption storageType)
        {
            MemCacheService.GetInstance(IsPublic).Add(Key, Data,
                keepSeconds, storageType);
            if (DelayTime > keepSeconds && keepSeconds > 0)
                DelayTime = keepSeconds;
        }

        /// <summary>
        /// Merges in the public section only when the current section is not the public one, so
        /// section 0 is never merged into itself.
        /// </summary>
        public static DataTable GetObject()
        {
            DataTable result = GetInstance(false).GetObject();
            if (AppEnv.Current.Section.ID != PublicSection_ID) result.Merge(GetInstance(true).GetObject());
            return result;
        }

        public static DataTable GetObject(bool IsPublic)
        {
            return GetInstance(IsPublic).GetObject();
        }

        public static Object GetObject(String key)
        {
            return GetInstance(false).GetObject(key);
        }
        public static Object GetObject(bool IsPublic, String key)
        {
            return GetInstance(IsPublic).GetObject(key);
        }

        public static List<string> GetCacheNameByPrefix(bool IsPublic, String Perfix)
        {
            return GetInstance(IsPublic).GetCacheNameByPrefix(Perfix);
        }

        /// <summary>
        /// Removes the key from both the current section and the public section.
        /// </summary>
        public static void RemoveObject(String key)
        {
             GetInstance(false).RemoveObject(key);
             GetInstance(true).RemoveObject(key);
        }

        public static void RemoveObject(bool IsPublic, String key)
        {
            GetInstance(IsPublic).RemoveObject(key);
        }

        /// <summary>
        /// Clears every registered section, using a snapshot taken under the lock.
        /// </summary>
        public static void RemoveAll()
        {
            if (_InstanceList == null)
                return;
            foreach (MemCacheImplement item in GetInstances())
            {
                item.RemoveAll();
            }
        }

        public static void RemoveAll(bool IsPublic)
        {
            GetInstance(IsPublic).RemoveAll();
        }

        public static void Scavage()
        {
            if (_InstanceList == null)
                return;
            foreach (MemCacheImplement item in GetInstances())
            {
                item.Scavage();
            }
        }

        //取实例的快照，缓存的清理在锁外进行
        private static MemCacheImplement[] GetInstances()
        {
            lock (_InstanceLock)
                return new List<MemCacheImplement>(_InstanceList.Values).ToArray();
        }

        public static void Scavage(bool IsPublic, String CacheNameStart, bool IsForce)
        {
            GetInstance(IsPublic).Scavage(CacheNameStart, IsForce);
        }
    }

    /// <summary>
    /// A scheduled callback that the scavenge loop runs through ChechRun.
    /// </summary>
    class RefreshAction
    {
        public int Seconds { get; set; }

        public DateTime NextRunTime { get; set; }

        public Action Refresh {get;set;}

        /// <summary>
        /// Does nothing until NextRunTime has passed. It then runs Refresh, swallowing any
        /// exception, and advances from the scheduled time rather than from now. Example: scheduled
        /// at t, Seconds 60, run late at t+5 gives a next run at t+60. After a long stall it stays
        /// due on every tick until it catches up, and with Seconds 0 it is due on every tick.
        /// </summary>
        internal void ChechRun()
        {
            if (NextRunTime > DateTime.Now)
                return;

            if (Refresh != null)
            {
                try
                {
                    Refresh();
                }
                catch
                {
                }
            }
            NextRunTime = NextRunTime.AddSeconds(this.Seconds);
        }
    }
}
