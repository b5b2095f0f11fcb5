/*
 * Builds and runs DbCommands on a TConnection, rewrites SQL text by replacing @name tokens, and
 * copies a table's rows from one connection to another. Most Execute* overloads either turn
 * positional values into @P0, @P1 parameters through GetDbCommand, or scan the text for @name
 * tokens and bind them from an IRecContext in BindParams, disposing the command after the call.
 * The BindSql* methods use GetParamList to find tokens and splice in field names, SQL expressions,
 * literal values or AppEnv values. SynchronizeTable compares row count and newest timestamp of
 * both tables, pulls newer rows, writes them with a replace-into statement, then removes extra
 * keys or reloads once.
 */
namespace Welroren.MDA.Base {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using System.ServiceModel;
    using System.Text;
    using System.Drawing;
    using System.IO;
    using System.Data;
    using System.Data.Common;
    using Welroren.MDA.Utils;

    public static class DBHelper
    {
        public static void BindParams(DbCommand cmd, ParamContext param, ParamDirection paramDirection) {
            foreach (var item in param.InnerList) {
                if ( (item.Value.Direction & paramDirection) !=0
                    && (item.Value.Direction & ParamDirection.SQLParam) != 0) {
                        throw new NotImplementedException("By Tom");
                    }
            }
        }
        /// <summary>
        /// Maps update-kind flags to a DataViewRowState mask by OR-ing one group per flag, so
        /// ukInsert|ukModify gives Added|ModifiedCurrent|Unchanged and no flag gives None.
        /// </summary>
        public static DataViewRowState UpdToRowState(TUpdateKind updState) {
            DataViewRowState result = DataViewRowState.None;
            if ( (updState & TUpdateKind.ukInsert) != 0) result |= DataViewRowState.Added;
            if ( (updState & TUpdateKind.ukDelete) != 0) result |= DataViewRowState.Deleted;
            // A modify request also selects Unchanged rows, so a view filtered with this mask
            // shows every current row that was not added or deleted.
            if ( (updState & TUpdateKind.ukModify) != 0) result |= DataViewRowState.ModifiedCurrent | DataViewRowState.Unchanged;
            return result;
        }

