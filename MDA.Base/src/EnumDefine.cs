/*
 * Caches enumeration definitions keyed by ID and loads each enumeration's items on first use. The
 * static Provider calls DoLoadAll to refresh the cache. DoLoadAll builds a fresh EnumDefine from
 * each returned row and swaps it in under its ID. Lookups go through the Provider indexer with
 * either an ID or a name. Items are read from mdEnumItem only when Items is first read, and are
 * dropped whenever the definition is reloaded or replaced.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 枚举定义
    /// 使用了全局缓存，可以每次保持性能
    /// </summary>
    [Serializable]
    public class EnumDefine : BaseModalObject<int>
    {
        /// <summary>
        /// Lazily filled by the Items getter; null means not loaded yet. Because it is
        /// NonSerialized, a deserialized copy starts with null and reloads its items from the
        /// database.
        /// </summary>
        [NonSerialized] public EnumItemDefineList _Items;
        #region Provider
        /// <summary>
        /// 加载所有已经注册的枚举类型
        /// </summary>
        public static ModelObjectCollection<EnumDefine> Provider = new ModelObjectCollection<EnumDefine>(DoLoadAll, null);
        /// <summary>
        /// Finds the largest Timestamp among the cached definitions and passes it as the single
        /// parameter of the refresh query. With an empty cache it passes 0L.
        /// </summary>
        private static void DoLoadAll(ModelObjectCollection<EnumDefine> p)
        {
            long MaxTimestamp = 0L;
            foreach (EnumDefine item in p.List.Values)
            {
                if (MaxTimestamp < item.Timestamp) MaxTimestamp = item.Timestamp;
            }
            using (TDataReader reader = new TDataReader(DBHelper.ExecuteReader(
                DBCacheService.GetConnnection(1, p.Define.RelatedTables),
                p.Define.GetRefreshSQL(), new object[] { MaxTimestamp })))
            {
                while (reader.Read())
                {
                    EnumDefine item = new EnumDefine();
                    item.Load(reader);
                    EnumDefine source;
                    // When an ID is already cached, the old instance has its items dropped before
                    // the new instance takes its place. Code still holding the old reference will
                    // then reload items from the database.
                    if (p.List.TryGetValue(item.ID, out source))
                        source.Clear();
                    p.List[item.ID] = item;
                }
            }
        }

        private void Clear()
        {
            // Forces the next read of Items to query mdEnumItem again.
            _Items = null;
        }

        public static void ReloadAll()
        {
            EnumDefine.Provider.Refresh();
        }

        public static EnumDefine GetByID(int Enum_ID)
        {
            // Same as GetByID(Enum_ID, true).
            return Provider[Enum_ID, true];
        }

        public static EnumDefine GetByID(int Enum_ID, bool checkExits)
        {
            return Provider[Enum_ID, checkExits];
        }

        public static EnumDefine GetByName(string EnumName, bool checkExits)
        {
            return Provider[EnumName, checkExits];
        }
        #endregion

        public EnumDefine()
        {
        }

        public EnumDefine(TDataReader reader)
        {
            Load(reader);
        }

        #region 加载
        public override void Load(IRecContext reader)
        {
            m_ID = reader["Enum_ID"].AsInt;
            this.EnumGroup_ID = reader["EnumGroup_ID"].AsInt;
            this.Enum_No = reader["Enum_No"].AsString;
            this.Title = reader["Enum_Title"].AsString;

            this.HintText = reader["HintText"].AsString;
            this.EnumClass_ID = reader["EnumClass_ID"].AsInt;
            this.IsFlags = reader["IsFlags"].AsBool;
            this.IsDynamic = reader["IsDynamic"].AsBool;
            this.IsAppend = reader["IsAppend"].AsBool;

            // Reloading a definition discards its cached items so they are fetched again for the
            // new row.
            this._Items = null;
            Timestamp = reader["Timestamp"].AsTimestamp;
        }
        #endregion

        #region 属性
        private int m_enumGroupId;
        public int EnumGroup_ID
        {
            get { return m_enumGroupId; }
            private set { m_enumGroupId = value; }
        }

        public EnumItemDefineList Items
        {
            get
            {
                // The list is filled from every mdEnumItem row whose Enum_ID matches this
                // definition's ID, and is assigned only after all rows are read.
                EnumItemDefineList items = this._Items;
                if (items == null)
                {
                    items = new EnumItemDefineList(this);
                    using (TDataReader reader = new TDataReader(DBHelper.ExecuteReader(
                        DBCacheService.GetConnnection(1, new string[] { "mdEnumItem" }),
                        "select * from mdEnumItem where Enum_ID =@ID", new string[] { "@ID" }, new object[] { this.ID })))
                        while (reader.Read())
                        {
                            EnumItemDefine item = new EnumItemDefine();
                            item.Load(reader);
                            items.Add(item);
                        }
                    _Items = items;
                }
                return items;
            }
        }

        private int m_enumClassId;
        public int EnumClass_ID
        {
            get { return m_enumClassId; }
            private set { m_enumClassId = value; }
        }

        private bool m_isFlag;
        public bool IsFlags
        {
            get { return m_isFlag; }
            private set { m_isFlag = value; }
        }

        private bool m_isDynamic;
        public bool IsDynamic
        {
            get { return m_isDynamic; }
            private set { m_isDynamic = value; }
        }

        private bool m_isAppend;
        public bool IsAppend
        {
            get { return m_isAppend; }
            private set { m_isAppend = value; }
        }
        #endregion

        #region 属性(ModelObject的外部显示接口)
        private string m_Name;
        private string m_Title;
        private string m_Remark;
        private long m_Timestamp;

        public override string ToString()
        {
            // For example, an Enum_No of OrderState with ID 12 gives "OrderState(ID=12)".
            return string.Format("{0}(ID={1})", Enum_No, ID);
        }

        public string Enum_No
        {
            // Enum_No, No and Name all read and write the same m_Name field, so setting any one of
            // them changes all three.
            get { return Name; }
            set { Name = value; }
        }

        public override string No
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public override string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public override long Timestamp
        {
            get { return m_Timestamp; }
            set { m_Timestamp = value; }
        }

        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        public string HintText
        {
            // HintText is stored in m_Remark.
            get { return m_Remark; }
            set { m_Remark = value; }
        }

        public ClassDefine GetClass()
        {
            if (EnumClass_ID == 0)     // Class为0时返回null
                return null;
            return ClassDefine.GetByID(EnumClass_ID, true);
        }
        #endregion
    }
}
