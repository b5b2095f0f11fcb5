/*
 * Provides a DataColumn that carries a field definition from the entity model and adds editing
 * rules, formatting and lookup hooks. Reading and writing values goes through the current row of
 * the owning MDTable's DefaultSource, or through an explicit row. Conversion between stored and
 * displayed values runs the lazily built formatter first and then the FieldValueFormating or
 * FieldValueParsing event, so handlers see and can change the formatter's result. Seek, QrySeek
 * and Relation try their events first and fall back to the static Extender. Plugins are built from
 * the field's atom type and its ancestors, and are released when the column is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 客户端字段: 一个由字段定义生成的 DataColumn。值改变经 MDTable 的列事件引发 Changing/Changed,
    /// 显示与输入经字段格式器(FieldFormatter)及 FieldValueFormating/FieldValueParsing 事件转换。
    /// </summary>
    [ToolboxItem(false)]
    public class MDField : DataColumn, ISupportPlugin<MDField>, IExtendAsType
    {
        /// <summary>字段的界面扩展(查找、关联), 由界面层注册</summary>
        public static IFieldExtender Extender;

        private EntityFieldDefine FDefine;
        private FieldDefine FTDefine;
        private IFieldFormatter FFormatter;
        /// <summary>
        /// Set once the lazy build has been tried, so a field without a formatter does not retry
        /// the build on every access.
        /// </summary>
        private bool FFormatterBuilt;
        private bool FUpdatable = true;
        private bool FNullable = true;
        private bool FRaiseLookup = true;
        /// <summary>
        /// Counts nested AssignNoTrig calls. Events are suppressed while it is above zero.
        /// </summary>
        private int FNoTrigLevel;
        private TQuickNameMaps FQueryValues;
        [NonSerialized]
        protected PluginSocket<MDField> FPlugins;

        public event EventHandler<TFieldChangeArgs> Changing;
        public event EventHandler<TFieldChangeArgs> Changed;
        public event EventHandler<TFieldBindChangeArgs> BindChanging;
        public event EventHandler<TFieldEditArgs> BindEditing;
        public event EventHandler<TFieldSeekArgs> Seeking;
        public event EventHandler<TFieldRelationArgs> Relationing;
        public event EventHandler<TFieldQrySeekArgs> QrySeeking;
        public event EventHandler<FieldFormatValueEventArgs> FieldValueFormating;
        public event EventHandler<FieldParseValueEventArgs> FieldValueParsing;
        public event EventHandler<TDataColorArgs> GettingColor;
        public event EventHandler<TFieldMaskArgs> GettingMask;
        public event EventHandler<TFieldGetQryOperatorsArgs> GettingQryOperators;
        public event EventHandler<TFieldRefConditionArgs> GettingRefCondition;
        public event EventHandler<TFieldRowCopyArgs> RowCoping;
        public event EventHandler UpdatableChanged;
        public event EventHandler OnDisposing;

        public MDField()
        {
        }

        public MDField(string columnName, Type dataType)
            : base(columnName, dataType)
        {
        }

        /// <summary>
        /// The column name and data type come from define.Define, which must be non-null because
        /// the base constructor uses it before SetDefine runs.
        /// </summary>
        public MDField(EntityFieldDefine define)
            : base(define.Define.Field_Name, FieldTypeHelper.DateType(define.Define.FieldType))
        {
            SetDefine(define);
        }

        /// <summary>
        /// Copies caption and flags from the table field definition. A null define, or one without
        /// a table field definition, leaves them unchanged.
        /// </summary>
        internal void SetDefine(EntityFieldDefine define)
        {
            FDefine = define;
            FTDefine = define == null ? null : define.Define;
            if (FTDefine == null)
                return;
            Caption = FTDefine.Title;
            // Both levels must allow updates. For example, a table field that is updatable in an
            // entity field marked read-only gives false.
            FUpdatable = FTDefine.IsUpdatable && define.IsUpdatable;
            FNullable = FTDefine.IsNullable;
        }

        /// <summary>
        /// Copies the source's flags after SetDefine, so the source's current settings replace the
        /// values recomputed from the definition. Events and the formatter are not copied.
        /// </summary>
        internal void AssignFrom(MDField source)
        {
            SetDefine(source.FDefine);
            FUpdatable = source.FUpdatable;
            FNullable = source.FNullable;
            OnlyHelpUpdatable = source.OnlyHelpUpdatable;
            MultilineText = source.MultilineText;
        }

        /// <summary>
        /// Null when the column belongs to a table that is not an MDTable.
        /// </summary>
        public new MDTable Table
        {
            get { return base.Table as MDTable; }
        }

        /// <summary>实体中的字段定义</summary>
        public EntityFieldDefine Define
        {
            get { return FDefine; }
        }

        /// <summary>表字段定义</summary>
        public FieldDefine TDefine
        {
            get { return FTDefine; }
        }

        public bool Visible
        {
            // A field without an entity definition counts as visible.
            get { return FDefine == null || FDefine.IsVisible; }
        }

        public bool DisplayZero
        {
            get { return FTDefine == null || FTDefine.IsDisplayZero; }
        }

        public string KeyFieldName
        {
            get { return FTDefine != null && FTDefine.DependField != null ? FTDefine.DependField.Field_Name : string.Empty; }
        }

        public string LookupFieldName
        {
            get { return FTDefine != null && FTDefine.LookupField != null ? FTDefine.LookupField.Field_Name : string.Empty; }
        }

        public FieldLookupTypeCode LookupType_Code
        {
            get { return FTDefine != null ? FTDefine.LookupType_Code : default(FieldLookupTypeCode); }
        }

        /// <summary>
        /// SetDefine writes FUpdatable directly, so only this setter raises change notices. It does
        /// so only when the value actually changes.
        /// </summary>
        public bool Updatable
        {
            get { return FUpdatable; }
            set
            {
                if (FUpdatable == value)
                    return;
                FUpdatable = value;
                if (UpdatableChanged != null)
                    UpdatableChanged(this, EventArgs.Empty);
                if (Table != null)
                    Table.RaiseFieldUpdatableChanged(this);
            }
        }

        /// <summary>只能通过帮助(查找)修改, 不可直接输入</summary>
        public bool OnlyHelpUpdatable { get; set; }

        public bool Nullable
        {
            get { return FNullable; }
            set { FNullable = value; }
        }

        /// <summary>值改变时是否引发参照带值(Lookup)</summary>
        public bool RaiseLookup
        {
            get { return FRaiseLookup; }
            set { FRaiseLookup = value; }
        }

        public TMultilineCode MultilineText { get; set; }

        public bool CanSeek
        {
            // A field can be looked up when a Seeking handler is attached or when its definition
            // references a table or an enumeration. An ID of 0 means no reference.
            get { return Seeking != null || (FTDefine != null && (FTDefine.RefTable_ID != 0 || FTDefine.Enum_ID != 0)); }
        }

        public bool CanRelation
        {
            get { return Relationing != null || (FTDefine != null && FTDefine.RefTable_ID != 0); }
        }

        public TFieldAlign Align
        {
            // A formatter's alignment wins. Otherwise numeric types align right and all other
            // types align left.
            get { return Formatter != null ? Formatter.Align : (IsNumeric() ? TFieldAlign.Right : TFieldAlign.Left); }
        }

        public IFieldFormatter Formatter
        {
            get
            {
                if (!FFormatterBuilt)
                {
                    FFormatterBuilt = true;
                    FieldFormatterDefine fd = FTDefine == null ? null : FTDefine.FieldFormatter;
                    if (fd != null)
                    {
                        IFieldFormatterBuilder builder = fd.GetBuilder();
                        if (builder != null)
                            FFormatter = builder.Build(this, fd);
                    }
                }
                return FFormatter;
            }
            // Also marks the formatter as built, so assigning null switches formatting off for
            // good. The table is told about the change because Align depends on the formatter.
            set
            {
                FFormatter = value;
                FFormatterBuilt = true;
                if (Table != null)
                    Table.RaiseFieldAlignChanged(this);
            }
        }

        #region 值
        /// <summary>字段在当前记录(表的 DefaultSource 当前行)的值</summary>
        public DataRow Row
        {
            get { return Table == null || Table.DefaultSource == null ? null : Table.DefaultSource.Row; }
        }

        public object Value
        {
            get
            {
                DataRow row = Row;
                // Returns DBNull when there is no current row instead of failing.
                return row == null ? DBNull.Value : this[row];
            }
            set
            {
                DataRow row = Row;
                // Without a current row, TUtility.TrigFalse is called with a message naming the
                // table. The write then goes through EditValue, so a BindChanging handler can
                // change or cancel it.
                if (row == null)
                    TUtility.TrigFalse("{0}没有当前记录", Table);
                EditValue(Table.DefaultSource, row, value);
            }
        }

        public object this[DataRow row]
        {
            // A deleted row has no current version, so its original value is read instead.
            get { return row.RowState == DataRowState.Deleted ? row[this, DataRowVersion.Original] : row[this]; }
            set { row[this] = value == null ? DBNull.Value : value; }
        }

        public object this[DataRow row, DataRowVersion version]
        {
            get { return row[this, version]; }
        }

        public bool IsNull(DataRow row)
        {
            // A missing row counts as null.
            return row == null || TConvert.IsAsNull(this[row]);
        }

        public bool IsNull()
        {
            return IsNull(Row);
        }

        public int AsInt(DataRow row)
        {
            return TConvert.ToInt(this[row]);
        }

        public string AsString(DataRow row)
        {
            return TConvert.ToString(this[row]);
        }

        /// <summary>
        /// Runs the same formatter and event pipeline used for display. If nothing applies, it
        /// falls back to the plain string of the value.
        /// </summary>
        public string AsText(DataRow row)
        {
            object value = this[row];
            FieldFormatValueEventArgs e = new FieldFormatValueEventArgs(Table, value, typeof(string), row);
            FormatValue(e);
            return e.Applied ? TConvert.ToString(e.DisplayValue) : TConvert.ToString(value);
        }

        public bool IsNumeric()
        {
            Type t = DataType;
            return t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte) || t == typeof(sbyte)
                || t == typeof(decimal) || t == typeof(double) || t == typeof(float);
        }

        /// <summary>清除当前记录的值</summary>
        public void Clear()
        {
            if (Row != null)
                Value = DBNull.Value;
        }

        /// <summary>赋值但不引发 Changing/Changed</summary>
        public void AssignNoTrig(DataRow row, object value)
        {
            // A counter rather than a flag, so nested calls only re-enable events when the
            // outermost call ends, even after an exception.
            FNoTrigLevel++;
            try
            {
                this[row] = value;
            }
            finally
            {
                FNoTrigLevel--;
            }
        }

        /// <summary>赋值并引发事件, 但不带出参照值</summary>
        public void AssignNoLookup(DataRow row, object value)
        {
            // Restores the previous flag rather than true, so a nested call inside code that had
            // lookup off keeps it off.
            bool old = FRaiseLookup;
            FRaiseLookup = false;
            try
            {
                this[row] = value;
            }
            finally
            {
                FRaiseLookup = old;
            }
        }

        internal bool IsTrigDisabled
        {
            get { return FNoTrigLevel > 0; }
        }

        /// <summary>按界面编辑的方式修改值: 检查可否编辑, 引发 BindChanging, 再赋值</summary>
        public bool EditValue(TBindSource source, DataRow row, object value)
        {
            if (row == null)
                return false;
            TFieldBindChangeArgs e = new TFieldBindChangeArgs(row, value);
            if (BindChanging != null)
                BindChanging(this, e);
            if (e.Cancel)
                return false;
            // Opens an edit on the bound row view first, but only when the source points at this
            // same row and is not already editing, so the change can later be ended or cancelled
            // like a user edit.
            if (source != null && source.Row == row && source.RowView != null && !source.IsEdit())
                source.RowView.BeginEdit();
            this[row] = e.Value;
            return true;
        }

        internal void RaiseChanging(TFieldChangeArgs e)
        {
            if (Changing != null)
                Changing(this, e);
        }

        internal void RaiseChanged(TFieldChangeArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }

        internal void RaiseRowCoping(TFieldRowCopyArgs e)
        {
            if (RowCoping != null)
                RowCoping(this, e);
        }
        #endregion

        #region 错误
        /// <summary>在行上记录字段错误; 表 BlockOnError 时中断</summary>
        public void RaiseError(DataRow row, string msg)
        {
            if (row != null)
                row.SetColumnError(this, msg);
            // The error always stays on the row. The operation is stopped through TrigFalse only
            // when the field has no table or the table blocks on errors.
            if (Table == null || Table.BlockOnError)
                TUtility.TrigFalse(msg);
        }

        /// <summary>记录字段错误并中断当前操作</summary>
        public void TrigFalse(DataRow row, string msg)
        {
            if (row != null)
                row.SetColumnError(this, msg);
            TUtility.TrigFalse(msg);
        }
        #endregion

        #region 编辑检查
        public bool CheckEditing(TBindSource source, DataRow row, bool raiseError)
        {
            string error;
            return CheckEditing(source, row, raiseError, out error);
        }

        /// <summary>
        /// Static rules are checked first: the field needs a table that allows editing, and it must
        /// be updatable and not limited to help-only updates. Row events run only when those rules
        /// pass and a row is given. The table-level BindEditing runs before the field's own
        /// handlers, which run only if the table did not cancel. A handler's own error text is used
        /// when it gives one. Returns true when there is no error.
        /// </summary>
        public bool CheckEditing(TBindSource source, DataRow row, bool raiseError, out string error)
        {
            error = null;
            MDTable table = Table;
            if (table == null || !table.AllowEdit || !Updatable || OnlyHelpUpdatable)
                error = string.Format("字段{0}不能修改", Caption);
            else if (row != null)
            {
                TFieldEditArgs e = new TFieldEditArgs(row, this);
                table.RaiseBindEditing(e);
                if (!e.Cancel && BindEditing != null)
                    BindEditing(this, e);
                if (e.Cancel)
                    error = string.IsNullOrEmpty(e.Error) ? string.Format("字段{0}不能修改", Caption) : e.Error;
            }
            if (error != null && raiseError)
                TUtility.TrigFalse(error);
            return error == null;
        }
        #endregion

        #region 格式
        /// <summary>
        /// The formatter runs first and the event second, so handlers can inspect or override what
        /// the formatter produced.
        /// </summary>
        public void FormatValue(FieldFormatValueEventArgs e)
        {
            if (Formatter != null)
                Formatter.FormatValue(this, e);
            if (FieldValueFormating != null)
                FieldValueFormating(this, e);
        }

        public bool FormatValue(object sender, DataRow row, ref object displayValue, object value)
        {
            FieldFormatValueEventArgs e = new FieldFormatValueEventArgs(sender, value, typeof(string), row);
            FormatValue(e);
            // When nothing applies, displayValue keeps the caller's value.
            if (e.Applied)
                displayValue = e.DisplayValue;
            return e.Applied;
        }

        public void ParseValue(FieldParseValueEventArgs e)
        {
            if (Formatter != null)
                Formatter.ParseValue(this, e);
            if (FieldValueParsing != null)
                FieldValueParsing(this, e);
        }

        public bool ParseValue(object sender, DataRow row, Type desiredType, ref object value)
        {
            FieldParseValueEventArgs e = new FieldParseValueEventArgs(sender, value, desiredType, row);
            ParseValue(e);
            if (e.Applied)
                value = e.Value;
            return e.Applied;
        }

        /// <summary>把查询文本解析成字段值</summary>
        public bool ParseQueryValue(string text, ref object value)
        {
            FieldParseValueEventArgs e = new FieldParseValueEventArgs(null, text, typeof(string), null);
            ParseValue(e);
            if (e.Applied)
                value = e.Value;
            return e.Applied;
        }

        /// <summary>查询时可用的 @名称 与值的对照</summary>
        public TQuickNameMaps GetQueryValues()
        {
            if (FQueryValues == null)
                FQueryValues = new TQuickNameMaps();
            return FQueryValues;
        }

        /// <summary>
        /// Handlers change the passed list in place, and the same list object is returned.
        /// </summary>
        public List<TWhereOperator> GetQryOperators(List<TWhereOperator> operators)
        {
            if (GettingQryOperators != null)
                GettingQryOperators(this, new TFieldGetQryOperatorsArgs(operators));
            return operators;
        }

        /// <summary>
        /// Handlers start from the caller's colors. The caller's colors change only when a handler
        /// marks the result as applied.
        /// </summary>
        public bool GetColor(DataRow row, ref System.Drawing.Color foreColor, ref System.Drawing.Color backColor)
        {
            TDataColorArgs e = new TDataColorArgs(row);
            e.ForeColor = foreColor;
            e.BackColor = backColor;
            if (GettingColor != null)
                GettingColor(this, e);
            if (e.Applied)
            {
                foreColor = e.ForeColor;
                backColor = e.BackColor;
            }
            return e.Applied;
        }

        public void GetMask(DataRow row, LsMask mask)
        {
            if (GettingMask != null)
                GettingMask(this, new TFieldMaskArgs(row, mask));
        }
        #endregion

        #region 查找与关联
        /// <summary>参照(查找)时的过滤条件: 字段定义的 RefWhere 加上 GettingRefCondition 事件给出的条件</summary>
        public TWhereInfo GetRefCondition(DataRow row, bool isSeek)
        {
            TWhereInfo where = null;
            if (FTDefine != null && !string.IsNullOrEmpty(FTDefine.RefWhere))
            {
                where = new TWhereInfo();
                where.AddSql(row == null ? FTDefine.RefWhere : MDSqlStringTranslator.Current.TranslateToSqlValue(FTDefine.RefTable, row, FTDefine.RefWhere));
            }
            TFieldRefConditionArgs e = new TFieldRefConditionArgs(row, isSeek, where);
            if (GettingRefCondition != null)
                GettingRefCondition(this, e);
            return e.Condition;
        }

        /// <summary>
        /// Uses the source's row, or the field's current row when no source is given.
        /// </summary>
        public bool Seek(object sender, TBindSource source)
        {
            return Seek(sender, source, source == null ? Row : source.Row);
        }

        public bool Seek(object sender, TBindSource source, DataRow row)
        {
            TFieldSeekArgs e = new TFieldSeekArgs(sender, source, row);
            if (Seeking != null)
                Seeking(this, e);
            if (!e.IsDone && Extender != null)
                e.IsDone = Extender.Seek(sender, this, source, row);
            return e.IsDone;
        }

        public bool QrySeek(object sender, ref object value)
        {
            TFieldQrySeekArgs e = new TFieldQrySeekArgs(sender, value);
            if (QrySeeking != null)
                QrySeeking(this, e);
            object result;
            // The Extender is asked only when no handler finished. value is updated only when
            // either of them finished.
            if (!e.IsDone && Extender != null && Extender.QrySeek(sender, this, out result))
            {
                e.Value = result;
                e.IsDone = true;
            }
            if (e.IsDone)
                value = e.Value;
            return e.IsDone;
        }

        public bool QuickSeek(Control sender, TBindSource source, DataRow row)
        {
            return Extender != null && Extender.QuickSeek(sender, this, source, row);
        }

        public void CloseQuickSeek()
        {
            if (Extender != null)
                Extender.CloseQuickSeek();
        }

        public bool Relation(object sender, DataRow row)
        {
            TFieldRelationArgs e = new TFieldRelationArgs(sender, row);
            if (Relationing != null)
                Relationing(this, e);
            if (!e.IsDone && Extender != null)
                e.IsDone = Extender.Relation(sender, this, row);
            return e.IsDone;
        }
        #endregion

        #region 插件
        public PluginSocket<MDField> Plugins
        {
            get
            {
                if (FPlugins == null)
                    FPlugins = new PluginSocket<MDField>(this);
                return FPlugins;
            }
        }

        public void OnLoad()
        {
            BuildPlugins();
        }

        /// <summary>按字段的原子类型及其祖先建立插件</summary>
        public void BuildPlugins()
        {
            if (FTDefine == null)
                return;
            List<AtomDefine> ancestors = FTDefine.Atom.GetAncestorList();
            for (int i = ancestors.Count - 1; i >= 0; i--)
                PluginSocket<MDField>.Build(this, ancestors[i], ref FPlugins, true);
        }

        public void ActivatePlugins()
        {
            if (FPlugins != null)
                FPlugins.Activate();
        }

        /// <summary>
        /// Disposes and drops the socket, so a later read of Plugins creates a new, empty one.
        /// </summary>
        public void DeactivatePlugins()
        {
            if (FPlugins != null)
            {
                FPlugins.Dispose();
                FPlugins = null;
            }
        }

        public void AddPlugin(int SeqNo, IPlugin<MDField> instance)
        {
            Plugins.AddNew(SeqNo, instance, PluginSocketReplaceCode.Append);
        }

        public void AddPlugin(int SeqNo, IPlugin<MDField> instance, PluginSocketReplaceCode AppendCode)
        {
            Plugins.AddNew(SeqNo, instance, AppendCode);
        }

        public void AddPlugin<T>(int SeqNo, T instance, PluginSocketReplaceCode AppendCode) where T : IPlugin<MDField>
        {
            Plugins.AddNew(SeqNo, instance, AppendCode);
        }

        public object AsType(Type aType, bool NeedExists)
        {
            return PluginSocket<MDField>.AsType(this, aType, NeedExists);
        }
        #endregion

        /// <summary>
        /// OnDisposing is raised before plugins are released, and only for an explicit dispose, so
        /// listeners can still use them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (OnDisposing != null)
                    OnDisposing(this, EventArgs.Empty);
                DeactivatePlugins();
            }
            base.Dispose(disposing);
        }

        public override string ToString()
        {
            // For example, caption "Amount" and column "AMT" give "Amount(AMT)".
            return string.Format("{0}({1})", Caption, ColumnName);
        }
    }
}