        /// <summary>
        /// Same as GetDbCommand with no transaction.
        /// </summary>
        public static DbCommand GetSqlCommand(TConnection db, string commandText, params object[] parameterValues)
        {
            return GetDbCommand(db, null, commandText, parameterValues);
        }
        public static DbCommand GetDbCommand(TConnection db, DbTransaction transaction, string commandText, params object[] parameterValues)
        {
            string[] paramNames=null;
            if ( parameterValues!=null && parameterValues.Length > 0)
            {
                paramNames = new string[parameterValues.Length];
                for (int i = 0; i < parameterValues.Length; i++)
                {
                    paramNames[i] = "@P" + i.ToString();
                }
                // string.Format only runs when values are given, so literal braces must be doubled
                // in that case; with no values the text is passed through unchanged.
                commandText = string.Format(commandText, paramNames);
            }
            DbCommand cmd= db.CreateCommand(transaction, commandText);
            if (parameterValues != null )
            {
                for (int i = 0; i < parameterValues.Length; i++)
                {
                    DbParameter param = cmd.CreateParameter();
                    param.ParameterName = paramNames[i];
                    param.Value = parameterValues[i];
                    // Each value must be non-null, because its runtime type chooses the DbType.
                    param.DbType = parameterValues[i].GetType().ToDbType();
                    cmd.Parameters.Add(param);
                }
            }
            return cmd;
        }
        /// <summary>
        /// Runs one query such as "select count(*), max(Timestamp) from Orders". It packs the
        /// count, the max converted by ToTimestamp, and the local time of the read into a
        /// RecordRefreshInfo. If ExecuteScalars returns null, RecordRefreshInfo.Empty is returned
        /// instead.
        /// </summary>
        static internal RecordRefreshInfo GetRefreshInfo(TConnection conn, string TableName, string TimestampField = "Timestamp")
        {
            object[] objs = ExecuteScalars(conn, string.Format("select count(*), max({1}) from {0}", TableName, TimestampField));
            if (objs!=null)
                return new RecordRefreshInfo(objs[0].ToInt(), objs[1].ToTimestamp(), DateTime.Now);
            return RecordRefreshInfo.Empty;
        }
        // 删除一组记录
        static internal void RemoveIDs(TConnection conn, string TableName, string KeyFieldName, List<int> ids)
        {
            // An empty list returns before any SQL is built, which also avoids sending an empty
            // "in ()" list.
            if (ids.Count == 0)
            {
                return;
            }
            StringBuilder idstr = new StringBuilder();
            bool IsFirst = true;
            foreach (var item in ids)
            {
                if (!IsFirst)
                    idstr.Append(",");
                idstr.Append(item.ToString());
                IsFirst = false;

            }
            // All ids go into one statement: ids [3, 7, 9] with key Id on table T give "delete
            // from T  where Id in (3,7,9)".
            string FetchSQL = string.Format("delete from {2}  where {0} in ({1})", KeyFieldName, idstr.ToString(), TableName);
            ExecuteNonQuery(conn, FetchSQL);
        }
        /// <summary>
        /// Source and target table share one name; this starts the first of at most two passes.
        /// </summary>
        public static void SynchronizeTable(TConnection FromDB, TConnection ToDB, string TableName, string KeyField, string TimestampField)
        {
            SynchronizeTable(FromDB, ToDB, TableName, TableName, KeyField, TimestampField,false);
        }
        /// <summary>
        /// Public entry for differently named tables; it always starts with IsSecondTime false.
        /// </summary>
        public static void SynchronizeTable(TConnection FromDB, TConnection ToDB, string FromTable, string ToTable, string KeyField, string TimestampField)
        {
            SynchronizeTable(FromDB,ToDB,FromTable,ToTable,KeyField,TimestampField,false);
        }
        private static void SynchronizeTable(TConnection FromDB, TConnection ToDB, string FromTable, string ToTable,string KeyField, string TimestampField,
            bool IsSecondTime)
        {
            // A SQLite target that does not yet exist is created with the source table's columns
            // before its statistics are read.
            if (ToDB.DBType == DatabaseType.SQLite && !ToDB.TableExists(ToTable))
                CreateSqliteTable(FromDB, ToDB, FromTable, ToTable, KeyField);
            RecordRefreshInfo info = DBHelper.GetRefreshInfo(ToDB, ToTable, TimestampField);
            RecordRefreshInfo newInfo = DBHelper.GetRefreshInfo(FromDB, FromTable, TimestampField);
            // Nothing is copied when the source and target snapshots compare equal.
            if (!info.Equals(newInfo))
            {
                // The doubled braces survive this Format as a literal {0}. For FromTable Orders
                // and field Timestamp the text becomes "select * from Orders where Timestamp>{0}".
                // ExecuteTable then turns {0} into @P0, bound to the target's current max
                // timestamp, so only newer rows are fetched.
                string FetchSQL= string.Format("select * from {0} where {1}>{{0}}",FromTable,TimestampField);
                DataTable newTb = ExecuteTable(FromDB, FetchSQL, info.MaxTimestamp);

                //需要把Timestamp的类型修改为long
                ChangeTimestamp(TimestampField, newTb);

                // The insert text is built once, on the first fetched row, so an empty fetch never
                // queries the target schema.
                string insertSQL=null;
                foreach (DataRow drCurr in newTb.Rows)
                {
                    if (insertSQL == null)
                    {
                        // "limit 1" is SQLite-style syntax; the row only serves to expose the
                        // target's column list.
                        DataTable tbDef = ExecuteTable(ToDB, string.Format("select * from {0} limit 1",ToTable));
                        // Every target column must be present in the fetched rows, or an
                        // MDAException stops the copy before anything is written.
                        foreach (DataColumn col in tbDef.Columns)
                        {
                            if (newTb.Columns[col.ColumnName] == null)
                            { 
                                throw new MDAException("来源表{0} 和 目标表{1} 结构不一致 目标表不存在字段{2}", FromTable, ToTable, col.ColumnName);
                            }
                        }
                        foreach (DataColumn col in newTb.Columns)
                        {
                            if (tbDef.Columns[col.ColumnName] == null)
                            {
                                new MDAException("来源表{0} 和 目标表{1} 结构不一致 来源表不存在字段{2}", FromTable, ToTable, col.ColumnName);
                            }
                        }
                        // replace into overwrites any target row with the same key, so a source
                        // row edited since the last sync replaces its old copy instead of failing
                        // as a duplicate.
                        insertSQL = CreateSqliteInsertSql(newTb, tbDef, ToTable);

                    }
                    // RecEventContext wraps the row so BindParams can bind each @Column
                    // placeholder from the column of the same name.
                    ExecuteNonQuery(ToDB, insertSQL, new RecEventContext(drCurr));
                }

                RecordRefreshInfo newInfo_ = DBHelper.GetRefreshInfo(ToDB, ToTable, TimestampField);

                // More rows in the target than in the source means rows were deleted at the
                // source. The source keys are collected into a dictionary used as a set, and
                // target keys missing from it are removed.
                if (newInfo.RecordCount < newInfo_.RecordCount)
                {
                    FetchSQL = string.Format("Select {1} from {0}", FromTable, KeyField);
                    DataTable tb = ExecuteTable(FromDB, FetchSQL);
                    Dictionary<int, int> old = new Dictionary<int, int>();
                    foreach (DataRow item in tb.Rows)
                    {
                        old.Add(item[0].ToInt(), item[0].ToInt());
                    }   
                    tb = ExecuteTable(ToDB, FetchSQL);
                    List<int> ids = new List<int>();
                    foreach (DataRow item in tb.Rows)
                    {
                        int id = item[0].ToInt();
                        if (!old.ContainsKey(id))
                            ids.Add(id);
                    }
                    DBHelper.RemoveIDs(ToDB, ToTable, KeyField, ids);
                    newInfo_ = DBHelper.GetRefreshInfo(ToDB, ToTable, TimestampField);
                }
                // If the tables still differ, the first pass deletes every target row and recurses
                // with IsSecondTime true. The recursion copies all rows again, since the empty
                // target has no max timestamp left to filter on. A second mismatch throws instead,
                // so there are never more than two passes.
                if (!newInfo.Equals(newInfo_))
                {
                    if (IsSecondTime)
                        throw new MDAException("导入表{0}或者导出表{1}的结构有问题，或者主键重复，不能同步", FromTable,ToTable);
                    ExecuteNonQuery(ToDB, string.Format("Delete from {0}",ToTable));
                    SynchronizeTable(FromDB,ToDB,FromTable, ToTable, KeyField, TimestampField,true);
                }
            }
        }

