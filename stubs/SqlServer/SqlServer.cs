// Stand-in for SQL Server: an ADO.NET provider (factory, connection, command, parameters, transaction, adapter)
// registered under the invariant name SqlServerStandIn (the UserDB connection string names it). Each catalog is the SQLite file <catalog>.db3 in the
// install's Data folder; the T-SQL that the code sends is run by TSqlBatch (TSql.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace SqlServerStandIn
{
    public sealed class SqlServerFactory : DbProviderFactory
    {
        public static readonly SqlServerFactory Instance = new SqlServerFactory();
        public override DbConnection CreateConnection() { return new SqlServerConnection(); }
        public override DbCommand CreateCommand() { return new SqlServerCommand(); }
        public override DbParameter CreateParameter() { return new SqlServerParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new SqlServerDataAdapter(); }
        /// <summary>
        /// The builder is the generic DbConnectionStringBuilder, so an unknown keyword is kept
        /// instead of rejected, unlike SqlConnectionStringBuilder, which throws ArgumentException
        /// for it.
        /// </summary>
        public override DbConnectionStringBuilder CreateConnectionStringBuilder() { return new DbConnectionStringBuilder(); }
    }

    public sealed class SqlServerConnection : DbConnection
    {
        string _ConnectionString = "", _Database = "";
        internal SQLiteConnection Inner;
        internal SqlServerTransaction Tran;
        // a connection opened on a thread whose transaction on the same catalog is open works inside that transaction: SQLite lets one
        // connection write at a time, so its own write (mymda_ID_Get taking the next ids while a save runs) would wait on it until it failed
        [ThreadStatic] internal static List<SqlServerConnection> OpenTrans;
        bool Joined;

        // __ts8 (@@dbts as binary) must be registered before the SQLite connection opens
        static SqlServerConnection() { SQLiteFunction.RegisterFunction(typeof(Ts8Func)); }
        public SqlServerConnection() { }
        public SqlServerConnection(string connectionString) { ConnectionString = connectionString; }

        /// <summary>The install's Data folder: beside the folder of the running program (Bin, Tests).</summary>
        public static string DataFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\')), "Data"); }
        }

        public static string CatalogFile(string catalog) { return Path.Combine(DataFolder, catalog + ".db3"); }

        public override string ConnectionString
        {
            get { return _ConnectionString; }
            set
            {
                _ConnectionString = value ?? "";
                var b = new DbConnectionStringBuilder { ConnectionString = _ConnectionString };
                object db;
                if (b.TryGetValue("Initial Catalog", out db) || b.TryGetValue("Database", out db)) _Database = Convert.ToString(db);
            }
        }
        public override string Database { get { return _Database; } }
        /// <summary>
        /// DataSource gives the path of the Data folder here, where SqlConnection gives the server
        /// name from the connection string.
        /// </summary>
        public override string DataSource { get { return DataFolder; } }
        public override string ServerVersion { get { return "SQLite " + SQLiteConnection.SQLiteVersion; } }
        public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : ConnectionState.Open; } }

        public override void Open()
        {
            if (Inner != null) return;
            string file = CatalogFile(_Database);
            if (string.IsNullOrEmpty(_Database) || !File.Exists(file))
                throw new InvalidOperationException(string.Format("Cannot open database \"{0}\" requested by the login ({1} is missing).", _Database, file));
            SqlServerConnection host = OpenTrans == null ? null : OpenTrans.LastOrDefault(c => c.Inner != null && string.Equals(c._Database, _Database, StringComparison.OrdinalIgnoreCase));
            if (host != null) { Inner = host.Inner; Joined = true; return; }
            Inner = new SQLiteConnection(string.Format("Data Source={0};BinaryGUID=False;Pooling=False;Enlist=False;Default Timeout=30;BusyTimeout=30000", file));
            Inner.Open();
            using (var c = Inner.CreateCommand())
            {
                // made only where missing: the insert would take the write lock that another connection's open transaction holds
                c.CommandText = "select count(*) from sqlite_master where name in ('__dbts', '__proc')";
                if (Convert.ToInt32(c.ExecuteScalar()) < 2)
                {
                    c.CommandText = "create table if not exists __dbts(v integer not null);insert into __dbts select 2000 where not exists(select * from __dbts);"
                        + "create table if not exists __proc(name nvarchar primary key collate nocase, params nvarchar, body nvarchar)";
                    c.ExecuteNonQuery();
                }
                // the other catalogs are attached, so that names as Db..Table and Db.dbo.Table reach them
                foreach (string f in Directory.GetFiles(DataFolder, "*.db3"))
                {
                    string name = Path.GetFileNameWithoutExtension(f);
                    if (string.Equals(name, _Database, StringComparison.OrdinalIgnoreCase)) continue;
                    c.CommandText = string.Format("attach database '{0}' as [{1}]", f.Replace("'", "''"), name);
                    c.ExecuteNonQuery();
                }
            }
        }

        public override void Close()
        {
            if (Inner == null) return;
            if (!Joined) Inner.Dispose();
            if (OpenTrans != null) OpenTrans.Remove(this);
            Inner = null;
            Tran = null;
            Joined = false;
        }

        public override void ChangeDatabase(string databaseName)
        {
            if (string.Equals(databaseName, _Database, StringComparison.OrdinalIgnoreCase)) return;
            if (Tran != null) throw new InvalidOperationException("Cannot change the database inside a transaction.");
            bool open = Inner != null;
            Close();
            _Database = databaseName;
            if (open) Open();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Tran != null) throw new InvalidOperationException("SqlConnection does not support parallel transactions.");
            // deferred, as a SQL Server transaction locks nothing before it reads or writes (another connection still takes ids meanwhile)
            if (Joined) return Tran = new SqlServerTransaction(this, null);
            (OpenTrans ?? (OpenTrans = new List<SqlServerConnection>())).Add(this);
            return Tran = new SqlServerTransaction(this, Inner.BeginTransaction(true));
        }

        protected override DbCommand CreateDbCommand() { return new SqlServerCommand { Connection = this }; }

        protected override void Dispose(bool disposing) { if (disposing) Close(); base.Dispose(disposing); }
    }

    public sealed class SqlServerTransaction : DbTransaction
    {
        readonly SqlServerConnection _Connection;
        SQLiteTransaction _Inner;
        internal SqlServerTransaction(SqlServerConnection conn, SQLiteTransaction inner) { _Connection = conn; _Inner = inner; }
        protected override DbConnection DbConnection { get { return _Connection.Tran == this ? _Connection : null; } }
        /// <summary>
        /// Every transaction reports Serializable whatever level BeginTransaction was given, since
        /// the level is ignored; SqlTransaction reports the level it was asked for.
        /// </summary>
        public override IsolationLevel IsolationLevel { get { return IsolationLevel.Serializable; } }
        // a transaction of a connection that joined another's (inner null) is part of that one, which commits or rolls back
        public override void Commit() { if (_Inner != null) _Inner.Commit(); Done(); }
        public override void Rollback() { if (_Inner != null) _Inner.Rollback(); Done(); }
        void Done()
        {
            if (_Inner != null) { _Inner.Dispose(); _Inner = null; if (SqlServerConnection.OpenTrans != null) SqlServerConnection.OpenTrans.Remove(_Connection); }
            if (_Connection.Tran == this) _Connection.Tran = null;
        }
        protected override void Dispose(bool disposing) { if (disposing && _Connection.Tran == this) Rollback(); base.Dispose(disposing); }
    }

    public sealed class SqlServerParameter : DbParameter
    {
        string _Name = "", _SourceColumn = "";
        public SqlServerParameter() { }
        public SqlServerParameter(string name, object value) { ParameterName = name; Value = value; }
        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get { return _Name; } set { _Name = value ?? ""; } }
        public override string SourceColumn { get { return _SourceColumn; } set { _SourceColumn = value ?? ""; } }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }
        public override int Size { get; set; }
        public override void ResetDbType() { DbType = DbType.String; }
        internal string Key { get { return (_Name.StartsWith("@") ? _Name : "@" + _Name).ToLowerInvariant(); } }
    }

    public sealed class SqlServerParameterCollection : DbParameterCollection
    {
        internal readonly List<DbParameter> Items = new List<DbParameter>();
        public override int Count { get { return Items.Count; } }
        public override object SyncRoot { get { return Items; } }
        public override int Add(object value) { Items.Add((DbParameter)value); return Items.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { Items.Clear(); }
        public override bool Contains(object value) { return Items.Contains((DbParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)Items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
        public override int IndexOf(object value) { return Items.IndexOf((DbParameter)value); }
        public override int IndexOf(string name)
        {
            string n = (name ?? "").TrimStart('@');
            return Items.FindIndex(p => string.Equals(p.ParameterName.TrimStart('@'), n, StringComparison.OrdinalIgnoreCase));
        }
        public override void Insert(int index, object value) { Items.Insert(index, (DbParameter)value); }
        public override void Remove(object value) { Items.Remove((DbParameter)value); }
        public override void RemoveAt(int index) { Items.RemoveAt(index); }
        /// <summary>
        /// A name that is not in the collection makes RemoveAt(-1) throw
        /// ArgumentOutOfRangeException here, where SqlParameterCollection throws
        /// IndexOutOfRangeException.
        /// </summary>
        public override void RemoveAt(string name) { Items.RemoveAt(IndexOf(name)); }
        protected override DbParameter GetParameter(int index) { return Items[index]; }
        protected override DbParameter GetParameter(string name)
        {
            int i = IndexOf(name);
            if (i < 0) throw new IndexOutOfRangeException("No parameter named " + name);
            return Items[i];
        }
        protected override void SetParameter(int index, DbParameter value) { Items[index] = value; }
        protected override void SetParameter(string name, DbParameter value) { Items[IndexOf(name)] = value; }
    }

    public sealed class SqlServerCommand : DbCommand
    {
        readonly SqlServerParameterCollection _Parameters = new SqlServerParameterCollection();
        public override string CommandText { get; set; } = "";
        /// <summary>
        /// CommandTimeout is kept but never applied, unlike SqlCommand, which stops waiting after
        /// that many seconds; only the SQLite busy timeout of the connection limits a wait.
        /// </summary>
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.None;
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return _Parameters; } }
        /// <summary>
        /// The Transaction set on a command is stored but never checked, unlike SqlCommand, which
        /// throws when its connection has a pending local transaction and the command's Transaction
        /// is not that one.
        /// </summary>
        protected override DbTransaction DbTransaction { get; set; }
        /// <summary>
        /// Cancel and Prepare do nothing here, unlike SqlCommand, which asks the server to stop a
        /// running command or prepares the command on the server.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new SqlServerParameter(); }

        // Runs the batch; all result sets are read into tables, the output parameters are set afterwards.
        List<DataTable> Run(out int affected)
        {
            var conn = Connection as SqlServerConnection;
            if (conn == null || conn.State != ConnectionState.Open) throw new InvalidOperationException("The command needs an open SqlServerConnection.");
            var vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (DbParameter p in _Parameters.Items)
                vars[((p as SqlServerParameter)?.Key) ?? "@" + p.ParameterName.TrimStart('@').ToLowerInvariant()] = p.Value;
            var batch = new TSqlBatch(conn);
            string text = CommandType == CommandType.StoredProcedure
                ? "exec " + CommandText + " " + string.Join(",", _Parameters.Items.Select(p => "@" + p.ParameterName.TrimStart('@')
                    + (p.Direction == ParameterDirection.Input ? "" : " output")))
                : CommandText;
            affected = batch.Run(text, vars);
            foreach (DbParameter p in _Parameters.Items)
                if (p.Direction != ParameterDirection.Input) p.Value = vars["@" + p.ParameterName.TrimStart('@')] ?? DBNull.Value;
            return batch.Results;
        }

        public override int ExecuteNonQuery() { int n; Run(out n); return n; }
        public override object ExecuteScalar()
        {
            int n;
            var t = Run(out n).FirstOrDefault(x => x.Columns.Count > 0);
            return t == null || t.Rows.Count == 0 ? null : t.Rows[0][0];
        }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            int n;
            var list = Run(out n).Where(x => x.Columns.Count > 0).ToList();
            if (list.Count == 0) list.Add(new DataTable());
            // All result sets are read before the reader exists, so with CloseConnection the
            // connection closes at once instead of when the reader closes as with SqlCommand; the
            // reader still serves the buffered rows.
            DbDataReader r = new DataTableReader(list.ToArray());
            if ((behavior & CommandBehavior.CloseConnection) != 0) Connection.Close();
            return r;
        }
    }

    public sealed class SqlServerDataAdapter : DbDataAdapter
    {
        public SqlServerDataAdapter() { }
        public SqlServerDataAdapter(DbCommand selectCommand) { SelectCommand = selectCommand; }
    }
}
