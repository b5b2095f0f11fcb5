/*
 * Loads and saves data objects keyed by TKey from the database named by Define.DB_ID, taking
 * table, column and custom query names from the ProviderDefine. Each load opens its own connection
 * from ConnectionService, builds SQL and hands the reader, wrapped in a TDataReader, to the
 * IObjectBuilder, which turns rows into an ObjectDictionary. Group loads first resolve a group key
 * from an ID or a name, then share LoadByGroupID.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 数据实体加载器
    /// </summary>
    public class ServerDBProvider<TKey> : BaseProvider<TKey>
    {
        /// <summary>
        /// Turns readers into ObjectDictionary results and performs saves; it is set only through
        /// the constructor.
        /// </summary>
        private IObjectBuilder<TKey> builder;
        public IObjectBuilder<TKey> Builder
        {
            get { return this.builder; }
            private set { this.builder = value; }
        }

        public ServerDBProvider(ProviderFactory<TKey> Factory, ProviderDefine Define
            , IObjectBuilder<TKey> Builder)
            : base(Factory, Define)
        {
            this.Builder = Builder;
        }

        public IDataReader ExecuteReader(TConnection db, string sql, string[] paramNames
            , params object[] paramValues)
        {
            DbType[] paramTypes = new DbType[paramNames.Length];
            for (int a = 0; a < paramTypes.Length; a++)
            {
                paramTypes[a] = TConvert.ToDbType(paramValues[a].GetType());
            }
            DbCommand cmd = db.GetSqlStringCommand(sql, paramNames, paramTypes);
            for (int b = 0; b < paramTypes.Length; b++)
            {
                cmd.Parameters[b].Value = paramValues[b];
            }
            return db.ExecuteReader(cmd);
        }

        /// <summary>
        /// 数据库连接
        /// </summary>
        /// <returns></returns>
        private TConnection GetTConnection()
        {
            return ConnectionService.GetConnection(Define.DB_ID);
        }

        /// <summary>
        /// Writes every item through the builder on one shared connection, in the dictionary's
        /// enumeration order; nothing is written when CanSaveToDB is false.
        /// </summary>
        public override void Save(ObjectDictionary<TKey> Items)
        {
            if (!Builder.CanSaveToDB) return;
            using (TConnection aDB = ConnectionService.GetConnection(Define.DB_ID))
            {
                foreach (DataObject<TKey> aData in Items.Values)
                {
                    Builder.SaveToDB(aDB, aData);
                }
            }
        }

        protected override ObjectDictionary<TKey> DoLoad(TKey ID)
        {
            string loadSQL;
            if (!string.IsNullOrEmpty(Define.LoadSQL))
            {
                loadSQL = Define.LoadSQL;
            }
            else
            {
                // For table Orders and ID column OrderID this gives "select * from Orders where
                // OrderID = @ID".
                loadSQL = string.Format("select * from {0} where {1} = @ID", Define.Table_Name, Define.IDField_Name);
            }
            using (TConnection aDB =
                ConnectionService.GetConnection(Define.DB_ID))
            {
                using (TDataReader Reader = new TDataReader(ExecuteReader(aDB, loadSQL, new string[] { "@ID" }, new object[] { ID })))
                {
                    return Builder.Build(Reader);
                }
            }
        }

        /// <summary>
        /// When ID differs from DefaultKeyValue, the passed Group_ID is replaced by the group
        /// column of the row with that ID, and no such row yields an empty dictionary. Otherwise
        /// Group_ID is used as given.
        /// </summary>
        protected override ObjectDictionary<TKey> DoLoad(TKey Group_ID, TKey ID)
        {
            using (TConnection aDB = ConnectionService.GetConnection(Define.DB_ID))
            {
                if (!this.Comparer.Equals(ID, DefaultKeyValue))
                {
                    // The doubled braces leave a literal {0} in the SQL, which is passed to
                    // ExecuteScalars together with obs.
                    string sql = string.Format("select {2} from {0} where {1} = {{0}}", Define.Table_Name, Define.IDField_Name, Define.GroupField_Name);
                    object[] obs = new object[] { ID };
                    object[] obj = aDB.ExecuteScalars(sql, obs);
                    if (obj == null)
                    {
                        return new ObjectDictionary<TKey>();
                    }
                    // A null group column becomes default(TKey); when that equals DefaultKeyValue,
                    // LoadByGroupID selects rows whose group column is null.
                    if (object.ReferenceEquals(obj[0], DBNull.Value))
                        Group_ID = default(TKey);
                    else
                        Group_ID = (TKey)obj[0];
                }
                return LoadByGroupID(aDB, Group_ID);
            }
        }

        /// <summary>
        /// Returns default(TKey) both when no row matches and when the group column is null, so the
        /// result cannot tell those two cases apart.
        /// </summary>
        public override TKey KeyID2GroupID(TKey ID)
        {
            using (TConnection aDB = ConnectionService.GetConnection(Define.DB_ID))
            {
                string sql = string.Format("select {2} from {0} where {1} = {{0}}", Define.Table_Name, Define.IDField_Name, Define.GroupField_Name);
                object[] obs = new object[] { ID };
                object[] obj = aDB.ExecuteScalars(sql, obs);
                if (obj == null)
                {
                    return default(TKey);
                }
                else
                {
                    return object.ReferenceEquals(obj[0], DBNull.Value) ? default(TKey) : (TKey)obj[0];
                }
            }
        }

        private ObjectDictionary<TKey> LoadByGroupID(TConnection aDB, TKey Group_ID)
        {
            string loadSQL;
            if (!string.IsNullOrEmpty(Define.LoadSQL))
            {
                string whereSQL;
                if (!this.Comparer.Equals(Group_ID, DefaultKeyValue))
                {
                    whereSQL = string.Format("(select {1} from {0} where {2} = (@ID))"
                        , Define.Table_Name, Define.IDField_Name, Define.GroupField_Name);
                }
                else
                {
                    whereSQL = string.Format("(select {1} from {0} where {2} is null)"
                        , Define.Table_Name, Define.IDField_Name, Define.GroupField_Name);
                }
                loadSQL = Define.LoadSQL.Replace("(@ID)", whereSQL);
            }
            else
            {
                if (!this.Comparer.Equals(Group_ID, DefaultKeyValue))
                {
                    loadSQL = string.Format("select * from {0} where {2} = @ID"
                        , Define.Table_Name, Define.IDField_Name, Define.GroupField_Name);
                }
                else
                {
                    loadSQL = string.Format("select * from {0} where {2} is null "
                        , Define.Table_Name, Define.IDField_Name, Define.GroupField_Name);
                }
            }
            // The default key uses the "is null" forms, which have no @ID, so they run without
            // parameters; any other key binds @ID to Group_ID.
            IDataReader reader;
            if (this.Comparer.Equals(Group_ID, DefaultKeyValue))
                reader = aDB.ExecuteReader(loadSQL);
            else
                reader = ExecuteReader(aDB, loadSQL, new string[] { "@ID" }, new object[] { Group_ID });
            using (TDataReader Reader = new TDataReader(reader))
            {
                return Builder.Build(Reader);
            }
        }

        /// <summary>
        /// Loads the group of the row whose name column equals Name; a null or empty Name falls
        /// back to the passed Group_ID.
        /// </summary>
        protected override ObjectDictionary<TKey> DoLoad(TKey Group_ID, string Name)
        {
            using (TConnection aDB = ConnectionService.GetConnection(Define.DB_ID))
            {
                if (!string.IsNullOrEmpty(Name))
                {
                    string sql = string.Format("select {2} from {0} where {1} = '{{0}}'", Define.Table_Name, Define.NameField_Name, Define.GroupField_Name);
                    // The name sits inside a quoted literal, so single quotes are doubled, e.g.
                    // it's becomes it''s.
                    object[] obj = aDB.ExecuteScalars(sql, Name.Replace("'", "''"));
                    if (obj == null)
                    {
                        return new ObjectDictionary<TKey>();
                    }
                    Group_ID = object.ReferenceEquals(obj[0], DBNull.Value) ? default(TKey) : (TKey)obj[0];
                }
                return LoadByGroupID(aDB, Group_ID);
            }
        }

        protected override ObjectDictionary<TKey> DoLoad()
        {
            string loadSQL;
            using (TConnection aDB = ConnectionService.GetConnection(Define.DB_ID))
            {
                if (!string.IsNullOrEmpty(Define.LoadSQL))
                {
                    // "... where Id in (@ID)" becomes "... where Id in (select Id from T)", so
                    // every row's ID qualifies.
                    string wHereSQL = string.Format("(select {1} from {0})", Define.Table_Name, Define.IDField_Name, Define.NameField_Name, Define.VerField_Name);
                    loadSQL = Define.LoadSQL.Replace("(@ID)", wHereSQL);
                }
                else
                {
                    loadSQL = string.Format("select * from {0}", Define.Table_Name, Define.IDField_Name, Define.NameField_Name, Define.VerField_Name);
                }
                using (TDataReader Reader = new TDataReader(DBHelper.ExecuteReader(aDB, loadSQL)))
                {
                    return Builder.Build(Reader);
                }
            }
        }
        protected override ObjectDictionary<TKey> DoLoad(string Name)
        {
            using (TConnection aDB = ConnectionService.GetConnection(Define.DB_ID))
            {
                string loadSQL;
                if (!string.IsNullOrEmpty(Define.LoadSQL))
                {
                    string wHereSQL = string.Format("(select {1} from {0} where {2} = @Name)", Define.Table_Name, Define.IDField_Name, Define.NameField_Name, Define.VerField_Name);
                    loadSQL = Define.LoadSQL.Replace("(@ID)", wHereSQL);
                }
                else
                {
                    loadSQL = string.Format("select * from {0} where {2} = @Name", Define.Table_Name, Define.IDField_Name, Define.NameField_Name, Define.VerField_Name);
                }
                using (TDataReader Reader = new TDataReader(ExecuteReader(aDB, loadSQL, new string[] { "@Name" }, new object[] { Name })))
                {
                    return Builder.Build(Reader);
                }
            }
        }


        /// <summary>
        /// Counts all rows in the table and converts the scalar to long with TConvert.ToInt64.
        /// </summary>
        internal long GetCount()
        {
            string loadSQL = string.Format("select count(*) from {0}", Define.Table_Name);
            using (TConnection aDB = GetTConnection())
            {
                return TConvert.ToInt64(aDB.ExecuteScalars(loadSQL)[0]);
            }
        }

        protected override void DoRemove(TKey ID)
        {
        }

        protected override void DoRemove()
        {
        }

        protected override void DoRemoveByGroup(TKey GroupID)
        {
        }

        protected override void DoRefresh()
        {
        }

        protected override void DoRefresh(TKey ID)
        {
        }

        #region IEnumerable<DataObject<TKey>> 成员

        /// <summary>
        /// Each enumeration calls Load() and walks the Values of the dictionary it returns.
        /// </summary>
        public override IEnumerator<DataObject<TKey>> GetEnumerator()
        {
            return Load().Values.GetEnumerator();
        }

        #endregion
    }
}