        // 按来源表的结构在缓存库中建表，KeyField 为主键
        private static void CreateSqliteTable(TConnection FromDB, TConnection ToDB, string FromTable, string ToTable, string KeyField)
        {
            // "where 1=0" returns no rows, only the source's column schema.
            DataTable tb = ExecuteTable(FromDB, string.Format("select * from {0} where 1=0", FromTable));
            StringBuilder sb = new StringBuilder();
            foreach (DataColumn col in tb.Columns)
            {
                if (sb.Length > 0) sb.Append(",\n");
                // A column named Timestamp, in any letter case, is always declared bigint,
                // matching the Int64 values ChangeTimestamp produces. Other columns are mapped
                // from their .NET type.
                TDataType dt = string.Equals(col.ColumnName, "Timestamp", StringComparison.OrdinalIgnoreCase) ? TDataType.dtInt64 : TConvert.FromType(col.DataType);
                // storeLen 0 and decLen 6 select the defaults, so strings become nvarchar(256)
                // collate nocase and decimals become decimal(38,6).
                sb.Append(col.ColumnName).Append(' ').Append(GetSQLDefineForSqlite(dt, 0, 6));
                if (string.Equals(col.ColumnName, KeyField, StringComparison.OrdinalIgnoreCase))
                    sb.Append(" PRIMARY KEY ");
            }
            // Yields, for example, "create table T(\nId integer PRIMARY KEY ,\nName nvarchar(256)
            // collate nocase\n)".
            ExecuteNonQuery(ToDB, string.Format("create table {0}(\n{1}\n)", ToTable, sb));
        }

        /// <summary>
        /// 把BIGINT类型的时间戳修改为long
        /// </summary>
        /// <param name="TimestampField"></param>
        /// <param name="aTable"></param>
        internal static void ChangeTimestamp(string TimestampField, DataTable aTable)
        {
            DataColumn col = aTable.Columns[TimestampField];
            // A missing column, or one that is already Int64, leaves the table untouched.
            if (col == null)
                return;
            if (col.DataType == typeof(Int64))
                return;
            // Renaming the old column frees its name for the new Int64 column. The new column is
            // appended, so after the swap it is the table's last column.
            col.ColumnName = TimestampField + "__";
            // create a column 
            DataColumn newCol = aTable.Columns.Add(TimestampField, typeof(System.Int64));
            foreach (DataRow dr in aTable.Rows)
            {
                // Each row's value is converted with ToTimestamp into the new column.
                dr[newCol] = dr[col].ToTimestamp();
            }

            aTable.Columns.Remove(col);
            // AcceptChanges marks the rewritten rows unchanged, so the conversion does not
            // register as edits.
            aTable.AcceptChanges();

        }

