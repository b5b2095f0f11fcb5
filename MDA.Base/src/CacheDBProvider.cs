/*
 * Reads data objects for one table described by a ProviderDefine, turning each query's data reader
 * into an ObjectDictionary through the injected IObjectBuilder. Rows can be loaded by ID, by
 * group, by name or all at once. The group loaders first look up the group of a given ID or name,
 * then share LoadByGroupID. When Define.LoadSQL is set, its literal "(@ID)" marker is replaced by
 * a subquery that selects the wanted IDs. Saving, removing and refreshing have empty bodies, so
 * nothing is written back or invalidated through this class.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// Every query below takes its connection from DBCacheService with the same arguments and
    /// Define.RelatedTables.
    /// </summary>
    public class CacheDBProvider<TKey> : BaseProvider<TKey>
    {
        /// <summary>
        /// Turns each reader into the dictionary that every DoLoad overload returns; it is set only
        /// by the constructor.
        /// </summary>
        public IObjectBuilder<TKey> Builder { get; private set; }

        public CacheDBProvider(ProviderFactory<TKey> Factory, ProviderDefine Define, IObjectBuilder<TKey> Builder)
            : base(Factory, Define)
        {
            this.Builder = Builder;
        }

        public override void Save(ObjectDictionary<TKey> Items) { }

        protected override ObjectDictionary<TKey> DoLoad(TKey ID)
        {
            // A custom LoadSQL is used unchanged here and must bind @ID itself; otherwise all
            // columns are selected where the ID field equals @ID.
            var sql = !String.IsNullOrEmpty(Define.LoadSQL) ? Define.LoadSQL : string.Format("select * from {0} where {1} = @ID", Define.Table_Name, Define.IDField_Name, Define.NameField_Name, Define.VerField_Name);
            var conn = DBCacheService.GetConnnection(1, Define.RelatedTables);
            using (TDataReader reader = new TDataReader(DBHelper.ExecuteReader(conn, sql, new String[] { "@ID" }, ID)))
                return Builder.Build(reader);
        }

        protected override ObjectDictionary<TKey> DoLoad(TKey Group_ID, TKey ID)
        {
            // When ID is the default key, the Group_ID passed in is used as given; otherwise the
            // group is looked up from the row with that ID.
            if (!Comparer.Equals(ID, DefaultKeyValue))
            {
                // The doubled braces leave a literal {0} in the SQL text, which is handed to
                // ExecuteScalars together with ID.
                var sql = String.Format("select {2} from {0} where {1} = {{0}}", Define.Table_Name, Define.IDField_Name, Define.GroupField_Name);
                var conn = DBCacheService.GetConnnection(1, Define.RelatedTables);
                var val = DBHelper.ExecuteScalars(conn, sql, ID);
                // No row for the ID yields an empty dictionary rather than loading a group.
                if (val == null)
                    return new ObjectDictionary<TKey>();
                // A database null in the group column maps to default(TKey), which LoadByGroupID
                // treats as "rows whose group is null".
                if (val[0] == DBNull.Value)
                    Group_ID = default(TKey);
                else
                    Group_ID = (TKey)(object)TConvert.ToInt(val[0]);
            }
            return LoadByGroupID(Group_ID);
        }

        /// <summary>
        /// Returns default(TKey) when no row matches or the group column is null; otherwise it
        /// converts the value with Convert.ChangeType to TKey.
        /// </summary>
        public override TKey KeyID2GroupID(TKey ID)
        {
            string sql = String.Format("select {2} from {0} where {1} = {{0}}", Define.Table_Name, Define.IDField_Name,
                Define.GroupField_Name);
            TConnection conn = DBCacheService.GetConnnection(1, Define.RelatedTables);
            var val = DBHelper.ExecuteScalars(conn, sql, ID);
            return val == null || val[0] == null || val[0] == DBNull.Value ? default(TKey) : (TKey)Convert.ChangeType(val[0], typeof(TKey));
        }

        /// <summary>
        /// The default key selects rows whose group field is null; any other key selects rows whose
        /// group field equals the key.
        /// </summary>
        private ObjectDictionary<TKey> LoadByGroupID(TKey Group_ID)
        {
            string loadSql, text;
            if (!String.IsNullOrEmpty(Define.LoadSQL))
            {
                // The subquery keeps "(@ID)" in its own text, so after the single-pass Replace,
                // @ID carries the group ID. For example, "select * from V where ID in (@ID)" with
                // table T, ID field ID and group field G becomes "... where ID in (select ID from
                // T where G = (@ID))".
                if (!Comparer.Equals(Group_ID, DefaultKeyValue))
                    text = string.Format("(select {1} from {0} where {2} = (@ID))", Define.Table_Name, Define.IDField_Name, Define.GroupField_Name, Define.VerField_Name);
                else
                    text = string.Format("(select {1} from {0} where {2} is null)", Define.Table_Name, Define.IDField_Name, Define.GroupField_Name, Define.VerField_Name);
                loadSql = Define.LoadSQL.Replace("(@ID)", text);
            }
            else
            {
                if (!Comparer.Equals(Group_ID, DefaultKeyValue))
                    loadSql = string.Format("select * from {0} where {2} = @ID", Define.Table_Name, Define.IDField_Name, Define.GroupField_Name, Define.VerField_Name);
                else
                    loadSql = string.Format("select * from {0} where {2} is null ", Define.Table_Name, Define.IDField_Name, Define.GroupField_Name, Define.VerField_Name);
            }

            var conn = DBCacheService.GetConnnection(1, Define.RelatedTables);
            TDataReader reader;
            // The "is null" forms have no @ID placeholder, so the default-key query is executed
            // without parameters.
            if (Comparer.Equals(Group_ID, DefaultKeyValue))
                reader = new TDataReader(DBHelper.ExecuteReader(conn, loadSql));
            else
                reader = new TDataReader(DBHelper.ExecuteReader(conn, loadSql, new String[] { "@ID" }, Group_ID));
            // The reader is disposed after the builder has consumed it.
            using (reader)
            {
                return Builder.Build(reader);
            }
        }

        protected override ObjectDictionary<TKey> DoLoad(TKey Group_ID, string Name)
        {
            // An empty or null name keeps the passed Group_ID; otherwise the group of the row with
            // that name is used.
            if (!String.IsNullOrEmpty(Name))
            {
                string sql = String.Format("select {2} from {0} where {1} = {{0}}", Define.Table_Name, Define.NameField_Name, Define.GroupField_Name);
                var conn = DBCacheService.GetConnnection(1, Define.RelatedTables);
                var val = DBHelper.ExecuteScalars(conn, sql, Name);
                if (val == null)
                    return new ObjectDictionary<TKey>();
                // No DBNull check is made here, unlike the ID variant; the value goes straight to
                // TConvert.ToInt and must unbox to TKey.
                Group_ID = (TKey)(object)TConvert.ToInt(val[0]);
            }
            return LoadByGroupID(Group_ID);
        }

        protected override ObjectDictionary<TKey> DoLoad()
        {
            string loadSql, text;
            if (!String.IsNullOrEmpty(Define.LoadSQL))
            {
                // With LoadSQL, "(@ID)" becomes a subquery over every ID in the table, so no
                // parameter is bound.
                text = string.Format("(select {1} from {0})", Define.Table_Name, Define.IDField_Name, Define.NameField_Name, Define.VerField_Name);
                loadSql = Define.LoadSQL.Replace("(@ID)", text);
            }
            else
                loadSql = string.Format("select * from {0}", Define.Table_Name, Define.IDField_Name, Define.NameField_Name, Define.VerField_Name);
            var conn = DBCacheService.GetConnnection(1, Define.RelatedTables);
            using (TDataReader reader = new TDataReader(DBHelper.ExecuteReader(conn, loadSql)))
                return Builder.Build(reader);
        }

        protected override ObjectDictionary<TKey> DoLoad(string Name)
        {
            string loadSql, text;
            if (!String.IsNullOrEmpty(Define.LoadSQL))
            {
                // The name subquery binds @Name, which the reader call below supplies.
                text = string.Format("(select {1} from {0} where {2} = @Name)", Define.Table_Name, Define.IDField_Name, Define.NameField_Name, Define.VerField_Name);
                loadSql = Define.LoadSQL.Replace("(@ID)", text);
            }
            else
                loadSql = string.Format("select * from {0} where {2} = @Name", Define.Table_Name, Define.IDField_Name, Define.NameField_Name, Define.VerField_Name);
            var conn = DBCacheService.GetConnnection(1, Define.RelatedTables);
            using (TDataReader reader = new TDataReader(DBHelper.ExecuteReader(conn, loadSql, new String[] { "@Name" }, Name)))
                return Builder.Build(reader);
        }

        /// <summary>
        /// Counts every row of the table and ignores any LoadSQL.
        /// </summary>
        internal long GetCount()
        {
            string loadSql = String.Format("select count(*) from {0}", Define.Table_Name);
            var conn = DBCacheService.GetConnnection(1, Define.RelatedTables);
            return TConvert.ToInt64(DBHelper.ExecuteScalar(conn, loadSql));
        }

        /// <summary>
        /// The remove and refresh overrides have empty bodies, so calls to them change nothing
        /// here.
        /// </summary>
        protected override void DoRemove(TKey ID) { }

        protected override void DoRemove() { }

        protected override void DoRemoveByGroup(TKey GroupID) { }

        protected override void DoRefresh() { }

        protected override void DoRefresh(TKey ID) { }

        /// <summary>
        /// Each enumeration calls Load and walks the values of the dictionary it returns.
        /// </summary>
        public override IEnumerator<DataObject<TKey>> GetEnumerator()
        {
            return Load().Values.GetEnumerator();
        }

    }
}
