/*
 * Extends BindingSource with row-level helpers for an MDTable. The table is bound either directly
 * or as a detail, through a relation named by DataMember on a master TBindSource. Moves go through
 * the hidden Position, which first raises a PositionChanging event that handlers can cancel. User
 * edits pass through the Usr* members and isUsr overloads, which end pending edits and raise the
 * table's Bind* events before the base operation. FPositionRow and FCurrentRow record the last row
 * reported, so notifications that leave the same row current are dropped. When a new row appears
 * without a move, the currency manager is refreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 界面绑定的数据源: 一个 MDTable(或经主表关系的明细)上的 BindingSource。用户操作(新增、删除、移动、
    /// 排序)经由 Usr*/带 isUsr 参数的方法, 引发所属表的 Bind* 事件与 PositionChanging。
    /// </summary>
    [ToolboxItem(false)]
    public class TBindSource : BindingSource
    {
        private string FUsrSort;
        private TWhereInfo FFilterInfo;
        /// <summary>
        /// Named filter strings; names compare without regard to case, so "Main" and "MAIN" replace
        /// each other.
        /// </summary>
        private readonly Dictionary<string, string> FFilters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Set when MoveNext is asked to go past the last row; cleared by MoveFirst, MovePrevious
        /// and any position change that is passed on.
        /// </summary>
        private bool FEof;
        /// <summary>
        /// The row last passed on by OnPositionChanged, used to drop repeated reports for the same
        /// row.
        /// </summary>
        private DataRow FPositionRow;
        /// <summary>
        /// The row last seen as current by CheckCurrentRow; it stays null until a row first
        /// appears.
        /// </summary>
        private DataRow FCurrentRow;

        public event EventHandler<TPositionChangeArgs> PositionChanging;

        public TBindSource()
        {
        }

        public TBindSource(IContainer container)
            : base(container)
        {
        }

        public DataView DataView
        {
            get { return List as DataView; }
        }

        public MDTable Table
        {
            get
            {
                // A DataView list names its table directly. Otherwise the table is the DataSource
                // itself, or the child table of the master's relation named by DataMember.
                DataView view = DataView;
                if (view != null)
                    return view.Table as MDTable;
                MDTable table = DataSource as MDTable;
                if (table == null && MasterSource != null && MasterSource.Table != null && MasterSource.Table.DataSet != null
                    && MasterSource.Table.DataSet.Relations.Contains(DataMember))
                    table = MasterSource.Table.DataSet.Relations[DataMember].ChildTable as MDTable;
                return table;
            }
        }

        public DataRowView RowView
        {
            // Null when there is no valid current position, such as -1 on an empty list.
            get { return Position >= 0 && Position < Count ? Current as DataRowView : null; }
        }

        public DataRow Row
        {
            get
            {
                DataRowView view = RowView;
                return view == null ? null : view.Row;
            }
        }

        /// <summary>主表的数据源(明细经关系绑定在其上)</summary>
        public TBindSource MasterSource
        {
            get { return DataSource as TBindSource; }
        }

        /// <summary>明细与主表的关系</summary>
        public DataRelation MasterRelation
        {
            get
            {
                MDTable table = Table;
                return MasterSource == null || table == null || table.DataSet == null || !table.DataSet.Relations.Contains(DataMember)
                    ? null : table.DataSet.Relations[DataMember];
            }
        }

        public bool ConfirmDelete { get; set; }

        public string DefaultSort { get; set; }

        /// <summary>用户指定的排序, 空时恢复缺省排序</summary>
        public string UsrSort
        {
            get { return FUsrSort; }
            set
            {
                FUsrSort = value;
                Sort = string.IsNullOrEmpty(value) ? DefaultSort : value;
            }
        }

        public bool Eof
        {
            get { return Count == 0 || FEof; }
        }

        public new int Position
        {
            get { return base.Position; }
            set
            {
                // Setting the current value again does nothing and raises no event.
                if (value == base.Position)
                    return;
                // Handlers get the old position and may set Cancel to keep it.
                TPositionChangeArgs e = new TPositionChangeArgs(base.Position);
                if (PositionChanging != null)
                    PositionChanging(this, e);
                if (!e.Cancel)
                    base.Position = value;
            }
        }

        /// <summary>用户移动记录: 先结束当前编辑</summary>
        public int UsrPosition
        {
            get { return Position; }
            set
            {
                // Clamps the value to the list: with 20 rows, 25 becomes 19 and -3 becomes 0; with
                // no rows, the two clamps leave -1.
                if (value < 0)
                    value = 0;
                if (value >= Count)
                    value = Count - 1;
                if (value == Position)
                    return;
                // The current row's edit is ended as a user action, so a row with errors is
                // reported before the move.
                EndEdit(true);
                Position = value;
            }
        }

        public new void MoveFirst()
        {
            FEof = false;
            Position = 0;
        }

        public new void MoveLast()
        {
            Position = Count - 1;
        }

        public new void MovePrevious()
        {
            FEof = false;
            if (Position > 0)
                Position = Position - 1;
        }

        public new void MoveNext()
        {
            // At the last row, a paged table that is not fully fetched gets its next page. With 20
            // rows at position 19, a fetch that brings the count to 40 moves to position 20.
            if (Position >= Count - 1)
            {
                MDTable table = Table;
                if (table != null && table.IsPage() && !table.PageEof)
                {
                    int pos = Position;
                    table.FetchNext();
                    if (Count - 1 > pos)
                    {
                        Position = pos + 1;
                        return;
                    }
                }
                // No further row exists, so Eof becomes true and the position stays where it is.
                FEof = true;
            }
            else
                Position = Position + 1;
        }

        /// <summary>只在当前记录变了时通知 (Mono 的 CurrencyManager 在列表每次重置时, 如 AcceptChanges, 都报一次位置)</summary>
        protected override void OnPositionChanged(EventArgs e)
        {
            FEof = false;
            DataRow row = Row;
            // Skips a report whose current row is the one already reported, for example after the
            // list is reset.
            if (row != null && row == FPositionRow)
                return;
            FPositionRow = row;
            base.OnPositionChanged(e);
            // Passes true only when no row was current before, so the refresh happens when the
            // first row appears.
            CheckCurrentRow(FCurrentRow == null);
        }

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            base.OnListChanged(e);
            // Any list change may replace the current row without a move, so the current row is
            // checked again.
            if (CurrencyManager != null)
                CheckCurrentRow(true);
            // a value of the current row set by code: Mono's currency manager does not show it in the bound editors, as .NET's does
            if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex == Position && CurrencyManager != null)
                foreach (Binding binding in CurrencyManager.Bindings)
                    binding.ReadValue();
        }

        /// <summary>
        /// Another record at the current place without a move from one record to another (the first rows of an empty list,
        /// the list fetched again): the sources of the details bound through this one are told, so that they show its details.
        /// </summary>
        private void CheckCurrentRow(bool notify)
        {
            DataRow row = Row;
            if (row == FCurrentRow)
                return;
            FCurrentRow = row;
            if (notify && row != null)
                CurrencyManager.Refresh();
        }

        /// <summary>状态栏上显示的记录位置, 如 "3/20"; 分页未取完时加 "+"</summary>
        public string RecordInfo
        {
            get
            {
                MDTable table = Table;
                string more = table != null && table.IsPage() && !table.PageEof ? "+" : string.Empty;
                // With 20 rows at position 2 and more pages to fetch, this gives "3/20+"; an empty
                // list gives "0/0".
                return string.Format("{0}/{1}{2}", Count == 0 ? 0 : Position + 1, Count, more);
            }
        }

        public bool IsEdit()
        {
            DataRowView view = RowView;
            // Mono's binding begins an edit of the current row when bound, and writes back the values it shows when an editor
            // is left (an empty text for a null): an unchanged row with no value changed is not being edited
            return view != null && (view.IsNew || view.IsEdit && (view.Row.RowState != DataRowState.Unchanged || IsValueProposed(view.Row)));
        }

        /// <summary>A row in edit whose proposed values differ from its current ones.</summary>
        internal static bool IsValueProposed(DataRow row)
        {
            if (!row.HasVersion(DataRowVersion.Proposed))
                return false;
            // A row that has a proposed version but no current version, such as a new row, counts
            // as proposed.
            return !row.HasVersion(DataRowVersion.Current) || IsValueChanged(row, DataRowVersion.Current, DataRowVersion.Proposed);
        }

        /// <summary>A row with a value that differs between two of its versions (an empty text is the same text as a null).</summary>
        internal static bool IsValueChanged(DataRow row, DataRowVersion from, DataRowVersion to)
        {
            // Stops at the first column that differs; a table with no columns reports no change.
            foreach (DataColumn column in row.Table.Columns)
            {
                if (!IsSameValue(column, row[column, from], row[column, to]))
                    return true;
            }
            return false;
        }

        /// <summary>Two values of a column that are the same (an empty text is the same text as a null).</summary>
        internal static bool IsSameValue(DataColumn column, object before, object after)
        {
            // Example: DBNull.Value before and "" after in a string column count as the same,
            // since both convert to an empty string. In an int column, 0 and DBNull.Value differ.
            return Equals(before, after) || column.DataType == typeof(string) && Convert.ToString(before) == Convert.ToString(after);
        }

        /// <summary>把当前记录置于编辑状态</summary>
        public void Edit()
        {
            DataRowView view = RowView;
            // New rows and rows already in edit need no check; with no current row, nothing
            // happens.
            if (view == null || view.IsEdit || view.IsNew)
                return;
            MDTable table = Table;
            if (table != null)
            {
                TRowEditArgs e = new TRowEditArgs(view.Row);
                // A handler may cancel the edit; without its own error text, the message is the
                // row title followed by the text saying it cannot be modified.
                table.RaiseBindEditing(e);
                if (e.Cancel)
                    TUtility.TrigFalse(string.IsNullOrEmpty(e.Error) ? string.Format("{0}不能修改", table.GetRowTitle(view.Row)) : e.Error);
            }
            view.BeginEdit();
        }

        #region 新增、删除、结束编辑
        public object AddNew(bool isUsr)
        {
            MDTable table = Table;
            if (table != null)
            {
                TAddNewArgs e = new TAddNewArgs();
                // Adding handlers can cancel the add; their error text is shown only for user
                // actions, and other callers just get null.
                table.RaiseBindAdding(e, isUsr);
                if (e.Cancel)
                {
                    if (isUsr && !string.IsNullOrEmpty(e.Error))
                        TUtility.TrigFalse(e.Error);
                    return null;
                }
            }
            // For a user add, the master's edit and then this source's edit are ended first, so
            // errors pending on either are reported before any row is added.
            if (isUsr && MasterSource != null)
                MasterSource.EndEdit(true);
            if (isUsr)
                EndEdit(true);
            object result = AddNew();
            DataRowView view = result as DataRowView;
            // Once sort or filter apply, the new row may sit at another index. It is therefore
            // found by reference in the view, and the base position is set directly, which raises
            // no PositionChanging.
            int pos = view == null ? -1 : Locate(view.Row);
            if (pos >= 0 && pos != base.Position)
                base.Position = pos;
            // RaiseBindNewRow runs after the move, so handlers are called with the new row already
            // at the current position.
            if (table != null && view != null)
                table.RaiseBindNewRow(new TRowArgs(view.Row));
            return result;
        }

        /// <summary>删除当前记录; isUsr 时按 ConfirmDelete 询问</summary>
        public bool Delete(bool isUsr)
        {
            DataRow row = Row;
            if (row == null)
                return false;
            MDTable table = Table;
            if (table != null)
            {
                TRowEditArgs e = new TRowEditArgs(row);
                table.RaiseBindDeleting(e);
                if (e.Cancel)
                {
                    if (isUsr && !string.IsNullOrEmpty(e.Error))
                        TUtility.TrigFalse(e.Error);
                    return false;
                }
            }
            // Confirmation is asked only for user deletes with ConfirmDelete set; declining
            // returns false and removes nothing.
            if (isUsr && ConfirmDelete && !MessageService.AskQuestion(string.Format("确定删除记录 {0}?", table == null ? string.Empty : table.GetRowTitle(row))))
                return false;
            RemoveCurrent();
            return true;
        }

        /// <summary>结束编辑; isUsr 时有错误的记录不能提交</summary>
        public void EndEdit(bool isUsr)
        {
            DataRow row = Row;
            // Only a user end of a row that is really in edit is checked; the row error and each
            // column error are joined with line breaks into one message.
            if (isUsr && row != null && row.HasErrors && IsEdit())
            {
                string msg = row.RowError;
                foreach (DataColumn col in row.GetColumnsInError())
                    msg = TStringHelper.Merge(msg, row.GetColumnError(col), "\n");
                TUtility.TrigFalse(msg);
            }
            EndEdit();
        }

        public new void CancelEdit()
        {
            DataRow row = Row;
            MDTable table = Table;
            // The row is taken before the cancel, so both events get the same row even when
            // cancelling removes a new row.
            TRowArgs e = row == null ? null : new TRowArgs(row);
            // Canceling is raised only for a row really in edit, while Canceled is raised for any
            // current row.
            if (table != null && e != null && IsEdit())
                table.RaiseBindCanceling(e);
            base.CancelEdit();
            if (table != null && e != null)
                table.RaiseBindCanceled(e);
        }

        /// <summary>复制当前记录为新记录</summary>
        public void CopyRow()
        {
            DataRow src = Row;
            MDTable table = Table;
            if (src == null || table == null)
                return;
            // The source row's edit is ended first. AddNew(true) then raises the adding events,
            // and a cancelled add leaves nothing copied.
            EndEdit(true);
            DataRowView view = AddNew(true) as DataRowView;
            if (view == null)
                return;
            table.CopyRow(src, view.Row);
        }
        #endregion

        #region 定位
        public int Locate(DataRow row)
        {
            DataView view = DataView;
            if (view == null || row == null)
                return -1;
            // A linear search by row reference in view order, returning the row's index or -1.
            for (int i = 0; i < view.Count; i++)
            {
                if (view[i].Row == row)
                    return i;
            }
            return -1;
        }

        /// <summary>按字段(逗号分隔)与值查找第一条记录的位置</summary>
        public int Locate(string fieldNames, params object[] values)
        {
            DataView view = DataView;
            if (view == null)
                return -1;
            string[] fields = TStringHelper.Split(fieldNames, true);
            for (int i = 0; i < view.Count; i++)
            {
                bool found = true;
                // Fields are matched with the values in pairs, and a field without a value is
                // compared with null: "Code,Name" with one value needs Name to equal null.
                for (int j = 0; j < fields.Length && found; j++)
                    found = TUtility.Equal(view[i][fields[j]], j < values.Length ? values[j] : null);
                if (found)
                    return i;
            }
            return -1;
        }

        /// <summary>按主键值查找; keyValues 为单值或 object[]</summary>
        public int LocateKey(object keyValues)
        {
            MDTable table = Table;
            // A table without a primary key, or a null key, gives -1.
            if (table == null || table.PrimaryKey.Length == 0 || keyValues == null)
                return -1;
            // A single key value is wrapped in an array. For key columns Id,Line pass new object[]
            // { 5, 2 }; for one key column, just 5.
            object[] values = keyValues as object[] ?? new object[] { keyValues };
            string[] names = new string[table.PrimaryKey.Length];
            for (int i = 0; i < names.Length; i++)
                names[i] = table.PrimaryKey[i].ColumnName;
            return Locate(string.Join(",", names), values);
        }
        #endregion

        #region 过滤
        /// <summary>查询条件形式的过滤</summary>
        public TWhereInfo FilterInfo
        {
            get { return FFilterInfo; }
            set
            {
                FFilterInfo = value;
                ApplyFilter();
            }
        }

        /// <summary>设置(filter 为空时移除)一个具名的过滤条件, 各条件以 and 合并</summary>
        public void SetFilter(string filterName, string filter)
        {
            if (string.IsNullOrEmpty(filter))
                FFilters.Remove(filterName);
            else
                FFilters[filterName] = filter;
            ApplyFilter();
        }

        private void ApplyFilter()
        {
            // The where text of FilterInfo comes first, then each named filter wrapped in
            // parentheses and merged with " and ". With neither, Filter is set to null.
            string filter = FFilterInfo == null || FFilterInfo.IsEmpty() ? null : FFilterInfo.GetWhere(DBDependRecordSource.FilterRecordSource);
            foreach (string item in FFilters.Values)
                filter = TStringHelper.Merge(filter, "(" + item + ")", " and ");
            Filter = filter;
        }
        #endregion
    }
}