        public static string BindSqlFromNameToField(string commandText, TableDefine define)
        {
            if (string.IsNullOrEmpty(commandText))
                return commandText;
            List<NamePositionContext> ls = GetParamList(commandText);
            int prevPos = 0;
            StringBuilder sb = new StringBuilder(commandText.Length);
            foreach (NamePositionContext item in ls)
            {
                FieldDefine field = define.Fields[item.PName, false];
                if (field != null)
                {
                    sb.Append(commandText.Substring(prevPos, item.Pos - prevPos));
                    sb.Append('<');
                    sb.Append(field.Field_Name);
                    sb.Append('>');
                    // The cut resumes after the '@' plus the name, which is why one is added to
                    // the name's length.
                    prevPos = item.Pos + item.PName.Length + 1;
                }
                else if (item.PName.StartsWith("parent.", StringComparison.OrdinalIgnoreCase))
                {
                    // 父记录暂无法绑定
                    return string.Empty;
                }
                else if (item.PName.StartsWith("AppEnv.", StringComparison.OrdinalIgnoreCase))
                {
                    string fieldName = item.PName.Substring("AppEnv.".Length);
                    object val = AppEnv.Current.GetValue(fieldName);
                    sb.Append(commandText.Substring(prevPos, item.Pos - prevPos));
                    sb.Append(val);
                    prevPos = item.Pos + item.PName.Length + 1;
                }
            }
            // Text after the last replaced token is copied as is; with no matches the result
            // equals the input.
            sb.Append(commandText.Substring(prevPos));
            return sb.ToString();
        }

        private static List<NamePositionContext> GetParamList(string commandText)
        {
            List<NamePositionContext> ls = new List<NamePositionContext>();
            int StrPos = 0;
            while (StrPos < commandText.Length)
            {
                int ParamPos = commandText.IndexOf('@', StrPos);
                if (ParamPos < 0)
                    break;
                // The first character after '@' is always taken into the name; checking starts at
                // the second.
                int EndPos = ParamPos + 2;
                while (EndPos < commandText.Length)
                {
                    if (!Char.IsLetterOrDigit(commandText, EndPos) && commandText[EndPos] != '_'
                        && commandText[EndPos] != '.')
                        break;
                    else
                        EndPos++;
                }
                string paramName = commandText.Substring(ParamPos + 1, EndPos - ParamPos - 1);
                NamePositionContext item = new NamePositionContext();
                item.PName = paramName;
                item.Pos = ParamPos;
                ls.Add(item);
                // Scanning resumes after the name, so tokens are listed in text order without
                // overlap.
                StrPos = EndPos;
            }
            return ls;
        }
        /// <summary>
        /// One token: Pos is the index of its '@', and PName is the name without the '@'.
        /// </summary>
        class NamePositionContext
        {
            public int Pos;
            public string PName;
        }
        /// <summary>
        /// Works like the two-argument overload, except that a matched field becomes the field's
        /// select expression for recordSource rather than &lt;Field_Name&gt;.
        /// </summary>
        public static string BindSqlFromNameToField(string commandText, TableDefine define, IRecordSource recordSource)
        {
            if (string.IsNullOrEmpty(commandText))
                return commandText;
            List<NamePositionContext> ls = GetParamList(commandText);
            int prevPos = 0; 
            StringBuilder sb = new StringBuilder(commandText.Length);
            foreach (NamePositionContext item in ls)
            {
                FieldDefine field = define.Fields[item.PName, false];
                if (field != null)
                {
                    sb.Append(commandText.Substring(prevPos, item.Pos - prevPos));
                    sb.Append(field.GetSQLSelectExpr(recordSource));
                    prevPos = item.Pos + item.PName.Length + 1;
                    continue;
                }
                if (item.PName.StartsWith("parent.", StringComparison.OrdinalIgnoreCase))
                {
                    // 父记录暂无法绑定
                    return string.Empty;
                }
                if (item.PName.StartsWith("AppEnv.", StringComparison.OrdinalIgnoreCase))
                {
                    string fieldName = item.PName.Substring("AppEnv.".Length);
                    object val = AppEnv.Current.GetValue(fieldName);
                    sb.Append(commandText.Substring(prevPos, item.Pos - prevPos));
                    sb.Append(val);
                    prevPos = item.Pos + item.PName.Length + 1;
                    continue;
                }
            }
            sb.Append(commandText.Substring(prevPos));
            return sb.ToString();
        }

