/*
 * Keeps an in-memory cache of per-assembly version records (record version, deploy version, deploy
 * time), keyed by assembly ID and refreshed by timestamp. The static constructor wires DoLoadAll
 * into a ModelObjectCollection, which calls it to fill or refresh the cache. Lookups then go
 * through that collection by ID or by name. When a refreshed row replaces a cached one, the old
 * record first clears the AssemblyDefine with the same ID, so stale assembly metadata goes out
 * together with its outdated version record.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class AssemblyVersionDefine : BaseModalObject<Int32>
    {
        /// <summary>
        /// Runs before any static member is used, so Provider is set before GetByID, GetByName or
        /// DoLoadAll touch it.
        /// </summary>
        static AssemblyVersionDefine()
        {
            Provider = new ModelObjectCollection<AssemblyVersionDefine>(DoLoadAll, null);
        }
        public static ModelObjectCollection<AssemblyVersionDefine> Provider;

        #region DoLoadALL
        /// <summary>
        /// Incremental loader: finds the highest Timestamp already cached and passes it to the
        /// refresh SQL. The query receives 0 on the first load, when the list is empty. For
        /// example, cached timestamps 5, 9 and 7 give ts = 9. Each returned row becomes a new
        /// object that replaces the entry with the same ID.
        /// </summary>
        private static void DoLoadAll(ModelObjectCollection<AssemblyVersionDefine> e)
        {
            long ts = 0;
            foreach (AssemblyVersionDefine AssemblyVersion in Provider.List.Values)
            {
                if (ts < AssemblyVersion.Timestamp)
                    ts = AssemblyVersion.Timestamp;
            }
            using (TDataReader reader = new TDataReader(DBHelper.ExecuteReader(DBCacheService.GetConnnection(CCacheType.File, e.Define.RelatedTables),
              e.Define.GetRefreshSQL(), ts)))
            {
                while (reader.Read())
                {
                    AssemblyVersionDefine Define = new AssemblyVersionDefine();
                    Define.Load(reader);
                    // Clearing the old record also clears the matching AssemblyDefine, before the
                    // new record takes its place in the list.
                    if (Provider.List.TryGetValue(Define.ID, out AssemblyVersionDefine old))
                        old.Clear();
                    e.List[Define.ID] = Define;
                }
            }
        }
        #endregion

        #region Load

        /// <summary>
        /// Maps one result row onto the record; the ID comes from the Assembly_ID column, and
        /// Timestamp feeds the next incremental refresh in DoLoadAll.
        /// </summary>
        public override void Load(IRecContext reader)
        {
            m_ID = reader["Assembly_ID"].AsInt;
            RecVersion = reader["RecVersion"].AsInt;
            DeployVersion = reader["DeployVersion"].AsInt;
            Deploy_Time = reader["Deploy_Time"].AsDateTime;
            Timestamp = reader["Timestamp"].AsTimestamp;
        }
        #endregion


        #region Properties
        private DateTime m_Deploy_Time;
        public DateTime Deploy_Time
        {
            get { return m_Deploy_Time; }
            set { m_Deploy_Time = value; }
        }
        private Int32 m_RecVersion;
        public Int32 RecVersion
        {
            get { return m_RecVersion; }
            set { m_RecVersion = value; }
        }
        private Int32 m_DeployVersion;
        public Int32 DeployVersion
        {
            get { return m_DeployVersion; }
            set { m_DeployVersion = value; }
        }
        private Int64 m_Timestamp;
        public override Int64 Timestamp
        {
            get { return m_Timestamp; }
            set { m_Timestamp = value; }
        }
        #endregion
        /// <summary>
        /// Bumps only the in-memory RecVersion, e.g. 3 becomes 4; nothing here writes it back to
        /// the database.
        /// </summary>
        internal void IncVersion()
        {
            RecVersion = RecVersion + 1;
        }

        /// <summary>
        /// Same as the two-argument overload with checkExits set to true.
        /// </summary>
        public static AssemblyVersionDefine GetByID(Int32 Assembly_ID)
        {
            return Provider[Assembly_ID, true];
        }
        public static AssemblyVersionDefine GetByID(Int32 Assembly_ID, Boolean checkExits)
        {
            return Provider[Assembly_ID, checkExits];
        }
        public static AssemblyVersionDefine GetByName(String AssemblyName, Boolean checkExits)
        {
            return Provider[AssemblyName, checkExits];
        }
        /// <summary>
        /// Looks up the AssemblyDefine that shares this record's ID, with checkExits true, and
        /// clears it; DoLoadAll calls this when a newer version row arrives.
        /// </summary>
        private void Clear()
        {
            AssemblyDefine Def = AssemblyDefine.GetByID(this.ID, true);
            Def.Clear();
        }
    }
}
