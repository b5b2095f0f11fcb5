/*
 * Holds one string value row, filed under a path by Path_Id, and keeps all rows in the static
 * Provider cache keyed by ID. Load fills the fields from named record columns. DoLoadAll refreshes
 * the cache using the newest cached timestamp and replaces entries whose IDs come back. The Path
 * property resolves the owning PathDefine through that class's own cache, so it reads
 * PathDefine.Provider.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class StringDefine : BaseModalObject<int>
    {
        public static ModelObjectCollection<StringDefine> Provider = new ModelObjectCollection<StringDefine>(DoLoadAll, null);
        private int _String_ID;
        private string _String_Name;
        private int _Path_Id;
        private string _String_Value;
        private string _HintText;
        private long _Timestamp;

        public StringDefine()
        {
        }

        public override void Load(IRecContext reader)
        {
            // String_ID and the base m_ID get the same value, so the two agree after loading.
            this.m_ID = this.String_ID = reader["String_ID"].AsInt;
            this.String_Name = reader["String_Name"].AsString;
            this.Path_Id = reader["Path_Id"].AsInt;
            this.String_Value = reader["String_Value"].AsString;
            this.Timestamp = reader["Timestamp"].AsTimestamp;
        }

        #region 属性

        /// <summary>
        /// 编码
        /// </summary>
        public int String_ID
        {
            get { return this._String_ID; }
            private set { this._String_ID = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string String_Name
        {
            get { return this._String_Name; }
            private set { this._String_Name = value; }
        }

        /// <summary>
        /// 分类
        /// </summary>
        public int Path_Id
        {
            get { return this._Path_Id; }
            private set { this._Path_Id = value; }
        }

        /// <summary>
        /// 取值
        /// </summary>
        public string String_Value
        {
            get { return this._String_Value; }
            // String_Value and HintText have public setters, unlike the name and path fields.
            set { this._String_Value = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string HintText
        {
            get { return this._HintText; }
            set { this._HintText = value; }
        }
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public override long Timestamp
        {
            get { return this._Timestamp; }
            set { this._Timestamp = value; }
        }

        public PathDefine Path
        {
            // Resolved on every read through PathDefine.GetByID with checkExits true.
            get { return PathDefine.GetByID(Path_Id, true); }
        }

        public override string No
        {
            // No and Name both map to String_Name, and Title maps to HintText.
            get { return String_Name; }
            set { String_Name = value; }
        }

        public override string Name
        {
            get { return String_Name; }
            set { String_Name = value; }
        }

        public string Title
        {
            get { return HintText; }
            set { HintText = value; }
        }
        #endregion
        #region 自动加载

        private static void DoLoadAll(ModelObjectCollection<StringDefine> e)
        {
            // The largest cached Timestamp, or 0 when the cache is empty, becomes the query
            // parameter; for example, cached 3 and 8 give 8.
            long ts = 0;
            foreach (StringDefine item in e.List.Values)
            {
                if (ts < item.Timestamp)
                    ts = item.Timestamp;
            }

            // The connection comes from DBCacheService for the definition's related tables.
            TConnection conn = DBCacheService.GetConnnection(1, e.Define.RelatedTables);
            using (TDataReader dr = new TDataReader(DBHelper.ExecuteReader(conn, e.Define.GetRefreshSQL(), ts)))
            {
                while (dr.Read())
                {
                    StringDefine item = new StringDefine();
                    item.Load(dr);

                    StringDefine itemold;
                    // An already cached ID gets a new object in its slot rather than an update in
                    // place.
                    if (e.List.TryGetValue(item.ID, out itemold))
                        itemold.Clear();

                    e.List[item.ID] = item;
                }
            }

        }

        private void Clear()
        {
        }

        public static void ReloadAll()
        {
            Provider.Refresh();
        }

        public static StringDefine GetByID(int String_ID)
        {
            // Here checkExits is passed as true.
            return Provider[String_ID, true];
        }
        public static StringDefine GetByID(int String_ID, bool checkExits)
        {
            return Provider[String_ID, checkExits];
        }

        public static StringDefine GetByName(string StringName, bool checkExits)
        {
            // Name lookups go through the collection's string indexer.
            return Provider[StringName, checkExits];
        }
        #endregion
    }
}