        // 绑定选项中的变参
        public static string BindSqlString(string commandText, IRecContext Record)
        {
            if (string.IsNullOrEmpty(commandText))
                return commandText;
            // Values are inlined as SQL literals, not bound as parameters. A record field is tried
            // first, then parent.x from Record.Parent, then AppEnv.x; unmatched tokens stay in the
            // text.
            List<NamePositionContext> parms = GetParamList(commandText);
            int prevPos = 0;
            StringBuilder sb = new StringBuilder(commandText.Length);
            foreach (var item in parms)
            {
                if (Record.HasField(item.PName))
                {
                    sb.Append(commandText.Substring(prevPos, item.Pos - prevPos));
                    // ValueToSqlStr renders the field value as a SQL literal spliced directly into
                    // the text.
                    sb.Append(Record[item.PName].Value.ValueToSqlStr());
                    prevPos = item.Pos + item.PName.Length + 1;
                    continue;
                }
                if (item.PName.StartsWith("parent.", StringComparison.OrdinalIgnoreCase))
                {
                    sb.Append(commandText.Substring(prevPos, item.Pos - prevPos));
                    sb.Append(Record.Parent[item.PName.Substring("parent.".Length)].Value.ValueToSqlStr());
                    prevPos = item.Pos + item.PName.Length + 1;
                    continue;
                }
                if (item.PName.StartsWith("AppEnv.", StringComparison.OrdinalIgnoreCase))
                {
                    string fieldName = item.PName.Substring("AppEnv.".Length);
                    object val = AppEnv.Current.GetValue(fieldName);
                    sb.Append(commandText.Substring(prevPos, item.Pos - prevPos));
                    sb.Append(val);
                    prevPos = item.Pos + item.PName.Length + 1;
                    continue;
                }
            }
            sb.Append(commandText.Substring(prevPos));
            return sb.ToString();
        }
        // 绑定选项中的变参
        public static string BindSqlString(this string sql, DataRow Record)
        {
            if (string.IsNullOrEmpty(sql))
                return sql;
            // A null row, or text without '@', returns the text unchanged without building a
            // record context.
            if (Record == null || sql.IndexOf('@') < 0)
                return sql;
            return BindSqlString(sql, new RecEventContext(Record));
        }
        public static void BindParams(DbCommand command, IRecContext Record)
        {
            if (Record == null)
                return;
            string cmdText = command.CommandText;
            // Case-insensitive keys mean "@id" and "@ID" add a single parameter.
            Dictionary<string, string> parms = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int strPos = 0;
            while (strPos < cmdText.Length)
            {
                // 寻找字符串中@开始的字符串片断
                int ParamPos = cmdText.IndexOf('@', strPos);
                if (ParamPos < 0)
                    break;
                int EndPos = ParamPos + 2;
                while (EndPos < cmdText.Length)
                {
                    if (!Char.IsLetterOrDigit(cmdText, EndPos) && cmdText[EndPos] != '_')
                        break;
                    EndPos++;
                }
                string paramName = cmdText.Substring(ParamPos + 1, EndPos - ParamPos - 1);
                parms[paramName] = paramName;
                strPos = EndPos;
            }
            foreach (string sparamName in parms.Keys)
            {
                string paramName = sparamName;
                bool isold = false;
                string fieldName = paramName;
                if (paramName.StartsWith("Old_",StringComparison.OrdinalIgnoreCase))
                {
                    fieldName = paramName.Substring(4);
                    isold = true;
                }
                if (Record.HasField(fieldName))
                {
                    DbParameter param = command.CreateParameter();
                    param.ParameterName = "@" + paramName;
                    object value;
                    if (!isold)
                        value = Record[fieldName].Value;
                    else
                        value = Record[fieldName].OldValue;
                    Type aType = value.GetType();
                    // Values that count as null are typed String; unsigned 64-bit values are sent
                    // as Int64.
                    if (value.IsAsNull())
                        param.DbType = DbType.String;
                    else if (aType == typeof(UInt64))
                        param.DbType = DbType.Int64;
                    else if (aType == typeof(string)) 
                    {
                        param.DbType = DbType.String;
                        //set size as bigger then oridinal to avoid teminate error.
                        param.Size = Math.Max(100,value.ToString().Length);
                    }
                    else if (aType == typeof(byte[]))
                    {
                        param.DbType = DbType.Binary;
                        // Byte arrays get the same minimum: Size is 100 or the array length,
                        // whichever is larger.
                        param.Size = Math.Max(100, value.ToBinary().Length);
                    }
                    else
                        param.DbType = value.GetType().ToDbType();
                    param.Value = value;
                    command.Parameters.Add(param);
                }
            }
        }
        /// <summary>
        /// Creates the command with no transaction, then binds the record's named parameters.
        /// </summary>
        public static DbCommand GetSqlCommand(TConnection db, string commandText, IRecContext Record)
        {
            DbCommand command = db.CreateCommand((DbTransaction)null, commandText);
            BindParams(command, Record);
            return command;
        }
        public static DataTable ExecuteTable(TConnection db, string commandText, IRecContext Record)
        {
            // Each record-based wrapper builds the command, runs it on db and disposes it when the
            // using block ends.
            using (DbCommand command = GetSqlCommand(db, commandText, Record))
            {
                return db.ExecuteDataTable(command);
            }
        }
        /// <summary>
        /// Reads a table in key-ordered pages of PageNum rows using "top" and "where Id &gt;
        /// lastId", merging each page into the first. With PageNum 500 and 1200 rows, queries
        /// return 500, 500 and 200 rows, and the short page ends the loop. PageNum 0 or less runs
        /// one unpaged query.
        /// </summary>
        public static DataTable ExecuteTable(TConnection db, string TableName, string IDFieldName, string SelectFields, TWhereInfo where, int PageNum)
        {
            // 每次查询一页内容，能避免当局域网中数据广播过大，导致的性能问题。
            DataTable resultTable = null;
            string whereSQL = where == null ? null : where.SQL;
            object lastID = null;
            while (true)
            {
                string commandText;
                if (resultTable == null)
                {
                    if (PageNum > 0)
                    {
                        if (!string.IsNullOrEmpty(whereSQL))
                            commandText = "select top {5} {0} from {1} where {2} order by {3}";
                        else
                            commandText = "select top {5} {0} from {1} order by {3}";
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(whereSQL))
                            commandText = "select {0} from {1} where {2}";
                        else
                            commandText = "select {0} from {1}";
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(whereSQL))
                        commandText = "select top {5} {0} from {1} where ({2}) and {3}>{4} order by {3}";
                    else
                        commandText = "select top {5} {0} from {1} where {3}>{4} order by {3}";
                }

                // Format slots a template does not use are ignored. lastID is null only for the
                // first query, whose templates never reference it.
                commandText = string.Format(commandText, SelectFields, TableName, whereSQL, IDFieldName, lastID, PageNum);
                DataTable subTable = ExecuteTable(db, commandText);
                // A primary key on IDFieldName lets Merge match rows by key when later pages are
                // added.
                subTable.PrimaryKey = new DataColumn[] { subTable.Columns[IDFieldName] };
                // 循环指定次数，加载数据

                if (resultTable == null)
                { resultTable = subTable; resultTable.TableName = TableName; }
                else
                    resultTable.Merge(subTable);

                if (subTable.Rows.Count == PageNum && PageNum > 0)
                {
                    // The last row's key becomes the lower bound for the next page, which relies
                    // on the order by IDFieldName.
                    lastID = subTable.Rows[subTable.Rows.Count - 1][IDFieldName];
                }
                else
                {
                    break;
                }
            }
            return resultTable;
        }

