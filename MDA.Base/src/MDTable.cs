/*
 * A DataTable that takes its columns from an entity table definition and keeps the client's copy
 * of one entity table. It fetches pages of rows from the owning entity's server, merges fetched or
 * refreshed rows by primary key, and turns DataTable column and row notifications into field and
 * table events. FMerging is the shared switch: while it is raised (merging, closing, renumbering
 * keys), new rows get no initial values and the column and row overrides stay silent. Detail
 * tables follow their master through Relation: they query only the master rows already fetched and
 * copy relation columns from master rows. Plugins come from the table definition, its ancestors
 * and its interface tables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 客户端数据表: 由实体表定义生成的 DataTable。通过所属实体的服务端实体取数(可分页)、合并刷新数据,
    /// 把列/行事件转成字段的 Changing/Changed 与表的 Posting/Deleting 等事件, 并承载表级插件。
    /// </summary>
    [ToolboxItem(false)]
    [Serializable]
    public class MDTable : DataTable, ISupportPlugin<MDTable>, IExtendAsType, ISupportDynamicProperties
    {
        /// <summary>
        /// Shared by all tables: NextAutoRec_ID decrements it, so the temporary keys handed out
        /// across the process are -1, -2, -3 and so on.
        /// </summary>
        private static int s_AutoRecID;
        /// <summary>
        /// DataRow's private flag marking a RowChanging event in progress. OnRowChanging clears it
        /// around the Posting handlers and restores it afterwards.
        /// </summary>
        private static readonly System.Reflection.FieldInfo RowChangingFlag = typeof(DataRow).GetField("_inChangingEvent",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

        private EntityTableDefine FDefine;
        private TableDefine FTDefine;
        private TFieldList FFields;
        private TBindSource FDefaultSource;
        private string FMasterRelation;
        private bool FActive;
        private bool FUpdatable = true;
        private bool FBlockOnError = true;
        /// <summary>
        /// Raised while rows are loaded or removed in bulk. OnTableNewRow and the column and row
        /// overrides check it to skip row initialisation, field triggers and table events.
        /// </summary>
        private bool FMerging;
        /// <summary>
        /// Tells the OnColumnChanged that follows whether the proposed value equalled the stored
        /// one, so Changed is not raised for it.
        /// </summary>
        private bool FSameValue;
        /// <summary>
        /// True once a fetch returned fewer rows than a page, all rows were fetched, or the table
        /// was opened empty; FetchNext and FetchAll then do nothing.
        /// </summary>
        private bool FPageEof;
        private ParamContext FProps;
        private TSerializingData FSerializingData = TSerializingData.Remote;
        /// <summary>
        /// Controls registered through DoDataBind and searched by GetBindControl; not serialized
        /// with the table.
        /// </summary>
        [NonSerialized]
        private List<Control> FBindControls = new List<Control>();
        [NonSerialized]
        protected PluginSocket<MDTable> FPlugins;

        #region 事件
        /// <summary>
        /// Every page fetch raises these in order: FetchingData, which may cancel or mark the fetch
        /// done; DoFecthData, in place of the server call; then FetchedData on the fetched rows
        /// before they are merged.
        /// </summary>
        public event EventHandler<EntityFetchContext> FetchingData;
        public event EventHandler<EntityFetchContext> DoFecthData;
        public event EventHandler<EntityFetchContext> FetchedData;
        public event EventHandler<EntityUpdateContext> PreApplyUpdating;
        public event EventHandler<EntityUpdateContext> ApplyUpdating;
        public event EventHandler<EntityUpdateContext> ApplyUpdated;
        public event EventHandler<EntityUpdateContext> PostApplyUpdated;
        public event EventHandler<TAddNewArgs> BindAdding;
        public event EventHandler<TAddNewArgs> BindUsrAdding;
        public event EventHandler<TRowArgs> BindNewRow;
        public event EventHandler<TRowArgs> BindCanceling;
        public event EventHandler<TRowArgs> BindCanceled;
        public event EventHandler<TRowEditArgs> BindDeleting;
        public event EventHandler<TRowEditArgs> BindEditing;
        /// <summary>
        /// Posting runs inside RowChanging before the row is committed, and Posted after it.
        /// Deleting and Deleted bracket a deletion the same way. None of these fire while FMerging
        /// is raised.
        /// </summary>
        public event EventHandler<TDataRowChangeArgs> Posting;
        public event EventHandler<TDataRowChangeArgs> Posted;
        public event EventHandler<TDataRowChangeArgs> Deleting;
        public event EventHandler<TDataRowChangeArgs> Deleted;
        public event EventHandler<TDataRowChangeArgs> Rollbacked;
        public event EventHandler<TDataBindArgs> DataBinded;
        public event EventHandler<TDataBindArgs> UnDataBinded;
        public event EventHandler<TDataChangedArgs> DataChanged;
        public event EventHandler<TFieldPropertyChangeArgs> FieldAlignChanged;
        public event EventHandler<TFieldPropertyChangeArgs> FieldUpdatableChanged;
        public event EventHandler<TDataColorArgs> GettingColor;
        public event EventHandler<TMergingDataArgs> MergingData;
        public event EventHandler<TMergingDataArgs> MergedData;
        public event EventHandler<TRowCopyArgs> RowCoping;
        public event EventHandler Opening;
        public event EventHandler Opened;
        public event EventHandler ClearErrorsed;
        public event EventHandler UpdatableChanged;
        #endregion

        #region 构造
        public MDTable()
        {
            FFields = new TFieldList(this);
            // DataTable calls OnTableNewRow only while TableNewRow has a handler
            TableNewRow += delegate { };
        }

        /// <summary>
        /// Adds one MDField per definition field whose name is not yet a column, so a repeated
        /// Field_Name keeps only its first field. The primary key is set only if every key field
        /// named by the entity helper became a column.
        /// </summary>
        public MDTable(EntityTableDefine define)
            : this()
        {
            FDefine = define;
            FTDefine = define.Table;
            TableName = define.Name;
            FUpdatable = !define.IsReadOnly;
            IsMemoryTable = FTDefine.IsMemoryTable;
            foreach (EntityFieldDefine f in define.Fields)
            {
                if (!Columns.Contains(f.Define.Field_Name))
                    Fields.Add(new MDField(f));
            }
            List<string> keys = GetHelper().GetKeyFields();
            if (keys.Count > 0 && keys.TrueForAll(k => Columns.Contains(k)))
                TTableHelper.SetKeyFields(this, keys.ToArray());
        }

        /// <summary>实体的变化数据提交到服务端时反序列化</summary>
        protected MDTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // A deserialized table gets a field list over its columns, but its definitions stay
            // null.
            FFields = new TFieldList(this);
        }

        public MDTable(EntityDefine define)
            : this(define.MainETable)
        {
        }

        protected override DataTable CreateInstance()
        {
            // DataTable's Clone and Copy build their result through this, so they return an
            // MDTable; Clone then copies definitions and field settings through _ExtendCloneTo.
            return new MDTable();
        }

        public override DataTable Clone()
        {
            MDTable result = (MDTable)base.Clone();
            _ExtendCloneTo(result);
            return result;
        }

        /// <summary>把定义与状态复制到克隆的表(列已由 DataTable 克隆)</summary>
        internal void _ExtendCloneTo(MDTable table)
        {
            table.FDefine = FDefine;
            table.FTDefine = FTDefine;
            table.FUpdatable = FUpdatable;
            table.IsMemoryTable = IsMemoryTable;
            table.FBlockOnError = FBlockOnError;
            table.Fields.SyncColumns();
            // Each cloned field takes the settings of this table's field with the same column
            // name; a field with no such match keeps what cloning gave it.
            foreach (MDField field in table.Fields)
            {
                MDField src = Fields[field.ColumnName];
                if (src != null)
                    field.AssignFrom(src);
            }
        }
        #endregion

        #region 属性
        [Browsable(false)]
        public EntityTableDefine Define
        {
            get { return FDefine; }
        }

        [Browsable(false)]
        public TableDefine TDefine
        {
            get { return FTDefine; }
        }

        [Browsable(false)]
        public MDEntityClient Entity
        {
            // Null when the table does not belong to an MDEntityClient; fetching from the server
            // and OpQuery's save check go through it.
            get { return DataSet as MDEntityClient; }
        }

        public TFieldList Fields
        {
            get { return FFields; }
        }

        public string Text
        {
            get { return FDefine != null ? FDefine.Title : TableName; }
        }

        [Browsable(false)]
        public TBindSource DefaultSource
        {
            get { return FDefaultSource; }
            set { FDefaultSource = value; }
        }

        public string MasterRelation
        {
            get { return FMasterRelation; }
            set { FMasterRelation = value; }
        }

        /// <summary>与主表的关系</summary>
        public DataRelation Relation
        {
            get
            {
                // The named relation wins when it exists in the DataSet; otherwise the first
                // parent relation is used. A table with neither is a master: Parent is null and
                // IsDetail is false.
                if (DataSet != null && !string.IsNullOrEmpty(FMasterRelation) && DataSet.Relations.Contains(FMasterRelation))
                    return DataSet.Relations[FMasterRelation];
                return ParentRelations.Count > 0 ? ParentRelations[0] : null;
            }
        }

        /// <summary>主表</summary>
        public MDTable Parent
        {
            get
            {
                DataRelation rela = Relation;
                return rela == null ? null : rela.ParentTable as MDTable;
            }
        }

        /// <summary>明细改变时自动把主记录置为修改</summary>
        public bool AutoMasterEdit { get; set; }

        public bool IsMemoryTable { get; set; }

        public bool IsCoping { get; private set; }

        private bool? FQueriable;
        public bool Queriable
        {
            // An explicit value wins. If none is set, a table without a definition is queriable,
            // and one with a definition follows its IsQueriable.
            get { return FQueriable ?? (FDefine == null || FDefine.IsQueriable); }
            set { FQueriable = value; }
        }

        public bool AlwaysReadonly
        {
            get { return FDefine != null && FDefine.IsReadOnly; }
        }

        public bool Updatable
        {
            get { return FUpdatable; }
            set
            {
                // UpdatableChanged is raised only for a real change.
                if (FUpdatable == value)
                    return;
                FUpdatable = value;
                if (UpdatableChanged != null)
                    UpdatableChanged(this, EventArgs.Empty);
            }
        }

        public bool AllowEdit
        {
            // Editing needs both the runtime switch and a definition that is not read-only;
            // AllowNew and AllowDelete add the definition's insert and delete rights on top.
            get { return FUpdatable && !AlwaysReadonly; }
        }

        public bool AllowNew
        {
            get { return AllowEdit && (FDefine == null || FDefine.IsInsertable); }
        }

        public bool AllowDelete
        {
            get { return AllowEdit && (FDefine == null || FDefine.IsDeleteable); }
        }

        public bool BlockOnError
        {
            get { return FBlockOnError; }
            set { FBlockOnError = value; }
        }

        /// <summary>每页记录数, 0 表示不分页</summary>
        public int RecordsPerPage { get; set; }

        public bool PageEof
        {
            get { return FPageEof; }
        }

        /// <summary>排序字段, 如 "Field1,Field2 desc"</summary>
        public string SortFields { get; set; }

        public TWhereInfo QryInfo { get; set; }

        /// <summary>固定查询条件, 与 QryInfo 一同使用</summary>
        public TWhereInfo FixQryInfo { get; set; }

        /// <summary>取数时选取的字段, 空为全部</summary>
        public string SelectFields { get; set; }

        public bool Active
        {
            get { return FActive; }
            set
            {
                // True opens the table, which does nothing if it is already open; false closes it
                // and clears its rows.
                if (value)
                    Open();
                else
                    Close();
            }
        }

        protected internal TSerializingData SerializingData
        {
            get { return FSerializingData; }
            set { FSerializingData = value; }
        }

        public ParamContext Props
        {
            get
            {
                if (FProps == null)
                    FProps = new ParamContext(this);
                return FProps;
            }
        }

        public ParamContext GetProps()
        {
            return Props;
        }

        public EntityHelper GetHelper()
        {
            // A new helper is made on every call, not cached.
            return new EntityHelper(FDefine, false);
        }

        public bool IsDetail()
        {
            return Parent != null;
        }

        public bool IsPage()
        {
            return RecordsPerPage > 0;
        }

        public bool HasChanges()
        {
            // Any added, modified or deleted row counts, including one left behind after a merge.
            foreach (DataRow row in Rows)
            {
                if (row.RowState != DataRowState.Unchanged)
                    return true;
            }
            return false;
        }

        public bool IsEdit()
        {
            if (FDefaultSource != null && FDefaultSource.IsEdit())
                return true;
            foreach (DataRow row in Rows)
            {
                // Besides the bound current row, any live row holding an uncommitted proposed
                // value counts as being edited.
                if (row.RowState != DataRowState.Deleted && TBindSource.IsValueProposed(row))
                    return true;
            }
            return false;
        }

        /// <summary>主记录正在删除(级联删除明细时)</summary>
        public bool IsMasterDeleting(DataRow row)
        {
            DataRelation rela = Relation;
            if (rela == null || row == null)
                return false;
            // A deleted row's current values cannot be read, so its parent is looked up through
            // the original version.
            DataRow parent = row.RowState == DataRowState.Deleted ? row.GetParentRow(rela, DataRowVersion.Original) : row.GetParentRow(rela);
            return parent != null && parent.RowState == DataRowState.Deleted;
        }
        #endregion

        #region 字段
        public MDField GetField(string fieldName)
        {
            return GetField(fieldName, true);
        }

        public MDField GetField(string fieldName, bool checkExists)
        {
            MDField f = Fields[fieldName];
            if (f != null)
                return f;
            // Second chance: the table definition may map the given name to a different
            // Field_Name, which is then looked up among the columns. With checkExists false, a
            // missing field gives null instead of throwing.
            FieldDefine d = FTDefine == null ? null : FTDefine.Fields[fieldName, false];
            f = d == null ? null : Fields[d.Field_Name];
            if (f == null && checkExists)
                throw new MDAException("表{1} 中不存在名称为{0}的字段", fieldName, TableName);
            return f;
        }

        public MDField GetFieldByInterface(string InterfaceName, string FieldName, bool needExists)
        {
            FieldDefine f = FTDefine.GetFieldByInterface(InterfaceName, FieldName, needExists);
            return f != null ? GetField(f.Field_Name, needExists) : null;
        }

        public MDField GetFieldByInterface(TableDefine InterfaceTable, string FieldName, bool needExists)
        {
            FieldDefine f = FTDefine.GetFieldByInterface(InterfaceTable, FieldName, needExists);
            return f != null ? GetField(f.Field_Name, needExists) : null;
        }

        internal void RaiseFieldUpdatableChanged(MDField field)
        {
            if (FieldUpdatableChanged != null)
                FieldUpdatableChanged(this, new TFieldPropertyChangeArgs(field));
        }

        internal void RaiseFieldAlignChanged(MDField field)
        {
            if (FieldAlignChanged != null)
                FieldAlignChanged(this, new TFieldPropertyChangeArgs(field));
        }
        #endregion

        #region 记录
        /// <summary>客户端新记录的临时主键(负数, 提交时由服务端换成正式ID)</summary>
        public static int NextAutoRec_ID()
        {
            return Interlocked.Decrement(ref s_AutoRecID);
        }

        public int GetNextID()
        {
            // Unlike the negative temporary keys, this draws a permanent ID from IDServer for the
            // table's database.
            return IDServer.GetNextID(FTDefine.DB_ID);
        }

        private bool FNoInitRow;

        /// <summary>新建记录, initValues 为真时赋临时主键与缺省值</summary>
        /// <summary>新建记录; initValues 时取初值, 并如用户新增的记录一样经过新记录的插件 (BindNewRow)</summary>
        public DataRow NewRow(bool initValues)
        {
            return NewRow(initValues, null);
        }

        /// <summary>新建明细记录, 关系字段取主记录 (未给出时为主表的当前记录) 的值</summary>
        public DataRow NewRow(bool initValues, DataRow masterRow)
        {
            DataRow row;
            // FNoInitRow makes OnTableNewRow skip InitNewRow while the base NewRow builds the row,
            // so a row requested without initial values gets none. The finally resets the flag
            // even if NewRow throws.
            FNoInitRow = !initValues;
            try
            {
                row = NewRow();
            }
            finally
            {
                FNoInitRow = false;
            }
            DataRelation rela = Relation;
            MDTable master = rela == null ? null : rela.ParentTable as MDTable;
            // If no master row is given, an initialised detail row takes its relation values from
            // the master's current bound row; a parent column holding 7 puts 7 in the matching
            // child column. The row returned is not yet added to Rows.
            if (masterRow == null && initValues && master != null && master.DefaultSource != null)
                masterRow = master.DefaultSource.Row;
            if (masterRow != null && rela != null)
            {
                for (int i = 0; i < rela.ChildColumns.Length; i++)
                    row[rela.ChildColumns[i]] = masterRow[rela.ParentColumns[i]];
            }
            if (initValues)
                RaiseBindNewRow(new TRowArgs(row));
            return row;
        }

        protected override void OnTableNewRow(DataTableNewRowEventArgs e)
        {
            // Rows created while merging are filled from fetched data, so they get no initial
            // values either.
            if (!FNoInitRow && !FMerging)
                InitNewRow(e.Row);
            base.OnTableNewRow(e);
        }

        private void InitNewRow(DataRow row)
        {
            if (FTDefine == null)
                return;
            foreach (MDField f in Fields)
            {
                FieldDefine d = f.TDefine;
                if (d == null)
                    continue;
                // Order matters. An int or long key that is auto-numbered, or is the only primary
                // key column, gets the next negative temporary key and no default. Other fields
                // take a constant default before an expression default. Values are written through
                // AssignNoTrig.
                if (d.IsKeyFlag && (d.IsAutoID || PrimaryKey.Length == 1) && (f.DataType == typeof(int) || f.DataType == typeof(long)))
                    f.AssignNoTrig(row, NextAutoRec_ID());
                else if (d.HasConstDefault())
                    f.AssignNoTrig(row, d.GetConstDefaultValue());
                else if (d.HasExprDefault())
                    f.AssignNoTrig(row, d.GetExprDefaultValue(f));
            }
        }

        public RecEventContext CurrentRecord()
        {
            return CurrentRecord(true);
        }

        public RecEventContext CurrentRecord(bool NeedExists)
        {
            DataRow row = FDefaultSource == null ? null : FDefaultSource.Row;
            if (row == null)
            {
                // With NeedExists false, a missing current row gives null instead of an
                // MDAException.
                if (NeedExists)
                    throw new MDAException("表{0}没有当前记录", Text);
                return null;
            }
            return new RecEventContext(row);
        }

        public string GetRowTitle(DataRow row)
        {
            FieldDefine title = FTDefine == null ? null : FTDefine.GetTitleField(false);
            if (row == null || title == null || !Columns.Contains(title.Field_Name))
                return Text;
            // Deleted rows expose only original values. For example, Text "Order" and title value
            // 12 give "Order[12]"; without a row, a title field or its column, only Text is
            // returned.
            DataRowVersion version = row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default;
            return string.Format("{0}[{1}]", Text, row[title.Field_Name, version]);
        }

        public void DeleteRow(DataRow row)
        {
            // Detached rows are ignored. Added rows are taken out of Rows; other rows stay in Rows
            // in the Deleted state until changes are accepted.
            if (row.RowState == DataRowState.Detached)
                return;
            if (row.RowState == DataRowState.Added)
                Rows.Remove(row);
            else
                row.Delete();
        }

        public MDTableList GetChildTables()
        {
            MDTableList result = new MDTableList();
            // A child table reached through several relations is listed once.
            foreach (DataRelation rela in ChildRelations)
            {
                MDTable child = rela.ChildTable as MDTable;
                if (child != null && !result.Contains(child))
                    result.Add(child);
            }
            return result;
        }

        /// <summary>在 dst 行复制 src 行的值, 连同明细记录</summary>
        public void CopyRow(DataRow src, DataRow dst)
        {
            // IsCoping is saved and restored, not reset, because CopyRow calls itself for child
            // tables.
            bool old = IsCoping;
            IsCoping = true;
            try
            {
                TRowCopyArgs e = new TRowCopyArgs(src);
                e.DstRow = dst;
                if (RowCoping != null)
                    RowCoping(this, e);
                // A RowCoping handler can skip the whole copy, details included.
                if (e.Skip)
                    return;
                foreach (MDField f in Fields)
                {
                    // Not copied: read-only fields, primary key columns, timestamp and auto-ID
                    // fields, and the relation columns that link the row to its master. This way
                    // dst keeps its own key and master. Each remaining field's RowCoping handler
                    // can still skip it.
                    if (f.ReadOnly || Array.IndexOf(PrimaryKey, f) >= 0 || (f.TDefine != null && (f.TDefine.IsTimestamp || f.TDefine.IsAutoID)))
                        continue;
                    if (Relation != null && Array.IndexOf(Relation.ChildColumns, f) >= 0)
                        continue;
                    TFieldRowCopyArgs fe = new TFieldRowCopyArgs(dst, src);
                    f.RaiseRowCoping(fe);
                    if (!fe.Skip)
                        f.AssignNoTrig(dst, src[f]);
                }
                foreach (DataRelation rela in ChildRelations)
                {
                    MDTable child = rela.ChildTable as MDTable;
                    // Details are copied only into a dst already added to its table. Each source
                    // child becomes a new initialised child row. Its relation columns are reset to
                    // dst's values, because NewRow(true) would link it to the master's current
                    // row. The row is then copied recursively and added.
                    if (child == null || dst.RowState == DataRowState.Detached)
                        continue;
                    foreach (DataRow srcChild in src.GetChildRows(rela))
                    {
                        DataRow dstChild = child.NewRow(true);
                        for (int i = 0; i < rela.ChildColumns.Length; i++)
                            dstChild[rela.ChildColumns[i]] = dst[rela.ParentColumns[i]];
                        child.CopyRow(srcChild, dstChild);
                        child.Rows.Add(dstChild);
                    }
                }
            }
            finally
            {
                IsCoping = old;
            }
        }

        public bool GetColor(DataRow row, ref System.Drawing.Color foreColor, ref System.Drawing.Color backColor)
        {
            TDataColorArgs e = new TDataColorArgs(row);
            e.ForeColor = foreColor;
            e.BackColor = backColor;
            if (GettingColor != null)
                GettingColor(this, e);
            // The caller's colours change only if a handler marks the arguments Applied; the
            // return value tells whether any did.
            if (e.Applied)
            {
                foreColor = e.ForeColor;
                backColor = e.BackColor;
            }
            return e.Applied;
        }

        public void ClearErrors()
        {
            foreach (DataRow row in Rows)
            {
                if (row.HasErrors)
                    row.ClearErrors();
            }
            if (ClearErrorsed != null)
                ClearErrorsed(this, EventArgs.Empty);
        }

        /// <summary>定位到出错的记录并提示错误</summary>
        public void HandleRowError(DataRow row, bool showMessage)
        {
            if (row == null || !row.HasErrors)
                return;
            if (FDefaultSource != null)
            {
                // The bound position moves to the failing row when the source can find it. The
                // message puts the row title first, then the row error, then one "caption: error"
                // line per column in error.
                int pos = FDefaultSource.Locate(row);
                if (pos >= 0)
                    FDefaultSource.Position = pos;
            }
            if (!showMessage)
                return;
            string msg = row.RowError;
            foreach (DataColumn col in row.GetColumnsInError())
                msg = TStringHelper.Merge(msg, string.Format("{0}: {1}", col.Caption, row.GetColumnError(col)), "\n");
            MessageService.ShowMessage(string.Format("{0}\n{1}", GetRowTitle(row), msg));
        }
        #endregion

        #region 打开与取数
        public void Open()
        {
            // An open table is left as it is; ReQuery or Open(TWhereInfo) fetch anew. Memory
            // tables skip the fetch but still raise Opening and Opened and open their details.
            if (FActive)
                return;
            if (Opening != null)
                Opening(this, EventArgs.Empty);
            FPageEof = false;
            FActive = true;
            if (!IsMemoryTable)
                FetchPage(new TRecordPageInfo(TPageKind.First));
            // Close closed the details: they open again over the masters fetched now
            foreach (MDTable child in GetChildTables())
                if (child != this)
                    child.Open();
            if (Opened != null)
                Opened(this, EventArgs.Empty);
        }

        public void Open(TWhereInfo qryInfo)
        {
            // Closing first makes the new condition take effect even on a table that was already
            // open.
            Close();
            QryInfo = qryInfo;
            Open();
        }

        /// <summary>打开而不取数</summary>
        public void OpenEmpty()
        {
            Close();
            if (Opening != null)
                Opening(this, EventArgs.Empty);
            FActive = true;
            // PageEof true makes FetchNext and FetchAll do nothing, so the table stays empty until
            // it is reopened.
            FPageEof = true;
            if (Opened != null)
                Opened(this, EventArgs.Empty);
        }

        public void Close()
        {
            // Details are closed before the master, and the bound edit is cancelled before any
            // rows go.
            foreach (MDTable child in GetChildTables())
            {
                if (child != this)
                    child.Close();
            }
            if (FDefaultSource != null)
                FDefaultSource.CancelEdit();
            // FMerging keeps the clear from raising field and row events; AcceptChanges then
            // leaves no pending changes.
            FMerging = true;
            try
            {
                // an empty table is not cleared: DataTable.Clear would also drop the values of the rows made for it and not yet
                // added (a dialog fills its new row, then opens its table empty and adds the row)
                if (Rows.Count > 0)
                    Clear();
                AcceptChanges();
            }
            finally
            {
                FMerging = false;
            }
            FActive = false;
            FPageEof = false;
        }

        public void ReQuery()
        {
            Close();
            Open();
        }

        /// <summary>用户的重新查询: 先确认保存修改</summary>
        public void OpQuery()
        {
            // If CheckApplyUpdate returns false, the table is left as it is.
            if (Entity != null && !Entity.CheckApplyUpdate())
                return;
            ReQuery();
        }

        /// <summary>用户取消当前记录的修改</summary>
        public void OpCancelRecord()
        {
            DataRow row = FDefaultSource == null ? null : FDefaultSource.Row;
            if (row == null)
                return;
            TRowArgs e = new TRowArgs(row);
            if (BindCanceling != null)
                BindCanceling(this, e);
            // Canceling and Canceled get the same arguments. An added row is removed and a
            // modified row gets its original values back; an unchanged row is left as it is.
            FDefaultSource.CancelEdit();
            if (row.RowState == DataRowState.Added)
                Rows.Remove(row);
            else if (row.RowState == DataRowState.Modified)
                row.RejectChanges();
            if (BindCanceled != null)
                BindCanceled(this, e);
        }

        public void Refresh()
        {
            Refresh(TRefreshMode.All);
        }

        public void Refresh(TRefreshMode mode)
        {
            DataRow cur = FDefaultSource == null ? null : FDefaultSource.Row;
            // The key is read before any requery so the bound position can be found again
            // afterwards. With rmCurRecord, a current row and a primary key, only that row is
            // fetched again by key and merged; otherwise the whole table is read again.
            object key = TTableHelper.GetKeyValues(cur);
            if (mode == TRefreshMode.rmCurRecord && cur != null && PrimaryKey.Length > 0)
            {
                TWhereInfo where = new TWhereInfo();
                for (int i = 0; i < PrimaryKey.Length; i++)
                    where.AndField(PrimaryKey[i].ColumnName, TWhereOperator.Equal, cur[PrimaryKey[i]]);
                FetchData(SelectFields, where, true);
            }
            else
            {
                ReQuery();
                if (key != null && FDefaultSource != null)
                {
                    int pos = FDefaultSource.LocateKey(key);
                    if (pos >= 0)
                        FDefaultSource.Position = pos;
                }
            }
        }

        /// <summary>取下一页</summary>
        public void FetchNext()
        {
            if (!FActive || FPageEof || IsMemoryTable)
                return;
            // An empty table fetches the first page; otherwise the next page is positioned after
            // the last row in sort order, as built by GetSortInfo.
            TRecordPageInfo page = new TRecordPageInfo(Rows.Count == 0 ? TPageKind.First : TPageKind.Next);
            FetchPage(page);
        }

        /// <summary>取完剩余的全部记录</summary>
        public void FetchAll()
        {
            if (!FActive || FPageEof || IsMemoryTable)
                return;
            TRecordPageInfo page = new TRecordPageInfo(Rows.Count == 0 ? TPageKind.First : TPageKind.Next);
            // A count of 0 becomes -1 in FetchPage, which asks for every remaining row.
            FetchPage(page, 0);
            FPageEof = true;
        }

        public void FetchData()
        {
            FetchPage(new TRecordPageInfo(TPageKind.First));
        }

        /// <summary>按字段与条件取数; merge 为真时合并到本表</summary>
        public DataTable FetchData(string fields, TWhereInfo qryInfo, bool merge)
        {
            // Needs the table to belong to an entity. An empty field list asks for all columns
            // ("*"). The result table is returned whether or not it was merged, and is null when
            // nothing came back.
            DataSet ds = Entity.EntityServer.FetchData(TableName, string.IsNullOrEmpty(fields) ? "*" : fields, qryInfo);
            DataTable data = GetResultTable(ds);
            if (merge && data != null)
                MergeData(data, false);
            return data;
        }

        /// <summary>取指定主记录的明细</summary>
        public void FetchDataByMaster(DataRow masterRow)
        {
            DataRelation rela = Relation;
            if (rela == null || masterRow == null)
                return;
            TWhereInfo where = new TWhereInfo();
            // Condition: each child relation column equals the master row's matching parent
            // column; the rows found are merged into this table.
            for (int i = 0; i < rela.ChildColumns.Length; i++)
                where.AndField(rela.ChildColumns[i].ColumnName, TWhereOperator.Equal, masterRow[rela.ParentColumns[i]]);
            FetchData(SelectFields, where, true);
        }

        private void FetchPage(TRecordPageInfo page)
        {
            FetchPage(page, RecordsPerPage);
        }

        private void FetchPage(TRecordPageInfo page, int count)
        {
            page.Count = count > 0 ? count : -1;
            // The context carries the page, the sort cursor, the condition built from the queries
            // and master rows, and the field list; FillType tells a page fetch from a whole fetch.
            EntityFetchClientContext e = new EntityFetchClientContext(this, page, GetSortInfo(page), GetWhereInfo(), string.IsNullOrEmpty(SelectFields) ? "*" : SelectFields);
            e.FillType = count > 0 ? MDTableFetchDataType.Page : MDTableFetchDataType.All;
            if (FetchingData != null)
                FetchingData(this, e);
            if (e.Cancel)
                return;
            // A FetchingData handler that supplies the data marks the context done. Otherwise a
            // DoFecthData handler, if there is one, replaces the server call.
            if (!e.IsDone)
            {
                if (DoFecthData != null)
                    DoFecthData(this, e);
                else
                    e.ResultDataSet = Entity.EntityServer.FetchData(TableName, e);
            }
            // FetchedData sees the fetched rows before they are merged (the sockets fill their own columns in them)
            if (FetchedData != null)
                FetchedData(this, e);
            DataTable data = GetResultTable(e.ResultDataSet);
            if (FetchedData != null && data != null)
                data.AcceptChanges(); // the columns the sockets filled are no change to save
            if (data != null)
                MergeData(data, false);
            // Example with RecordsPerPage 50: 50 rows leave more to fetch, while 37 rows or no
            // result end paging. An unpaged fetch always ends it.
            FPageEof = count <= 0 || data == null || data.Rows.Count < count;
        }

        private DataTable GetResultTable(DataSet ds)
        {
            if (ds == null || ds.Tables.Count == 0)
                return null;
            // The result table is matched by this table's name, with the first table as fallback.
            return ds.Tables.Contains(TableName) ? ds.Tables[TableName] : ds.Tables[0];
        }

        /// <summary>本表的查询条件; 明细表再限于已取主记录的明细(关系字段在主记录的值中)</summary>
        public TWhereInfo GetWhereInfo()
        {
            // Example: master rows with keys 1 and 2, plus a deleted row 3, add "child column In
            // (1, 2)" to the merged QryInfo and FixQryInfo.
            TWhereInfo where = TWhereInfo.Merge(QryInfo, FixQryInfo);
            DataRelation rela = Relation;
            if (rela != null)
            {
                TWhereInfo result = new TWhereInfo();
                if (where != null)
                    result.AddQryInfo(where);
                for (int i = 0; i < rela.ChildColumns.Length; i++)
                {
                    List<object> values = new List<object>();
                    foreach (DataRow row in rela.ParentTable.Rows)
                        if (row.RowState != DataRowState.Deleted)
                            values.Add(row[rela.ParentColumns[i]]);
                    result.AndField(rela.ChildColumns[i].ColumnName, TWhereOperator.In, values);
                }
                where = result;
            }
            return where;
        }

        /// <summary>分页游标: 排序字段, 取下一页时带上已取最后一条的值</summary>
        private TOrderByInfo GetSortInfo(TRecordPageInfo page)
        {
            // Only paged fetches with sort fields get an order. For example, "Code, Date desc"
            // gives Code ascending and Date descending; any word after a name other than desc
            // means ascending.
            if (string.IsNullOrEmpty(SortFields) || page.Count <= 0)
                return null;
            TOrderByInfo info = new TOrderByInfo();
            foreach (string s in SortFields.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = s.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                info.Add(parts[0], parts.Length > 1 && string.Equals(parts[1], "desc", StringComparison.OrdinalIgnoreCase));
            }
            if (page.PageKind == TPageKind.Next)
            {
                // The last current row in SortFields order gives each sort item its value, so the
                // fetch can continue after it; a sort field that is not a column gets null.
                DataRow[] rows = Select(null, SortFields, DataViewRowState.CurrentRows);
                DataRow last = rows.Length == 0 ? null : rows[rows.Length - 1];
                foreach (TOrderByItem item in info)
                    item.FieldValue = last != null && Columns.Contains(item.FieldName) ? last[item.FieldName] : null;
            }
            return info;
        }

        /// <summary>
        /// 按输入文本查找记录的条件: 指定字段时, 文字字段以该文本开头、其它字段等于文本解析出的值;
        /// 未指定字段时在可查找(或标题)的文字字段中任一以该文本开头。
        /// </summary>
        public TWhereInfo GetRecordSeekWhere(TWhereInfo condition, MDField field, string value)
        {
            TWhereInfo where = new TWhereInfo();
            if (condition != null && !condition.IsEmpty())
                where.AddQryInfo(condition);
            // An empty text adds nothing beyond the given condition.
            if (string.IsNullOrEmpty(value))
                return where;
            if (field != null)
            {
                if (field.DataType == typeof(string))
                    where.AddField(field.ColumnName, TWhereOperator.Start, value);
                else
                {
                    object v = null;
                    // A non-text field tries its own query parsing first and falls back to
                    // converting the text to the field's type.
                    if (!field.ParseQueryValue(value, ref v))
                        v = TConvert.StrToValue(value, field.DataType);
                    where.AddField(field.ColumnName, TWhereOperator.Equal, v);
                }
                return where;
            }
            // The per-field tests go into one nested group joined to the condition by And, with
            // the tests inside it joined by Or. Any searchable or title text field that matches
            // therefore selects the record.
            TWhereInfo any = where.AddQryInfo(TWhereItemOperator.And);
            foreach (MDField f in Fields)
            {
                if (f.DataType == typeof(string) && f.TDefine != null && (f.TDefine.IsSearchField || f.TDefine.IsTitleField))
                    any.AddField(TWhereItemOperator.Or, f.ColumnName, TWhereOperator.Start, value);
            }
            return where;
        }

        /// <summary>通知绑定的界面数据已改变</summary>
        public void NotifyChanged()
        {
            // The bindings are reset without a metadata change, and DataChanged carries no field.
            if (FDefaultSource != null)
                FDefaultSource.ResetBindings(false);
            if (DataChanged != null)
                DataChanged(this, new TDataChangedArgs(null));
        }

        /// <summary>按条件在本表(不足时从服务端)查找字段等于指定值的记录</summary>
        public DataView RecordSeek(TWhereInfo condition, string fieldName, object value)
        {
            TWhereInfo where = new TWhereInfo();
            if (condition != null && !condition.IsEmpty())
                where.AddQryInfo(condition);
            where.AndField(fieldName, TWhereOperator.Equal, value);
            DataView view = new DataView(this, where.GetWhere(DBDependRecordSource.FilterRecordSource), null, DataViewRowState.CurrentRows);
            // When the loaded rows hold no match, a non-memory table with an entity fetches
            // matching rows from the server, merges them and filters again. The view may still be
            // empty.
            if (view.Count == 0 && !IsMemoryTable && Entity != null)
            {
                FetchData(SelectFields, where, true);
                view = new DataView(this, where.GetWhere(DBDependRecordSource.FilterRecordSource), null, DataViewRowState.CurrentRows);
            }
            return view;
        }
        #endregion

        #region 合并
        public void MergeData(DataTable data)
        {
            MergeData(data, false);
        }

        /// <summary>
        /// 按主键把 data 的记录合并到本表, 保留来源记录的状态(新增/修改/删除/未变);
        /// preserveChanges 为真时不覆盖本表已修改的记录。合并期间不引发字段与记录事件,
        /// 绑定的记录位置在合并完后才变 (合并中的新记录尚未接受修改)。
        /// </summary>
        public void MergeData(DataTable data, bool preserveChanges)
        {
            if (data == null)
                return;
            TMergingDataArgs e = new TMergingDataArgs(data);
            if (MergingData != null)
                MergingData(this, e);
            // The flag is restored rather than cleared, because MergeDelta calls this with
            // FMerging already raised. BeginLoadData turns off notifications, index maintenance
            // and constraints until EndLoadData.
            bool old = FMerging;
            FMerging = true;
            BeginLoadData();
            try
            {
                foreach (DataRow src in data.Rows)
                    MergeRow(src, preserveChanges);
            }
            finally
            {
                EndLoadData();
                FMerging = old;
            }
            if (MergedData != null)
                MergedData(this, e);
        }

        private void MergeRow(DataRow src, bool preserveChanges)
        {
            // Deleted source rows only have original values, so their key values are read from
            // that version.
            DataRowVersion version = src.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current;
            DataRow dst = null;
            // A source row that lacks any key column is skipped. Without a primary key no existing
            // row is found, so every source row is loaded as new.
            if (PrimaryKey.Length > 0)
            {
                object[] key = new object[PrimaryKey.Length];
                for (int i = 0; i < key.Length; i++)
                {
                    if (!src.Table.Columns.Contains(PrimaryKey[i].ColumnName))
                        return;
                    key[i] = src[PrimaryKey[i].ColumnName, version];
                }
                dst = Rows.Find(key);
            }
            if (src.RowState == DataRowState.Deleted)
            {
                // A deleted source row deletes the matching row; if there is none, nothing
                // happens.
                if (dst != null)
                    dst.Delete();
                return;
            }
            // preserveChanges leaves local added, modified or deleted rows untouched.
            if (dst != null && preserveChanges && dst.RowState != DataRowState.Unchanged)
                return;
            if (src.RowState == DataRowState.Modified && src.HasVersion(DataRowVersion.Original))
            {
                // Loading the original values with OverwriteChanges makes dst unchanged, holding
                // the source's originals. Assigning the current values then leaves it modified,
                // with the same two versions as the source.
                dst = LoadDataRow(GetValues(src, DataRowVersion.Original), LoadOption.OverwriteChanges);
                dst.ItemArray = GetValues(src, DataRowVersion.Current);
            }
            else
                dst = LoadDataRow(GetValues(src, DataRowVersion.Current), src.RowState == DataRowState.Unchanged ? LoadOption.OverwriteChanges : LoadOption.Upsert);
            if (src.HasErrors)
                dst.RowError = src.RowError;
        }

        /// <summary>按本表列的顺序取出来源记录的值, 来源没有的列为 null(保留原值)</summary>
        private object[] GetValues(DataRow src, DataRowVersion version)
        {
            object[] values = new object[Columns.Count];
            for (int i = 0; i < values.Length; i++)
            {
                DataColumn col = Columns[i];
                int j = src.Table.Columns.IndexOf(col.ColumnName);
                // Read-only and computed (Expression) columns are left out, since DataTable
                // refuses writes to the first and computes the second itself.
                if (j >= 0 && !col.ReadOnly && col.Expression.Length == 0)
                    values[i] = src[j, version];
            }
            return values;
        }

        /// <summary>
        /// 合并提交后服务端返回的刷新数据: 本表新增记录的临时(负)主键按顺序换成服务端分配的主键
        /// (明细外键随之更新), 再覆盖合并; 服务端刷新过的新记录以修改状态返回, 原值即临时主键, 合并时按原值找到本表记录。
        /// </summary>
        public void MergeDelta(DataSet refreshData)
        {
            // Only the part of the refresh data named like this table is used.
            DataTable data = refreshData == null || !refreshData.Tables.Contains(TableName) ? null : refreshData.Tables[TableName];
            // a table without a key (as an option table's one row) finds none of its rows in the data: merged, they would be added again
            if (data == null || PrimaryKey.Length == 0)
                return;
            if (PrimaryKey.Length == 1 && data.Columns.Contains(PrimaryKey[0].ColumnName))
            {
                DataColumn key = PrimaryKey[0];
                List<long> newKeys = new List<long>();
                foreach (DataRow src in data.Rows)
                {
                    // Candidates are result rows that are neither deleted nor modified and whose
                    // key is not yet in the table. They are sorted ascending and handed out in
                    // turn.
                    if (src.RowState != DataRowState.Deleted && src.RowState != DataRowState.Modified && Rows.Find(src[key.ColumnName]) == null)
                        newKeys.Add(TConvert.ToLong(src[key.ColumnName]));
                }
                newKeys.Sort();
                int n = 0;
                bool old = FMerging;
                FMerging = true;
                try
                {
                    foreach (DataRow row in Select(null, null, DataViewRowState.Added))
                    {
                        // Example: local added rows -1 and -2 with server keys 501 and 500. Sorted
                        // to 500 and 501, the first added row Select returns gets 500 and the next
                        // gets 501. Rows already holding a non-negative key, and added rows beyond
                        // the number of keys, keep theirs.
                        if (n >= newKeys.Count || TConvert.ToLong(row[key]) >= 0)
                            continue;
                        object oldKey = row[key];
                        row[key] = Convert.ChangeType(newKeys[n++], key.DataType);
                        foreach (DataRelation rela in ChildRelations)
                        {
                            // Only single-column relations on this key are followed here. A
                            // relation with a foreign key constraint is skipped, leaving its child
                            // rows to the constraint's update rule.
                            if (rela.ParentColumns.Length != 1 || rela.ParentColumns[0] != key || rela.ChildKeyConstraint != null)
                                continue;
                            foreach (DataRow child in rela.ChildTable.Select(null, null, DataViewRowState.CurrentRows))
                            {
                                if (TUtility.Equal(child[rela.ChildColumns[0]], oldKey))
                                    child[rela.ChildColumns[0]] = row[key];
                            }
                        }
                    }
                }
                finally
                {
                    FMerging = old;
                }
            }
            // After renumbering, the merge finds each added row under its new key.
            MergeData(data, false);
        }

        /// <summary>读入保存的数据(保留记录状态)</summary>
        public void ReadData(DataTable data)
        {
            MergeData(data, false);
        }
        #endregion

        #region 列/行事件
        protected override void OnColumnChanging(DataColumnChangeEventArgs e)
        {
            MDField field = e.Column as MDField;
            // Mono's bindings write the value an editor shows back into its row also when unchanged (.NET's only a changed one):
            // a value set to what the row holds is no change to trigger on
            bool same = field != null && e.Row.RowState != DataRowState.Detached && e.Row.HasVersion(DataRowVersion.Default)
                && TBindSource.IsSameValue(field, e.Row[field], e.ProposedValue);
            // A value equal to the stored one raises no Changing. A cancelled change restores the
            // stored value, or DBNull for a row without a current version. A handler may also
            // replace the proposed value, with null meaning DBNull.
            if (!FMerging && field != null && !field.IsTrigDisabled)
            {
                if (!same)
                {
                    TFieldChangeArgs args = new TFieldChangeArgs(e.Row, field, e.ProposedValue);
                    field.RaiseChanging(args);
                    if (args.Cancel)
                        e.ProposedValue = e.Row.HasVersion(DataRowVersion.Default) ? e.Row[field] : DBNull.Value;
                    else
                        e.ProposedValue = args.ProposedValue == null ? DBNull.Value : args.ProposedValue;
                }
                // a value taken into the row, or typed back equal to it after a refusal, leaves no error of the refusal
                if (e.Row.GetColumnError(field).Length > 0)
                    e.Row.SetColumnError(field, string.Empty);
            }
            // Stored for OnColumnChanged, which runs right after the base class accepts the value.
            FSameValue = same;
            base.OnColumnChanging(e);
        }

        protected override void OnColumnChanged(DataColumnChangeEventArgs e)
        {
            base.OnColumnChanged(e);
            MDField field = e.Column as MDField;
            if (FMerging || field == null)
                return;
            // DataChanged is raised even when triggers are disabled or the value did not change;
            // only merges and non-MDField columns stay silent.
            if (!field.IsTrigDisabled && !FSameValue)
                field.RaiseChanged(new TFieldChangeArgs(e.Row, field, e.ProposedValue));
            if (DataChanged != null)
                DataChanged(this, new TDataChangedArgs(field));
        }

        protected override void OnRowChanging(DataRowChangeEventArgs e)
        {
            // Only additions and changes are checked. Changes always get the required-field check;
            // additions get it only for the bind source's current row. A non-warning error from a
            // Posting handler goes to TUtility.TrigFalse before the base event runs.
            if (!FMerging && (e.Action == DataRowAction.Add || e.Action == DataRowAction.Change))
            {
                // a row added by code (not the one the bind source posts) is filled in afterwards
                if (FDefaultSource != null && (e.Action == DataRowAction.Change || FDefaultSource.Row == e.Row))
                    CheckRequired(e.Row);
                TDataRowChangeArgs args = new TDataRowChangeArgs(e.Row, e.Action);
                if (Posting != null)
                {
                    // the Posting handlers set values of the row being posted (they go into the record that is committed), which
                    // DataRow refuses while DataTable raises RowChanging
                    bool changing = (bool)RowChangingFlag.GetValue(e.Row);
                    RowChangingFlag.SetValue(e.Row, false);
                    try
                    {
                        Posting(this, args);
                    }
                    finally
                    {
                        RowChangingFlag.SetValue(e.Row, changing);
                    }
                }
                if (!string.IsNullOrEmpty(args.Error) && !args.IsWarn)
                    TUtility.TrigFalse(args.Error);
            }
            base.OnRowChanging(e);
        }

        /// <summary>必填字段为空时记录错误</summary>
        private void CheckRequired(DataRow row)
        {
            foreach (MDField f in Fields)
            {
                // Only fields that are non-nullable, visible and updatable are checked, and each
                // empty one gets its own error on the row.
                if (!f.Nullable && f.Visible && f.Updatable && f.IsNull(row))
                    f.RaiseError(row, string.Format("{0}不能为空", f.Caption));
            }
        }

        protected override void OnRowChanged(DataRowChangeEventArgs e)
        {
            base.OnRowChanged(e);
            if (FMerging)
                return;
            if (e.Action == DataRowAction.Add || e.Action == DataRowAction.Change)
            {
                // After a posted addition or change the master may be marked modified; a rollback
                // raises Rollbacked instead.
                MarkMasterModified(e.Row);
                if (Posted != null)
                    Posted(this, new TDataRowChangeArgs(e.Row, e.Action));
            }
            else if (e.Action == DataRowAction.Rollback && Rollbacked != null)
                Rollbacked(this, new TDataRowChangeArgs(e.Row, e.Action));
        }

        protected override void OnRowDeleting(DataRowChangeEventArgs e)
        {
            if (!FMerging && Deleting != null)
            {
                TDataRowChangeArgs args = new TDataRowChangeArgs(e.Row, e.Action);
                Deleting(this, args);
                // Same error rule as Posting: an error marked as a warning lets the deletion go
                // on.
                if (!string.IsNullOrEmpty(args.Error) && !args.IsWarn)
                    TUtility.TrigFalse(args.Error);
            }
            base.OnRowDeleting(e);
        }

        protected override void OnRowDeleted(DataRowChangeEventArgs e)
        {
            base.OnRowDeleted(e);
            if (FMerging)
                return;
            // This runs after the row is deleted, which is why MarkMasterModified looks up the
            // parent through original values.
            MarkMasterModified(e.Row);
            if (Deleted != null)
                Deleted(this, new TDataRowChangeArgs(e.Row, e.Action));
        }

        private void MarkMasterModified(DataRow row)
        {
            DataRelation rela = Relation;
            if (!AutoMasterEdit || rela == null)
                return;
            DataRow parent = row.RowState == DataRowState.Deleted ? row.GetParentRow(rela, DataRowVersion.Original) : row.GetParentRow(rela);
            // Only an unchanged master is marked, since SetModified applies only to unchanged
            // rows; an added or modified master already carries changes.
            if (parent != null && parent.RowState == DataRowState.Unchanged)
                parent.SetModified();
        }
        #endregion

        #region 绑定
        /// <summary>是否可以新增记录: the table allows new rows and no BindAdding handler cancels</summary>
        public bool CheckAdding(bool raiseError)
        {
            TAddNewArgs e = new TAddNewArgs();
            // No handler runs when the table itself forbids new rows; false is then returned
            // without an error.
            if (AllowNew)
                RaiseBindAdding(e, true);
            if (e.Cancel && raiseError && !string.IsNullOrEmpty(e.Error))
                TUtility.TrigFalse(e.Error);
            return AllowNew && !e.Cancel;
        }

        internal void RaiseBindAdding(TAddNewArgs e, bool isUsr)
        {
            // The user variant runs first, and BindAdding runs only if it did not cancel.
            if (isUsr && BindUsrAdding != null)
                BindUsrAdding(this, e);
            if (!e.Cancel && BindAdding != null)
                BindAdding(this, e);
        }

        internal void RaiseBindNewRow(TRowArgs e)
        {
            if (BindNewRow != null)
                BindNewRow(this, e);
        }

        internal void RaiseBindCanceling(TRowArgs e)
        {
            if (BindCanceling != null)
                BindCanceling(this, e);
        }

        internal void RaiseBindCanceled(TRowArgs e)
        {
            if (BindCanceled != null)
                BindCanceled(this, e);
        }

        internal void RaiseBindDeleting(TRowEditArgs e)
        {
            if (BindDeleting != null)
                BindDeleting(this, e);
        }

        internal void RaiseBindEditing(TRowEditArgs e)
        {
            if (BindEditing != null)
                BindEditing(this, e);
        }

        /// <summary>登记(bind 为真)或注销绑定到本表的控件</summary>
        public void DoDataBind(bool bind, Control control)
        {
            if (bind)
            {
                // A control is registered once, but DataBinded is raised on every bind call.
                if (!FBindControls.Contains(control))
                    FBindControls.Add(control);
                if (DataBinded != null)
                    DataBinded(this, new TDataBindArgs(control));
            }
            else
            {
                FBindControls.Remove(control);
                if (UnDataBinded != null)
                    UnDataBinded(this, new TDataBindArgs(control));
            }
        }

        public Control GetBindControl(Type controlType)
        {
            foreach (Control control in FBindControls)
            {
                // Returns the first registered control of that type or a type derived from it.
                if (controlType.IsInstanceOfType(control))
                    return control;
            }
            return null;
        }

        public void DoEndEdit(bool isUsr)
        {
            if (FDefaultSource != null)
            {
                // the user's save checks a row added by code also when nothing was typed into it (it was never posted)
                DataRow current = FDefaultSource.Row;
                if (isUsr && current != null && current.RowState == DataRowState.Added && !FDefaultSource.IsEdit())
                    CheckRequired(current);
                FDefaultSource.EndEdit(isUsr);
            }
            // After the bound source, pending edits made in code on other rows are committed too;
            // deleted rows are skipped.
            foreach (DataRow row in Rows)
            {
                if (row.RowState != DataRowState.Deleted && row.HasVersion(DataRowVersion.Proposed))
                    row.EndEdit();
            }
        }

        public void DoCancelEdit()
        {
            if (FDefaultSource != null)
                FDefaultSource.CancelEdit();
            // Same sweep as DoEndEdit, but it discards the pending values instead.
            foreach (DataRow row in Rows)
            {
                if (row.RowState != DataRowState.Deleted && row.HasVersion(DataRowVersion.Proposed))
                    row.CancelEdit();
            }
        }
        #endregion

        #region 更新事件
        protected internal void RaisePreApplyUpdating(EntityUpdateContext e)
        {
            if (PreApplyUpdating != null)
                PreApplyUpdating(this, e);
        }

        protected internal void RaiseApplyUpdating(EntityUpdateContext e)
        {
            if (ApplyUpdating != null)
                ApplyUpdating(this, e);
        }

        protected internal void RaiseApplyUpdated(EntityUpdateContext e)
        {
            if (ApplyUpdated != null)
                ApplyUpdated(this, e);
        }

        protected internal void RaisePostApplyUpdated(EntityUpdateContext e)
        {
            if (PostApplyUpdated != null)
                PostApplyUpdated(this, e);
        }
        #endregion

        #region 插件
        public PluginSocket<MDTable> Plugins
        {
            get
            {
                // Created on first access. DeactivatePlugins drops it, so the next access starts
                // with an empty socket.
                if (FPlugins == null)
                    FPlugins = new PluginSocket<MDTable>(this);
                return FPlugins;
            }
        }

        public void OnLoad()
        {
            BuildPlugins();
        }

        /// <summary>建立插件: 表及其祖先、接口表的插件, 再建立字段的插件</summary>
        public void BuildPlugins()
        {
            if (FTDefine == null)
                return;
            // Example: table C with ancestor B, whose ancestor is A, builds A's plugins, then B's,
            // then C's, so base definitions come first. Field plugins load next, and interface
            // tables' plugins last.
            List<TableDefine> fathers = new List<TableDefine>();
            for (TableDefine t = FTDefine; t != null; t = t.Ancestor)
                fathers.Add(t);
            for (int i = fathers.Count - 1; i >= 0; i--)
                PluginSocket<MDTable>.Build(this, fathers[i], ref FPlugins, true);
            foreach (MDField f in Fields)
                f.OnLoad();
            foreach (TableInterfaceDefine ifD in FTDefine.Interfaces)
                PluginSocket<MDTable>.Build(this, ifD.FromTable, ref FPlugins, true);
        }

        public void ActivatePlugins()
        {
            // Table plugins activate before field plugins; DeactivatePlugins works in the reverse
            // order.
            if (FPlugins != null)
                FPlugins.Activate();
            foreach (MDField f in Fields)
                f.ActivatePlugins();
        }

        public void DeactivatePlugins()
        {
            foreach (MDField f in Fields)
                f.DeactivatePlugins();
            if (FPlugins != null)
            {
                // The socket is disposed and forgotten so that the Plugins getter can build a new
                // one.
                FPlugins.Dispose();
                FPlugins = null;
            }
        }

        public void AddPlugin(int SeqNo, IPlugin<MDTable> instance)
        {
            Plugins.AddNew(SeqNo, instance, PluginSocketReplaceCode.Append);
        }

        public void AddPlugin(int SeqNo, IPlugin<MDTable> instance, PluginSocketReplaceCode AppendCode)
        {
            Plugins.AddNew(SeqNo, instance, AppendCode);
        }

        public object AsType(Type aType, bool NeedExists)
        {
            return PluginSocket<MDTable>.AsType(this, aType, NeedExists);
        }
        #endregion

        public override string ToString()
        {
            // For example, title "Order" for table "T1" gives "Order(T1)"; without a definition,
            // the table name shows twice.
            return string.Format("{0}({1})", Text, TableName);
        }
    }
}
