/*
 * Wraps one ADO.NET DbConnection per instance and routes all query, command and table work through
 * it, with the provider chosen by DatabaseType. The constructors pick a DbProviderFactory and a
 * database name: SQL Server uses the configured provider name, SQLite uses SQLiteFactory. The
 * connection itself is created lazily, and it is opened and switched to DBName whenever
 * DBConnection is read. Almost every Execute and Create method goes through InnerCreateCommand, so
 * a command joins either the caller's transaction or the TransactionPool's current one, which
 * links BeginTransaction/Commit/Rollback to later commands. The remaining helpers build SQL Server
 * column type strings, check whether a table exists, create tables from a DataTable and bulk-copy
 * rows; Dispose raises a cancelable Disposing event first.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;
using System.Diagnostics;
using System.Data.SQLite;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 统一的数据库访问类，是对数据库操作的总入口
    /// </summary>
    public class TConnection : Component
    {
        /// <summary>
        /// Upper bound for a sized nvarchar/varbinary column in the String, Binary, default and
        /// NVarchar branches; anything longer becomes "(max)". For example, 2048 gives
        /// nvarchar(2048) and 2049 gives nvarchar(max).
        /// </summary>
        const int MaxFieldLength = 2048;
        /// <summary>
        /// Length used when storeLen is 0 (and, for the Char branch, any value at or below 0),
        /// giving nvarchar(256) or varbinary(256).
        /// </summary>
        const int DefaultFieldLength = 256;
        string _DBName;
        /// <summary>
        /// Only GetDBName and ChangeDBName assign this, and only in their SqlServer, SQLite and
        /// Access branches. CheckConnection, CreateDataAdapter and ExecuteDataTable all call it, so
        /// it must be set before the connection is first used.
        /// </summary>
        DbProviderFactory dataFactory;
        /// <summary>
        /// Name of the configuration connection-string entry whose providerName decides which
        /// factory SqlProviderName returns for SQL Server.
        /// </summary>
        static public string LoginConnectionName = "UserDB";
        DatabaseType _dbtype;
        string _ConnectString;
        DbConnection _DBConnection;
        /// <summary>
        /// Created by both constructors with this instance; the Transaction property and the
        /// Begin/Commit/Rollback methods all delegate to it.
        /// </summary>
        TransactionPool TranPool;

        /// <summary>
        /// Runs once, before the first TConnection is created or a static member is used. It checks
        /// the SQLite ADO.NET install and registers the SQLite extension functions.
        /// </summary>
        static TConnection()
        {
            // Check if SQlite ADO.NET library is installed
            TUtility.CheckSQLiteInstall(string.Empty);

            // Register SQLite extended functions
            SQLiteFuncRegister.RegSqliteFuncs();
        }
        
        /// <summary>
        /// 连接串
        /// </summary>
       
        public string ConnectString
        {
            get { return _ConnectString; }
            // Only stores the string. An already created _DBConnection keeps its old
            // ConnectionString, because CheckConnection assigns it only when it creates the
            // connection.
            set { _ConnectString = value; }
        }
        /// <summary>
        /// 数据库类型
        /// </summary>
        public DatabaseType DBType
        {
            get { return _dbtype; }
            set { _dbtype = value; }
        }

        /// <summary>
        /// 数据库名称,内部数据库名称，非显示名
        /// </summary>
        public string DBName
        {
            get { return _DBName; }
            // The setter immediately calls CheckConnection. That creates or opens the connection
            // if needed and then calls ChangeDatabase when the new name differs from the
            // connection's current database.
            set { _DBName = value;CheckConnection();}
        }

        /// <summary>
        /// 得到底层数据库的连接接口
        /// </summary>
        /// <value>The DB connection.</value>
        public DbConnection DBConnection
        {
            get {
                // Each read makes sure the connection exists, is open and points at DBName before
                // it is returned.
                CheckConnection();
                return _DBConnection; 
            }
        }

        /// <summary>
        /// Creates the connection once from dataFactory and the current ConnectString, opens it if
        /// it is in the Closed state, then switches database when DBName is non-empty and differs
        /// from the connection's Database. Each later call repeats the open and switch checks but
        /// never re-creates the connection.
        /// </summary>
        private void CheckConnection()
        {
            if (_DBConnection == null)
            {
                _DBConnection = dataFactory.CreateConnection();
                _DBConnection.ConnectionString = ConnectString;
            }
            // Only the Closed state leads to Open; other states are left as they are.
            if (_DBConnection.State == ConnectionState.Closed)
                _DBConnection.Open();

            if (!String.IsNullOrEmpty(DBName) && DBName != _DBConnection.Database)
                _DBConnection.ChangeDatabase(DBName);
        }

        /// <summary>
        /// GetDBName both chooses dataFactory and reads the database name, so it has to run before
        /// the connection is first used. It throws NotImplementedException for any type other than
        /// SqlServer or SQLite. No connection is opened here.
        /// </summary>
        public TConnection(DatabaseType dbtype,string ConnectionStrings)
        {            
            _dbtype = dbtype;
            _ConnectString = ConnectionStrings;
            _DBName = GetDBName();
            TranPool = new TransactionPool(this);
        }

        /// <summary>
        /// When a real name is given, ChangeDBName rewrites the connection string (for SQL Server
        /// it puts the name into Initial Catalog) and sets the factory. Otherwise GetDBName derives
        /// the name as the first constructor does.
        /// </summary>
        public TConnection(DatabaseType dbtype, string connectionString, string realDBName)
        {
            this._DBName = realDBName;
            this._dbtype = dbtype;
            this._ConnectString = connectionString;
            if (!String.IsNullOrEmpty(realDBName))
            {
                ChangeDBName(realDBName);                
            }
            else
                _DBName = GetDBName();
            TranPool = new TransactionPool(this);
        }

        /// <summary>
        /// SQL Server 的 ADO.NET 提供者：连接串 UserDB 的 providerName，未指定时为 System.Data.SqlClient
        /// </summary>
        static string SqlProviderName
        {
            // Reads the configuration entry on every access. It falls back to
            // System.Data.SqlClient when the entry is missing or its providerName is empty.
            get
            {
                var setting = System.Configuration.ConfigurationManager.ConnectionStrings[LoginConnectionName];
                return setting == null || string.IsNullOrEmpty(setting.ProviderName) ? "System.Data.SqlClient" : setting.ProviderName;
            }
        }

        /// <summary>
        /// Has a side effect: it sets dataFactory. For SQL Server it returns the connection
        /// string's Initial Catalog, so "…;Initial Catalog=Sales" gives "Sales". For SQLite it
        /// always returns "main".
        /// </summary>
        private string GetDBName()
        {
            switch (DBType)
            {
                case DatabaseType.SqlServer:
                    dataFactory = DbProviderFactories.GetFactory(SqlProviderName);
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(_ConnectString);
                    return builder.InitialCatalog;

                case DatabaseType.SQLite:
                    dataFactory = SQLiteFactory.Instance;
                    SQLiteConnectionStringBuilder builder2 = new SQLiteConnectionStringBuilder(_ConnectString);
                    return "main";

                case DatabaseType.Other:
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Re-targets the instance for its current DBType by setting the factory and rewriting the
        /// connection string. An existing _DBConnection is not touched, so the new string only
        /// takes effect on a connection created afterwards. The MySql and Other branches change
        /// neither the factory nor the string.
        /// </summary>
        public void ChangeDBName(string realDBName)
        {
            switch (DBType)
            {
                case DatabaseType.SqlServer:
                    dataFactory = DbProviderFactories.GetFactory(SqlProviderName);
                    this._dbtype = DatabaseType.SqlServer;
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(_ConnectString);
                    if (!String.IsNullOrEmpty(realDBName))
                        builder.InitialCatalog = realDBName;
                    else
                        _DBName = builder.InitialCatalog;
                    // The builder's ConnectionString carries the new Initial Catalog back into the
                    // stored string.
                    _ConnectString = builder.ConnectionString;
                    this._DBName = realDBName;
                    break;

                case DatabaseType.SQLite:
                    dataFactory = SQLiteFactory.Instance;
                    SQLiteConnectionStringBuilder builder2 = new SQLiteConnectionStringBuilder(_ConnectString);
                    // Round-trips the string through the SQLite builder, which rewrites it in the
                    // builder's normalized form.
                    _ConnectString = builder2.ConnectionString;
                    this._dbtype = DatabaseType.SQLite;
                    break;

                case DatabaseType.MySql:
                    this._dbtype = DatabaseType.MySql;
                    break;

                case DatabaseType.Access:
                    this._dbtype = DatabaseType.Access;
                    // The stored value is treated as a data-source path and wrapped into an OLE DB
                    // connection string, so "d.mdb" becomes "Provider=…;Data Source=d.mdb".
                    _ConnectString = string.Format("Provider=Microsoft.Jet.OleDb.4.0;Data Source={0}",_ConnectString);
                    dataFactory = OleDbFactory.Instance;
                    break;

                case DatabaseType.Other:
                    this._dbtype = DatabaseType.Other;
                    break;
            }
        }
   
        public Int64 GetMaxTimeStamp(string DBName)
        {
            if (String.Compare(this.DBName, DBName, true) == 0)
                return TConvert.ToTimestamp(ExecuteScalar(CommandType.Text, "select @@dbts"));
            else
            {
                ExecuteNonQuery("use " + DBName);
                Int64 NewestTimeStamp = TConvert.ToTimestamp(ExecuteScalar(CommandType.Text, "select @@dbts"));
                ExecuteNonQuery("use " + this.DBName);
                return NewestTimeStamp;
            }
        }
        
        /// <summary>
        /// DataReader转换为Objects
        /// </summary>
        public object[] ExecuteScalars(DbCommand command, bool isDft)
        {
            // The reader is disposed once TConvert.LoadObjs has read from it; isDft is passed
            // through unchanged.
            using (DbDataReader reader = command.ExecuteReader(CommandBehavior.Default))
            {
                return TConvert.LoadObjs(reader, isDft);
            }
        }

        /// <summary>
        ///  Convert SqlString to DataReader
        /// </summary>
        public object[] ExecuteScalars(string commandText, bool isDft)
        {
            // The command comes from CreateCommand, so it joins the current pool transaction; it
            // is disposed after the call.
            using (DbCommand command = CreateCommand(CommandType.Text, commandText))
            {
                return ExecuteScalars(command, isDft);
            }
        }

        /// <summary>
        /// 运行数据命令（例如SELECT FIELD FROM TABLE) 怕SQL语句不能动态执行
        /// </summary>
        /// <param name="commandText">SQL语句</param>
        /// <param name="isDft">是否获取默认值</param>
        /// <param name="parameterValues">SQL语句参数</param>
        public object[] ExecuteScalars(string commandText, bool isDft, params object[] parameterValues)
        {
            // The values are formatted into the SQL text as literal text and are not sent as
            // parameters. For example, "select {0} from T" with "Name" becomes "select Name from
            // T".
            return ExecuteScalars(String.Format(commandText,parameterValues), isDft);
        }

        /// <summary>
        /// 运行数据命令（例如SELECT FIELD FROM TABLE) 怕SQL语句不能动态执行
        /// </summary>
        /// <param name="commandText">SQL语句</param>
        public object[] ExecuteScalars(string commandText)
        {
            return ExecuteScalars(commandText, false);
        }

        /// <summary>
        /// 运行数据命令（例如SELECT FIELD FROM TABLE) 怕SQL语句不能动态执行
        /// </summary>
        /// <param name="commandText">SQL语句</param>
        /// <param name="parameterValues">param values</param>
        public object[] ExecuteScalars(string commandText, params object[] parameterValues)
        {
            // Same literal formatting as the overload above, with isDft fixed to false.
            return ExecuteScalars(String.Format(commandText, parameterValues), false);
        }
        
        /// <summary>
        /// 返回结果集第一行第一列运算结果
        /// </summary>
        /// <param name="command">DataBase的通用命令</param>
        public object ExecuteScalar(DbCommand command) {
            // Runs the command as given and does not change its transaction.
            return command.ExecuteScalar();
        }

        /// <summary>
        /// 返回结果集第一行第一列运算结果
        /// </summary>
        /// <param name="commandType">SQL执行类型枚举</param>
        /// <param name="commandText">SQL语句</param>
        public object ExecuteScalar(CommandType commandType, string commandText) {
            // Binding to the pool's current transaction lets the query see uncommitted work from
            // that transaction.
            DbCommand command = InnerCreateCommand(Transaction);
            command.CommandText = commandText;
            command.CommandType = commandType;
            return command.ExecuteScalar();
        }

        /// <summary>
        /// 返回结果集第一行第一列运算结果
        /// </summary>
        /// <param name="commandText">SQL语句</param>
        public object ExecuteScalar(string commandText, params object[] parameterValues) {
            // Unlike the ExecuteScalars overloads, here {0}, {1}, … become @P0, @P1, … parameters
            // carrying the values.
            return ExecuteScalar(CreateCommand(Transaction, commandText, parameterValues));
        }

        public object ExecuteScalar(string commandText) {
            return ExecuteScalar(CommandType.Text, commandText);
        }

        /// <summary>
        /// 返回结果集第一行第一列运算结果
        /// </summary>
        /// <param name="transaction">db_Transaction</param>
        /// <param name="command">DataBase通用命令</param>
        public object ExecuteScalar(DbTransaction transaction, DbCommand command) {
            // A null argument falls back to the pool's current transaction, which may itself be
            // null.
            if (transaction == null) command.Transaction = Transaction;
            else command.Transaction = transaction;
            return command.ExecuteScalar();
        }

        /// <summary>
        /// 返回结果集第一行第一列运算结果
        /// </summary>
        /// <param name="transaction">db_Transaction</param>
        /// <param name="commandType">SQL执行类型枚举</param>
        /// <param name="commandText">SQL语句</param>
        public object ExecuteScalar(DbTransaction transaction, CommandType commandType, string commandText) {
            // A null transaction makes InnerCreateCommand use this connection and the pool's
            // transaction.
            DbCommand command = InnerCreateCommand(transaction);            
            command.CommandType = commandType;
            command.CommandText = commandText;
            object retval = command.ExecuteScalar();            
            return retval;
        }
             
        /// <summary>
        /// 返回一个只读的结果集
        /// </summary>
        /// <param name="commandText">SQL语句</param>
        public IDataReader ExecuteReader(string commandText) {
            // The cast only selects the overload; a null transaction still binds the command to
            // the pool's current transaction inside InnerCreateCommand.
            DbCommand command = CreateCommand((DbTransaction) null, commandText);
            // The reader is returned open and the caller must dispose it. It runs with default
            // behavior, so disposing it does not close the shared connection.
            return command.ExecuteReader();
        }

        /// <summary>
        /// 返回一个只读的结果集
        /// </summary>
        /// <param name="commandType">SQL执行类型枚举</param>
        /// <param name="commandText">SQL语句</param>
        public IDataReader ExecuteReader(CommandType commandType, string commandText) {
            DbCommand command = InnerCreateCommand(Transaction);
            command.CommandText = commandText;
            command.CommandType = commandType;
            return command.ExecuteReader();
        }

        /// <summary>
        /// 返回一个只读的结果集
        /// </summary>
        /// <param name="command">SQL通用命令</param>
        /// <param name="transaction">db_Transaction</param>
        public IDataReader ExecuteReader(DbCommand command, DbTransaction transaction) {
            if (transaction == null) command.Transaction = Transaction;
            else command.Transaction = transaction;
            // Same transaction fallback as the ExecuteScalar overload that takes a command.
            return command.ExecuteReader();
        }

        /// <summary>
        /// 返回一个只读的结果集
        /// </summary>
        /// <param name="transaction">db_Transaction</param>
        /// <param name="commandType">SQL执行类型枚举</param>
        /// <param name="commandText">SQL语句</param>
        public IDataReader ExecuteReader(DbTransaction transaction, CommandType commandType, string commandText) {
            DbCommand command = InnerCreateCommand(transaction);
            command.CommandType = commandType;
            command.CommandText = commandText;
            IDataReader retval = command.ExecuteReader();
            return retval;
        }

        /// <summary>
        /// 返回一个只读的结果集
        /// </summary>
        /// <param name="command">SQL通用命令</param>
        public IDataReader ExecuteReader(DbCommand command) {
            // Executes as the command is configured; its transaction is not changed.
            return command.ExecuteReader(CommandBehavior.Default);
        }
        
        /// <summary>
        /// 创建SQl命令
        /// </summary>
        /// <param name="commandText">SQL语句</param>
        /// <param name="paramNames">参数名</param>
        /// <param name="types">参数类型</param>
        /// <returns>SQl Command</returns>
        public DbCommand GetSqlStringCommand(string commandText, string[] paramNames, DbType[] types)
        {
            // Builds a text command with named and typed parameters but no values, for the caller
            // to fill in. types must have at least as many entries as paramNames, or indexing
            // throws.
            DbCommand command = InnerCreateCommand(Transaction);
            command.CommandText = commandText;
            command.CommandType = CommandType.Text;

            for (int i = 0; i < paramNames.Length; i++)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = paramNames[i];
                parameter.DbType = types[i];
                command.Parameters.Add(parameter);    
            }
            return command;
        }
        
        /// <summary>
        /// 创建操作Sql（Database） 的命令
        /// </summary>
        /// <param name="commandType">Sql执行类型委举</param>
        /// <param name="commandText">Sql语句</param>
        /// <returns>SQl Command</returns>
        public DbCommand CreateCommand(CommandType commandType, string commandText) {
            DbCommand command = InnerCreateCommand(Transaction);
            command.CommandText = commandText;
            command.CommandType = commandType;            
            return command;
        }

        /// <summary>
        /// 创建操作Sql（Database） 的命令
        /// </summary>
        /// <param name="commandType">Sql语句类型</param>
        /// <param name="commandText">Sql语句</param>
        /// <param name="paramList">参数列表</param>
        /// <returns>SQl Command</returns>
        public DbCommand CreateCommand(CommandType commandType, string commandText, TParamList paramList) {
            DbCommand command = InnerCreateCommand(Transaction);
            command.CommandText = commandText;
            command.CommandType = commandType;           
            // Parameters come from paramList through TSqlHelper.BindInParams.
            TSqlHelper.BindInParams(command,paramList);
            return command;
        }

       /// <summary>
        /// 运行数据库操作命令
        /// </summary>
        /// <param name="commandText">Sql语句</param>
        public int ExecuteNonQuery(string commandText) {
            // Runs as CommandType.Text inside the current pool transaction.
            return ExecuteNonQuery(CommandType.Text, commandText);
        }
                
        /// <summary>
        /// 运行数据库操作命令。返回受影响的行数
        /// </summary>
        /// <param name="transaction">db_Transaction</param>
        /// <param name="command">SQL通用命令</param>
        public int ExecuteNonQuery(DbCommand command, DbTransaction transaction) {
            // A null transaction falls back to the pool's current one before executing, and the
            // count of affected rows is returned.
            if (transaction == null) command.Transaction = Transaction;
            else command.Transaction = transaction;
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// 运行数据库操作命令。返回受影响的行数
        /// </summary>
        /// <param name="transaction">db_Transaction</param>
        /// <param name="commandType">Sql执行类型枚举</param>
        /// <param name="commandText">Sql语句</param>
        public int ExecuteNonQuery(DbTransaction transaction, CommandType commandType, string commandText) {
            // The command is built on the given transaction's connection, then passed to the
            // overload that applies the same null fallback.
            DbCommand command = InnerCreateCommand(transaction);
            command.CommandText = commandText;            
            command.CommandType = commandType;
            return ExecuteNonQuery(command,transaction);
        }

        /// <summary>
        /// 运行数据库操作命令，例如（insert update delete等） 返回值：受影响的行数
        /// </summary>
        /// <param name="storedProcedureName">存储过程名</param>
        /// <param name="parameterValues">存储过程参数</param>
        public int ExecuteNonQuery(string storedProcedureName, params object[] parameterValues) {
            // Placeholders {0}, {1}, … in the text become @P0, @P1, … parameters. The command is
            // then bound to the pool's current transaction.
            DbCommand command = CreateCommand(null, storedProcedureName, parameterValues);
            command.Transaction = Transaction;
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// 运行数据库操作命令（例如：insert update delete等） 
        /// </summary>
        /// <param name="commandType">操作类型</param>
        /// <param name="commandText">操作命令</param>
        /// <returns>受影响的行数</returns>
        public int ExecuteNonQuery(CommandType commandType, string commandText) {
            DbCommand command = InnerCreateCommand(Transaction);
            command.CommandType = commandType;
            command.CommandText = commandText;
            command.Transaction = Transaction;
            return command.ExecuteNonQuery();
        }
        
        /// <summary>
        /// 运行数据库操作命令，例如（insert update delete等） 受影响的行数
        /// </summary>
        /// <param name="command">Sql通用命令</param>
        public int ExecuteNonQuery(DbCommand command) {
            // Executes as given; its transaction is not changed.
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// 执行存储过程操作
        /// </summary>
        /// <param name="storedProcedureName">存储过程名</param>
        /// <param name="paramList">存储过程参数</param>
        /// <returns>受影响的行数</returns>        
        public int ExecuteNonQuery(string storedProcedureName, TParamList paramList) {
            // Runs the stored procedure, then copies back the value of every parameter whose
            // direction is not Input (Output, InputOutput or ReturnValue) into the matching
            // TParam, looked up by tp.ParamName. This way callers read outputs from the same list
            // they passed in.
            DbCommand command = CreateCommand(CommandType.StoredProcedure, storedProcedureName,paramList);
            int retval = command.ExecuteNonQuery();
            foreach (TParam tp in paramList)
            {
                 if (tp.Direction != ParameterDirection.Input)
                   tp.Value = command.Parameters[tp.ParamName].Value;
            }
            return retval;
        }

        /// <summary>
        /// 返回数据结果集，来着数据库查询的结果，默认的表名称为Table1 
        /// </summary>
        /// <param name="commandText">Sql语句</param>
        public DataSet ExecuteDataSet(string commandText, params object[] parameterValues) {
            // Placeholders become @Pn parameters, as in CreateCommand with parameter values.
            return ExecuteDataSet(CreateCommand(Transaction, commandText, parameterValues));
        }

        public DataSet ExecuteDataSet(string commandText) {
            return ExecuteDataSet(CommandType.Text, commandText);
        }
        
        /// <summary>
        /// 返回数据结果集，来着数据库查询的结果。默认表名称为Table1
        /// </summary>
        /// <param name="command">Sql通用命令</param>
        public DataSet ExecuteDataSet(DbCommand command) {
            // Fill names the tables it creates with the adapter's default names ("Table",
            // "Table1", …), one per result set. The command keeps whatever transaction it already
            // has.
            DbDataAdapter adpter = CreateDataAdapter();
            adpter.SelectCommand = command;
            DataSet ds = new DataSet();
            adpter.Fill(ds);
            return ds;
        }
        
        /// <summary>
        /// 返回数据结果集，来着数据库查询的结果
        /// </summary>
        /// <param name="commandType">Sql命令执行类型枚举</param>
        /// <param name="commandText">Sql语句</param>
        public DataSet ExecuteDataSet(CommandType commandType, string commandText) {
            // The command is bound to the pool's current transaction before filling.
            DbCommand command = InnerCreateCommand(Transaction);
            command.CommandType = commandType;
            command.CommandText = commandText;
            return ExecuteDataSet(command);
        }

        /// <summary>
        /// 返回数据结果集，来着数据库查询的结果
        /// </summary>
        /// <param name="command">数据库操作的通用命令</param>
        /// <param name="transaction">db_transaction</param>
        public DataSet ExecuteDataSet(DbCommand command, DbTransaction transaction) {
            // Only a null transaction changes anything: it is replaced by the pool's current one.
            // A non-null transaction is not assigned here, so the command keeps the transaction it
            // was created with.
            if (transaction == null) command.Transaction = Transaction;
            DbDataAdapter adpter = CreateDataAdapter();
            adpter.SelectCommand = command;
            DataSet ds = new DataSet();
            adpter.Fill(ds);
            return ds;
        }

        /// <summary>
        /// 返回数据结果集，来着数据库查询的结果
        /// </summary>
        /// <param name="transaction">db_Transaction</param>
        /// <param name="commandType">Sql执行类型枚举</param>
        /// <param name="commandText">Sql语句</param>
        public DataSet ExecuteDataSet(DbTransaction transaction, CommandType commandType, string commandText) {
            DbCommand command = InnerCreateCommand(transaction);
            command.CommandType = commandType;
            command.CommandText = commandText;
            return ExecuteDataSet(command,transaction);
        }
        
        /// <summary>
        /// 返回数据结果集，来着数据库查询的结果
        /// </summary>
        /// <param name="storedProcedureName">存储过程名</param>
        /// <param name="paramList">存储过程参数</param>        
        public DataSet ExecuteDataSet(string storedProcedureName, TParamList paramList) {
            // The command is created with CommandType.StoredProcedure and parameters bound from
            // paramList. Output values are not copied back here, unlike the matching
            // ExecuteNonQuery overload.
            DbCommand command = CreateCommand(CommandType.StoredProcedure, storedProcedureName, paramList);
            return ExecuteDataSet(command);
        }

        /// <summary>
        /// 返回数据表
        /// </summary>
        /// <param name="format">Sql语句</param>
        /// <param name="args">参数</param>
        public DataTable ExecuteDataTable(string format, params object[] args)
        {
            // The arguments are formatted into the SQL text as literal text before execution.
            return ExecuteDataTable(String.Format(format, args));
        }

        /// <summary>
        /// 返回数据表
        /// </summary>
        /// <param name="command">Sql命令</param>
        public DataTable ExecuteDataTable(DbCommand command) {
            // The result table is named "Table1" and uses binary remoting serialization. The
            // command's transaction is not changed.
            DbDataAdapter adpter = dataFactory.CreateDataAdapter();
            DataTable retval = new DataTable("Table1"); 
            retval.RemotingFormat = SerializationFormat.Binary;
            adpter.SelectCommand = command;
            adpter.Fill(retval);
            return retval;
        }

        /// <summary>
        /// 返回字段表名为Table1的数据集
        /// </summary>
        /// <param name="commandText">Sql语句</param>
        public DataTable ExecuteDataTable(string commandText) {
            // A null transaction still joins the pool's current one through InnerCreateCommand.
            DbCommand command = CreateCommand((DbTransaction) null, commandText);
            return ExecuteDataTable(command);
        }
        
        /// <summary>
        /// 创建操作Sql（database）的DbCommand
        /// </summary>
        /// <param name="commandText">Sql语句</param>
        /// <param name="paramNames">参数名数组</param>
        /// <param name="paramTypes">参数类型数组</param>
        public DbCommand CreateCommand(string commandText, string[] paramNames, DbType[] paramTypes) {
            return CreateCommand(null, commandText, paramNames, paramTypes);
        }
        
        /// <summary>
        /// 创建操作Sql（database）的DbCommand
        /// </summary>
        /// <param name="transaction">db_transaction</param>
        /// <param name="commandText">Sql语句</param>
        /// <param name="paramNames">参数名数组</param>
        /// <param name="paramTypes">参数类型数组</param>
        public DbCommand CreateCommand(DbTransaction transaction, string commandText, string[] paramNames, DbType[] paramTypes) {
            // The length check runs only in debug builds. SourceColumn is the name minus its first
            // character, so "@Price" maps to column "Price" when the command is used by a data
            // adapter. Every name must therefore be at least one character long.
            DbCommand command = CreateCommand(transaction, commandText);
            Debug.Assert(paramNames.Length == paramTypes.Length);
            for (int i = 0; i < paramNames.Length; i++) {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = paramNames[i];               
                parameter.DbType = paramTypes[i];
                parameter.SourceColumn = paramNames[i].Substring(1);
                command.Parameters.Add(parameter);
            }
            return command;
        }
        
        /// <summary>
        /// 返回（操作SQl的DbCommand）
        /// </summary>
        /// <param name="commandText">Sql语句</param>
        /// <param name="parameterValues">参数</param>
     
        [Obsolete("Please use DBHelper.GetDbCommand(string commandText, params object[] parameterValues) instead")]
        public DbCommand GetDbCommand(string commandText, params object[] parameterValues) {
            // Marked obsolete; it simply forwards to CreateCommand with a null transaction.
            return CreateCommand(null, commandText, parameterValues); 
        }

        /// <summary>
        /// 返回（操作SQl的DbCommand）
        /// </summary>
        /// <param name="transaction">db_transaction</param>
        /// <param name="commandText">Sql语句</param>
        /// <param name="parameterValues">参数</param>
        public DbCommand CreateCommand(DbTransaction transaction, string commandText, params object[] parameterValues) {
            // Generates one placeholder name per value. For example, "select * from T where A={0}
            // and B={1}" with (5, "x") becomes "… A=@P0 and B=@P1", with @P0 = 5 and @P1 = "x".
            // With no values the text is left unformatted, so any braces in it stay as they are.
            string[] paramNames = null;
            if ((parameterValues != null) && (parameterValues.Length > 0)) {
                paramNames = new string[parameterValues.Length];
                for (int i = 0; i < parameterValues.Length; i++)
                    paramNames[i] = "@P" + i.ToString();
                commandText = String.Format(commandText, paramNames);
            }
            
            DbCommand command = CreateCommand(transaction, commandText);
            //创建 Command对象
            if ((parameterValues != null)) {
                for (int i = 0; i < parameterValues.Length; i++) {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = paramNames[i];
                    // A null value is sent as DBNull.Value, and its DbType is then derived from
                    // the DBNull type.
                    parameter.Value = parameterValues[i] ?? DBNull.Value;
                    parameter.DbType = TConvert.ToDbType(parameter.Value.GetType());
                    command.Parameters.Add(parameter);
                }
            }
            return command;
        }

        /// <summary>
        /// 返回（操作SQl的DbCommand）
        /// </summary>
        /// <param name="transaction">db_transaction</param>
        /// <param name="commandType">一般命令执行类型枚举</param>
        /// <param name="commandText">Sql语句</param>
        /// <param name="paramList">参数列表</param>
        public DbCommand CreateCommand(DbTransaction transaction, CommandType commandType, string commandText, TParamList paramList) {
            // Same steps as the CreateCommand overload without a transaction, except that the
            // command is built on the given transaction's connection when one is supplied.
            DbCommand command = InnerCreateCommand(transaction);
            command.CommandType = commandType;
            command.CommandText = commandText;
            TSqlHelper.BindInParams(command, paramList);
            return command;
        }

        /// <summary>
        /// 返回（操作SQl的DbCommand）
        /// </summary>
        /// <param name="transaction">db_transaction</param>
        /// <param name="commandText">Sql语句</param>
        public DbCommand CreateCommand(DbTransaction transaction, string commandText) {
            // CommandType is left at the provider's default.
            DbCommand command = InnerCreateCommand(transaction);
            command.CommandText = commandText;
            return command;
        }

        /// <summary>
        /// 返回（操作SQl的DbCommand）
        /// </summary>
        public DbCommand CreateCommand() {
            // A null transaction means the command joins the pool's current transaction, if any.
            return InnerCreateCommand(null);
        }
        
        /// <summary>
        /// 创建Sql命令
        /// </summary>
        /// <param name="transaction">db_transaction</param>
        private DbCommand InnerCreateCommand(DbTransaction transaction) {
            // With an explicit transaction, the command is created on that transaction's own
            // connection, which can be a different connection from this instance's. Without one,
            // DBConnection is read, which opens the connection and switches its database, and the
            // command is bound to the pool's transaction (possibly null).
            DbCommand command;
            if (transaction != null) {
                command = transaction.Connection.CreateCommand();
                command.Transaction = transaction;
            }
            else  {
                command = DBConnection.CreateCommand();
                command.Transaction = Transaction;
            }
            return command; 
        }

        /// <summary>
        /// 创建数据库适配器
        /// </summary>
        public DbDataAdapter CreateDataAdapter() {
             // The adapter comes from dataFactory, so it matches the provider chosen in GetDBName
             // or ChangeDBName.
             DbDataAdapter adapter = dataFactory.CreateDataAdapter();
            return adapter;
        }
        public  DbParameter CreateParameter()
        {
           // Creates a command only to obtain a provider-specific parameter object; reading
           // DBConnection along the way opens the connection.
           return InnerCreateCommand(this.Transaction).CreateParameter();
        }

        /// <summary>
        /// 获取对应数据库的对应数据类型。
        /// </summary>
        /// <param name="dataType">字段数据类型</param>
        /// <param name="storeLen">字段存储长度</param>
        /// <param name="decLen">字段小数部分长度</param>
        /// <returns>该数据库中存储字段 数据类型的描述</returns>
        public string GetSQLDefine(TDataType dataType, int storeLen, int decLen) {            
            // The SQL Server type strings are returned whatever DBType is.
            return CreateSQLTypeStringForSQLServer(dataType, storeLen, decLen);            
        }

        /// <summary>
        /// Maps a TDataType to a SQL Server column type. Char and String size differently: Char
        /// treats any storeLen at or below 0 as 256 and switches to max from 512 upward, while
        /// String uses 0 → 256, 1..2048 → exact, and anything else (including negative) → max. So
        /// storeLen 600 gives nvarchar(max) for Char but nvarchar(600) for String.
        /// </summary>
        public static string CreateSQLTypeStringForSQLServer(TDataType dataType, int storeLen, int decLen)
        {
            String retval;
            switch (dataType)
            {
                case TDataType.Boolean:
                    retval = "bit";
                    break;
                case TDataType.Char:
                    if (storeLen <= 0)
                        retval = "nvarchar(" + DefaultFieldLength.ToString() + ")";
                    else if (storeLen < 512)
                        retval = "nvarchar(" + storeLen + ")";
                    else
                        retval = "nvarchar(max)";
                    break;
                case TDataType.Byte:
                    retval = "tinyint";
                    break;
                case TDataType.Int16:
                    retval = "smallint";
                    break;
                case TDataType.Int32:
                    retval = "integer";
                    break;
                case TDataType.Int64:
                    retval = "bigint";
                    break;
                case TDataType.Single:
                    retval = "real";
                    break;
                case TDataType.Double:
                    retval = "float";
                    break;
                case TDataType.Decimal:
                    // A storeLen at or below 0 uses precision 38; for example decLen 6 gives
                    // decimal(38,6).
                    if (storeLen <= 0)
                        retval = String.Format("decimal({0},{1})", 38, decLen);
                    else
                        retval = String.Format("decimal({0},{1})", storeLen, decLen);
                    break;
                case TDataType.DateTime:
                    retval = "datetime";
                    break;
                case TDataType.String:
                    if (storeLen == 0)
                        retval = "nvarchar(" + DefaultFieldLength.ToString() + ")";
                    else if (storeLen > 0 && storeLen <= MaxFieldLength)
                        retval = "nvarchar(" + storeLen + ")";
                    else
                        retval = "nvarchar(max)";
                    break;
                case TDataType.Guid:
                    retval = "uniqueidentifier";
                    break;
                case TDataType.Binary:
                    // Same sizing as String, but it produces varbinary.
                    if (storeLen == 0)
                        retval = "varbinary(" + DefaultFieldLength.ToString() + ")";
                    else if (storeLen > 0 && storeLen <= MaxFieldLength)
                        retval = "varbinary(" + storeLen + ")";
                    else
                        retval = "varbinary(max)";
                    break;
                case TDataType.Object:
                    retval = "varbinary(max)";
                    break;
                default:
                    // Unlisted types are sized like Binary.
                    if (storeLen == 0)
                        retval = "varbinary(" + DefaultFieldLength.ToString() + ")";
                    else if (storeLen > 0 && storeLen <= MaxFieldLength)
                        retval = "varbinary(" + storeLen + ")";
                    else
                        retval = "varbinary(max)";
                    break;
            }
            return retval;
        }

        /// <summary>
        /// Maps a FieldType to a SQL Server column type. Date, Datetime and Time all become
        /// datetime, Money and Rate both become money, and Decimal uses storeLen and decLen as
        /// given with no fallback, so (18,2) gives decimal(18,2). SubTable, Action and any unlisted
        /// type return null.
        /// </summary>
        public string GetSQLDefine(FieldType dataType, int storeLen, int decLen)
        {
            String retval;
            switch (dataType)
            {
                case FieldType.ID:
                    retval = "integer";
                    break;
                case FieldType.NVarchar:
                    // Same sizing as the String branch above: 0 → 256, 1..2048 → exact, anything
                    // else → max.
                    if (storeLen == 0)
                        retval = "nvarchar(" + DefaultFieldLength.ToString() +")";
                    else if (storeLen > 0 && storeLen <= MaxFieldLength)
                        retval = "nvarchar(" + storeLen.ToString() + ")";
                    else
                        retval = "nvarchar(max)";                   
                    break;
                case FieldType.NText:
                    retval = "nvarchar(max)";
                    break;
                case FieldType.Int16:
                    retval = "smallint";
                    break;
                case FieldType.Integer:
                    retval = "integer";
                    break;
          
                case FieldType.Bigint:
                    retval = "bigint";
                    break;


                case FieldType.CodeType:
                    retval = "smallint";
                    break;

                case FieldType.Bit:
                    retval = "bit";
                    break;

                case FieldType.Date:
                case FieldType.Datetime:
                case FieldType.Time:
                    retval = "datetime";
                    break;

                case FieldType.Guid:
                    retval = "uniqueidentifier";
                    break;

                case FieldType.Month:
                    retval = "int";
                    break;

                case FieldType.Money:
                    retval = "money";
                    break;

                case FieldType.Rate:
                    retval = "money";
                    break;

                case FieldType.Float:
                    retval = "float";
                    break;

                case FieldType.Decimal:
                    retval = string.Format("decimal({0},{1})", storeLen, decLen);
                    break;

                case FieldType.Timestamp:
                    retval = "timestamp";
                    break;

                case FieldType.Binary:
                    if (storeLen == 0)
                        retval = "varbinary(" + DefaultFieldLength.ToString() + ")";
                    else if (storeLen > 0 && storeLen <= MaxFieldLength)
                        retval = "varbinary(" + storeLen.ToString() + ")";
                    else
                        retval = "varbinary(max)";
                    break;

                case FieldType.AutoID:
                    retval = "integer";
                    break;

                case FieldType.SubTable:
                    retval = null;
                    break;

                case FieldType.Action:
                    retval = null;
                    break;
                   
                default:
                    retval = null;
                    break;

            }
            return retval;
        }

        /// <summary>
        /// 判断给定的表是否在数据库中存在
        /// </summary>
        /// <param name="tableName">表名</param>
        public Boolean TableExists(string tableName)
        {
            // SQL Server counts user tables (type 'u') in sysobjects. SQLite counts entries of
            // type 'table' in sqlite_master. Each query passes the name as the @P0 parameter.
            // MySql, Access, Other and unlisted types return true without querying.
            object[] retval;
            switch (DBType)
            {
                case DatabaseType.SqlServer:
                    retval = ExecuteScalars(CreateCommand((DbTransaction)null, "select count(*) from sysobjects where name = {0} and type ='u'", tableName), false);
                    // SQL Server returns count(*) as an int, so the cast has to be int.
                    return (int)retval[0] != 0;

                case DatabaseType.SQLite:
                    // A bracketed name such as "[Order]" has its first and last characters removed
                    // and is looked up as "Order".
                    if (tableName.StartsWith("["))
                    {
                        // The comparison uses LIKE, so matching is case-insensitive for ASCII and
                        // % and _ in the name act as wildcards.
                        retval = ExecuteScalars(CreateCommand((DbTransaction)null, "select count(*) from sqlite_master where name like {0} and type ='table'", 
                            tableName.Substring(1,tableName.Length-2)), false);
                    }
                    else
                    {
                        retval = ExecuteScalars(CreateCommand((DbTransaction)null, "select count(*) from sqlite_master where name like {0} and type ='table'", tableName), false);
                    }
                    // SQLite returns count(*) as a 64-bit integer, hence the Int64 cast.
                    return (Int64)retval[0] != 0;

                case DatabaseType.MySql:                   
                    return true;

                case DatabaseType.Access:
                    return true;

                case DatabaseType.Other:
                    return true;

                default:
                    return true;
            }
        }

     

        /// <summary>
        /// Passes createNew = true, so the data lands in a table with the given name.
        /// </summary>
        public void TableToServer(DataTable table, string tableName)
        {
            TableToServer(table, tableName, true);
        }

        /// <summary>
        /// 删除指定表名称的数据库表（考虑语句执行兼容性）：没有提示直接删除
        /// </summary>
        /// <param name="tableName">表名</param>
        public void DropTable(string tableName)
        {
            // Names starting with '#' are looked up in tempdb. For example, "#T" gives "if
            // Object_ID('tempdb..#T') Is Not Null Drop Table #T". The drop runs inside the current
            // pool transaction.
            DbCommand command = InnerCreateCommand(Transaction);
            command.CommandType = CommandType.Text;
            if (tableName[0] == '#')
                command.CommandText = string.Format("if Object_ID('tempdb..{0}') Is Not Null Drop Table {0}", tableName);
            else
                command.CommandText = string.Format("if Object_ID('{0}') Is Not Null Drop Table {0}",tableName);
            command.ExecuteNonQuery();     
        }

        
        /// <summary>
        /// SQL Server only. It drops any existing target, creates it from the DataTable's columns
        /// and bulk-copies the rows. With createNew false the target is always the temporary table
        /// "#TempToTable", whatever tableName is passed, and that table is visible only on this
        /// connection's session.
        /// </summary>
        public void TableToServer(DataTable table, string tableName, bool createNew)
        {
            if (String.IsNullOrEmpty(tableName))
                tableName = table.TableName;
            string realTableName = createNew ? tableName : "#TempToTable";
            if (realTableName[0] == '#')
                ExecuteNonQuery(string.Format("if Object_ID('TempDB..{0}') Is Not Null Drop Table {0}", realTableName));
            else
                ExecuteNonQuery(string.Format("if Object_ID('{0}') Is Not Null Drop Table {0}",realTableName));

            // ExecuteScalars is used here to run the create-table statement.
            ExecuteScalars(CreateTableSQL(table, realTableName));

            // The casts require a SqlConnection; a null Transaction makes the copy run outside any
            // transaction.
            using (SqlBulkCopy copy = new SqlBulkCopy((SqlConnection)DBConnection, SqlBulkCopyOptions.Default, (SqlTransaction)Transaction))
            {
                copy.DestinationTableName = realTableName;
                copy.WriteToServer(table);
            }
        }

        /// <summary>
        /// Builds "create table Name(\ncol type,\n…\n)" from the column types, with decLen fixed at
        /// 6. A column's MaxLength is -1 unless set, which gives nvarchar(max) for strings and
        /// decimal(38,6) for decimals. Only an empty name falls back to table.TableName; a null
        /// name does not.
        /// </summary>
        public string CreateTableSQL(DataTable table, string tableName) {
            StringWriter sw = new StringWriter();            
            if (tableName == "")
                tableName = table.TableName;
            sw.Write("create table ");
            sw.Write(tableName);
            sw.Write("(\n");

            for (int i = 0; i < table.Columns.Count; i++) {
                TDataType dataType = TConvert.FromType(table.Columns[i].DataType);                
                sw.Write(table.Columns[i].ColumnName + " " + GetSQLDefine(dataType, table.Columns[i].MaxLength, 6));
                if (i < table.Columns.Count - 1)
                    sw.Write(",\n");
            }
            sw.Write("\n)");
            return sw.ToString(); 
         }
        

        /// <summary>
        /// Each DataTable column is mapped to the destination column of the same name. KeepNulls
        /// keeps nulls instead of applying column defaults. The "as" cast yields null when the
        /// current transaction is not a SqlTransaction.
        /// </summary>
        public void BulkInsert(DataTable table, string toName) {
            using (SqlBulkCopy copy = new SqlBulkCopy((SqlConnection)DBConnection, SqlBulkCopyOptions.KeepNulls, Transaction as SqlTransaction))
            {
                foreach (DataColumn col in table.Columns)
                {
                    copy.ColumnMappings.Add(col.ColumnName, col.ColumnName);
                }

                if (String.IsNullOrEmpty(toName))
                  copy.DestinationTableName = table.TableName;
                else
                  copy.DestinationTableName = toName;
                copy.WriteToServer(table);
            }     
        }

        /// <summary> 
		/// <para>Gets a value indicating whether specified object is in the opened state.</para>
		/// </summary>
        /// <value>
        /// <para><see langword="true"/> if object is opened; otherwise, <see langword="false"/>.</para>
        /// </value>  
        private bool IsActive(DbConnection db)
        {
            // ConnectionState is a flags enum, so the Open bit is tested rather than checking for
            // equality with Open.
            return (db.State & ConnectionState.Open) != 0;
        }
 
        public event EventHandler<TDatabaseDisposing> Disposing;

        /// <summary>
        /// A Disposing handler can set Cancel to stop disposal entirely; the pool, the connection
        /// and base.Dispose are then left untouched. Otherwise the transaction pool is disposed
        /// before the connection. The connection is disposed only on an explicit Dispose (disposing
        /// true), but its reference is cleared in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            bool cancel = false;
            if (Disposing != null)
            {
                TDatabaseDisposing args = new TDatabaseDisposing();
                Disposing(this, args);
                cancel = args.Cancel;
            }

            if (cancel)
                return;

            if (TranPool != null)
            {
                TranPool.Dispose();
            }
            if (_DBConnection != null)
            {
                if (disposing)
                    _DBConnection.Dispose();
                _DBConnection = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// After Begin, the Transaction property returns the pool's transaction, so commands from
        /// InnerCreateCommand join it until Commit or Rollback.
        /// </summary>
        public DbTransaction BeginTransaction()
        {
            return TranPool.Begin();
        }

        public void CommitTransaction()
        {
            TranPool.Commit();
        }

        public void RollbackTransaction()
        {
            TranPool.Rollback();
        }

        public DbTransaction Transaction
        {
            // Every command created without an explicit transaction is bound to this value.
            get { return TranPool.Transaction; }
        }
    }
}