        public static object[] ExecuteScalars(TConnection db, string commandText, IRecContext Record)
        {
            using (DbCommand command = GetSqlCommand(db, commandText, Record))
            {
                return db.ExecuteScalars(command,false);
            }
        }
        public static IDataReader ExecuteReader(TConnection db, string commandText, IRecContext Record)
        {
            using (DbCommand command = GetSqlCommand(db, commandText, Record))
            {
                return db.ExecuteReader(command);
            }
        }
        public static DataSet ExecuteDataSet(TConnection db, string commandText, IRecContext Record)
        {
            using (DbCommand command = GetSqlCommand(db, commandText, Record))
            {
                return db.ExecuteDataSet(command, (DbTransaction)null);
            }
        }
        public static int ExecuteNonQuery(TConnection db, string commandText, IRecContext Record)
        {
            using (DbCommand command = GetSqlCommand(db, commandText, Record))
            {
                return db.ExecuteNonQuery(command);
            }
        }
        public static DataTable ExecuteTable(TConnection db, string commandText, params object[] parameterValues)
        {
            // Positional-value wrappers go through GetDbCommand, so the text's {n} slots become
            // @Pn parameters.
            using (DbCommand command = GetSqlCommand(db, commandText, parameterValues))
            {
                return db.ExecuteDataTable(command);
            }
        }
        public static object[] ExecuteScalars(TConnection db, string commandText, params object[] parameterValues)
        {
            using (DbCommand command = GetSqlCommand(db, commandText, parameterValues))
            {
                return db.ExecuteScalars(command,false);
            }
        }

