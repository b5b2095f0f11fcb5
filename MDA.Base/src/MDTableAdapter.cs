/*
 * Wraps one entity table definition as a component that reads and writes that table's rows by
 * raising events rather than running SQL itself. The constructor takes key fields, key policy, the
 * timestamp field and one adapter per field from the definition, then folds an optional condition
 * into the stored where text. Fetching, counting and refresh lookups each raise a fetching, a "do"
 * and a fetched step; for the "do" step an instance handler, when present, replaces the static
 * "All" handler. Saving starts at UpdateData, which recurses through tables whose MasterTable is
 * this one and sends each changed row through UpdatingRecord, DoUpdateRecord and UpdatedRecord.
 * PrepareUpdate hands out new keys before a save, and GetRefreshData maps them back and merges
 * re-read values afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Welroren.MDA.Utils;
using System.ComponentModel;
using System.Data;

namespace Welroren.MDA.Base {
    /// <summary>
    /// 描述：数据库表的功能类
    /// </summary>
    public class MDTableAdapter : Component, IRecordSource,
        ISupportPlugin<MDTableAdapter>, IExtendAsType, ISupportInitializeNotification, ISupportInitialize,
        IInheritedChildItem<int>, ISupportName, ISupportID<int> {
        /// <summary>
        /// Keys into the Component's Events list; each event gets its own object so all handlers
        /// share one EventHandlerList instead of needing a delegate field per event.
        /// </summary>
        private static readonly object EVENT_Initialized = new object();
        private static readonly object EVENT_UpdatingRecord = new object();
        private static readonly object EVENT_UpdatedRecord = new object();
        private static readonly object EVENT_DoUpdateRecord = new object();
        private static readonly object EVENT_PreUpdating = new object();
        private static readonly object EVENT_PostUpdated = new object();
        private static readonly object EVENT_FetchingData = new object();
        private static readonly object EVENT_DoFetchData = new object();
        private static readonly object EVENT_FetchedData = new object();
        private static readonly object EVENT_DoFetchCount = new object();
        private static readonly object EVENT_DoFetchRefreshInfo = new object();
        private static readonly object EVENT_DoingWhereGet = new object();
        /// <summary>
        /// Entity-level definition and its underlying table definition, both taken from the
        /// constructor argument and never replaced afterwards.
        /// </summary>
        protected EntityTableDefine FDefine;
        protected TableDefine FTDefine;
        /// <summary>
        /// Built only by AddCondition; each added condition is wrapped in parentheses and joined to
        /// the earlier ones with "and".
        /// </summary>
        private string FSqlWhere;
        [NonSerialized]
        protected PluginSocket<MDTableAdapter> FPlugins;
        /// <summary>
        /// True between ISupportInitialize.BeginInit and EndInit; IsInitialized reports the
        /// opposite.
        /// </summary>
        protected bool FIniting;

        protected EntityServerBase FEntityServer;
        protected MDFielAdapterList FFields;
        protected string[] FKeyFields;
        protected bool FKeyAutoInc;
        /// <summary>
        /// At most one of the two key policies is set by the constructor; the KeyAutoInc setter
        /// clears this flag, while setting this flag does not clear KeyAutoInc.
        /// </summary>
        protected bool FAutoSetKey;
        private TNameMapList FInnerAlias;
        /// <summary>
        /// The master link is stored only on the detail side, which is why GetChildTables has to
        /// scan every table on the entity server to find this table's details.
        /// </summary>
        private MDTableAdapter FMasterTable;
        /// <summary>
        /// When true, deleting detail rows skips any row whose master row is itself deleted (see
        /// DoUpdate).
        /// </summary>
        private bool FDeleteInMaster;
        /// <summary>
        /// Builds a new EntityHelper on every call, over this table's definition and FOrgTableName;
        /// the constructor calls it to read the key field list.
        /// </summary>
        public EntityHelper GetHelper() {
             return new EntityHelper(this, FDefine, -1, null, FOrgTableName, null, true);
        }
        protected string FTableName = string.Empty;
        protected string FOrgTableName = string.Empty;
        protected bool FSupportQuery = true;
        protected string FTimeStampField = string.Empty;
        protected TUpdateWhere FUpdateWhere = TUpdateWhere.Default;
        private string FTableAlias = string.Empty;
        private string FMasterFields = string.Empty;
        private string FDetailFields = string.Empty;
        private bool FUpdateNoChange = false;
        protected string FText = string.Empty;
        /// <summary>
        /// Init must run first because it creates the Fields list that the loop below fills.
        /// Example: keys ["ID"] with ID marked auto → KeyAutoInc; ["ID"] not auto and of int type →
        /// AutoSetKey; ["ID"] of a string type → AutoSetKey set, then cleared further down;
        /// ["A","B"] → neither policy.
        /// </summary>
        public MDTableAdapter(EntityTableDefine define, string condition, EntityServerBase Server) {
            Init();
            FDefine = define;
            FTDefine = FDefine.Table;
            TableName = FDefine.Name;
            List<string> l = GetHelper().GetKeyFields();
            KeyFields = l.ToArray();
            // The Length check runs first, so an empty key list never indexes KeyFields[0].
            if ((KeyFields.Length == 1)&& FTDefine.Fields[KeyFields[0]].IsAutoID)
                KeyAutoInc = true;
            else if (KeyFields.Length == 1)
                AutoSetKey = true;

            // Taken straight from the definition's IsChgAsChildChg flag.
            UpdateNoChange = define.IsChgAsChildChg;
            Text = FDefine.Title;
            FEntityServer = Server;
            FOrgTableName = FTDefine.OriginalTableName;
            foreach (EntityFieldDefine f in FDefine.Fields) {
                Fields.Add(new MDFieldAdapter(f));
            }
            // Only the first field marked as a timestamp is kept, because of the break.
            foreach (MDFieldAdapter f in Fields) {
                if (f.TDefine.IsTimestamp) {
                    TimeStampField = f.FieldName;
                    break;
                }
            }
            // Narrows AutoSetKey to integer keys, since PrepareUpdate writes integers from
            // GetNextID into the key column.
            if (AutoSetKey) {
                TDataType fdTp = FieldTypeHelper.DBType(FDefine.FieldByName(KeyFields[0]).Define.FieldType);
                AutoSetKey = (fdTp == TDataType.dtInt) || (fdTp == TDataType.dtLargeint);
            }
            // Runs last because TSqlWhereItem.GetWhere receives this adapter and may need the
            // fields and key settings above.
            AddCondition(condition);
        }
        /// <summary>
        /// Plugins are deactivated only on an explicit Dispose (disposing true); the finalizer path
        /// skips OnUnLoad.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                // dispose managed state (managed objects).
                OnUnLoad();
            }
            base.Dispose(disposing);
        }
        [Browsable(false)]
        public EntityTableDefine Define {
            get { return FDefine; }
        }
        [Browsable(false)]
        public TableDefine TDefine {
            get { return FTDefine; }
        }
        #region RecordSource 成员
        /// <summary>
        /// Read through Connection, so this needs a non-null entity server.
        /// </summary>
        DatabaseType IRecordSource.DatabaseType {
            get { return Connection.DBType; }
        }

        /// <summary>
        /// A known field is turned into its SQL expression for this source; when FieldByName
        /// returns null the name passes through unchanged, so raw column names still work.
        /// </summary>
        string IRecordSource.GetFieldName(String fieldName) {
            EntityFieldDefine field = this.Define.FieldByName(fieldName, false);
            if (field != null) {
                return field.Define.GetSQLExpression(this);
            }
            else
                return fieldName;
        }
        /// <summary>
        /// Null or empty input is ignored. Example: AddCondition("a=1") stores the converted text
        /// A; a later AddCondition("b=2") makes it "(A) and (B)", where B is the converted "b=2".
        /// </summary>
        public void AddCondition(string condition) {
            if (!string.IsNullOrEmpty(condition)) {
                condition = TSqlWhereItem.GetWhere(this,condition);
                if (string.IsNullOrEmpty(FSqlWhere))
                    FSqlWhere = condition;
                else
                    FSqlWhere = string.Format("({0}) and ({1})", FSqlWhere, condition);
            }
        }
        /// <summary>
        /// Keys come from IDServer by the table's DB_ID; PrepareUpdate calls this once per new row.
        /// </summary>
        public int GetNextID() {
            return IDServer.GetNextID(TDefine.DB_ID);
        }
        /// <summary>
        /// A negative value in the single key column marks a temporary key from the caller, e.g. -3
        /// → true, 0 or 7 → false.
        /// </summary>
        protected bool IsAutoKey(DataRow row) {
            return TConvert.ToInt(row[FKeyFields[0]]) < 0;
        }
        #endregion
        /// <summary>
        /// Resolves an interface field to this table's real field through the table definition,
        /// then looks the adapter up by that real name; a null from the definition lookup gives
        /// null.
        /// </summary>
        public MDFieldAdapter FieldByInterface(TableDefine InterfaceTable, string FieldName, bool needExists) {
            FieldDefine f = TDefine.GetFieldByInterface(InterfaceTable, FieldName, needExists);
            return f != null ? Fields[f.Field_Name] : null;
        }
        public MDFieldAdapter GetFieldByInterface(string InterfaceName, string FieldName, bool needExists) {
            FieldDefine f = TDefine.GetFieldByInterface(InterfaceName, FieldName, needExists);
            return f != null ? Fields[f.Field_Name] : null;
        }
        public MDFieldAdapter GetField(string fieldName) {
            return GetField(fieldName, true);
        }
        /// <summary>
        /// Tries the adapter list by the given name first; only on a miss does it ask the table
        /// definition, which may resolve the name to a different Field_Name. checkExists is passed
        /// on to that lookup.
        /// </summary>
        public MDFieldAdapter GetField(string fieldName, bool checkExists) {
            MDFieldAdapter f = Fields[fieldName];
            if (f != null) return f;
            FieldDefine d = TDefine.Fields[fieldName, checkExists];
            return d != null ? Fields[d.Field_Name] : null;
        }


        #region ISupportPlugin<Table> 成员
        /// <summary>
        /// Loading only builds plugins; activation is a separate call to ActivatePlugins.
        /// </summary>
        public void OnLoad() {
            BuildPlugins();
        }
        public void OnUnLoad() {
            DeactivatePlugins();
        }
        public bool AlwaysReadonly {
            get { return Define.IsReadOnly; }
        }
        /// <summary>
        /// 建立插件，包括表、字段、接口定义的插件
        /// </summary>
        public void BuildPlugins() {
            // Example: table C with ancestor B, whose ancestor is A, gives fathers [C, B, A]; the
            // reverse loop builds A, B, C, so the root's plugins are added first. Field plugins
            // load next, then plugins from each interface's source table.
            TableDefine table = TDefine;
            IList<TableDefine> fathers = new List<TableDefine>();

            while (table != null) {
                fathers.Add(table);
                table = table.Ancestor;
            }
            for (int i = fathers.Count - 1; i >= 0; i--) {
                PluginSocket<MDTableAdapter>.Build(this, fathers[i], ref FPlugins, false);
            }
            foreach (MDFieldAdapter f in Fields)
                if (f != null) f.OnLoad();
            foreach (TableInterfaceDefine ifD in TDefine.Interfaces) {
                TableDefine aTable = ifD.FromTable;
                PluginSocket<MDTableAdapter>.Build(this, aTable, ref FPlugins, false);
            }
        }
        /// <summary>
        /// 激活插件
        /// </summary>
        public void ActivatePlugins() {
            // Activates the table's plugins before the fields' plugins; DeactivatePlugins works in
            // the opposite order.
            if (FPlugins != null) FPlugins.Activate();
            foreach (MDFieldAdapter f in Fields)
                if (f != null) f.ActivatePlugins();
        }
        /// <summary>
        /// 取消激活插件
        /// </summary>
        public void DeactivatePlugins() {
            foreach (MDFieldAdapter f in Fields)
                if (f != null) f.DeactivatePlugins();
            // After disposal the socket is dropped, so using the plugins again requires
            // BuildPlugins or a fresh Plugins socket.
            if (FPlugins != null) {
                FPlugins.Dispose();
                FPlugins = null;
            }
        }
        /// <summary>
        /// Goes through the Plugins getter, so the socket is created if missing; the short overload
        /// appends.
        /// </summary>
        public void AddPlugin(int SeqNo, IPlugin<MDTableAdapter> instance) {
            Plugins.AddNew(SeqNo, instance, PluginSocketReplaceCode.Append);
        }
        public void AddPlugin(int SeqNo, IPlugin<MDTableAdapter> instance, PluginSocketReplaceCode AppendCode) {
            Plugins.AddNew(SeqNo, instance, AppendCode);
        }

        #endregion

        #region IExtendAsType 成员

        /// <summary>
        /// Delegates to PluginSocket's static lookup, which receives this adapter.
        /// </summary>
        public object AsType(Type aType, bool NeedExists) {
            return PluginSocket<MDTableAdapter>.AsType(this, aType, NeedExists);
        }

        #endregion
        public PluginSocket<MDTableAdapter> Plugins {
            get {
                if (FPlugins == null) FPlugins = new PluginSocket<MDTableAdapter>(this);
                return FPlugins;
            }
        }
        public event EventHandler Initialized {
            add { Events.AddHandler(EVENT_Initialized, value); }
            remove { Events.RemoveHandler(EVENT_Initialized, value); }
        }
        public event EventHandler<TableUpdateRecordContext> UpdatingRecord {
            add { Events.AddHandler(EVENT_UpdatingRecord, value); }
            remove { Events.RemoveHandler(EVENT_UpdatingRecord, value); }
        }
        public event EventHandler<TableUpdateRecordContext> UpdatedRecord {
            add { Events.AddHandler(EVENT_UpdatedRecord, value); }
            remove { Events.RemoveHandler(EVENT_UpdatedRecord, value); }
        }
        //更新的处理，默认使用数据库表，可以使用DataSet
        public event EventHandler<TableUpdateRecordContext> DoUpdateRecord {
            add { Events.AddHandler(EVENT_DoUpdateRecord, value); }
            remove { Events.RemoveHandler(EVENT_DoUpdateRecord, value); }
        }
        public event EventHandler<TableUpdateContext> PreUpdating {
            add { Events.AddHandler(EVENT_PreUpdating, value); }
            remove { Events.RemoveHandler(EVENT_PreUpdating, value); }
        }
        public event EventHandler<TableUpdateContext> PostUpdated {
            add { Events.AddHandler(EVENT_PostUpdated, value); }
            remove { Events.RemoveHandler(EVENT_PostUpdated, value); }
        }


        /// <summary>
        /// Static events shared by every adapter; a handler added here applies to all tables and
        /// stays referenced until removed.
        /// </summary>
        public static event EventHandler<EntityFetchContext> AllFetchingData;
        public static event EventHandler<EntityFetchContext> AllDoFetchData;
        public static event EventHandler<EntityFetchContext> AllDoFetchCount;
        public static event EventHandler<EntityFetchContext> AllDoFetchRefreshInfo;
        public static event EventHandler<EntityFetchContext> AllFetchedData;
        public event EventHandler<EntityFetchContext> FetchingData {
            add { Events.AddHandler(EVENT_FetchingData, value); }
            remove { Events.RemoveHandler(EVENT_FetchingData, value); }
        }
        public event EventHandler<EntityFetchContext> DoFetchData {
            add { Events.AddHandler(EVENT_DoFetchData, value); }
            remove { Events.RemoveHandler(EVENT_DoFetchData, value); }
        }
        public event EventHandler<EntityFetchContext> FetchedData {
            add { Events.AddHandler(EVENT_FetchedData, value); }
            remove { Events.RemoveHandler(EVENT_FetchedData, value); }
        }
        public event EventHandler<EntityFetchContext> DoFetchCount {
            add { Events.AddHandler(EVENT_DoFetchCount, value); }
            remove { Events.RemoveHandler(EVENT_DoFetchCount, value); }
        }

        /// <summary>
        /// 给更新服务器根据已经修改的数据，查询最新的内容
        /// </summary>
        public event EventHandler<EntityFetchContext> DoFetchRefreshInfo {
            add { Events.AddHandler(EVENT_DoFetchRefreshInfo, value); }
            remove { Events.RemoveHandler(EVENT_DoFetchRefreshInfo, value); }
        }
        #region IDataSource 成员
        /// <summary>
        /// The static handler runs first; if it sets Cancel the instance handler is not called at
        /// all.
        /// </summary>
        protected virtual void RaiseFetchingData(EntityFetchContext e) {
            if (AllFetchingData != null) AllFetchingData(this, e);
            if (e.Cancel) return;
            EventHandler<EntityFetchContext> handler = Events[EVENT_FetchingData] as EventHandler<EntityFetchContext>;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// 所有表正常获取之后，引发该事件，如果Cancel返回真，则返回
        /// </summary>
        /// <param name="e"></param>
        protected virtual void RaiseFetchedData(EntityFetchContext e) {
            // The opposite order from RaiseFetchingData: the instance handler runs first, and the
            // static one is skipped only when Cancel is set together with at least one fatal
            // error.
            EventHandler<EntityFetchContext> handler = Events[EVENT_FetchedData] as EventHandler<EntityFetchContext>;
            if (handler != null)
                handler(this, e);
            if (e.Cancel && e.Errors.FatalCount>0) return;
            if (AllFetchedData != null) AllFetchedData(this, e);
        }
        /// <summary>
        /// 执行数据获取的操作
        /// </summary>
        /// <param name="e"></param>
        protected virtual void RaiseFetchData(EntityFetchContext e) {
            // An instance DoFetchData handler replaces the static one rather than running beside
            // it; the same rule holds in RaiseFetchCount and RaiseFetchRefreshInfo.
            EventHandler<EntityFetchContext> handler = Events[EVENT_DoFetchData] as EventHandler<EntityFetchContext>;
            if (handler != null) 
                handler(this, e);
            else {
                if (AllDoFetchData != null) AllDoFetchData(this, e);
            }
        }
        protected virtual void RaiseFetchCount(EntityFetchContext e) {
            EventHandler<EntityFetchContext> handler = Events[EVENT_DoFetchCount] as EventHandler<EntityFetchContext>;
            if (handler != null)
                handler(this, e);
            else {
                if (AllDoFetchCount != null) AllDoFetchCount(this, e);
            }
        }
        /// <summary>
        /// Takes the server context but calls handlers typed for EntityFetchContext, so both
        /// instance and static DoFetchRefreshInfo handlers receive it through that base type.
        /// </summary>
        private void RaiseFetchRefreshInfo(EntityFetchServerContext e) {
            EventHandler<EntityFetchContext> handler = Events[EVENT_DoFetchRefreshInfo] as EventHandler<EntityFetchContext>;
            if (handler != null)
                handler(this, e);
            else {
                if (AllDoFetchRefreshInfo != null) AllDoFetchRefreshInfo(this, e);
            }
        }
        /// <summary>
        /// Stops early only when Cancel is set together with a fatal error; Cancel alone lets the
        /// pipeline go on. A FetchingData handler that sets IsDone skips the fetch step, but
        /// FetchedData is still raised.
        /// </summary>
        public virtual void FetchData(EntityFetchContext e) {
            RaiseFetchingData(e);
            if (e.Cancel && e.Errors.FatalCount > 0) return;
            if (!e.IsDone) {
                RaiseFetchData(e);
            }
            if (e.Cancel && e.Errors.FatalCount > 0) return;
            RaiseFetchedData(e);
        }
        public virtual int FetchCount(TWhereInfo Where) {
            // A server context with "count(*)" and FillType Count lets shared handlers tell a
            // count request from a row fetch.
            EntityFetchServerContext e = new EntityFetchServerContext(this, "count(*)", Where);
            e.FillType = MDTableFetchDataType.Count;
            RaiseFetchingData(e);
            // Returns 0 on a fatal cancel; otherwise the result is whatever a handler placed in
            // RecordCount.
            if (e.Cancel && e.Errors.FatalCount > 0) return 0;
            if (!e.IsDone) {
                RaiseFetchCount(e);
            }
            if (e.Cancel && e.Errors.FatalCount > 0) return 0;
            RaiseFetchedData(e);
            return e.RecordCount;
        }
        public event EventHandler<WhereBuildContext> DoingWhereGet {
            add { Events.AddHandler(EVENT_DoingWhereGet, value); }
            remove { Events.RemoveHandler(EVENT_DoingWhereGet, value); }
        }
        /// <summary>
        /// With no DoingWhereGet handler this returns null; otherwise it returns the handler's
        /// Result, which may itself be null.
        /// </summary>
        string IRecordSource.GetWhere(TBaseWhereItem qryItem) {
            EventHandler<WhereBuildContext> handler = Events[EVENT_DoingWhereGet] as EventHandler<WhereBuildContext>;
            if (handler != null) {
                WhereBuildContext e = new WhereBuildContext(Connection.DBType, qryItem);
                handler(this, e);
                return e.Result;
            }
            else
                return null;
        }

        /// <summary>
        /// Same pipeline as FetchCount with FillType RefreshInfo; a fatal cancel at either check
        /// returns RecordRefreshInfo.Unknow.
        /// </summary>
        public virtual RecordRefreshInfo FetchRefreshInfo(TWhereInfo where) {
            EntityFetchServerContext e = new EntityFetchServerContext(this, "count(*)", where);
            e.FillType = MDTableFetchDataType.RefreshInfo;
            RaiseFetchingData(e);
            if (e.Cancel && e.Errors.FatalCount > 0) return RecordRefreshInfo.Unknow;
            if (!e.IsDone) {
                RaiseFetchRefreshInfo(e);
            }
            if (e.Cancel && e.Errors.FatalCount > 0) return RecordRefreshInfo.Unknow;
            RaiseFetchedData(e);
            return e.RefreshInfo;
        }
        #endregion
        /// <summary>
        /// Creates the alias map and the field list; only the constructor calls it, before any
        /// field is added.
        /// </summary>
        private void Init() {
            FInnerAlias = new TNameMapList();
            FFields = new MDFielAdapterList(this);
        }
        [Browsable(false)]
        public bool IsInitialized {
            get { return !FIniting; }
        }
        void ISupportInitialize.BeginInit() {
            FIniting = true;
        }
        /// <summary>
        /// FIniting is cleared before Initialized is raised, so handlers already see IsInitialized
        /// as true.
        /// </summary>
        void ISupportInitialize.EndInit() {
            if (DesignMode) {
                foreach (MDFieldAdapter f in FFields)
                    f.ResetTableAlias();
            }
            FIniting = false;
            EventHandler handler = Events[EVENT_Initialized] as EventHandler;

            if (handler != null) {
                handler(this, EventArgs.Empty);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EntityServerBase EntityServer {
            get { return FEntityServer; }
        }
        /// <summary>
        /// Null when the server is not an MDEntityServer; ToString reads through it.
        /// </summary>
        public MDEntityServer Entity {
            get { return EntityServer as MDEntityServer; }
        }
        [Browsable(false)]
        public TConnection Connection {
            get { return FEntityServer.Connection; }
        }

        [DefaultValue(""),
        RefreshProperties(RefreshProperties.Repaint)]
        public string TableName {
            get { return FTableName; }
            set {
                FTableName = value.Trim();
            }
        }
        string ISupportName.ObjectName {
            get { return FTableName; }
        }
        /// <summary>
        /// Null becomes an empty string. OrgTableName then falls back to TableName, e.g. TableName
        /// "Orders" with an empty original name reads back as "Orders".
        /// </summary>
        public void ChangeOrgTableName(string tableName) {
            FOrgTableName = tableName == null ? String.Empty : tableName.Trim();
        }

        public string OrgTableName {
            get { return FOrgTableName == String.Empty ? FTableName : FOrgTableName; }
            set { ChangeOrgTableName(value); }
        }


        public TNameMapList InnerAlias {
            get { return FInnerAlias; }
        }
        [TypeConverter(typeof(TStringArrayConverter)),
        DefaultValue(null)]
        public string[] KeyFields {
            get { return FKeyFields; }
            set { FKeyFields = value; }
        }

        [DefaultValue("")]
        public string Text {
            get { return FText; }
            set { FText = value; }
        }
        [DefaultValue(false)]
        public bool UpdateNoChange {
            get { return FUpdateNoChange; }
            set { FUpdateNoChange = value; }
        }
        [DefaultValue(false)]
        public bool KeyAutoInc {
            get { return FKeyAutoInc; }
            // Setting true clears AutoSetKey; setting false leaves AutoSetKey unchanged.
            set {
                FKeyAutoInc = value;
                if (FKeyAutoInc)
                    FAutoSetKey = false;
            }
        }
        [DefaultValue(false)]
        public bool AutoSetKey {
            get { return FAutoSetKey; }
            set { FAutoSetKey = value; }
        }


        [DefaultValue("")]
        public string TimeStampField {
            get { return FTimeStampField; }
            set { FTimeStampField = value; }
        }
        [DefaultValue(TUpdateWhere.Default)]
        public TUpdateWhere UpdateWhere {
            get { return FUpdateWhere; }
            set { FUpdateWhere = value; }
        }
        [DefaultValue(null)]
        public MDTableAdapter MasterTable {
            get { return FMasterTable; }
            // Stores the value as given, null included.
            set { FMasterTable = value == null ? null : value; }
        }
        [DefaultValue("")]
        public string MasterFields {
            get { return FMasterFields; }
            set { FMasterFields = value; }
        }

        [DefaultValue("")]
        public string DetailFields {
            get { return FDetailFields; }
            set { FDetailFields = value; }
        }

        [DefaultValue(false)]
        public bool DeleteInMaster {
            get { return FDeleteInMaster; }
            set { FDeleteInMaster = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MDFielAdapterList Fields {
            get { return FFields; }
        }
        #region 行为
        /// <summary>
        /// Reverse lookup from alias to table name; an empty alias or an unknown alias gives an
        /// empty string.
        /// </summary>
        public string GetTableName(string alias) {
            if (alias == String.Empty) return String.Empty;
            TNameMap map = InnerAlias.FindMap(alias);
            return map == null ? String.Empty : map.Name;
        }
        /// <summary>
        /// Example: "Orders" mapped to "o" gives "o"; an unmapped name or a mapping with an empty
        /// MapName gives "Orders" back.
        /// </summary>
        public string GetTableAlias(string tableName) {
            TNameMap map = InnerAlias[tableName];
            return (map != null && !(map.MapName == String.Empty)) ? map.MapName : tableName;
        }
        #endregion

        /// <summary>
        /// Needs all three of master table, master fields and detail fields; the DataSet tables are
        /// found by the master's TableName and this table's TableName.
        /// </summary>
        public DataRelation GetMasterRelation(DataSet ds) {
            if (FMasterTable != null && FMasterFields != String.Empty && FDetailFields != String.Empty) {
                string[] fields1 = TStringHelper.Split(FMasterFields, true);
                string[] fields2 = TStringHelper.Split(FDetailFields, true);

                return TTableHelper.GetRelation(ds.Tables[FMasterTable.TableName],
                    ds.Tables[FTableName], fields1, fields2);
            }
            else
                return null;
        }
        /// <summary>
        /// Recursive: each master row adds its own line first. Title fields are added as "Title
        /// value," and the last character is removed. Example: text "X" with no title fields gives
        /// "表[X]: ", trimmed to "表[X]:"; one title field No=5 gives "表[X]: No 5".
        /// </summary>
        public virtual string GetRowText(DataRow row) {
            StringBuilder sb = new StringBuilder();
            DataRelation relation = GetMasterRelation(row.Table.DataSet);
            if (relation != null) {
                DataRow master = row.GetParentRow(relation);
                if (master != null)
                    sb.Append(FMasterTable.GetRowText(master) + "\r\n");
            }
            sb.Append("表[" + FText + "]: ");
            foreach (EntityFieldDefine field in Define.Fields) {
                if (!field.Define.IsTitleField) continue;
                sb.Append(field.Define.Title + " " +
                    TTableHelper.GetRowValue(row, field.Define.Field_Name).ToString() + ",");
            }
            sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }
        private List<MDTableAdapter> GetChildTables() {
            List<MDTableAdapter> childs = new List<MDTableAdapter>();
            // Compares by reference, so only adapters on the same entity server whose MasterTable
            // is this instance count.
            foreach (MDTableAdapter table in EntityServer.Tables) {
                if (table.MasterTable == this)
                    childs.Add(table);
            }
            return childs;
        }
        /// <summary>
        /// Every delta column is looked up with checkExists true; a field is kept only when it
        /// needs saving and comes from the table's Original section, so columns from other sections
        /// are not written.
        /// </summary>
        private MDFielAdapterList GetUpdFields(DataTable dt) {
            MDFielAdapterList fs = new MDFielAdapterList();
            string tableAlias = GetTableAlias(TableName);
            MDFieldAdapter field;
            foreach (DataColumn dc in dt.Columns) {
                field = GetField(dc.ColumnName);
                if (field.IsNeedSave()
                        &&
                    field.TDefine.FromSection.TableRef_Code == TableFromCode.Original)
                    fs.Add(field);
            }
            return fs;
        }


        /// <summary>
        /// Always returns true when it returns; a failure on any row surfaces as an MDAException
        /// whose message starts with that row's text from GetRowText.
        /// </summary>
        private bool DoUpdate(TableUpdateContext e, TUpdateKind state) {
            DataTable dt = e.TableDelta;
            DataRow[] rs = null;
            DataRelation relat = null;
            // The master relation is needed only when deleting with DeleteInMaster set and a
            // master assigned; otherwise relat stays null and every row is processed.
            if (FDeleteInMaster && state == TUpdateKind.DeleteRecord && FMasterTable != null)
                relat = GetMasterRelation(dt.DataSet);
            rs = e.GetRows(state);
            if (rs == null || rs.Length == 0) return true;
            MDFielAdapterList updFields = null;
            // Deletes pass a null field list to the record context, since there are no values to
            // write.
            if (state != TUpdateKind.DeleteRecord)
                updFields = GetUpdFields(dt);
            foreach (DataRow r in rs) {
                if (relat != null) {
                    DataRow row = r.GetParentRow(relat);
                    // A row whose master row is also deleted gets no delete of its own here.
                    if (row != null && row.RowState == DataRowState.Deleted) {
                        continue;
                    }
                }
                try {
                    TableUpdateRecordContext arg = new TableUpdateRecordContext(this, e, r, state, updFields);
                    UpdateRecord(arg);
                }
                catch (Exception E) {
                    throw new MDAException(GetRowText(r) + ":" + E.Message);
                }
            }

            return true;
        }
        /// <summary>
        /// 更新前引发的事件
        /// </summary>
        /// <param name="e"></param>
        protected void RaiseUpdatingRecord(TableUpdateRecordContext e) {
            EventHandler<TableUpdateRecordContext> handler = Events[EVENT_UpdatingRecord] as EventHandler<TableUpdateRecordContext>;

            if (handler != null) {
                handler(this, e);
            }
        }
        /// <summary>
        /// 根据update参数，执行更新。具体返回值，参照 EntityContext
        /// </summary>
        /// <param name="e"></param>
        public void UpdateRecord(TableUpdateRecordContext e) {
            // A cancel from UpdatingRecord stops everything; IsDone skips only the DoUpdateRecord
            // step; a cancel set during that step suppresses UpdatedRecord.
            RaiseUpdatingRecord(e);
            if (e.IsCancel) return;

            if (!e.IsDone) RaiseUpdateRecord(e);
            if (!e.IsCancel) RaiseUpdatedRecord(e);

        }
        /// <summary>
        /// 针对单一记录进行更新,必须使用查询语句
        /// </summary>
        /// <param name="e"></param>
        protected void RaiseUpdateRecord(TableUpdateRecordContext e) {
            EventHandler<TableUpdateRecordContext> handler = Events[EVENT_DoUpdateRecord] as EventHandler<TableUpdateRecordContext>;

            if (handler != null) {
                handler(this, e);
            }
        }
        protected virtual void RaiseUpdatedRecord(TableUpdateRecordContext e) {
            EventHandler<TableUpdateRecordContext> handler = Events[EVENT_UpdatedRecord] as EventHandler<TableUpdateRecordContext>;

            if (handler != null) {
                handler(this, e);
            }
        }
        public bool UpdateData(TableUpdateContext e, TUpdateKind state) {
            // A null delta means nothing to save for this table, which counts as success.
            if (e.TableDelta == null) return true;
            //能到这里的，都是更新到数据库的数据
            List<MDTableAdapter> childs = GetChildTables();
            // Deletes run the children first, in reverse order, before this table; inserts and
            // updates write this table before its children, so detail rows are removed before
            // their master and written after it.
            if (state == TUpdateKind.DeleteRecord) {
                for (int i = childs.Count - 1; i >= 0; i--) {
                    // Child contexts are keyed by Define.Name here but by TableName in the other
                    // branch; the constructor starts TableName equal to Define.Name.
                    TableUpdateContext updParam = e.EntityContext.TableParams[childs[i].Define.Name];
                    if (!childs[i].UpdateData(updParam, state))
                        return false;
                }
                if (!DoUpdate(e, state))
                    return false;
            }
            else {
                if (!DoUpdate(e, state)) return false;
                foreach (MDTableAdapter child in childs) {
                    TableUpdateContext updParam = e.EntityContext.TableParams[child.TableName];
                    if (!child.UpdateData(updParam, state))
                        return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 在更新之前，为新增的记录分配主键ID，并记录新旧ID的映射
        /// </summary>
        /// <param name="e"></param>
        protected internal void PrepareUpdate(TableUpdateContext e) {
            // The map is cleared on every call, so it only ever holds the keys assigned in this
            // pass.
            Dictionary<int, int> IDS = e.IDMapList;
            IDS.Clear();
            DataTable delta=e.Delta.Tables[TableName];
            if (delta != null) {
                int iNewID;
                foreach (DataRow row in delta.Rows) {

                    // Example: an added row with key -1 and GetNextID returning 1001 gives
                    // IDS[1001] = -1, and the row's key becomes 1001; rows with a key of zero or
                    // above keep theirs.
                    if ((row.RowState == DataRowState.Added) && FAutoSetKey && FKeyFields.Length == 1 && IsAutoKey(row)) {
                        iNewID = GetNextID();
                        IDS[iNewID] = TConvert.ToInt(row[FKeyFields[0]]);
                        row[FKeyFields[0]] = iNewID;
                    }
                }
            }

        }
        protected internal virtual void RaisePreUpdating(TableUpdateContext e) {
            EventHandler<TableUpdateContext> handler = Events[EVENT_PreUpdating] as EventHandler<TableUpdateContext>;

            if (handler != null) {
                handler(this, e);
            }
        }
        protected internal virtual void RaisePostUpdated(TableUpdateContext e) {
            EventHandler<TableUpdateContext> handler = Events[EVENT_PostUpdated] as EventHandler<TableUpdateContext>;

            if (handler != null) {
                handler(this, e);
            }
        }
        internal void GetRefreshData(ref DataTable deltaTable, TableUpdateContext e, long maxTimestamp) {
            // Data-definition tables only accept the delta; other tables also re-read the saved
            // rows from the source.
            if (Define.Table.TableType_Code == TableDefineCode.DataDefine) {
                AcceptDeltaChange(deltaTable, e);

            }
            else {
                AcceptDeltaChange(deltaTable, e);
                if (deltaTable.Rows.Count == 0) return;

                TWhereInfo where = new TWhereInfo();
                String fld;
                // Without a usable timestamp, rows are re-read by key value with the En operator
                // over every key in the delta, and GetIDField(true) throws for composite keys;
                // otherwise every row with a timestamp above maxTimestamp is read.
                if (maxTimestamp == 0 || String.IsNullOrEmpty(FTimeStampField)) {
                    fld = GetIDField(true);
                    where = new TWhereInfo();
                    where.AddField(fld, TWhereOperator.En, GetFieldValues(deltaTable, fld));
                }
                else {
                    where.AddField(FTimeStampField, TWhereOperator.Gt, maxTimestamp);
                }
                DataSet ds = new DataSet();
                ds.RemotingFormat = SerializationFormat.Binary;
                EntityFetchServerContext fetchParam = new EntityFetchServerContext(this, new TRecordPageInfo(TPageKind.Refresh), null, where, "*");
                fetchParam.ResultDataSet = ds;
                // The full FetchData pipeline runs with "*" and a Refresh page, so every fetch
                // handler sees this request.
                FetchData(fetchParam);
                DataTable changed = fetchParam.ResultDataSet.Tables[TableName];
                if (changed != null) {
                    // Only rows that are already in the delta get updated; extra rows returned by
                    // the query are ignored.
                    MergeTable(deltaTable, changed);
                }

            }

        }
        private static void AcceptDeltaChange(DataTable result, TableUpdateContext e) {
            // Modified rows are accepted first so they end up Unchanged.
            DataRow[] rs = result.Select(null, null, DataViewRowState.ModifiedCurrent);
            DataRow toRow;
            if (rs != null && rs.Length > 0) {
                for (int i = 0; i < rs.Length; i++) {
                    toRow = rs[i];
                    toRow.AcceptChanges();

                }
            }
            Dictionary<int, int> IDS = e.IDMapList;
            if (result.PrimaryKey.Length == 1 && IDS.Count > 0) {
                foreach (KeyValuePair<int, int> p in IDS) {
                    // Setting the temporary key, accepting, then restoring the new key leaves the
                    // row Modified, with the temporary key as its original value and the new key
                    // as its current one. Example: 1001 → -1, accept, → 1001.
                    toRow = result.Rows.Find(p.Key);
                    if (toRow != null) {
                        toRow[result.PrimaryKey[0]] = p.Value;
                        toRow.AcceptChanges();
                        toRow[result.PrimaryKey[0]] = p.Key;
                    }
                }
            }
            // Walks backwards because RemoveAt shifts the later rows down.
            for (int i = result.Rows.Count - 1; i >= 0; i--) {
                if (result.Rows[i].RowState == DataRowState.Deleted)
                    result.Rows.RemoveAt(i);

            }
        }
        /// <summary>
        /// 返回ID字段
        /// </summary>
        /// <param name="needExist"></param>
        /// <returns></returns>
        public string GetIDField(bool needExist) {
            if (FKeyFields.Length == 1) return FKeyFields[0];
            if (needExist && FKeyFields.Length != 0)
                throw new MDAException("Please mush has only one key field");

            return null;
        }
        /// <summary>
        /// Reads every row's current value; GetRefreshData calls it only after AcceptDeltaChange
        /// has removed deleted rows, whose current values cannot be read.
        /// </summary>
        private List<Object> GetFieldValues(DataTable SourceTable, string FieldName) {
            List<object> ls = new List<object>();
            DataColumn dc = SourceTable.Columns[FieldName];
            foreach (DataRow row in SourceTable.Rows) {
                ls.Add(row[dc]);
            }
            return ls;
        }
        private static void MergeTable(DataTable ToTable, DataTable FromTable) {
            // Sized from ToTable's primary key, so Rows.Find only works if ToTable has a primary
            // key that matches the columns from GetKeyCols.
            Object[] keys = new object[ToTable.PrimaryKey.Length];
            DataColumn[] cols = TTableHelper.GetKeyCols(ToTable, FromTable);
            for (int i = FromTable.Rows.Count - 1; i >= 0; i--) {
                DataRow fromRow = FromTable.Rows[i];

                for (int j = 0; j < cols.Length; j++)
                    keys[j] = fromRow[cols[j]];

                DataRow toRow = ToTable.Rows.Find(keys);
                if (toRow != null) {
                    DataColumn toCol;
                    // Only columns present in both tables are copied.
                    foreach (DataColumn col in ToTable.Columns) {
                        toCol = FromTable.Columns[col.ColumnName];
                        if (toCol != null)
                            toRow[col] = fromRow[toCol];
                    }
                }
            }
        }
        /// <summary>
        /// Needs an MDEntityServer, because Entity is read without a null check.
        /// </summary>
        public override string ToString() {
            return String.Format("{0}.{1}(Name={2}.{3})",
               Entity.Define.Title,
               Define.Title,
               Entity.Define.Name,
               Define.ETable_Name);
        }

        public DataRow[] GetRows(EntityUpdateContext e, TUpdateKind updateKind) {
            // Looks up this table's update context by TableName.
            return e.TableParams[TableName].GetRows(updateKind);
        }

        public int ID {
            get { return Define.ID; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        private ParamContext _Props;
        public ParamContext Props {
            get {
                if (_Props == null) {
                    _Props = new ParamContext(this);
                }
                return _Props;
            }
        }
        internal ParamContext GetProps() {
            return _Props;
        }

        #region IRecordSource 成员
        public bool DoGetWhere(WhereBuildContext_New e) {
            // DoingWhereGet's handlers take a WhereBuildContext: the condition they give is added to e
            EventHandler<WhereBuildContext> handler = Events[EVENT_DoingWhereGet] as EventHandler<WhereBuildContext>;
            if (handler != null) {
                WhereBuildContext context = new WhereBuildContext(Connection.DBType, e.WhereItem);
                handler(this, context);
                // When the handler leaves Result null, e is untouched and the return value is
                // whatever e.IsDone already was.
                if (context.Result != null) {
                    e.AddSQL(context.Result);
                    e.IsDone = true;
                }
                return e.IsDone;
            }
            else
                return false;
        }

        #endregion

        public bool IsActive {
            // Always true.
            get { return true; }
        }

        public IInheritedChildItem<int> Clone(object Parent) {
            // Always throws NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
