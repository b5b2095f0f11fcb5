/*
 * Caches regular-expression definitions read from the database in one static collection, looked up
 * by integer ID or by name. The collection's load callback fetches rows newer than the highest
 * cached Timestamp and replaces entries by ID, so each load puts in fresh objects instead of
 * changing existing ones. Each definition compiles its pattern into a Regex on first use and keeps
 * it for later matches.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class RegExprDefine : BaseModalObject<int>
    {
        [NonSerialized]
        public Regex _Regex;

        /// <summary>
        /// Shared by all lookups; the static constructor registers DoLoadAll as its load callback.
        /// </summary>
        public static ModelObjectCollection<RegExprDefine> Provider;

        static RegExprDefine()
        {
            Provider = new ModelObjectCollection<RegExprDefine>(DoLoadAll, null);
        }

        private static void DoLoadAll(ModelObjectCollection<RegExprDefine> sender)
        {
            // Starts at 0, so an empty cache passes 0 to the refresh query; with cached entries
            // stamped 10 and 25 it passes 25.
            long maxTimestamp = 0;
            foreach (RegExprDefine ent in sender.List.Values)
            {
                if (maxTimestamp < ent.Timestamp)
                    maxTimestamp = ent.Timestamp;
            }
            TConnection cnn = DBCacheService.GetConnnection(1, sender.Define.RelatedTables);
            using (TDataReader reader = new TDataReader(DBHelper.ExecuteReader(cnn, sender.Define.GetRefreshSQL(), maxTimestamp)))
            {
                while (reader.Read())
                {
                    // A new object per row means an entry whose pattern changed gets a Regex built
                    // from the new text, not the one cached on the old object.
                    RegExprDefine entity = new RegExprDefine();
                    entity.Load(reader);
                    RegExprDefine oldVal;
                    if (sender.List.TryGetValue(entity.ID, out oldVal))
                        oldVal.Clear();
                    sender.List[entity.ID] = entity;
                }
            }
        }

        private void Clear()
        { 
            
        }

        public RegExprDefine()
        { 
 
        }

        /// <summary>
        /// Fills the definition from a record by column name; the Timestamp read here is what
        /// DoLoadAll compares on the next load.
        /// </summary>
        public override void Load(IRecContext reader)
        {
            this.m_ID = reader["RegExpr_ID"].AsInt;
            this.RegExpr_Name = reader["RegExpr_Name"].AsString;
            this.Title = reader["RegExpr_Title"].AsString;
            this.RegExpr = reader["RegExpr"].AsString;
            this.HintText = reader["HintText"].AsString;
            this.Timestamp = reader["Timestamp"].AsTimestamp;
        }

        private string _RegExpr;
        /// <summary>
        /// 正则表达式
        /// </summary>
        public string RegExpr
        {
            get { return _RegExpr; }
            private set { _RegExpr = value; }
        }

        private string _RegExpr_Name;
        /// <summary>
        /// 表达式名称
        /// </summary>
        public string RegExpr_Name
        {
            get { return _RegExpr_Name; }
            set { _RegExpr_Name = value; }
        }

        /// <summary>
        /// 表达式名称
        /// </summary>
        private string _RegExpre_Title;
        public string RegExpre_Title
        {
            get { return _RegExpre_Title; }
            set { _RegExpre_Title = value; }
        }

        /// <summary>
        /// No and Name both read and write RegExpr_Name, so setting either one changes the other.
        /// </summary>
        public override string No
        {
            get
            {
                return RegExpr_Name;
            }
            set
            {
                RegExpr_Name = value;
            }
        }

        public override string Name
        {
            get
            {
                return RegExpr_Name;
            }
            set
            {
                RegExpr_Name = value;
            }
        }

        private string _HintText;
        /// <summary>
        /// 提示文本
        /// </summary>
        public string HintText
        {
            get { return _HintText; }
            set { _HintText = value; }
        }

        /// <summary>
        /// Built from RegExpr on first access and reused afterwards; the backing field is
        /// NonSerialized, so a deserialized copy starts without it and builds it again here.
        /// </summary>
        public Regex Regex
        {
            get
            {
                if (_Regex == null)
                {
                    _Regex = new Regex(RegExpr);
                }
                return _Regex;
            }
        }

        public bool IsMatch(string input)
        {
            return Regex.IsMatch(input);
        }
        private long _Timestamp;

        public override long Timestamp
        {
            get { return _Timestamp; }
            set { _Timestamp = value; }
        }


        /// <summary>
        /// Title is another name for RegExpre_Title, which Load fills from the RegExpr_Title
        /// column.
        /// </summary>
        public string Title
        {
            get { return RegExpre_Title; }
            set { RegExpre_Title = value; }
        }


        string _DesignDoc;

        public string DesignDoc
        {
            get
            {
                return _DesignDoc;
            }
            set
            {
                _DesignDoc = value;
            }
        }

        public static void ReloadAll()
        {
            Provider.Refresh();
        }

        /// <summary>
        /// 根据正则表达式标识返回完整对象，如果不存在则返回空
        /// </summary>
        /// <param name="RegExpr_ID"></param>
        /// <returns></returns>
        public static RegExprDefine GetByID(int RegExpr_ID)
        {
            // Same as the two-argument overload with checkExits set to true.
            return Provider[RegExpr_ID, true];
        }

        public static RegExprDefine GetByID(int RegExpr_ID, bool checkExits)
        {
            return Provider[RegExpr_ID, checkExits];
        }

        /// <summary>
        /// 根据正则表达式名称返回完整对象，如果不存在则返回空
        /// </summary>
        /// <param name="RegExprName"></param>
        /// <returns></returns>
        public static RegExprDefine GetByName(string RegExprName, bool checkExits)
        {
            // Uses the collection's string indexer, so the lookup is by name rather than by the
            // integer ID.
            return Provider[RegExprName, checkExits];
        }
    }
}