        public static DataSet ExecuteDataSet(TConnection db, string commandText, params object[] parameterValues)
        {
            using (DbCommand command = GetSqlCommand(db, commandText, parameterValues))
            {
                return db.ExecuteDataSet(command, (DbTransaction)null);
            }
        }
        public static int ExecuteNonQuery(TConnection db, string commandText, params object[] parameterValues)
        {
            using (DbCommand command = GetSqlCommand(db, commandText, parameterValues))
            {
                return db.ExecuteNonQuery(command);
            }
        }
        /// <summary>
        /// paramNames and paramValues are matched by index. Each DbType comes from the value's
        /// runtime type, and values are assigned to cmd.Parameters in the same order.
        /// </summary>
        public static IDataReader ExecuteReader(TConnection db, string sql, string[] paramNames, params object[] paramValues)
        {
            DbType[] types = new DbType[paramNames.Length];
            for (int i = 0; i < types.Length; i++)
            {
                types[i] = paramValues[i].GetType().ToDbType();
            }
            DbCommand cmd = db.GetSqlStringCommand(sql, paramNames, types);
            for (int i = 0; i < types.Length; i++)
            {
                cmd.Parameters[i].Value = paramValues[i];
            }
            return db.ExecuteReader(cmd);
        }
        public static IDataReader ExecuteReader(TConnection db, string commandText, params object[] parameterValues)
        {
            using (DbCommand command = GetSqlCommand(db, commandText, parameterValues))
            {
                return db.ExecuteReader(command);
            }
        }
        /// <summary>
        /// Same pairing of names and values as the reader overload, but the command is disposed
        /// once the scalar is read.
        /// </summary>
        public static object ExecuteScalar(TConnection db, string sql, string[] paramNames, params object[] paramValues)
        {
            DbType[] types = new DbType[paramNames.Length];
            for (int i = 0; i < types.Length; i++)
            {
                types[i] = paramValues[i].GetType().ToDbType();
            }
            using (DbCommand cmd = db.GetSqlStringCommand(sql, paramNames, types))
            {
                for (int i = 0; i < types.Length; i++)
                {
                    cmd.Parameters[i].Value = paramValues[i];
                }
                return db.ExecuteScalar(cmd);
            }
        }
        public static object ExecuteScalar(TConnection db, string commandText, params object[] parameterValues)
        {
            using (DbCommand command = GetSqlCommand(db, commandText, parameterValues))
            {
                return db.ExecuteScalar(command);
            }
        }

