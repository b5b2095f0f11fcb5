/*
 * Holds a form's command definitions and the parameters of an entity-table fetch, and builds that
 * fetch's paged SQL. A CommandDefine is filled from one record by Load and then resolves its form,
 * command type, parent and linked command on demand through static lookups, caching the form, type
 * and link in non-serialized fields. GetChildren walks the owning form's command list and follows
 * link-child commands into their targets. EntityFetchContext keeps every fetch setting in the
 * inherited keyed parameter collection. Callers set SelectFields, RecordInfo and the where or sort
 * info before calling GetSQLBuild, which adds the user filter plus a keyset condition and an order
 * for cursor-style paging.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 窗口命令定义。
    /// </summary>
    [Serializable]
    public class CommandDefine : BaseModalObject<int>, IInheritedChildItem<int>, ISupportName, ISupportID<int>
    {
        public override string ToString()
        {
            // Reading Form looks the form up with checkExits true, so the form must be registered.
            // Example output: "Main.Save(3.12)" for form Main, command Save, form ID 3, command ID
            // 12.
            return string.Format("{0}.{1}({2}.{3})", Form.Form_Name, Command_Name, Form_ID, Command_ID);
        }
        public CommandDefine()
            : base()
        {
        }
        /// <summary>
        /// Copies one command record column by column. The record's Command_ID becomes the
        /// inherited key m_ID, which the Command_ID property reads back.
        /// </summary>
        public override void Load(IRecContext reader)
        {
            m_ID = reader["Command_ID"].AsInt;
            Form_ID = reader["Form_ID"].AsInt;
            Command_No = reader["Command_No"].AsInt;
            Command_Title = reader["Command_Title"].AsString;
            Command_Name = reader["Command_Name"].AsString;
            Parent_ID = reader["Parent_ID"].AsInt;
            Function_ID = reader["Function_ID"].AsInt;
            IsOnMenu = reader["IsOnMenu"].AsBool;
            Icon_ID = reader["Icon_ID"].AsInt;
            IsActive = reader["IsActive"].AsBool;
            IsSeperate = reader["IsSeperate"].AsBool;
            HasChecking = reader["HasChecking"].AsBool;
            CommandType_ID = reader["CommandType_ID"].AsInt;
            IsCtrlDown = reader["IsCtrlDown"].AsBool;
            IsAltDown = reader["IsAltDown"].AsBool;
            IsShiftDown = reader["IsShiftDown"].AsBool;
            ShortCutChar = reader["ShortCutChar"].AsInt;
            LinkCommand_ID = reader["LinkCommand_ID"].AsInt;
            LinkForm_ID = reader["LinkForm_ID"].AsInt;
            HintText = reader["HintText"].AsString;
            Timestamp = reader["Timestamp"].AsTimestamp;
        }

        public int Command_ID
        {
            get { return m_ID; }
        }

        int _Class_ID;
        [Obsolete]
        public int Class_ID { get { return this._Class_ID; } private set { this._Class_ID = value; } }

        int FForm_ID;
        public int Form_ID
        {
            get { return FForm_ID; }
            // Clearing the cached form makes the Form getter look up the new Form_ID on next
            // access instead of returning the old form.
            private set { FForm_ID = value; _Form = null; }
        }

        [NonSerialized]
        FormDefine _Form;

        public FormDefine Form
        {
            get
            {
                // The form is resolved on first use and then cached. After deserialization the
                // field is null again, so it is looked up afresh.
                if (_Form == null) _Form = FormDefine.GetByID(Form_ID, true);
                return _Form;
            }
        }

        int _Command_No;
        public int Command_No { get { return this._Command_No; } private set { this._Command_No = value; } }

        string _Command_Title;
        public string Command_Title { get { return this._Command_Title; } private set { this._Command_Title = value; } }

        string _Command_Name;
        public string Command_Name { get { return this._Command_Name; } private set { this._Command_Name = value; } }

        int _Icon_ID;
        public int Icon_ID { get { return this._Icon_ID; } private set { this._Icon_ID = value; } }

        int _Parent_ID;
        public int Parent_ID { get { return this._Parent_ID; } internal set { _Parent_ID = value; } }

        int _CommandType_ID;
        public int CommandType_ID { get { return this._CommandType_ID; } set { this._CommandType_ID = value; } }

        int _Function_ID;
        /// <summary>
        /// When a link exists, the linked command's Function_ID is returned and a value set here is
        /// only stored, not read. With LinkCommand_ID 0 the stored value is returned.
        /// </summary>
        public int Function_ID { get { if (LinkCommand_ID == 0) return _Function_ID; else return LinkCommand.Function_ID; } set { _Function_ID = value; } }

        public FunctionDefine Function
        {
            get
            {
                // Zero means the command has no function and yields null. Otherwise the function
                // must exist in the form entity's Funcs, because the lookup is required.
                return Function_ID != 0 ? Form.Entity.Funcs[Function_ID, true] : null;
            }
        }

        int _PluginLoader_ID;
        public int PluginLoader_ID { get { return this._PluginLoader_ID; } private set { this._PluginLoader_ID = value; } }

        bool _HasChecking;
        public bool HasChecking { get { return this._HasChecking; } set { this._HasChecking = value; } }

        bool _IsActive;
        public bool IsActive { get { return this._IsActive; } private set { this._IsActive = value; } }

        bool _IsSeperate;
        public bool IsSeperate { get { return this._IsSeperate; } private set { this._IsSeperate = value; } }

        bool _IsCtrlDown;
        public bool IsCtrlDown { get { return this._IsCtrlDown; } private set { this._IsCtrlDown = value; } }

        bool _IsAltDown;
        public bool IsAltDown { get { return this._IsAltDown; } private set { this._IsAltDown = value; } }

        bool _IsShiftDown;
        public bool IsShiftDown { get { return this._IsShiftDown; } private set { this._IsShiftDown = value; } }

        int _ShortCutChar;
        public int ShortCutChar { get { return this._ShortCutChar; } private set { this._ShortCutChar = value; } }

        int _LinkCommand_ID;
        public int LinkCommand_ID { get { return this._LinkCommand_ID; } set { this._LinkCommand_ID = value; } }

        int _LinkForm_ID;
        public int LinkForm_ID { get { return this._LinkForm_ID; } set { this._LinkForm_ID = value; } }

        int _Ancestor_ID;
        public int Ancestor_ID { get { return this._Ancestor_ID; } set { this._Ancestor_ID = value; } }

        bool _IsOnMenu;
        public bool IsOnMenu { get { return this._IsOnMenu; } private set { this._IsOnMenu = value; } }

        string _HintText;
        public string HintText { get { return this._HintText; } set { this._HintText = value; } }

        long _Timestamp;
        /// <summary>
        /// 更新时的时间戳。
        /// </summary>
        public override long Timestamp { get { return this._Timestamp; } set { this._Timestamp = value; } }

        /// <summary>
        /// 判断当前命令是否关联命令。
        /// </summary>
        public bool IsLink
        {
            get
            {
                // Depends on CommandType, so CommandType_ID must name an existing command type.
                return CommandType.IsLink;
            }
        }

        /// <summary>
        /// 判断当前命令是否与另一命令关联。
        /// </summary>
        public bool IsLinkChild
        {
            get
            {
                return CommandType.IsLinkChild;
            }
        }

        [NonSerialized]
        CommandTypeDefine _CommandType;
        /// <summary>
        /// 当前命令的类型。
        /// </summary>
        public CommandTypeDefine CommandType
        {
            get
            {
                // Resolved once by CommandType_ID with a required lookup and then cached. Changing
                // CommandType_ID afterwards does not refresh this cache.
                if (_CommandType == null) _CommandType = CommandTypeDefine.GetByID(CommandType_ID, true);
                return _CommandType;
            }
        }

        /// <summary>
        /// 父级命令。
        /// </summary>
        public CommandDefine Parent
        {
            get
            {
                // Parent_ID 0 marks a top-level command. Any other value must exist in the same
                // form, because the lookup is required.
                if (Parent_ID == 0) return null; else return GetByID(Form_ID, Parent_ID, true);
            }
        }

        [NonSerialized]
        CommandDefine _LinkCommand;
        /// <summary>
        /// 关联的目标命令。
        /// </summary>
        public CommandDefine LinkCommand
        {
            get
            {
                // With no link ID, the result is null without touching the cache.
                if (LinkCommand_ID == 0) return null;
                else
                {
                    if (_LinkCommand == null)
                    {
                        // A link form ID of 0, or one equal to this form's ID, means the target
                        // lives in this form and must exist there.
                        if (LinkForm_ID == 0 || LinkForm_ID == Form_ID)
                            _LinkCommand = Form.Commands[LinkCommand_ID, true];
                        else
                        {
                            // For a foreign link form, this form's commands are tried first
                            // without requiring a match. Only on a miss is the link form loaded,
                            // and there the command must exist.
                            _LinkCommand = Form.Commands[LinkCommand_ID, false];
                            if (_LinkCommand == null) _LinkCommand = FormDefine.GetByID(LinkForm_ID, true).Commands[LinkCommand_ID, true];
                        }
                    }
                    return _LinkCommand;
                }
            }
        }

        /// <summary>
        /// 子级命令
        /// 如果当前命令的CommandType参数为"链接子级命令"则自动转至关联命令的子级命令。
        /// </summary>
        public CommandDefineList GetChildren()
        {
            // Children are collected lazily. LT stays null until the first match, so a command
            // without children allocates no list.
            CommandDefineList LT = null;
            int LP_ID = 0;
            // A linked command shows the children of its target rather than its own. Example: a
            // command with LinkCommand_ID 40 returns the commands whose Parent_ID is 40.
            if (LinkCommand_ID != 0) LP_ID = LinkCommand_ID; else LP_ID = Command_ID;
            foreach (CommandDefine command in Form.Commands)
            {
                if (command.Parent_ID == LP_ID)
                {
                    if (LT == null) LT = new CommandDefineList(Form);
                    // A link-child entry is not added itself. It is replaced by its target's
                    // children, obtained recursively, so links can splice whole sub-menus into
                    // this level.
                    if (command.IsLinkChild)
                    {
                        foreach (CommandDefine child in command.LinkCommand.GetChildren())
                        {
                            LT.Add(child);
                        }
                    }
                    else
                        LT.Add(command);
                }
            }
            // Sorting happens after all entries are gathered, including spliced ones, so linked
            // children interleave by Command_No with local ones.
            if (LT != null) LT.Sort(CompareCommandByNo);
            // Every command without children gets the same static EmptyList instance, which was
            // built with a null form.
            if (LT == null) return EmptyList; else return LT;
        }

        /// <summary>
        /// 依据命令的次序编号对命令进行排序。
        /// </summary>
        int CompareCommandByNo(CommandDefine t1, CommandDefine t2)
        {
            // A null entry sorts before any command. Two nulls compare equal.
            int result = 0;
            if (t1 == null && t2 == null)
                result = 0;
            else if (t1 == null && t2 != null)
                result = -1;
            else if (t1 != null && t2 == null)
                result = 1;
            else
            {
                // Orders by Command_No and breaks ties by Command_ID, so equal numbers still give
                // a stable order. Example: No 10 against No 20 gives -10, so the first comes
                // first. If both have No 10 with IDs 7 and 5, the result is 2 and ID 5 comes
                // first.
                result = t1.Command_No - t2.Command_No;
                if (result == 0) result = t1.Command_ID - t2.Command_ID;
            }
            return result;
        }

        public ICommandBuilder Builder
        {
            get
            {
                // A linked command takes the builder of its target's command type, so its
                // behaviour follows the target rather than its own CommandType_ID.
                if (LinkCommand_ID != 0)
                    return LinkCommand.CommandType.Builder;
                else
                    return CommandType.Builder;
            }
        }

        /// <summary>
        /// This is the shared result of GetChildren when nothing matches. Its form is null.
        /// </summary>
        static CommandDefineList EmptyList = new CommandDefineList(null);

        #region Enity 属性

        public override string No
        {
            get
            {
                // Commands have no number or generic name in this model. Reading gives null and
                // writing throws.
                return null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override string Name
        {
            get
            {
                return null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string Title
        {
            get
            {
                // Title is an alias for Command_Title, writable through the private setter.
                return Command_Title;
            }
            set
            {
                Command_Title = value;
            }
        }

        public string ObjectName
        {
            get
            {
                // ObjectName exposes Command_Name read-only. Setting it throws, because the name
                // comes only from Load.
                return Command_Name;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        /// <summary>
        /// 依据命令所属的窗口和命令的标识ID获取命令定义。
        /// </summary>
        public static CommandDefine GetByID(int Form_ID, int Command_ID, bool checkExits)
        {
            // The form is resolved first. With checkExits false, a missing form gives null. The
            // same flag then governs the command lookup.
            FormDefine form = FormDefine.GetByID(Form_ID, checkExits);
            if (form == null) return null;
            return form.Commands[Command_ID, checkExits];
        }

        /// <summary>
        /// 依据命令所属的窗口名和命令名获取命令定义。
        /// </summary>
        public static CommandDefine GetByName(string FormName, string CommandName, bool checkExits)
        {
            // Same flow as GetByID, but by names. A missing form with checkExits false returns
            // null before the command lookup.
            FormDefine form = FormDefine.GetByName(FormName, checkExits);
            if (form == null) return null;
            return form.Commands[CommandName, checkExits];
        }

        internal CommandDefine Duplicate(int Form_ID)
        {
            // This is a shallow copy, so reference fields are shared with the original.
            CommandDefine newCommand = MemberwiseClone() as CommandDefine;
            // Setting Form_ID through its property also clears the copy's cached form, so the copy
            // resolves its new form.
            newCommand.Form_ID = Form_ID;
            newCommand._LinkCommand = null;
            return newCommand;
        }

        #region IInherited 接口

        /// <summary>
        /// Parent must be a FormDefine. Any other object makes the cast yield null and the ID
        /// access throw.
        /// </summary>
        public IInheritedChildItem<int> Clone(object Parent)
        {
            CommandDefine newCommand = MemberwiseClone() as CommandDefine;
            newCommand.Form_ID = (Parent as FormDefine).ID;
            // The cached form and linked command are cleared so the clone resolves them against
            // the new parent form. The link's meaning depends on the form, because LinkForm_ID 0
            // means the owning form.
            newCommand._Form = null;
            newCommand._LinkCommand = null;
            return newCommand;
        }

        #endregion

    }

    /// <summary>
    /// 实体表的抓取上下文类，定义实体表数据抓取过程中与客户端交互的所有参数。
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public abstract class EntityFetchContext : ParamContext
    {
        /// <summary>
        /// Owner is passed to the base and also stored in the overridden property, so the
        /// serialized Owner member carries it. Cancel and IsDone start false for every fetch.
        /// </summary>
        public EntityFetchContext(object Owner, ParamContext InheritProp, ParamDirection direction)
            : base(Owner, InheritProp, direction)
        {
            this.Owner = Owner;
            Cancel = false;
            IsDone = false;
        }

        public EntityFetchContext(object Owner, ParamContextData InheritProp, ParamDirection direction)
            : base(Owner, InheritProp, direction)
        {
            this.Owner = Owner;
            Cancel = false;
            IsDone = false;
        }

        object _Owner;
        [System.Runtime.Serialization.DataMember]
        public override object Owner { get { return this._Owner; } protected set { this._Owner = value; } }

        /// <summary>
        /// 取出客户端的查询数据。
        /// </summary>
        public System.Data.DataSet FetchDataSet()
        {
            // The dataset is read and then its entry removed, so the context no longer holds it
            // once the caller has taken it.
            System.Data.DataSet result = ResultDataSet;
            Remove(PN_ResultDataSet);
            return result;
        }

        bool _Cancel;
        [System.Runtime.Serialization.DataMember]
        public bool Cancel { get { return this._Cancel; } set { this._Cancel = value; } }

        bool _IsDone;
        [System.Runtime.Serialization.DataMember]
        public bool IsDone { get { return this._IsDone; } set { this._IsDone = value; } }

        /// <summary>
        /// Owner must be an MDTable here. Any other owner makes the direct cast throw.
        /// </summary>
        public MDTable Table { get { return (MDTable)Owner; } }

        /// <summary>
        /// Owner must be an MDTableAdapter here. Any other owner makes the direct cast throw.
        /// </summary>
        public MDTableAdapter TableAdapter { get { return (MDTableAdapter)Owner; } }

        public EntityTableDefine Define
        {
            get
            {
                // Any owner that is not an MDTable is treated as an MDTableAdapter. An owner of
                // neither type gives a null from the as-cast, and reading Define then throws.
                if (Owner is MDTable)
                    return (Owner as MDTable).Define;
                else
                    return (Owner as MDTableAdapter).Define;
            }
        }

        /// <summary>
        /// Each PN_ constant is the key under which its property is stored in the inherited
        /// parameter collection. The getters read with the final argument false, and the setters
        /// add the value with its direction.
        /// </summary>
        const string PN_SelectFields = "SelectFields";
        [System.Runtime.Serialization.DataMember]
        public string SelectFields
        {
            get { return InnerGetParams(PN_SelectFields, typeof(string), false) as string; }
            set { Add(PN_SelectFields, ParamDirection.Input, value); }
        }

        const string PN_RecordInfo = "RecordInfo";
        [System.Runtime.Serialization.DataMember]
        public TRecordPageInfo RecordInfo
        {
            get { return InnerGetParams(PN_RecordInfo, typeof(TRecordPageInfo), false) as TRecordPageInfo; }
            set { Add(PN_RecordInfo, ParamDirection.Input, value); }
        }

        const string PN_SortInfo = "SortInfo";
        [System.Runtime.Serialization.DataMember]
        public TOrderByInfo SortInfo
        {
            get { return InnerGetParams(PN_SortInfo, typeof(TOrderByInfo), false) as TOrderByInfo; }
            set { Add(PN_SortInfo, ParamDirection.Input, value); }
        }

        const string PN_WhereInfo = "WhereInfo";
        [System.Runtime.Serialization.DataMember]
        public TWhereInfo WhereInfo
        {
            get { return (TWhereInfo)InnerGetParams(PN_WhereInfo, typeof(TWhereInfo), false); }
            set { Add(PN_WhereInfo, ParamDirection.Input, value); }
        }

        const string PN_FillType = "FillType";
        [System.Runtime.Serialization.DataMember]
        public MDTableFetchDataType FillType
        {
            get { return (MDTableFetchDataType)InnerGetParams(PN_FillType, typeof(MDTableFetchDataType), false); }
            set { Add(PN_FillType, ParamDirection.Input, value); }
        }

        internal const string PN_MaxTimestamp = "MaxTimestamp";
        [System.Runtime.Serialization.DataMember]
        public long MaxTimestamp
        {
            get { return TConvert.ToInt64(InnerGetParams(PN_MaxTimestamp, typeof(long), false)); }
            // Stored as InputOutput, unlike the other settings, so the same entry travels in the
            // request and back in the reply.
            set { Add(PN_MaxTimestamp, ParamDirection.InputOutput, value); }
        }

        const string PN_PageCount = "PageCount";
        [System.Runtime.Serialization.DataMember]
        public int PageCount
        {
            // Stored as an Output entry and read back through TConvert.ToInt.
            get { return TConvert.ToInt(InnerGetParams(PN_PageCount, typeof(long), false)); }
            set { Add(PN_PageCount, ParamDirection.Output, value); }
        }

        const string PN_RecordCount = "RecordCount";
        [System.Runtime.Serialization.DataMember]
        public int RecordCount
        {
            get { return TConvert.ToInt(InnerGetParams(PN_RecordCount, typeof(long), false)); }
            set { Add(PN_RecordCount, ParamDirection.Output, value); }
        }

        const string PN_ResultDataSet = "ResultDataSet";
        [System.Runtime.Serialization.DataMember]
        public System.Data.DataSet ResultDataSet
        {
            get { return InnerGetParams(PN_ResultDataSet, typeof(System.Data.DataSet), false) as System.Data.DataSet; }
            set { Add(PN_ResultDataSet, ParamDirection.Output, value); }
        }

        const string PN_RefreshInfo = "RefreshInfo";
        [System.Runtime.Serialization.DataMember]
        public RecordRefreshInfo RefreshInfo
        {
            get { return (RecordRefreshInfo)InnerGetParams(PN_RefreshInfo, typeof(RecordRefreshInfo), false); }
            set { Add(PN_RefreshInfo, ParamDirection.Output, value); }
        }

        static string GetSortOrderby(IRecordSource recordSource, TOrderByInfo sortInfo, TRecordPageInfo RecordInfo)
        {
            // direction is true for every page kind except Previous. A previous-page fetch reads
            // backwards from the cursor, so each column's order is flipped.
            bool direction = RecordInfo.PageKind != TPageKind.Previous;

            System.Text.StringBuilder lb = new System.Text.StringBuilder();
            string fieldName;
            foreach (TOrderByItem item in sortInfo)
            {
                fieldName = recordSource.GetFieldName(item.FieldName);
                // The XOR flips an item's order when going backwards. Example: an ascending item
                // on a Previous page gets "desc", and a descending item on a Previous page becomes
                // ascending.
                if (!direction ^ item.IsDesc)
                    lb.Append(fieldName + " desc,");
                else
                    lb.Append(fieldName + ",");
            }

            // Drops the trailing comma. An empty sort list leaves an empty string.
            if (lb.Length > 0)
                lb.Remove(lb.Length - 1, 1);

            return lb.ToString();
        }

        /// <summary>
        /// 累加Where条件。
        /// </summary>
        public void AddWhere(TWhereInfo where)
        {
            // A null argument leaves the filter unchanged. Otherwise it is merged with any
            // existing WhereInfo through TWhereInfo.Merge and stored back.
            if (where != null)
                WhereInfo = TWhereInfo.Merge(WhereInfo, where);
        }

        /// <summary>
        /// 累加Where条件。
        /// </summary>
        public void AddWhere(string SqlWhere)
        {
            // Null or empty SQL is ignored. Otherwise the raw text is wrapped in a new TWhereInfo
            // via AddSql and merged like the other overload.
            if (!string.IsNullOrEmpty(SqlWhere))
            {
                TWhereInfo newWhere = new TWhereInfo();
                newWhere.AddSql(SqlWhere);
                WhereInfo = TWhereInfo.Merge(WhereInfo, newWhere);
            }
        }

        public TSqlBuilder GetSQLBuild(EntityTableDefine Define, IRecordSource recordSource, string OrgTableName)
        {
            string sql_SelectFields, sql_FromTables, sql_WhereCondition, sql_OrderBy, orgTable;

            // The helper produces the select, from, where and order fragments for the definition
            // and the selected fields, plus the original table name passed on to the builder.
            EntityHelper helper = new EntityHelper(recordSource, Define, -1, SelectFields, OrgTableName, null, true);
            helper.GetSql(out sql_SelectFields, out sql_FromTables, out sql_WhereCondition, out sql_OrderBy, out orgTable);

            TSqlBuilder sp = new TSqlBuilder(recordSource.DatabaseType, sql_SelectFields, sql_FromTables, sql_WhereCondition, orgTable);
            // RecordInfo must be set before this call. Its Count becomes the row limit of one
            // page.
            sp.TopCount = RecordInfo.Count;
            // The user filter is applied before the cursor condition, and both are added as user
            // where clauses.
            if (WhereInfo != null)
                sp.AddUserWhere(WhereInfo.GetWhere(recordSource));
            //处理游标分页
            TOrderByInfo sortInfo = GetSortInfo();
            // Without sort info, no cursor condition or user order is added, and only the row
            // limit bounds the page.
            if (sortInfo != null)
            {
                sp.AddUserWhere(GetSortWhere(recordSource, sortInfo, RecordInfo));
                sp.UserOrder = GetSortOrderby(recordSource, sortInfo, RecordInfo);
            }
            return sp;
        }

        static string GetSortWhere(IRecordSource recordSource, TOrderByInfo sortInfo, TRecordPageInfo RecordInfo)
        {
            // An empty sort list produces no condition.
            if (sortInfo.IsEmpty)
                return null;
            // The condition selects rows strictly after the cursor row in the fetch direction.
            // Null sorts as the lowest value: ascending puts nulls first and descending puts them
            // last.
            bool direction = RecordInfo.PageKind != TPageKind.Previous;
            int sortCount = 1;
            bool isLastItem = false;
            System.Text.StringBuilder lb = new System.Text.StringBuilder();

            string fieldName, fieldValue;
            foreach (TOrderByItem item in sortInfo)
            {
                isLastItem = sortCount == sortInfo.Count;
                fieldName = recordSource.GetFieldName(item.FieldName);
                // A null cursor value cannot be compared with > or <, so is-null tests are used
                // instead.
                if (item.FieldValue == null || item.FieldValue == System.DBNull.Value)
                {
                    // In the decreasing direction nothing lies below null, so the always-false
                    // "0>1" is used. In the increasing direction every non-null value lies beyond
                    // it.
                    if (!direction ^ item.IsDesc)
                        lb.Append("(0>1");
                    else
                        lb.Append(string.Format("({0} is not null", fieldName));
                    // For every column but the last, the next column only decides when this one
                    // ties. A tie on a null cursor value means the field is also null.
                    if (!isLastItem)
                        lb.Append(string.Format(" or ({0} is null and ", fieldName));
                }
                else
                {
                    fieldValue = TConvert.ValueToSqlStr(item.FieldValue);
                    // Decreasing direction: smaller values and nulls follow the cursor. Increasing
                    // direction: only larger values do, since nulls come first.
                    if (!direction ^ item.IsDesc)
                        lb.Append(string.Format("({0}<{1} or {0} is null", fieldName, fieldValue));
                    else
                        lb.Append(string.Format("({0}>{1}", fieldName, fieldValue));
                    if (!isLastItem)
                        lb.Append(string.Format(" or ({0}={1} and ", fieldName, fieldValue));
                }
                // Each item opened its own group, and each non-last item also opened a tie group,
                // giving Count*2-1 parentheses in all. Example: A ascending at 5 and B descending
                // at x, fetching forward, give "(A>5 or (A=5 and (B<x or B is null)))", with 3
                // closing parentheses.
                if (isLastItem)
                    lb.Append(new string(')', sortInfo.Count * 2 - 1));
                sortCount++;
            }
            return lb.ToString();
        }

        TOrderByInfo GetSortInfo()
        {
            // An order carried inside WhereInfo takes precedence. SortInfo is used only when
            // WhereInfo or its OrderBy is absent.
            TOrderByInfo sortInfo = WhereInfo == null ? null : WhereInfo.OrderBy;
            if (sortInfo == null) sortInfo = SortInfo;
            return sortInfo;
        }
    }
}
