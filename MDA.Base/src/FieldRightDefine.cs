/*
 * Keeps field access-right definitions in one static collection shared by the whole program, keyed
 * by ID and also reachable by name. The static constructor hands DoLoadAll to that collection as
 * its loader. DoLoadAll takes the highest Timestamp already cached, asks the database only for
 * rows past it, and builds each row into a new object through Load. ReloadAll and the GetBy
 * lookups all go through the same Provider, so every caller sees the same instances.
 */
using System;
using System.Collections.Generic;

using System.Data.SqlClient;

using System.Collections.Concurrent;


using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 字段权限定义
    /// </summary>
    [Serializable]
    public class FieldRightDefine : BaseModalObject<int>
    {
        #region 私有变量定义
        private string m_HelpDoc;
        private Int64 m_FABits0;
        private Int64 m_FABits1;
        private string m_Name;
        private string m_Title;
        private string m_Remark;
        private long m_Timestamp;
        #endregion


        /// <summary>
        /// 静态操作区，静态初始化，静默执行当前类的数据操作
        /// </summary>
        static FieldRightDefine()
        {
            // Runs once before the class is first used, so Provider exists before any lookup; null
            // is passed as the collection's second argument.
            Provider = new ModelObjectCollection<FieldRightDefine>(DoLoadAll, null);
        }

        public override void Load(IRecContext reader)
        {
            // The ID is written to the inherited field directly, while the other columns go
            // through their properties.
            m_ID = reader["FieldRight_ID"].AsInt ;
            Name = reader["FieldRight_Name"].AsString ; 
            Title = reader["FieldRight_Title"].AsString ; 
            FABits0 = reader["FABits0"].AsInt64  ; 
            FABits1 = reader["FABits1"].AsInt64  ; 
            Timestamp = reader["Timestamp"].AsTimestamp  ; 
        }
        public FieldRightDefine()
        {
        }

        /// <summary>
        /// FieldName, Name and No all read and write the same m_Name, so changing one changes the
        /// others.
        /// </summary>
        public string FieldName
        {
            get { return Name; }
            set { Name = value; }
        }
        public string HelpDoc
        {
            get { return m_HelpDoc; }
            set { m_HelpDoc = value; }
        }
        public Int64 FABits0
        {
            get { return m_FABits0; }
            set { m_FABits0 = value; }
        }
        internal Int64 FABits1
        {
            get { return m_FABits1; }
            set { m_FABits1 = value; }
        }

        /// <summary>
        /// 数据版本
        /// </summary>
        public override long Timestamp
        {
            get { return m_Timestamp; }
            set { m_Timestamp = value; }
        }

        public override string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public override string No
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        /// <summary>
        /// 定义操作
        /// </summary>
        public static ModelObjectCollection<FieldRightDefine> Provider;

        /// <summary>
        /// 从指定版本开始更新数据
        /// </summary>
        /// <param name="provider"></param>
        private static void DoLoadAll(ModelObjectCollection<FieldRightDefine> provider)
        {
            // Starts at 0, so an empty cache asks for every row; with cached timestamps 5 and 9
            // the query gets 9 and only newer versions come back.
            long curTimestamp = 0;

            foreach (FieldRightDefine row in provider.List.Values )
            {
                if (curTimestamp < row.Timestamp)
                    curTimestamp = row.Timestamp;

            }


            // The connection is picked from the definition's related tables, and the reader is
            // disposed when the loop ends or throws.
            using (TDataReader reader = new TDataReader(DBHelper.ExecuteReader(DBCacheService.GetConnnection(1, provider.Define.RelatedTables), provider.Define.GetRefreshSQL(), curTimestamp)))
            {
                while (reader.Read())
                {
                    FieldRightDefine md = new FieldRightDefine();
                    md.Load(reader);
                    FieldRightDefine oldModel;
                    // A row already cached under that ID is cleared and then replaced by the new
                    // object, so the entry holds the latest version instead of being updated in
                    // place.
                    if (provider.List.TryGetValue(md.ID, out oldModel))
                        oldModel.Clear();
                    provider.List[md.ID] = md;
                }
            }
        }

        private void Clear()
        {
        }

        /// <summary>
        /// 通知当前类数据需要更新
        /// 继续延用静市的更新机制
        /// </summary>
        public static void ReloadAll()
        {
            Provider.Refresh();
        }

        public static FieldRightDefine GetByID(int FieldRight_ID)
        {
            // Shortcut that always passes true for checkExits.
            return Provider[FieldRight_ID, true];
        }

        public static FieldRightDefine GetByID(int FieldRight_ID, bool checkExits)
        {
            return Provider[FieldRight_ID, checkExits];
        }

        public static FieldRightDefine GetByName(string FieldRightName, bool checkExits)
        {
            return Provider[FieldRightName, checkExits];
        }

    }
}