        public static object ExecuteScalar(TConnection db, string commandText, IRecContext Record)
        {
            using (DbCommand command = GetSqlCommand(db, commandText, Record))
            {
                return db.ExecuteScalar(command);
            }
        }
        public static string CreateSqliteInsertSql(DataTable fromTable, DataTable toTable, string TableName)
        {
            string PKName;
            if (toTable.PrimaryKey.Length == 1)
                PKName = toTable.PrimaryKey[0].ColumnName;
            else
                PKName = toTable.Columns[0].ColumnName;
            StringBuilder sb = new StringBuilder();
            StringBuilder sbPara = new StringBuilder();
            List<string> parameters = new List<string>();
            bool IsFirst = true;
            for (int i = 0; i < fromTable.Columns.Count; i++)
            {
                DataColumn col = fromTable.Columns[i];
                if (toTable.Columns[col.ColumnName] == null)
                {
                    // Source columns the target lacks are left out of both lists.
                    continue;
                }
                if (!IsFirst)
                { sb.Append(","); sbPara.Append(","); }
                IsFirst = false;
                sb.Append(string.Format("{0}", col.ColumnName));
                sbPara.Append(string.Format("@{0}", col.ColumnName));
            }
            string commandText = string.Format("replace into {0} ({1}) \r\nvalues ({2}) ", TableName, sb.ToString(), sbPara.ToString());
            return commandText;
        }
        public static string CreateSqliteTableSQL(TableDefine table, string tableName)
        {
            StringWriter writer = new StringWriter();
            // An empty tableName falls back to the definition's own table name.
            if (tableName == "")
                tableName = table.TableName;
            writer.Write("create table ");
            writer.Write(tableName);
            writer.Write("(\n");

            bool isFirst = true;

            foreach (FieldDefine field in table.Fields)
            {
                // Only physical fields become columns, and each key-flagged field gets PRIMARY
                // KEY.
                if (!field.IsPhysicalField)
                    continue;
                if (!isFirst)
                    writer.Write(",\n");
                isFirst = false;
                TDataType dt = FieldTypeHelper.DBType(field.FieldType);
                writer.Write(
                    field.Field_Name + " " + GetSQLDefineForSqlite(
                    dt, field.StoreLen, field.DecLen));
                if (field.IsKeyFlag)
                    writer.Write(" PRIMARY KEY ");
            }
            writer.Write("\n)");
            return writer.ToString();
        }
        /// <summary>
        /// Maps a TDataType to a SQLite column type. A storeLen of 0 or less selects defaults:
        /// dtString with 50 gives "nvarchar(50)  collate nocase", while with 0 it gives
        /// nvarchar(256). dtExtended with 0 and 6 gives decimal(38,6). dtBLOB with any positive
        /// length gives binary(2048).
        /// </summary>
        public static string GetSQLDefineForSqlite(TDataType dataType, int storeLen, int decLen)
        {
            string result;
            switch (dataType)
            {
                case TDataType.dtBoolean:
                    result = string.Format("bit");
                    break;

                case TDataType.dtString:
                    if (storeLen>0)
                        result = string.Format("nvarchar({0})  collate nocase", storeLen);
                    else
                        result = string.Format("nvarchar({0}) collate nocase", DefaultFieldLength);
                    break;
                case TDataType.dtBytes:
                    result = String.Format("tinyint");
                    break;
                case TDataType.dtInt16:
                    result = "smallint";
                    break;
                case TDataType.dtInt32:
                    result = "integer";
                    break;
                case TDataType.dtInt64:
                    result = "bigint";
                    break;
                case TDataType.dtDouble:
                    result = "float";
                    break;
                case TDataType.dtSingle:
                    result = "real";
                    break;
                case TDataType.dtExtended:
                    if (storeLen>0)
                        result = string.Format("decimal({0},{1})", storeLen, decLen);
                    else
                        result = string.Format("decimal({0},{1})", 38, decLen);
                    break;
                case TDataType.dtDateTime:
                    result = "datetime";
                    break;

                case TDataType.dtMemo:
                    if (storeLen > 0)
                        result = string.Format("nvarchar({0})  collate nocase", storeLen);
                    else
                        result = string.Format("nvarchar({0})  collate nocase", DefaultFieldLength);
                    break;
                case TDataType.dtGuid:
                    result = "guid";
                    break;
                case TDataType.dtbinary:
                    if (storeLen > 0)
                        result = string.Format("binary({0})", storeLen);
                    else
                        result = string.Format("binary({0})", DefaultFieldLength);
                    break;
                case TDataType.dtBLOB:
                    if (storeLen > 0)
                        result = string.Format("binary({0})", MaxFieldLength);
                    else
                        result = string.Format("binary({0})", DefaultFieldLength);
                    break;
                case TDataType.dtSByte:
                    result = "int";
                    break;
                default:
                    // Unlisted types become binary, with the length clamped: 0 gives binary(256),
                    // and 5000 gives binary(2048).
                    if (storeLen <= 0)
                        result = string.Format("binary({0})", DefaultFieldLength);
                    else if (storeLen <= MaxFieldLength)
                        result = string.Format("binary({0})", storeLen);
                    else
                        result = string.Format("binary({0})", MaxFieldLength);
                    break;
            }
            return result;
        }
        /// <summary>
        /// Cap for binary lengths; DefaultFieldLength applies when no store length is given.
        /// </summary>
        const int MaxFieldLength = 2048;
        const int DefaultFieldLength = 256;

    }
}
