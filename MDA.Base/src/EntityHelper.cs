/*
 * Builds SQL text and ADO.NET commands for an entity described by an EntityTableDefine: select,
 * count, exists, insert, update and delete statements, plus create-table, table-copy and
 * temporary-ID helpers. An instance carries query state (row limit, select field list, master
 * table override, where info and privilege flag), and builders such as GetSelectFields,
 * GetFromClause, GetWhere and GetGroupBy turn that state and the definition into clause strings
 * that SelectSQLText and the command builders assemble. Field and table names are mapped through
 * the IRecordSource, which also supplies the database type used to resolve physical table names.
 * Command parameters are named "@" plus the field or column name, and the ones made by
 * AddParameter have SourceColumn set, so AssignParams can later copy values by column name from a
 * reader or row. Static members work directly on a TConnection and a DataTable or temp tables,
 * without instance state.
 */
#region Using directives

using System;
using System.Text;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Collections;
using System.Collections.Generic;

using Welroren.MDA.Utils;

#endregion

namespace Welroren.MDA.Base
{
    /// <summary>
    /// Holds one query configuration over an entity definition; commands that need a different
    /// where or row limit are built by sub-helpers, which copy this helper's definition and record
    /// source.
    /// </summary>
    public class EntityHelper
    {
        /// <summary>
        /// Marker stored in SelectFields when no field list is given; GetSelectFields compares
        /// against it to choose between parsing the list and selecting every defined field.
        /// </summary>
        [NonSerialized]
        private const string StarAsAllField = "*";
        private EntityTableDefine m_Define;
        /// <summary>
        /// Row limit for the select; any negative value, such as the -1 the short constructor
        /// passes, leaves out the top clause, while 0 or more writes "top n".
        /// </summary>
        private int m_Top;
        private string m_SelectFields;
        /// <summary>
        /// Optional physical name for the first from section; null lets MasterTable resolve it from
        /// the definition.
        /// </summary>
        private string m_MasterTable;
        /// <summary>
        /// Extra filter and ordering combined with the definition's own where; FetchReader with
        /// values and FetchSQL with fields add conditions to this same object.
        /// </summary>
        private TWhereInfo m_Where;
        /// <summary>
        /// Passed on to the sub-helper that OpenByIDSQL builds; the sub-helpers in FetchSQL,
        /// RefreshAllSQL and SaveTempID are created with false.
        /// </summary>
        private bool m_UsePrivilege;
        
        /// <summary>
        /// 数据库源
        /// </summary>
        public IRecordSource RecordSource {get;private set;}

        /// <summary>
        /// The getter converts the current definition with GetDefineInfo; the setter replaces
        /// m_Define with the result of GetDefine, swapping the definition object that every later
        /// builder reads.
        /// </summary>
        internal EntityTableInfo DefineInfo
        {
            get { return Define.GetDefineInfo(); }
            set { m_Define = value.GetDefine(); }
        }
        /// <summary>
        /// 定义
        /// </summary>
        public EntityTableDefine Define { get { return m_Define; } }
        /// <summary>
        /// 采用权限
        /// </summary>
        public bool UsePrivilege { get { return m_UsePrivilege; } set { m_UsePrivilege = value; } }
        /// <summary>
        /// 查询条件
        /// </summary>
        public TWhereInfo Where { get { return m_Where; } set { m_Where = value; } }
        public int Top { get { return m_Top; } set { m_Top = value; } }
        /// <summary>
        /// 字段
        /// </summary>
        public string SelectFields { get { return m_SelectFields; } set { m_SelectFields = value; } }

        /// <summary>
        /// 主联接表
        /// </summary>
        public string MasterTable
        {
            // With no override, falls back to the original table name of the first from section
            // for the record source's database type, so Define.Table.FromSections needs at least
            // one entry and RecordSource must be set.
            get { return m_MasterTable == null ? Define.Table.FromSections[0].OriginalTable(RecordSource.DatabaseType) : m_MasterTable; }
            set { m_MasterTable = value; }
        }

        /// <summary>
        /// Chains to the obsolete overload: a SQL Server LocalTableAdapter, no row limit (-1), all
        /// fields, the definition's own master table and no extra where.
        /// </summary>
        public EntityHelper(EntityTableDefine define, bool UsePrivilege)
            : this(define, -1, null, null, null, UsePrivilege)
        {
        }
        /// <summary>
        /// Wraps the definition in a LocalTableAdapter fixed to DatabaseType.SqlServer; the
        /// overload taking an IRecordSource is the one that allows another source.
        /// </summary>
        [Obsolete]
        public EntityHelper(EntityTableDefine define, int top, string selectstr, string masterTable, TWhereInfo where, bool UsePrivilege)
            : this(new LocalTableAdapter(define, DatabaseType.SqlServer), define, top, selectstr, masterTable, where, UsePrivilege)
        {
        }

        /// <summary>
        /// A null or empty select list is stored as the "*" marker, so after construction
        /// SelectFields always holds either that marker or a caller list.
        /// </summary>
        public EntityHelper(IRecordSource recordSource, EntityTableDefine define, int top, string selectstr, string masterTable, TWhereInfo where, bool UsePrivilege)
        {
            this.RecordSource = recordSource;
            m_Define = define;
            m_Top = top;
            m_SelectFields = string.IsNullOrEmpty(selectstr) ? StarAsAllField : selectstr;
            m_MasterTable = masterTable;
            m_Where = where;
            m_UsePrivilege = UsePrivilege;
        }

