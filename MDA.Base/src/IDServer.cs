/*
 * Hands out integer IDs per database and section. It keeps one shared IDServer for each (DBID,
 * SectionID) pair; that server fetches blocks of IDs through an accessor and serves them one or
 * several at a time under its own lock. The static GetNextID overloads choose the section for a
 * database, GetIDServer finds or creates the cached server, and Nexts does the block arithmetic.
 * Two separate static counters give descending transitory IDs and ascending sequence numbers for
 * the whole process, without any accessor call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welroren.MDA.Utils;
using System.Threading;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// id服务程序类
    /// </summary>
    public class IDServer
    {
        public const int MinTempID = 2145386496;

        /// <summary>
        /// Keyed by DBID in the high 32 bits plus SectionID; access is guarded by locking the
        /// dictionary itself.
        /// </summary>
        private static Dictionary<long, IDServer> ServerList = new Dictionary<long, IDServer>();
        private int m_FetchNums;
        private int DBID;
        private int acn;

        private static IDServer GetIDServer(int DBID, int SectionID)
        {
            IDServer result = null;
            long Key = ((long)DBID << 32) + SectionID;
            lock (ServerList)
            {
                if (!ServerList.TryGetValue(Key, out result))
                {
                    // Servers created here fetch at least 10 IDs per accessor call.
                    result = new IDServer(DBID, SectionID, 10);
                    ServerList.Add(Key, result);
                }
            }
            return result;
        }

        public static IDServer TempID
        {
            get
            {
                return GetIDServer(2, -1);
            }
        }

        public static int GetNextID(int DBID)
        {
            int result;
            // DBID 1 uses the application ID as its section and DBID 10 the current section. Any
            // other database takes its section from its definition's section type, and an unlisted
            // type throws NotSupportedException.
            if (DBID == 1)
                result = GetNextID(DBID, AppEnv.Current.App_ID);
            else if (DBID == 10)
                result = GetNextID(DBID, AppEnv.Current.Section.ID);
            else
            {
                switch (DBDefine.GetByID(DBID, true).SectionType_Code)
                {
                    case DBSectionTypeCode.NoSection:
                        result = GetNextID(DBID, 0);
                        break;
                    case DBSectionTypeCode.HasSection:
                        result = GetNextID(DBID, AppEnv.Current.Section.ID);
                        break;
                    case DBSectionTypeCode.ModelSection:
                        result = GetNextID(DBID, AppEnv.Current.App_ID);
                        break;
                    default:
                        throw new NotSupportedException();
                }
            }
            return result;
        }

        /// <summary>
        /// 产生下一个ID
        /// </summary>
        /// <param name="DBID"></param>
        /// <param name="SectionID"></param>
        /// <returns></returns>
        public static int GetNextID(int DBID, int SectionID)
        {
            return GetIDServer(DBID, SectionID).Next;
        }

        public static int GetNextIDs(int nums, int DBID, int SectionID)
        {
            return GetIDServer(DBID, SectionID).Nexts(nums);
        }

        private static int m_TransitoryID = Int32.MaxValue;
        /// <summary>
        /// 获取临时ID
        /// </summary>
        /// <returns></returns>
        public static int GetTransitoryID()
        {
            // Counts down from Int32.MaxValue, so the first call returns 2147483646 and the next
            // 2147483645. The TransitoryID property shares this counter.
            return Interlocked.Decrement(ref m_TransitoryID);
        }

        private static int m_SeqNo = 0;
        public static int NextSeqNo()
        {
            // The first call returns 1.
            return Interlocked.Increment(ref m_SeqNo);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="DBID"></param>
        /// <param name="SectionID"></param>
        /// <param name="fetchNums"></param>
        public IDServer(int DBID, int SectionID, int fetchNums)
        {
            this.DBID = DBID;
            this.SectionID = SectionID;
            m_FetchNums = fetchNums;
        }

        private static IIDAccessor s_Accessor = null;
        private static IIDAccessor Accessor
        {
            get
            {
                if (s_Accessor == null)
                {
                    // The accessor is chosen on first use: a proxy on the client side and the
                    // server-side fetcher otherwise.
                    if (AppConst.IsClientSide)
                        s_Accessor = new IDFetcherProxy();
                    else
                        s_Accessor = new IDFetcherServer();
                }
                return s_Accessor;
            }
        }

        /// <summary>
        /// 获取section id
        /// </summary>
        public int SectionID
        {
            get { return acn; }
            set { acn = value; }
        }

        private int m_NextID = 0;
        private int m_LeftNum = 0;
        private object m_SychObject = new object();

        /// <summary>
        /// 获取下一个可供使用的ID
        /// </summary>
        public int Next
        {
            get
            {
                return Nexts(1);
            }
        }

        /// <summary>
        /// 下N个ID
        /// </summary>
        /// <param name="nums"></param>
        /// <returns></returns>
        public int Nexts(int nums)
        {
            int result = 0;
            lock (m_SychObject)
            {
                // A non-positive count reserves nothing and only reports the next ID the block
                // would give.
                if (nums <= 0) return m_NextID;

                if (m_LeftNum < nums || m_LeftNum == 0)
                {
                    int nFetchNum = Math.Max(m_FetchNums, nums);
                    result = Accessor.Fetch(this.SectionID, nFetchNum, DBID);
                    // Example with m_FetchNums 10: an empty server fetches 10, gets say 100, and
                    // Nexts(1) returns 100, leaving 9 from 101. Nexts(15) then fetches 15. If the
                    // server returns 110, which continues the 9 left, the block grows to 24 and
                    // 101 is returned. If the result is not contiguous and the fetch was exactly
                    // the request, the fetched start is returned and the old block is kept. If the
                    // fetch is larger than the request, the leftover is dropped for the new block.
                    if (m_LeftNum <= 0)
                    {
                        m_LeftNum = nFetchNum;
                        m_NextID = result;
                    }
                    else
                    {
                        //如果服务端ID正好可以补上
                        if (m_NextID + m_LeftNum == result)
                        {
                            m_LeftNum += nFetchNum;
                        }
                        else
                        {
                            //整个服务器返回值就他需要
                            if (nums == nFetchNum) return result;
                            m_LeftNum = nFetchNum;
                            m_NextID = result;
                        }
                    }
                }
                // The block start is returned and both counters move by nums, so a caller of
                // Nexts(n) owns the n consecutive IDs beginning there.
                result = m_NextID;
                m_LeftNum -= nums;
                m_NextID += nums;
            }
            return result;
        }

        /// <summary>
        /// 获取临时id
        /// </summary>
        public int TransitoryID
        {
            get
            {
                return Interlocked.Decrement(ref m_TransitoryID);
            }
        }
    }
}
