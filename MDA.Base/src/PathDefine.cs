/*
 * Holds one path row and keeps all rows in a static cache, Provider, keyed by ID. Load copies the
 * named columns of a record into the fields. DoLoadAll, given to the cache's constructor,
 * refreshes the cache by querying with the newest cached timestamp and putting a new object in
 * place for each returned row. The static GetByID and GetByName read through Provider, and
 * StringDefine resolves its Path this way.
 */
using System.Xml.Serialization;
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class PathDefine : BaseModalObject<int>
    {
        /// <summary>
        /// The load callback is DoLoadAll, and ReloadAll asks this collection to refresh.
        /// </summary>
        public static ModelObjectCollection<PathDefine> Provider = new ModelObjectCollection<PathDefine>(DoLoadAll, null);
        private string _Path_Name;
        private string _Path_Title;
        private int _App_ID;
        private int _Parent_ID;
        private int _TopParent_Id;
        private string _Short_Name;
        private long _Timestamp;
        private string _Tree_No;
        private string _Full_Name;
        private int _TreeLevel;
        private bool _Leaf_Flag;

        public override string ToString()
        {
            // With Path_Name "root" and ID 4 this gives "PathDefine:root(4)", since Name returns
            // Path_Name.
            return string.Format("PathDefine:{0}({1})", this.Name, this.ID);
        }

        public PathDefine()
        {
        }

        public override void Load(IRecContext reader)
        {
            // Column names must match the reader's fields. Path_ID goes into the base m_ID, which
            // is also what Path_Id returns. Timestamp is read with AsTimestamp into a long.
            this.m_ID = reader["Path_ID"].AsInt;
            this.Path_Name = reader["Path_Name"].AsString;
            this.Path_Title = reader["Path_Title"].AsString;
            this.Parent_ID = reader["Parent_ID"].AsInt;
            this.TopParent_Id = reader["TopParent_Id"].AsInt;
            this.App_ID = reader["App_ID"].AsInt;
            this.Short_Name = reader["Short_Name"].AsString;
            this.Tree_No = reader["Tree_No"].AsString;
            this.Full_Name = reader["Full_Name"].AsString;
            this.TreeLevel = reader["TreeLevel"].AsInt;
            this.Leaf_Flag = reader["Leaf_Flag"].AsBool;
            this.Timestamp = reader["Timestamp"].AsTimestamp;
        }

        #region 属性

        /// <summary>
        /// 编码
        /// </summary>
        public int Path_Id
        {
            get { return this.m_ID; }
        }

        /// <summary>
        /// 编码
        /// </summary>
        public string Path_Name
        {
            get { return this._Path_Name; }
            private set { this._Path_Name = value; }
        }

        /// <summary>
        /// 路径
        /// </summary>
        public string Path_Title
        {
            get { return this._Path_Title; }
            private set { this._Path_Title = value; }
        }

        /// <summary>
        /// Path所属的APP
        /// </summary>
        public int App_ID
        {
            get { return this._App_ID; }
            private set { this._App_ID = value; }
        }

        /// <summary>
        /// 父ID
        /// </summary>
        public int Parent_ID
        {
            get { return this._Parent_ID; }
            private set { this._Parent_ID = value; }
        }

        /// <summary>
        /// 根父ID
        /// </summary>
        public int TopParent_Id
        {
            get { return this._TopParent_Id; }
            private set { this._TopParent_Id = value; }
        }

        /// <summary>
        /// 简称
        /// </summary>
        public string Short_Name
        {
            get { return this._Short_Name; }
            private set { this._Short_Name = value; }
        }

        /// <summary>
        /// 更新时间戳
        /// </summary>
        public override long Timestamp
        {
            get { return this._Timestamp; }
            set { this._Timestamp = value; }
        }

        /// <summary>
        /// 树编码
        /// </summary>
        public string Tree_No
        {
            get { return this._Tree_No; }
            private set { this._Tree_No = value; }
        }

        /// <summary>
        /// 全路径名 
        /// </summary>
        public string Full_Name
        {
            get { return this._Full_Name; }
            private set { this._Full_Name = value; }
        }

        /// <summary>
        /// 级数
        /// </summary>
        public int TreeLevel
        {
            get { return this._TreeLevel; }
            private set { this._TreeLevel = value; }
        }

        /// <summary>
        /// 叶
        /// </summary>
        public bool Leaf_Flag
        {
            get { return this._Leaf_Flag; }
            private set { this._Leaf_Flag = value; }
        }

        /// <summary>
        /// 提示
        /// </summary>
        public string HintText
        {
            // HintText and Title are both other names for Path_Title. Their public setters are the
            // only way outside code can change it.
            get { return this.Path_Title; }
            set { this.Path_Title = value; }
        }

        public AppDefine App
        {
            // Looked up on every read through AppDefine.GetByID with its second argument true;
            // nothing is stored here.
            get { return AppDefine.GetByID(App_ID, true); }
        }
        public override string No
        {
            // No and Name both read and write Path_Name, so setting either changes the other.
            get { return Path_Name; }
            set { Path_Name = value; }
        }

        public override string Name
        {
            get { return Path_Name; }
            set { Path_Name = value; }
        }

        public string Title
        {
            get { return Path_Title; }
            set { Path_Title = value; }
        }
        #endregion
        #region 自动加载

        private static void DoLoadAll(ModelObjectCollection<PathDefine> e)
        {
            // Starts at 0, so with an empty cache the query gets 0. Otherwise it gets the largest
            // cached Timestamp; for example, cached 5, 9 and 7 give 9.
            long ts = 0;
            foreach (PathDefine item in e.List.Values)
            {
                if (ts < item.Timestamp)
                    ts = item.Timestamp;
            }

            TConnection conn = DBCacheService.GetConnnection(1, e.Define.RelatedTables);
            // The SQL comes from the collection's definition and takes ts as its parameter. The
            // reader is disposed when the loop ends or throws.
            using (TDataReader dr = new TDataReader(DBHelper.ExecuteReader(conn, e.Define.GetRefreshSQL(), ts)))
            {
                while (dr.Read())
                {
                    PathDefine item = new PathDefine();
                    item.Load(dr);

                    PathDefine itemold;
                    // A row whose ID is already cached is not merged. A new object replaces the
                    // old one, so references obtained earlier keep the old values.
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

        public static PathDefine GetByID(int Path_ID)
        {
            // Same as the two-argument overload with checkExits true.
            return Provider[Path_ID, true];
        }
        public static PathDefine GetByID(int Path_ID, bool checkExits)
        {
            return Provider[Path_ID, checkExits];
        }

        public static PathDefine GetByName(string PathName, bool checkExits)
        {
            // Looks up by name through the collection's string indexer rather than by ID.
            return Provider[PathName, checkExits];
        }
        #endregion
    }
}