        /// <summary>
        /// 获得Sql语句
        /// </summary>
        /// <param name="select">Select字句</param>
        /// <param name="from">From字句</param>
        /// <param name="where">Where字句</param>
        /// <param name="tableAlias">TableAlias字句</param>
        /// <param name="groupBy">GroupBy字句</param>
        public void GetSql(out string select, out string from, out string where, out string tableAlias, out string groupBy)
        {
            // Same as the overload below with no extra table aliases passed to
            // Define.GetFromTable.
            GetSql(null, out select, out from, out where, out tableAlias, out groupBy);
        }
        /// <summary>
        /// 获得Sql语句
        /// </summary>
        public void GetSql(ICollection<string> exTables, out string select, out string from, out string where, out string tableAlias, out string groupBy)
        {
            //得到字段集
            select = TStringHelper.Merge(GetSelectFields(), ",");
            // Sections are chosen by Define.GetFromTable with exTables and joined one per line;
            // the first one uses MasterTable and the rest carry their join text.
            from = TStringHelper.Merge(GetFromClause(exTables), "\n");
            where = GetWhere();
            // Unlike the from clause, the alias list covers every from section of the table and
            // has no join conditions; see GetFromAlias.
            tableAlias = TStringHelper.Merge(GetFromAlias(), "\n");
            // Empty unless the definition is an aggregate.
            groupBy = GetGroupBy();
        }
        /// <summary>
        /// Returns only the from clause body, without the "from" keyword, built the same way as in
        /// GetSql.
        /// </summary>
        public string GetSqlFrom(ICollection<string> exTables)
        {
            return TStringHelper.Merge(GetFromClause(exTables), "\n");
        }
        /// <summary>
        /// Names are resolved through Define.FieldByName; names that match no entity field, or
        /// whose entity field has no FieldDefine, are dropped silently, so the result keeps input
        /// order but can be shorter than the input.
        /// </summary>
        public List<FieldDefine> GetFields(string[] FieldNameList)
        {
            List<FieldDefine> tableFieldDefine = new List<FieldDefine>(FieldNameList.Length);
            foreach (string fieldName in FieldNameList)
            {
                EntityFieldDefine entityField = Define.FieldByName(fieldName, false);
                FieldDefine fieldDefine = entityField == null ? null : entityField.Define;
                if (fieldDefine != null)
                    tableFieldDefine.Add(fieldDefine);
            }
            return tableFieldDefine;
        }
        /// <summary>
        /// Splits on commas, tabs and line breaks and drops empty pieces, so "A,,B\n" yields A and
        /// B; spaces are not separators, so a name written after ", " reaches FieldByName with its
        /// leading space.
        /// </summary>
        public List<FieldDefine> GetFields(string FieldNameStrs)
        {
            string[] FieldNameList = FieldNameStrs.Split(new char[] { ',', '\n', '\r', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            return GetFields(FieldNameList);
        }

        /// <summary>
        /// Collects the Name of every field with IsKeyFlag set, in definition order; an empty list
        /// comes back when none is flagged.
        /// </summary>
        public List<string> GetKeyFields()
        {
            List<string> ret = new List<string>(1);
            foreach (EntityFieldDefine f in Define.Fields)
            {
                if (f.Define.IsKeyFlag)
                    ret.Add(f.Define.Name);
            }
            return ret;
        }
        /// <summary>
        /// Same walk as GetKeyFields, keeping the fields flagged IsTitleField.
        /// </summary>
        public List<string> GetTitleFields()
        {
            List<string> ret = new List<string>(1);
            foreach (EntityFieldDefine f in Define.Fields)
            {
                if (f.Define.IsTitleField)
                    ret.Add(f.Define.Name);
            }
            return ret;
        }
        /// <summary>
        /// Reads each entity field's FieldOrder_Code and writes its Field_Name bare for Asc or with
        /// " desc" for Desc; for example A ascending and B descending give "A,B desc". Fields with
        /// any other code are skipped, and no ordered fields yields an empty string.
        /// </summary>
        public string GetSortFields()
        {
            StringBuilder sb = new StringBuilder();
            foreach (EntityFieldDefine f in Define.Fields)
            {
                if (f.FieldOrder_Code == FieldOrderCode.Asc)
                    sb.Append(f.Define.Field_Name + ",");
                else if (f.FieldOrder_Code == FieldOrderCode.Desc)
                    sb.Append(f.Define.Field_Name + " desc,");
            }
            if (sb.Length > 0)
            {
                // Drops the comma left after the last item.
                sb.Remove(sb.Length - 1, 1);
                return sb.ToString();
            }
            else
                return "";
        }
        /// <summary>
        /// 获得字段定义的语句
        /// </summary>
        private List<string> GetFieldDefineineList(TConnection db)
        {
            List<string> result = new List<string>(100);
            foreach (EntityFieldDefine f in Define.Fields)
            {
                // Fields whose GetSQLDefine returns null or empty add no column to the create
                // statement.
                string s = f.Define.GetSQLDefine(db);
                if (!string.IsNullOrEmpty(s))
                    result.Add(s);
            }
            return result;
        }
        /// <summary>
        /// 获得字段定义的语句
        /// </summary>
        private static List<string> GetFieldDefineineList(TConnection db, DataTable table)
        {
            List<string> result = new List<string>(table.Columns.Count);
            foreach (DataColumn f in table.Columns)
            {
                // Column definitions come from each DataColumn through FieldDefine.GetSQLDefine;
                // columns that yield nothing are left out.
                string s = FieldDefine.GetSQLDefine(db, f);
                if (!string.IsNullOrEmpty(s))
                    result.Add(s);
            }
            return result;
        }

        /// <summary>
        /// Writes "create table name(" then the column definitions separated by commas and a
        /// closing bracket; only an empty tableName, not null, is replaced by table.TableName.
        /// </summary>
        private static string CreateTableSQL(TConnection db, DataTable table, string tableName)
        {
            StringWriter select = new StringWriter();
            if (tableName == "") tableName = table.TableName;
            select.Write("create table ");
            select.Write(tableName);
            select.Write("(\n");
            //创建表
            string defs = TStringHelper.Merge(GetFieldDefineineList(db, table), ",");
            select.Write(defs);
            select.Write("\n)");
            return select.ToString();
        }
        /// <summary>
        /// 创建表语句
        /// </summary>
        private string CreateTableSQL(TConnection db, string tableName)
        {
            StringWriter select = new StringWriter();
            // Only an empty string, not null, is replaced by Define.Name.
            if (tableName == "") tableName = Define.Name;
            select.Write("create table ");
            select.Write(tableName);
            select.Write("(\n");
            //创建表
            string defs = TStringHelper.Merge(GetFieldDefineineList(db), ",");
            select.Write(defs);
            select.Write("\n)");
            return select.ToString();
        }

        //保存到另外一个数据库中
        public int SaveTable(TConnection db, TDataReader reader, bool overrideFlag)
        {
            //获得物理表名
            var tableName = MasterTable;
            // With overrideFlag the target is dropped if present and recreated, so every reader
            // row is inserted; otherwise an existing table is kept and each row is first tried as
            // an update.
            if (overrideFlag)
                CreateTable(db, tableName, true); //创建工作表
            else
            {
                if (!db.TableExists(tableName))
                {
                    CreateTable(db, tableName, false);
                    // A freshly created table holds no rows, so switching to the insert-only path
                    // skips a pointless update attempt per row.
                    overrideFlag = true;//强制生成
                }
            }
            DbCommand updateCommand = null;
            // The update command covers every from section (-1) and matches rows by the ID field
            // alone, since UpdateSQL uses GetRefreshWhere(false).
            if (!overrideFlag) //如果改写数据，则先更新
                updateCommand = UpdateSQL(db, -1, tableName);
            // The insert covers every section's data value fields except timestamps, with
            // parameters in the same order as its column list.
            DbCommand insertCommand = InsertSQL(db, tableName, -1);
            int result = 0;
            // Rows are written between BeginTransaction and Commit; any exception rolls the
            // transaction back and is thrown again to the caller.
            DbTransaction tran = db.BeginTransaction();
            try
            {
                if (updateCommand != null)//更新覆盖原有数据
                {
                    while (reader.Read())
                    {
                        AssignParams(updateCommand, reader);
                        // When the update changes no row, the same reader row is inserted instead;
                        // result counts rows read, not rows inserted or updated.
                        if (updateCommand.ExecuteNonQuery() == 0)
                        {
                            AssignParams(insertCommand, reader);
                            insertCommand.ExecuteNonQuery();
                        }
                        result++;
                    }
                }
                else//附加数据
                {
                    while (reader.Read())
                    {
                        AssignParams(insertCommand, reader);
                        insertCommand.ExecuteNonQuery();
                        result++;
                    }
                }
                tran.Commit();
            }
            catch (Exception e)
            {
                tran.Rollback();
                throw e;
            }
            return result;
        }
        //保存到另外一个数据库中
        public static void SaveTable(TConnection db, DataTable table1, string tableName)
        {
            // A null or empty name falls back to the DataTable's own name.
            if (string.IsNullOrEmpty(tableName))
                tableName = table1.TableName;
            // checkExist is false here, so no existence check or drop is done before the create.
            CreateTable(db, table1, tableName, false); //创建工作表
            // Every row of table1 goes through this one command, with values copied by column name
            // and the transaction rolled back and the error rethrown on failure.
            DbCommand insertCommand = InsertSQL(db, table1, tableName);
            DbTransaction tran = db.BeginTransaction();
            try
            {
                foreach (DataRow aRow in table1.Rows)
                {
                    AssignParams(insertCommand, aRow);
                    insertCommand.ExecuteNonQuery();
                }
                tran.Commit();
            }
            catch (Exception e)
            {
                tran.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Drops an existing table first only when checkExist is true; the name is passed to
        /// DBHelper as a format argument.
        /// </summary>
        private static void CreateTable(TConnection db, DataTable table, string tableName, bool checkExist)
        {
            if (checkExist && db.TableExists(tableName))
                DBHelper.ExecuteNonQuery(db, "drop table {0}", tableName);
            db.ExecuteNonQuery(CreateTableSQL(db, table, tableName));
        }
        /// <summary>
        /// Instance form of CreateTable that takes its columns from the entity definition instead
        /// of a DataTable.
        /// </summary>
        private void CreateTable(TConnection db, string tableName, bool checkExist)
        {
            if (checkExist && db.TableExists(tableName))
                DBHelper.ExecuteNonQuery(db, string.Format("drop table {0}", tableName));
            db.ExecuteNonQuery(CreateTableSQL(db, tableName));
        }

        /// <summary>
        /// 缓存是否存在
        /// </summary>
        public bool IsCached()
        {
            return false;
        }

        /// <summary>
        /// On the client side no connection is returned (null); otherwise ConnectionService
        /// supplies the connection for the table's DB_ID.
        /// </summary>
        public TConnection GetClosedConnection()
        {
            //根据数据源获得指定数据库
            if (AppConst.IsClientSide)
                return null;
            else
                return ConnectionService.GetConnection(Define.Table.DB_ID);
        }

        /// <summary>
        /// 处理字段
        /// </summary>
        private List<string> DoSelectFields(string selectstr)
        {
            // Splits the list on commas, semicolons and line breaks; a piece that names an entity
            // field becomes "mappedName as piece", with the mapped name from
            // RecordSource.GetFieldName, and any other piece, such as a literal, is copied
            // unchanged. For example "Code,42" gives "<mapped Code> as Code" and "42".
            List<string> result = new List<string>(100);
            string[] strList = selectstr.Split(',', ';', '\n');
            foreach (string aStr in strList)
            {
                if (string.IsNullOrEmpty(aStr))
                    continue;
                EntityFieldDefine field = Define.FieldByName(aStr, false);
                if (field != null)
                {
                    // A matched field whose mapped name is empty is left out rather than passed
                    // through as text.
                    string r = RecordSource.GetFieldName(field.Define.Field_Name);
                    if (!string.IsNullOrEmpty(r))
                        result.Add(r + " as " + aStr);
                }
                else
                    result.Add(aStr);
            }
            return result;
        }
        /// <summary>
        /// Each field with a non-empty name from RecordSource.GetFieldName becomes "mappedName as
        /// Field_Name"; fields with no mapping add nothing.
        /// </summary>
        private List<string> DoSelectFields(List<EntityFieldDefine> fields)
        {
            List<string> result = new List<string>(fields.Count);
            EntityFieldDefine item;
            string selectItemSQL;
            if (!Define.IsAggregate)
            {
                foreach (EntityFieldDefine aField in fields)
                {
                    item = aField;

                    selectItemSQL = RecordSource.GetFieldName(item.Define.Field_Name);
                    if (!string.IsNullOrEmpty(selectItemSQL))
                    {
                        result.Add(selectItemSQL + " as " + item.Define.Field_Name);
                    }
                }
            }
            else
            {
                foreach (EntityFieldDefine aField in fields)
                {
                    item = aField;

                    selectItemSQL = RecordSource.GetFieldName(item.Define.Field_Name);
                    if (!string.IsNullOrEmpty(selectItemSQL))
                    {
                        result.Add(selectItemSQL + " as " + item.Define.Field_Name);
                    }
                }
            }
            return result;
        }
        private List<string> GetSelectFields()
        {
            // Anything other than the "*" marker is parsed as a field list; the marker selects
            // every defined field, so a literal "*" never reaches the SQL.
            if (SelectFields != StarAsAllField)
                return DoSelectFields(SelectFields);
            else
                return DoSelectFields(Define.Fields);
        }

        /// <summary>
        /// 用于更新表
        /// </summary>
        private static List<string> GetFieldNameList(DataTable define, bool IncludeTimestamp)
        {
            List<string> result = new List<string>(100);
            foreach (DataColumn F in define.Columns)
            {
                // The timestamp column is recognised only by the exact name "timestamp", compared
                // case-sensitively.
                if (!IncludeTimestamp && string.Compare(F.ColumnName, "timestamp", false) == 0)
                    continue;
                result.Add(F.ColumnName);
            }
            return result;
        }
        /// <summary>
        /// 用于更新表
        /// </summary>
        private List<string> GetFieldNameList(int From_ID, bool IncludeTimestamp)
        {
            List<string> result = new List<string>(100);
            FieldDefine F;
            foreach (EntityFieldDefine ef in Define.Fields)
            {
                F = ef.Define;
                // From_ID -1 keeps fields of every from section; any other value keeps only that
                // section's fields.
                if (From_ID != -1 && F.FromSection_ID != From_ID)
                    continue;
                if (!F.IsValueField)
                    continue;
                if (!IncludeTimestamp && F.IsTimestamp)
                    continue;
                // Only DataField sources become columns; InsertSQL applies the same filters when
                // adding parameters, which keeps the column list and parameters aligned.
                switch (F.FieldSrc_Code)
                {
                    case FieldSrcCode.DataField:
                        result.Add(F.Name);
                        break;
                    case FieldSrcCode.ServerCalcField:
                        break;
                    case FieldSrcCode.ClientCalcField:
                        break;
                    case FieldSrcCode.LookUpField:
                        break;
                    default:
                        break;
                }
            }
            return result;
        }
        /// <summary>
        /// Lists "physicalTable alias" for each from section that points at a real table; the
        /// section with Alias_No 1 uses MasterTable so an override applies there, and child, user
        /// and enum references add nothing.
        /// </summary>
        public List<string> GetFromAlias()
        {
            List<TableFromSection> tableFroms = Define.Table.FromSections;
            List<string> result = new List<string>(tableFroms.Count);

            foreach (TableFromSection section in tableFroms)
            {
                switch (section.TableRef_Code)
                {
                    case TableFromCode.Original:
                    case TableFromCode.Extended:
                    case TableFromCode.ThirdTable:
                    case TableFromCode.IDReference:
                    case TableFromCode.ValueReference:
                        if (section.Alias_No == 1)
                            result.Add(MasterTable + " " + section.Name);
                        else
                            result.Add(section.OriginalTable(RecordSource.DatabaseType) + " " + section.Name);
                        break;
                    case TableFromCode.ChildReference:
                        break;
                    case TableFromCode.UserReference:
                        break;
                    case TableFromCode.EnumReference:
                        break;
                    default:
                        break;
                }
            }

            return result;
        }
        /// <summary>
        /// Builds one string per section chosen by Define.GetFromTable: the first is "table alias",
        /// later ones are " left join table alias on parent.PF = alias.RF" or the inner join form.
        /// For example sections a and b give ["Master a", " left join Tb b on a.X = b.Y"].
        /// </summary>
        private List<string> GetFromClause(string masterTable, ICollection<string> exTableAlias)
        {
            List<TableFromSection> tableFroms = Define.GetFromTable(exTableAlias);
            List<string> result = new List<string>();
            bool isFirst = true;
            foreach (TableFromSection section in tableFroms)
            {
                //获得每个表
                StringBuilder sb = new StringBuilder(100);

                if (!isFirst)
                {
                    // A section whose JoinOn_Code is Non is skipped entirely by continue, which
                    // leaves no entry for it in the result.
                    switch (section.JoinOn_Code)
                    {
                        case TableJoinOnCode.LeftJoin:
                            sb.Append(" left join "); break;
                        case TableJoinOnCode.InnerJoin:
                            sb.Append(" inner join "); break;
                        case TableJoinOnCode.Non:
                            continue;
                        default:
                            break;
                    }
                }
                // Only the first section may take the masterTable override; UpdateSQL and
                // DeleteSQL pass null, so it then uses the section's original table.
                if (isFirst && !string.IsNullOrEmpty(masterTable))//第一个表
                    sb.Append(masterTable);
                else
                {
                    sb.Append(section.OriginalTable(RecordSource.DatabaseType));
                }
                sb.Append(" ");
                sb.Append(section.Name);
                if (!isFirst)
                {
                    sb.Append(" on ");
                    // The join links the parent section's alias and ParentFieldName to this
                    // section's alias and RefFieldName; the parent is looked up by
                    // ParentSection_ID.
                    sb.Append(Define.Table.GetFromSection(section.ParentSection_ID,true).Name + ".");
                    sb.Append(section.ParentFieldName);
                    sb.Append(" = ");
                    sb.Append(section.Name + ".");
                    sb.Append(section.RefFieldName);
                    // A RefWhere on the parent field is resolved by the referenced table against
                    // this alias and appended in brackets after the join condition when it yields
                    // text.
                    if (!string.IsNullOrEmpty(section.ParentField.RefWhere))
                    {
                        string s = section.RefTable.GetJoinOnWhere(section.Name, this.Define.Table, section.ParentField.RefWhere, this.RecordSource);
                        if (!string.IsNullOrEmpty(s))
                        {
                            sb.Append(" and (");
                            sb.Append(s);
                            sb.Append(" )");
                        }
                    }
                }
                isFirst = false;
                result.Add(sb.ToString());
            }
            return result;
        }
        private List<string> GetFromClause(ICollection<string> exTableAlias)
        {
            return GetFromClause(MasterTable, exTableAlias);
        }

        /// <summary>
        /// Pairs each name with IsAscend by index; a null or shorter IsAscend counts missing
        /// entries as ascending, and unknown names or fields with no FromField_Name are skipped.
        /// Names {A,B,C} with {true,false} give A, "B desc", C.
        /// </summary>
        private List<string> GetOrderFields(string[] orderFields, bool[] IsAscend)
        {
            List<string> strList = new List<string>();
            for (int i = 0; i < orderFields.Length; i++)
            {
                EntityFieldDefine curField = Define.FieldByName(orderFields[i], false);
                if (curField == null)
                    continue;
                string curFieldStr = curField.Define.FromField_Name;
                if (string.IsNullOrEmpty(curFieldStr))
                    continue;
                if (IsAscend == null || i >= IsAscend.Length || IsAscend[i])
                    strList.Add(curFieldStr);
                else
                    strList.Add(curFieldStr + " desc");
            }
            return strList;
        }
        /// <summary>
        /// Reads FieldOrder_Code and FromField_Name from each field's FieldDefine, whereas
        /// GetSortFields reads the entity field's order code and Field_Name.
        /// </summary>
        private List<string> GetOrderFields()
        {
            List<string> strList = new List<string>();
            foreach (EntityFieldDefine curField in Define.Fields)
            {
                string curFieldStr = curField.Define.FromField_Name;
                if (string.IsNullOrEmpty(curFieldStr))
                    continue;
                switch (curField.Define.FieldOrder_Code)
                {
                    case FieldOrderCode.Non:
                        break;
                    case FieldOrderCode.Asc:
                        strList.Add(curFieldStr);
                        break;
                    case FieldOrderCode.Desc:
                        strList.Add(curFieldStr + " desc");
                        break;
                    default:
                        break;
                }
            }
            return strList;
        }

        /// <summary>
        /// Creates the parameter through a fresh command from db and names it "@" plus Name with
        /// SourceColumn Name, so AssignParams can fill it from a same-named column; its type comes
        /// from the field type and Size from StoreLen. A null field adds nothing.
        /// </summary>
        private static void AddParameter(TConnection db, DbCommand command, FieldDefine f)
        {
            if (f == null)
                return;
            DbParameter commandParameter = db.CreateCommand().CreateParameter(); ;
            commandParameter.ParameterName = "@" + f.Name;
            commandParameter.DbType = TConvert.ToDbType(FieldTypeHelper.DBType(f.FieldType));
            commandParameter.SourceColumn = f.Name;
            commandParameter.Size = f.StoreLen;
            command.Parameters.Add(commandParameter);
        }
        /// <summary>
        /// DataColumn form: type comes from the column's DataType and no Size is set.
        /// </summary>
        public static void AddParameter(TConnection db, DbCommand command, DataColumn f)
        {
            if (f == null)
                return;
            DbParameter commandParameter = db.CreateCommand().CreateParameter(); ;
            commandParameter.ParameterName = "@" + f.ColumnName;
            commandParameter.DbType = TConvert.ToDbType(f.DataType);
            commandParameter.SourceColumn = f.ColumnName;
            command.Parameters.Add(commandParameter);
        }
        private List<string> GetUpdateItems(int From_ID)
        {
            List<string> result = new List<string>(100);
            FieldDefine F;
            foreach (EntityFieldDefine aField in Define.Fields)
            {
                F = aField.Define;
                if (From_ID != -1 && F.FromSection_ID != From_ID)
                    continue;
                if (!F.IsValueField)
                    continue;
                switch (F.FieldSrc_Code)
                {
                    case FieldSrcCode.DataField:
                        result.Add(F.GetSQLExpression(RecordSource) + " = @" + F.Name);
                        break;
                    case FieldSrcCode.ServerCalcField:
                        break;
                    case FieldSrcCode.ClientCalcField:
                        break;
                    case FieldSrcCode.LookUpField:
                        break;
                    default:
                        break;
                }
            }
            return result;
        }

        private string GetRefreshWhere(bool useTimestamp)
        {
            string where;
            FieldDefine idField = Define.Table.GetIDField(false);
            if (idField == null)
                return null;
            EntityFieldDefine timeStampFlag;
            if (useTimestamp)
                timeStampFlag = Define.TimestampField;
            else
                timeStampFlag = null;
            if (timeStampFlag == null)
                where = string.Format("{0} = @{1}", idField.GetSQLExpression(RecordSource), idField.Name);
            else
                where = MergeWhere(string.Format("{0} = @{1}", idField.GetSQLExpression(RecordSource), idField.Name), string.Format("{0} = @{1}", timeStampFlag.Define.GetSQLExpression(RecordSource), timeStampFlag.Define.Name), false);
            return where;
        }

        /// <summary>
        /// Plain select with no prefix, no distinct and no into target.
        /// </summary>
        public string SelectSQLText()
        {
            return SelectSQLText(null, false, null);
        }
        public string SelectSQLText(string prefix, bool distinct)
        {
            return SelectSQLText(prefix, distinct, null);
        }

        /// <summary>
        /// 获得Select语句
        /// </summary>
        private string SelectSQLText(string prefix, bool distinct, string intotable)
        {
            // Writes, in order: prefix line, select [distinct] [top n], field list, [into table],
            // from, where, group by (aggregates only) and order by (from m_Where.OrderBy); each
            // optional clause is left out when its text is empty.
            StringWriter select = new StringWriter();
            if (!string.IsNullOrEmpty(prefix))
                select.WriteLine(prefix);
            //得到字段集
            string str = TStringHelper.Merge(GetSelectFields(), ",\n");
            // With no resolvable field there is no valid select, so null is returned before any
            // other clause is built.
            if (string.IsNullOrEmpty(str))
                return null;
            select.Write("select ");
            if (distinct)
                select.Write("distinct ");
            // top is written for 0 and above; negative values mean no limit.
            if (m_Top >= 0)
            {
                select.Write("top ");
                select.WriteLine(m_Top);
            }
            else
                select.WriteLine();
            select.WriteLine(str);
            // An into target makes this a select-into, which SaveToTable uses to create and fill a
            // table in one statement.
            if (!string.IsNullOrEmpty(intotable))
            {
                select.Write("into ");
                select.WriteLine(intotable);
            }
            // The aliases Define.GetTableAlias returns for the current where are passed as extra
            // tables, so GetFromClause can include sections the where refers to.
            str = TStringHelper.Merge(GetFromClause(Define.GetTableAlias(m_Where)), "\n");
            if (!string.IsNullOrEmpty(str))
            {
                select.Write("from ");
                select.WriteLine(str);
            }
            str = GetWhere();
            if (!string.IsNullOrEmpty(str))
            {
                select.Write("where ");
                select.WriteLine(str);
            }
            if (Define.IsAggregate)
            {
                str = GetGroupBy();
                if (!string.IsNullOrEmpty(str))
                {
                    select.Write("group by ");
                    select.WriteLine(str);
                }
            }
            // Ordering comes only from the where info; GetSortFields and GetOrderFields are not
            // used here.
            if (m_Where != null && m_Where.OrderBy != null)
            {
                str = m_Where.OrderBy.GetOrder(RecordSource);
                if (!string.IsNullOrEmpty(str))
                {
                    select.Write("order by ");
                    select.WriteLine(str);
                }
            }
            return select.ToString();
        }

        /// <summary>
        /// Uses the same from and where as SelectSQLText, with count(*) and no top, group by or
        /// order by.
        /// </summary>
        private string CountSQLText()
        {
            StringWriter select = new StringWriter();
            select.WriteLine("select count(*) ");
            string str = TStringHelper.Merge(GetFromClause(Define.GetTableAlias(m_Where)), "\n");
            if (!string.IsNullOrEmpty(str))
            {
                select.Write("from ");
                select.WriteLine(str);
            }
            str = GetWhere();
            if (!string.IsNullOrEmpty(str))
            {
                select.Write("where ");
                select.WriteLine(str);
            }
            return select.ToString();
        }
        /// <summary>
        /// Builds a T-SQL batch "if exists(select ...) select 1 select 0"; the if governs only
        /// "select 1", so "select 0" runs either way, and a match puts 1 first while no match
        /// leaves only 0. GetExists reads the first value.
        /// </summary>
        private string ExistsSQLText()
        {
            StringWriter select = new StringWriter();
            select.WriteLine("if exists(");
            select.WriteLine("select * ");
            string str = TStringHelper.Merge(GetFromClause(Define.GetTableAlias(m_Where)), "\n");
            if (!string.IsNullOrEmpty(str))
            {
                select.Write("from ");
                select.WriteLine(str);
            }
            str = GetWhere();
            if (!string.IsNullOrEmpty(str))
            {
                select.Write("where ");
                select.WriteLine(str);
            }
            select.WriteLine(")");
            select.WriteLine("select 1");
            select.WriteLine("select 0");
            return select.ToString();
        }
        /// <summary>
        /// 获得汇总分组
        /// </summary>
        private string GetGroupBy()
        {
            //如果不是聚合，则不需要分组
            if (!Define.IsAggregate)
                return string.Empty;
            // For aggregates, groups by every field's non-empty SQLExpression, comma separated, in
            // definition order.
            List<string> where = new List<string>();
            foreach (EntityFieldDefine ef in Define.Fields)
            {
                string wi1 = ef.SQLExpression(RecordSource);
                if (!string.IsNullOrEmpty(wi1))
                {
                    where.Add(wi1);
                }
            }
            return TStringHelper.Merge(where, ',');
        }
        /// <summary>
        /// 获得Where子句
        /// </summary>
        private string GetWhere()
        {
            // The definition's own where and the helper's where are both resolved through
            // RecordSource and, when both exist, joined in brackets, e.g. "(a.F=1) and (a.G=2)".
            string QryShow = null;
            if (m_Where != null)
                QryShow = MergeWhere(Define.GetSqlWhere(RecordSource), m_Where.GetWhere(RecordSource), true);
            else
                QryShow = Define.GetSqlWhere(RecordSource);
            return QryShow;
        }
        public MDTable OpenTable(TConnection db)
        {
            return OpenTable(db, null, false);
        }
        public MDTable OpenTable(TConnection db, string prefix, bool distinct)
        {
            // The select result is merged into a new MDTable built from this definition.
            MDTable result = new MDTable(Define);
            DbCommand command = db.CreateCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = SelectSQLText(prefix, distinct);
            DataTable data = db.ExecuteDataTable(command);
            result.MergeData(data, false);
            return result;
        }

        public long GetCount(TConnection db)
        {
            // The first scalar returned is converted to Int64.
            object[] o = db.ExecuteScalars(CountSQLText());
            return TConvert.ToInt64(o[0]);
        }
        public bool GetExists(TConnection db)
        {
            object[] o = db.ExecuteScalars(ExistsSQLText());
            return TConvert.ToBoolean(o[0]);
        }

        /// <summary>
        /// 连接字符串
        /// </summary>
        static public string MergeWhere(string s1, string s2, bool IsBracket)
        {
            // An empty or null side returns the other unchanged, and both empty give "" rather
            // than null. "A=1" and "B=2" give "(A=1) and (B=2)" with IsBracket and "A=1 and B=2"
            // without.
            if (string.IsNullOrEmpty(s1) && string.IsNullOrEmpty(s2))
                return "";
            else if (!string.IsNullOrEmpty(s1) && string.IsNullOrEmpty(s2))
                return s1;
            else if (string.IsNullOrEmpty(s1) && !string.IsNullOrEmpty(s2))
                return s2;
            else if (IsBracket)
                return "(" + s1 + ") and (" + s2 + ")";
            else
                return s1 + " and " + s2;
        }

        public DbCommand OpenSQL(TConnection db)
        {
            // Produces the same text command as FetchSQL.
            string getSql = SelectSQLText();
            DbCommand getCommand = db.CreateCommand();
            getCommand.CommandType = CommandType.Text;
            getCommand.CommandText = getSql;
            return getCommand;
        }
        public DbDataReader FetchReader(TConnection db)
        {
            // The caller owns the returned reader and must close it.
            using (DbCommand getCommand = FetchSQL(db))
            {
                return getCommand.ExecuteReader();
            }
        }
        public DbDataReader FetchReader(TConnection db, EntityFieldDefine field, int[] values)
        {
            // The In condition is added to this helper's own where, created here when absent, so
            // it also applies to every later query built by this helper.
            if (m_Where == null)
                m_Where = new TWhereInfo();
            m_Where.AddField(field.Define.Name, TWhereOperator.In, values);
            using (DbCommand getCommand = FetchSQL(db))
            {
                return getCommand.ExecuteReader();
            }
        }

        /// <summary>
        /// 获得取得数据的Sql语句
        /// </summary>
        public DbCommand FetchSQL(TConnection db, EntityFieldDefine[] fields)
        {
            List<string> result = new List<string>(fields.Length);
            // When a where exists its own object receives the equality conditions, so they stay on
            // this helper afterwards.
            TWhereInfo where = Where;
            if (where == null)
                where = new TWhereInfo();
            foreach (EntityFieldDefine field in fields)
            {
                where.AddField(field.Define.Name, TWhereOperator.eq, "@" + field.Define.Name);
            }
            // The select comes from a sub-helper with UsePrivilege false; the "@"+Name values
            // given to AddField match the parameter names AddParameter creates below, one per
            // non-null field.
            EntityHelper subHelper = new EntityHelper(RecordSource, Define, Top, SelectFields, MasterTable, where, false);
            DbCommand fetchCommand = subHelper.FetchSQL(db);
            foreach (EntityFieldDefine item in fields)
            {
                if (item == null)
                    continue;
                AddParameter(db, fetchCommand, item.Define);
            }
            return fetchCommand;
        }
        public DbCommand FetchSQL(TConnection db)
        {
            // Text command holding SelectSQLText with no parameters; a where that refers to
            // parameters needs them added afterwards, as the overload above does.
            string getSql = SelectSQLText();
            DbCommand getCommand = db.CreateCommand();
            getCommand.CommandType = CommandType.Text;
            getCommand.CommandText = getSql;
            return getCommand;
        }
        public DbCommand RefreshAllSQL(TConnection db, bool useTimestamp)
        {
            EntityFieldDefine timeStampFlag;
            if (useTimestamp)
                timeStampFlag = Define.TimestampField;
            else
                timeStampFlag = null;
            TWhereInfo where = Where;
            if (where == null)
                where = new TWhereInfo();
            // With a timestamp field, adds a "not equal" condition against @timestamp so only rows
            // whose stored timestamp differs from the bound value come back; without one this is a
            // plain fetch.
            if (timeStampFlag != null)
                where.AddField(timeStampFlag.Define.Name, TWhereOperator.ne, "@" + timeStampFlag.Define.Name);
            EntityHelper subHelper = new EntityHelper(RecordSource, Define, Top, SelectFields, MasterTable, where, false);
            DbCommand fetchCommand = subHelper.FetchSQL(db);
            if (timeStampFlag != null)
                AddParameter(db, fetchCommand, timeStampFlag.Define);
            return fetchCommand;
        }
        public DbCommand OpenByIDSQL(TConnection db)
        {
            // Returns null when the definition has no ID field.
            EntityFieldDefine idField = Define.IDField;
            if (idField == null)
                return null;
            TWhereInfo where = new TWhereInfo();
            where.AddField(idField.Define.Name, TWhereOperator.eq, "@" + idField.Define.Name);

            // The sub-helper uses a fresh where holding only ID = @ID and no row limit, so this
            // helper's Where and Top do not apply, while m_MasterTable (null means resolve from
            // the definition) and UsePrivilege are kept.
            EntityHelper subHelper = new EntityHelper(RecordSource, Define, -1, SelectFields, m_MasterTable, where, UsePrivilege);
            DbCommand fetchCommand = subHelper.FetchSQL(db);
            AddParameter(db, fetchCommand, idField.Define);
            return fetchCommand;
        }

        ////////////数据保存
        public static DbCommand InsertSQL(TConnection db, DataTable define, string tableName)
        {
            StringWriter select = new StringWriter();
            // Only an empty name, not null, falls back to the DataTable name.
            if (tableName == "") tableName = define.TableName;

            List<string> fields = GetFieldNameList(define, false);
            string fieldsStr = TStringHelper.Merge(fields, ",\n");

            select.Write("insert into ");
            select.Write(tableName);
            select.Write("\n(");
            select.Write(fieldsStr);
            select.Write(")\nvalues(");
            // The values list is built from the same name list as the column list, with "@" given
            // to Merge, so positions line up with the "@"+name parameters.
            fieldsStr = TStringHelper.Merge(fields, "@", ",\n");
            select.Write(fieldsStr);
            select.Write(")\n");

            DbCommand insertCommand = db.CreateCommand();
            insertCommand.CommandType = CommandType.Text;
            insertCommand.CommandText = select.ToString();

            // One parameter per DataTable column, each with SourceColumn set for AssignParams.
            foreach (DataColumn item in define.Columns)
            {
                AddParameter(db, insertCommand, item);
            }

            return insertCommand;
        }
        public DbCommand InsertSQL(TConnection db, string tableName, int From_ID)
        {
            StringWriter select = new StringWriter();
            // An empty name falls back to the original table of the section given by From_ID.
            if (tableName == "") tableName = Define.Table.GetFromSection(From_ID, true).OriginalTable(RecordSource.DatabaseType);

            List<string> fields = GetFieldNameList(From_ID, false);
            string fieldsStr = TStringHelper.Merge(fields, ",\n");

            select.Write("insert into ");
            select.Write(tableName);
            select.Write("\n(");
            select.Write(fieldsStr);
            select.Write(")\nvalues(");
            fieldsStr = TStringHelper.Merge(fields, "@", ",\n");
            select.Write(fieldsStr);
            select.Write(")\n");

            DbCommand insertCommand = db.CreateCommand();
            insertCommand.CommandType = CommandType.Text;
            insertCommand.CommandText = select.ToString();

            FieldDefine F;
            foreach (EntityFieldDefine aField in Define.Fields)
            {
                F = aField.Define;
                if (From_ID != -1 && F.FromSection_ID != From_ID)
                    continue;
                if (!F.IsValueField)
                    continue;
                // Parameters use the same filters as GetFieldNameList (section, value field, no
                // timestamp, DataField only), keeping them aligned with the column list.
                if (F.IsTimestamp)
                    continue;

                switch (F.FieldSrc_Code)
                {
                    case FieldSrcCode.DataField:
                        AddParameter(db, insertCommand, F);
                        break;
                    case FieldSrcCode.ServerCalcField:
                        break;
                    case FieldSrcCode.ClientCalcField:
                        break;
                    case FieldSrcCode.LookUpField:
                        break;
                    default:
                        break;
                }
            }
            return insertCommand;
        }

        /// <summary>
        /// Writes "update tableName set" plus the assignments for every section; no from or where
        /// part is written, and a parameter is added for each field of the definition regardless of
        /// its source.
        /// </summary>
        public DbCommand UpdateSQL(TConnection db, string tableName)
        {
            StringWriter select = new StringWriter();
            select.Write("update ");
            select.Write(tableName);
            select.Write(" set\n");

            string whereStr = TStringHelper.Merge(GetUpdateItems(-1), ",\n");
            select.Write(whereStr);

            DbCommand updateCommand = db.CreateCommand();
            updateCommand.CommandType = CommandType.Text;
            updateCommand.CommandText = select.ToString();

            FieldDefine F;
            foreach (EntityFieldDefine aField in Define.Fields)
            {
                F = aField.Define;
                AddParameter(db, updateCommand, F);
            }
            return updateCommand;
        }
        public DbCommand UpdateSQL(TConnection db, int From_ID, string tableName)
        {
            StringWriter select = new StringWriter();
            select.Write("update ");
            // Uses the update-from form: the target is the section alias, the from clause below
            // supplies the joins, and rows match the definition's where plus ID = @ID without the
            // timestamp.
            select.Write(Define.Table.GetFromSection(From_ID, true).Name);
            select.Write(" set\n");

            string whereStr = TStringHelper.Merge(GetUpdateItems(From_ID), ",\n");
            select.Write(whereStr);

            whereStr = TStringHelper.Merge(GetFromClause(null, null), "\n");
            if (!string.IsNullOrEmpty(whereStr))
            {
                select.Write("\n from ");
                select.Write(whereStr);
            }

            whereStr = MergeWhere(Define.GetSqlWhere(RecordSource), GetRefreshWhere(false), true);
            if (!string.IsNullOrEmpty(whereStr))
            {
                select.Write("\nwhere ");
                select.Write(whereStr);
            }

            DbCommand updateCommand = db.CreateCommand();
            updateCommand.CommandType = CommandType.Text;
            updateCommand.CommandText = select.ToString();

            FieldDefine F;
            foreach (EntityFieldDefine aField in Define.Fields)
            {
                F = aField.Define;
                // Parameters cover each data field in the section's scope; fields of other
                // sections are left out when From_ID is not -1.
                if (From_ID != -1 && F.FromSection_ID != From_ID)
                    continue;

                switch (F.FieldSrc_Code)
                {
                    case FieldSrcCode.DataField:
                        AddParameter(db, updateCommand, F);
                        break;
                    case FieldSrcCode.ServerCalcField:
                        break;
                    case FieldSrcCode.ClientCalcField:
                        break;
                    case FieldSrcCode.LookUpField:
                        break;
                    default:
                        break;
                }
            }

            return updateCommand;
        }

        /// <summary>
        /// 获得执行删除的语句
        /// </summary>
        public DbCommand DeleteSQL(TConnection db, int From_ID)
        {
            // Matches by ID and, when the definition has a timestamp field, by timestamp too.
            return DeleteSQL(db, From_ID, GetRefreshWhere(true));
        }
        /// <summary>
        /// 获得执行删除的语句
        /// </summary>
		public DbCommand DeleteSQL(TConnection db, int From_ID, string wherestr)
        {
            // Uses "Delete alias from joins where ...", so the same joins and definition filter as
            // selects apply; the caller's wherestr is bracketed with the definition's own where.
            StringWriter select = new StringWriter();
            select.Write("Delete  ");
            select.Write(Define.Table.GetFromSection(From_ID, true).Name);
            string whereStr = TStringHelper.Merge(GetFromClause(null, null), "\n");
            if (!string.IsNullOrEmpty(whereStr))
            {
                select.Write("\n from ");
                select.Write(whereStr);
            }

            whereStr = MergeWhere(Define.GetSqlWhere(RecordSource), wherestr, true);
            if (!string.IsNullOrEmpty(whereStr))
            {
                select.Write("\nwhere ");
                select.Write(whereStr);
            }

            DbCommand updateCommand = db.CreateCommand();
            updateCommand.CommandType = CommandType.Text;
            updateCommand.CommandText = select.ToString();

            FieldDefine F;
            // Adds a parameter for each data field in scope so AssignParams from a full row can
            // fill the ID and timestamp values the where refers to.
            foreach (EntityFieldDefine aField in Define.Fields)
            {
                F = aField.Define;

                if (From_ID != -1 && F.FromSection_ID != From_ID)
                    continue;

                switch (F.FieldSrc_Code)
                {
                    case FieldSrcCode.DataField:
                        AddParameter(db, updateCommand, F);
                        break;
                    case FieldSrcCode.ServerCalcField:
                        break;
                    case FieldSrcCode.ClientCalcField:
                        break;
                    case FieldSrcCode.LookUpField:
                        break;
                    default:
                        break;
                }
            }

            return updateCommand;
        }
        public static int Fill(DbCommand command, DataTable table1)
        {
            // A connection is looked up by the command's Database name only to create a matching
            // adapter; Fill then loads table1 and its row count is returned.
            DbDataAdapter updater = ConnectionService.GetConnection(command.Connection.Database).CreateDataAdapter();
            updater.SelectCommand = command;
            return updater.Fill(table1);
        }
        /// <summary>
        /// 连接参数到SQL语句中
        /// </summary>
        public static void AssignParams(DbCommand command, DbDataReader reader)
        {
            // Each parameter is filled from the column named by its SourceColumn, and its DbType
            // is reset from the runtime type of that value instead of the type set when the
            // parameter was created.
            foreach (DbParameter item in command.Parameters)
            {
                item.Value = reader[item.SourceColumn];
                item.DbType = TConvert.ToDbType(reader[item.SourceColumn].GetType());
            }
        }
        /// <summary>
        /// 连接参数到SQL语句中
        /// </summary>
        public static void AssignParams(DbCommand command, DataRow aRow)
        {
            // Same as the reader form, reading from a DataRow by SourceColumn.
            foreach (DbParameter item in command.Parameters)
            {
                item.Value = aRow[item.SourceColumn];
                item.DbType = TConvert.ToDbType(aRow[item.SourceColumn].GetType());
            }
        }
        /// <summary>
        /// 连接参数到SQL语句中
        /// </summary>
        public static void AssignParams(DbCommand command, params object[] args)
        {
            // Values are matched by position to parameters in collection order; args needs at
            // least as many non-null entries as there are parameters, since each entry's GetType
            // is called.
            int i = 0;
            foreach (DbParameter item in command.Parameters)
            {
                item.Value = args[i];
                item.DbType = TConvert.ToDbType(args[i].GetType());
                i++;
            }
        }

        #region 处理临时表数据
        /// <summary>
        /// 保存临时ID
        /// </summary>
        public static int SaveTempID(TConnection db, int[] ids, int hostID)
        {
            // A hostID of 0 takes the next temporary ID from IDServer.TempID, so callers pass 0
            // for a new batch and reuse the returned value to add more rows under it.
            if (hostID == 0)
                hostID = IDServer.TempID.Next;
            DbCommand command = db.CreateCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = "insert into TMPDB..tmpBill1(host_id,Bill_id) values(@host_id,@Bill_id)";
            DbParameter param = command.CreateParameter();
            param.ParameterName = "@host_id";
            param.DbType = DbType.Int32;
            command.Parameters.Add(param);
            param = command.CreateParameter();
            param.ParameterName = "@bill_id";
            param.DbType = DbType.Int32;
            command.Parameters.Add(param);
            // One insert per id into TMPDB..tmpBill1, each row pairing hostID with that id;
            // host_id is set again on each pass.
            foreach (int id in ids)
            {
                command.Parameters[0].Value = hostID;
                command.Parameters[1].Value = id;
                command.ExecuteNonQuery();
            }
            return hostID;
        }
        /// <summary>
        /// 保存临时ID
        /// </summary>
        public static int SaveTempID(TConnection db, string TableName, string FieldName, string Where, int hostID)
        {
            if (hostID == 0)
                hostID = IDServer.TempID.Next;
            DbCommand command = db.CreateCommand();
            command.CommandType = CommandType.Text;
            // Copies distinct FieldName values from TableName rows matching Where into tmpBill1 in
            // one insert-select; the names and condition are formatted into the text as given.
            command.CommandText = string.Format("insert into TMPDB..tmpBill1(host_id,Bill_id) select distinct {0},{1} from {2} where {3}", hostID, FieldName, TableName, Where);
            command.ExecuteNonQuery();
            return hostID;
        }
        public static void DeleteTempID(TConnection DB, int hostID)
        {
            DbCommand cmd = DB.CreateCommand();
            cmd.CommandType = CommandType.Text;
            // Clears both temp tables for the host in one two-statement batch.
            cmd.CommandText = string.Format("delete TMPDB..tmpBill1 where host_id = {0} delete from TMPDB..tmpBill2 where host_id = {0}", hostID);
            cmd.ExecuteNonQuery();
        }
        public static int SaveTempID(TConnection db, string TableName, string CodeFieldName, string IDFieldName, string Where, int hostID)
        {
            if (hostID == 0)
                hostID = IDServer.TempID.Next;
            DbCommand command = db.CreateCommand();
            command.CommandType = CommandType.Text;
            // Like the tmpBill1 form, but also stores a type code column in TMPDB..tmpBill2.
            command.CommandText = string.Format("insert into TMPDB..tmpBill2(host_id,Type_Code,Bill_id) select distinct {0},{1},{2} from {3} where {4}", hostID, CodeFieldName, IDFieldName, TableName, Where);
            command.ExecuteNonQuery();
            return hostID;
        }
        public int SaveTempID(TConnection db, string KeyFieldName, bool distinct, TWhereInfo where, int hostID)
        {
            if (hostID == 0)
                hostID = IDServer.TempID.Next;
            // The select list is the key field followed by hostID as text; DoSelectFields passes
            // the number through as a literal, so key "ID" and host 42 select "<mapped ID> as ID"
            // and 42, matching the (Bill_id, host_id) order of the insert prefix.
            EntityHelper helper = new EntityHelper(RecordSource, Define, -1, KeyFieldName + "," + hostID, this.MasterTable, where, false);
            DbCommand command = db.CreateCommand();
            command.CommandType = CommandType.Text;
            // The prefix is written before the select, turning the statement into insert-select.
            command.CommandText = helper.SelectSQLText("insert into TMPDB..tmpBill1(Bill_id,host_id)", distinct, null);
            command.ExecuteNonQuery();
            return hostID;
        }
        #endregion

        public string SaveToTable(TConnection db, bool distinct, string toTable)
        {
            // With no name given, a session temp table named "#" plus MasterTable is used.
            if (string.IsNullOrEmpty(toTable))
                toTable = "#" + MasterTable;
            // Any existing target is dropped first, because select-into creates the table itself.
            EntityHelper.DropTable(db, toTable);
            DbCommand command = db.CreateCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = SelectSQLText(null, distinct, toTable);
            command.ExecuteNonQuery();
            return toTable;
        }
        public static void DropTable(TConnection db, string tableName)
        {
            DbCommand command = db.CreateCommand();
            command.CommandType = CommandType.Text;
            // Names starting with '#' are checked in tempdb, where SQL Server keeps temp tables;
            // others are checked in the current database. tableName must be non-empty since its
            // first character is read.
            if (tableName[0] == '#')
                command.CommandText = string.Format("if Object_ID('tempdb..{0}') Is Not Null Drop Table {0}", tableName);
            else
                command.CommandText = string.Format("if Object_ID('{0}') Is Not Null Drop Table {0}", tableName);
            command.ExecuteNonQuery();
        }

        private static string GetWhere(IRecordSource recordSource, TWhereInfo qry)
        {
            // A null where info gives null, which MergeWhere treats as no condition.
            if (qry == null)
                return null;
            else
                return qry.GetWhere(recordSource);
        }

        /// <summary>
        /// 提取数据到相应的表
        /// </summary>
        public static void ToServerTable(TConnection db, TableDefine def, bool distinct, TWhereInfo qty, string selectStr, string toTable)
        {
            // Same as the overload below with privileges off.
            ToServerTable(db, def, distinct, qty, selectStr, toTable, false);
        }
        public static void ToServerTable(TConnection db, TableDefine def, bool distinct, TWhereInfo qty, string selectStr, string toTable, bool usePrivilege)
        {
            // Wraps the TableDefine in an entity definition with TableStyle.AllFields and uses the
            // SQL Server local adapter constructor; a null or empty selectStr selects every field.
            EntityTableDefine define = new EntityTableDefine(def, TableStyle.AllFields);
            EntityHelper helper = new EntityHelper(define, -1, selectStr, null, qty, usePrivilege);
            helper.SaveToTable(db, distinct, toTable);
        }

    }
}
