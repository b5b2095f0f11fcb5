// Part of the stand-in for the DevExpress WinForms controls (not the real suite): the base views. A
// ColumnView reads the rows of the grid's data source (IList / IBindingList / ITypedList through
// PropertyDescriptors), keeps them sorted and grouped, tracks the focused row/column and the selection,
// follows the data source's CurrencyManager and edits cells through the column's repository item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedCell, ShowForFocusedRow, ShowOnlyInEditor }
    public enum SynchronizationMode { None, Full, Visual, Data, Sorting, Columns }

    public class ColumnViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool KeepFocusedRowOnUpdate { get; set; } = true;
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public bool AutoExpandAllGroups { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public EditorShowMode EditorShowMode { get; set; }
    }
    public class ColumnViewOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public GridMultiSelectMode MultiSelectMode { get; set; }
        public bool InvertSelection { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }
    public class ColumnViewOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        bool showFooter, columnAutoWidth = true;
        internal Action Changed; // the view lays itself out again at once
        public bool ShowFooter { get => showFooter; set { if (showFooter == value) return; showFooter = value; Changed?.Invoke(); } }
        public bool ShowGroupedColumns { get; set; }
        public bool ShowDetailButtons { get; set; } = true;
        public bool ColumnAutoWidth { get => columnAutoWidth; set { if (columnAutoWidth == value) return; columnAutoWidth = value; Changed?.Invoke(); } }
        public bool RowAutoHeight { get; set; }
        public bool AllowCellMerge { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public NewItemRowPosition NewItemRowPosition { get; set; }
    }
    public class ColumnViewOptionsNavigation
    {
        public bool AutoMoveRowFocus { get; set; } = true;
        public bool AutoFocusNewRow { get; set; }
        public bool EnterMoveNextColumn { get; set; }
    }
    public class ColumnViewOptionsFilter { public bool UseNewCustomFilterDialog { get; set; } public bool AllowFilterEditor { get; set; } = true; }
    public class ColumnViewOptionsDetail { public bool EnableMasterViewMode { get; set; } = true; }
    public class ColumnViewOptionsMenu { public bool EnableColumnMenu { get; set; } = true; public bool EnableFooterMenu { get; set; } = true; public bool EnableGroupPanelMenu { get; set; } = true; }
    public class ColumnViewOptionsCustomization { public bool AllowChangeBandParent { get; set; } public bool AllowChangeColumnParent { get; set; } public bool AllowSort { get; set; } = true; public bool AllowGroup { get; set; } = true; }
    public class OptionsColumnLayout { public bool StoreAllOptions { get; set; } public bool StoreLayout { get; set; } = true; public bool StoreAppearance { get; set; } public bool RemoveOldColumns { get; set; } = true; }
    public class OptionsLayoutGrid
    {
        public bool StoreVisualOptions { get; set; } = true;
        public bool StoreDataSettings { get; set; } = true;
        public bool StoreAppearance { get; set; }
        public bool StoreAllOptions { get; set; }
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
    }

    /// <summary>The view's link to its list: raises ListChanged after the view took the change in.</summary>
    public class ViewDataController
    {
        public event ListChangedEventHandler ListChanged;
        internal void RaiseListChanged(ListChangedEventArgs e) => ListChanged?.Invoke(this, e);
        public int ListSourceRowCount { get; internal set; }
    }

    public class GridCell
    {
        public GridCell(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
    }

    public abstract class BaseView : Component, ISupportInitialize
    {
        GridControl grid; int updateLock, syncLock;
        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public GridControl GridControl
        {
            get => grid;
            set
            {
                if (grid == value) return;
                var old = grid; grid = value;
                if (old != null && old.ViewCollection.Contains(this)) old.ViewCollection.Remove(this);
                if (grid != null && !grid.ViewCollection.Contains(this)) grid.ViewCollection.Add(this);
                OnGridControlChanged(old);
            }
        }
        protected virtual void OnGridControlChanged(GridControl old) { }
        protected virtual string ViewName => "BaseView";
        internal string ViewNameInternal => ViewName;
        public virtual object DataSource => grid?.DataSource;
        public bool IsLoading => updateLock > 0;
        public bool IsFocusedView => grid != null && grid.MainViewRaw == this;

        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler DoubleClick;
        internal void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
        internal void RaiseKeyUp(KeyEventArgs e) => KeyUp?.Invoke(this, e);
        internal void RaiseKeyPress(KeyPressEventArgs e) => KeyPress?.Invoke(this, e);
        internal void RaiseDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);

        public virtual void BeginUpdate() => updateLock++;
        public virtual void EndUpdate() { if (updateLock > 0) updateLock--; if (updateLock == 0) LayoutChanged(); }
        public void BeginInit() => BeginUpdate();
        public void EndInit() => EndUpdate();
        public void BeginDataUpdate() => BeginUpdate();
        public void EndDataUpdate() => EndDataUpdateCore(false);
        protected virtual void EndDataUpdateCore(bool sortOnly) { if (updateLock > 0) updateLock--; if (updateLock == 0) RefreshData(); }
        public void BeginSynchronization() => syncLock++;
        public void EndSynchronization() { if (syncLock > 0) syncLock--; }
        protected bool CanSynchronized => syncLock == 0 && grid != null && grid.ViewCollection.Count > 1;
        /// <summary>Copies the changed settings to the other views of the grid showing the same level.</summary>
        protected virtual void OnViewPropertiesChanged(SynchronizationMode mode) { }
        public virtual void LayoutChanged() => grid?.InvalidateView(this);
        public virtual void RefreshData() { }
        public void Invalidate() => grid?.InvalidateView(this);
        internal abstract void Attach(GridHost host);
        internal abstract void Detach();

        protected override void Dispose(bool disposing)
        {
            if (disposing && grid != null)
            {
                if (grid.MainViewRaw == this) grid.DetachMainView();
                if (grid.ViewCollection.Contains(this)) grid.ViewCollection.Remove(this);
                grid = null;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>A view with columns over the rows of a list.</summary>
    public abstract class ColumnView : BaseView
    {
        IList list; PropertyDescriptorCollection props; CurrencyManager cm; IBindingList bindingList;
        readonly List<int> rows = new List<int>(); int[] handleOfIndex = new int[0];
        internal readonly List<RowEntry> Display = new List<RowEntry>();
        readonly Dictionary<int, int> visibleIndexOf = new Dictionary<int, int>();
        internal readonly List<GroupEntry> Groups = new List<GroupEntry>();
        readonly Dictionary<string, bool> groupExpanded = new Dictionary<string, bool>();
        readonly HashSet<int> selectedIndexes = new HashSet<int>();
        readonly HashSet<Tuple<int, GridColumn>> selectedCells = new HashSet<Tuple<int, GridColumn>>();
        int focusedRowHandle = GridControl.InvalidRowHandle, sortLock, selectionAnchor = -1, focusLock;
        GridColumn focusedColumn; object editingItem; BaseViewPainter painter;
        internal GridHost Host { get; private set; }
        internal int ColumnsVersion { get; private set; }

        protected ColumnView()
        {
            Columns = CreateColumnCollection();
            SortInfo = new GridColumnSortInfoCollection(this);
            OptionsView.Changed = LayoutChanged;
        }
        protected ColumnView(GridControl grid) : this() { GridControl = grid; }

        protected virtual GridColumnCollection CreateColumnCollection() => new GridColumnCollection(this);
        public GridColumnCollection Columns { get; }
        GridColumnReadOnlyCollection visibleColumns;
        public virtual GridColumnReadOnlyCollection VisibleColumns => visibleColumns ?? (visibleColumns = new GridColumnReadOnlyCollection(this));
        public GridColumnSortInfoCollection SortInfo { get; }
        public System.Collections.ObjectModel.ReadOnlyCollection<GridColumn> SortedColumns => SortInfo.Ordered.Select(s => s.Column).ToList().AsReadOnly();
        public int GroupCount => Columns.Cast<GridColumn>().Count(c => c.GroupIndex >= 0);
        public ViewDataController DataController { get; } = new ViewDataController();
        public ColumnViewOptionsBehavior OptionsBehavior { get; } = new ColumnViewOptionsBehavior();
        public ColumnViewOptionsSelection OptionsSelection { get; } = new ColumnViewOptionsSelection();
        public ColumnViewOptionsView OptionsView { get; } = new ColumnViewOptionsView();
        public ColumnViewOptionsNavigation OptionsNavigation { get; } = new ColumnViewOptionsNavigation();
        public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();
        public ColumnViewOptionsDetail OptionsDetail { get; } = new ColumnViewOptionsDetail();
        public ColumnViewOptionsMenu OptionsMenu { get; } = new ColumnViewOptionsMenu();
        public ColumnViewOptionsCustomization OptionsCustomization { get; } = new ColumnViewOptionsCustomization();
        public OptionsLayoutGrid OptionsLayout { get; } = new OptionsLayoutGrid();
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public BaseEdit ActiveEditor { get; private set; }
        public bool EditingValueModified => ActiveEditor != null && ActiveEditor.IsModified;
        public bool FocusedRowModified { get; private set; }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event CancelEventHandler ShowingEditor;
        internal void RaiseCustomDrawCell(RowCellCustomDrawEventArgs e) => CustomDrawCell?.Invoke(this, e);
        internal readonly Views.Grid.GridViewAppearances AppearanceInternal = new Views.Grid.GridViewAppearances();

        /// <summary>The painter made by the grid's registrator for this view's name (e.g. a derived grid's own painter).</summary>
        internal BaseViewPainter Painter => painter ?? (painter = GridControl?.AvailableViews[ViewName]?.CreatePainter(this) ?? CreateDefaultPainter());
        internal virtual BaseViewPainter CreateDefaultPainter() => new BaseViewPainter(this);

        // ---------------- data -----------------
        internal int ListCount => list?.Count ?? 0;
        public int RowCount => rows.Count;
        public int DataRowCount => rows.Count;

        bool binding;
        internal void BindData()
        {
            if (binding) return;
            binding = true;
            try { BindDataCore(); } finally { binding = false; }
        }
        void BindDataCore()
        {
            if (cm != null) { cm.PositionChanged -= Cm_PositionChanged; }
            if (bindingList != null) bindingList.ListChanged -= List_ListChanged;
            cm = null; bindingList = null; list = null; props = null;
            var grid = GridControl;
            object ds = grid?.DataSource;
            if (ds != null)
            {
                if (grid.BindingContext != null)
                {
                    try { cm = grid.BindingContext[ds, grid.DataMember ?? ""] as CurrencyManager; } catch (ArgumentException) { }
                }
                list = cm?.List ?? ListBindingHelper.GetList(ds, grid.DataMember) as IList;
                props = cm?.GetItemProperties() ?? ListBindingHelper.GetListItemProperties(ds, grid.DataMember, null);
                bindingList = list as IBindingList;
                if (bindingList != null) bindingList.ListChanged += List_ListChanged;
                if (cm != null) cm.PositionChanged += Cm_PositionChanged;
                if (OptionsBehavior.AutoPopulateColumns && Columns.Count == 0) PopulateColumns();
            }
            ClearSelectionCore();
            RefreshRows(cm != null ? cm.Position : 0);
        }

        public virtual void PopulateColumns()
        {
            if (props == null) return;
            BeginUpdate();
            try
            {
                var table = (list as DataView)?.Table;
                foreach (PropertyDescriptor p in props)
                {
                    if (typeof(IList).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(byte[])) continue;
                    if (Columns.ColumnByFieldName(p.Name) != null) continue;
                    var c = Columns.AddField(p.Name);
                    c.Caption = table != null && table.Columns.Contains(p.Name) ? table.Columns[p.Name].Caption : p.DisplayName;
                    c.Visible = true;
                }
            }
            finally { EndUpdate(); }
        }

        void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            // the list ended the edit of the row the view edits (its binding source's EndEdit, as an entity's save does): the editor's
            // value goes into the row first (the save's end of the rows' edits takes it), then the view's edit of the row is over; a
            // value written into a row the view does not edit (ItemChanged) leaves the editor that shows the row open
            object edited = editingItem ?? (ActiveEditor != null && e.ListChangedType != ListChangedType.ItemChanged ? GetRow(focusedRowHandle) : null);
            if (edited is DataRowView editedRow && !editedRow.IsEdit && !editedRow.IsNew
                && (e.ListChangedType == ListChangedType.Reset || e.NewIndex == GetDataSourceRowIndex(focusedRowHandle)))
            {
                editingItem = null; FocusedRowModified = false;
                CloseEditorCore(false);
            }
            if (e.ListChangedType == ListChangedType.ItemChanged) Invalidate();
            else
            {
                if (e.ListChangedType == ListChangedType.Reset || e.ListChangedType == ListChangedType.PropertyDescriptorChanged) { ClearSelectionCore(); props = cm?.GetItemProperties() ?? props; }
                RefreshRows(cm != null ? cm.Position : GetDataSourceRowIndex(focusedRowHandle));
            }
            DataController.RaiseListChanged(e);
        }

        void Cm_PositionChanged(object sender, EventArgs e)
        {
            if (focusLock > 0 || cm == null) return;
            int h = GetRowHandle(cm.Position);
            if (h != GridControl.InvalidRowHandle) SetFocusedRowHandle(h, false);
        }

        public override void RefreshData() => RefreshRows(GetDataSourceRowIndex(focusedRowHandle));
        /// <summary>Reads the rows of the data source again (after a data update).</summary>
        protected void GetData() => RefreshData();

        internal object GetListValue(int index, GridColumn column)
        {
            if (list == null || index < 0 || index >= list.Count || column == null) return null;
            var pd = props?.Find(column.FieldName, true);
            return pd == null ? null : pd.GetValue(list[index]);
        }
        internal Type GetColumnType(GridColumn column) => props?.Find(column.FieldName, true)?.PropertyType ?? typeof(object);

        /// <summary>Rebuilds the row order (sort, groups) and focuses the row that shows list item focusIndex.</summary>
        internal void RefreshRows(int focusIndex)
        {
            if (sortLock > 0) return;
            string focusedGroup = GetGroup(focusedRowHandle)?.Key;
            rows.Clear();
            int n = ListCount;
            DataController.ListSourceRowCount = n;
            var order = Enumerable.Range(0, n).ToList();
            var sorts = SortInfo.Ordered.ToList();
            if (sorts.Count > 0) order.Sort((a, b) => CompareRows(a, b, sorts));
            rows.AddRange(order);
            handleOfIndex = new int[n];
            for (int i = 0; i < n; i++) handleOfIndex[i] = GridControl.InvalidRowHandle;
            for (int h = 0; h < rows.Count; h++) handleOfIndex[rows[h]] = h;
            BuildDisplay();
            visibleIndexOf.Clear();
            for (int i = 0; i < Display.Count; i++) visibleIndexOf[Display[i].Handle] = i;
            int fh = GetRowHandle(focusIndex);
            if (fh == GridControl.InvalidRowHandle && rows.Count > 0) fh = Math.Max(0, Math.Min(rows.Count - 1, focusedRowHandle < 0 ? 0 : focusedRowHandle));
            if (focusedGroup != null) fh = Groups.FirstOrDefault(g => g.Key == focusedGroup && GetVisibleIndex(g.Handle) >= 0)?.Handle ?? fh;
            if (IsDataRow(fh) && GetVisibleIndex(fh) < 0) fh = Groups.LastOrDefault(g => g.Handles.Contains(fh) && GetVisibleIndex(g.Handle) >= 0)?.Handle ?? fh;
            if (rows.Count == 0) fh = GridControl.InvalidRowHandle;
            focusLock++;
            try { SetFocusedRowHandle(fh, false, true); } finally { focusLock--; }
            UpdateTotalSummaries();
            Host?.SyncRows();
            LayoutChanged();
        }

        int CompareRows(int a, int b, List<GridColumnSortInfo> sorts)
        {
            foreach (var s in sorts)
            {
                object va = GetListValue(a, s.Column), vb = GetListValue(b, s.Column);
                int r;
                // This stub raises CustomColumnSort for every sorted column as soon as a handler
                // is attached, whereas DevExpress raises it only for columns whose SortMode is
                // Custom.
                if (CustomColumnSort != null)
                {
                    var e = new CustomColumnSortEventArgs(s.Column, va, vb, s.SortOrder) { ListSourceRowIndex1 = a, ListSourceRowIndex2 = b };
                    CustomColumnSort(this, e);
                    r = e.Handled ? e.Result : CompareValues(va, vb);
                }
                else r = CompareValues(va, vb);
                if (r != 0) return s.SortOrder == ColumnSortOrder.Descending ? -r : r;
            }
            return a.CompareTo(b);
        }
        internal static int CompareValues(object a, object b)
        {
            bool na = a == null || a is DBNull, nb = b == null || b is DBNull;
            if (na || nb) return na == nb ? 0 : na ? -1 : 1;
            if (a is string sa && b is string sb) return string.Compare(sa, sb, StringComparison.CurrentCulture);
            try { return Comparer.Default.Compare(a, b); } catch (ArgumentException) { return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture); }
        }

        void BuildDisplay()
        {
            Display.Clear(); Groups.Clear();
            var groupCols = Columns.Cast<GridColumn>().Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToList();
            if (groupCols.Count == 0) { for (int h = 0; h < rows.Count; h++) Display.Add(new RowEntry(h, 0, null)); return; }
            BuildGroups(Enumerable.Range(0, rows.Count).ToList(), groupCols, 0, "", true);
        }
        void BuildGroups(List<int> handles, List<GridColumn> groupCols, int level, string parentKey, bool visible)
        {
            if (level >= groupCols.Count)
            {
                if (visible) foreach (int h in handles) Display.Add(new RowEntry(h, level, null));
                return;
            }
            var col = groupCols[level];
            int start = 0;
            while (start < handles.Count)
            {
                object v = GetListValue(rows[handles[start]], col);
                int end = start + 1;
                while (end < handles.Count && CompareValues(GetListValue(rows[handles[end]], col), v) == 0) end++;
                var g = new GroupEntry { Column = col, Value = v, Level = level, Handles = handles.GetRange(start, end - start), Key = parentKey + "\u0001" + Convert.ToString(v) };
                g.Handle = -(Groups.Count + 1);
                Groups.Add(g);
                if (!groupExpanded.TryGetValue(g.Key, out bool exp)) exp = OptionsBehavior.AutoExpandAllGroups;
                g.Expanded = exp;
                if (visible) Display.Add(new RowEntry(g.Handle, level, g));
                BuildGroups(g.Handles, groupCols, level + 1, g.Key, visible && g.Expanded);
                start = end;
            }
        }
        internal void ToggleGroup(GroupEntry g) { groupExpanded[g.Key] = !g.Expanded; RefreshRows(GetDataSourceRowIndex(focusedRowHandle)); }
        public void ExpandAllGroups() { foreach (var g in Groups) groupExpanded[g.Key] = true; RefreshData(); }
        public void CollapseAllGroups() { foreach (var g in Groups) groupExpanded[g.Key] = false; RefreshData(); }
        internal GroupEntry GetGroup(int handle) => handle < 0 && -handle - 1 < Groups.Count ? Groups[-handle - 1] : null;
        public bool IsGroupRow(int rowHandle) => GetGroup(rowHandle) != null;
        public bool IsDataRow(int rowHandle) => rowHandle >= 0 && rowHandle < rows.Count;
        public bool IsValidRowHandle(int rowHandle) => IsDataRow(rowHandle) || IsGroupRow(rowHandle);

        public int GetRowHandle(int dataSourceIndex) => dataSourceIndex >= 0 && dataSourceIndex < handleOfIndex.Length ? handleOfIndex[dataSourceIndex] : GridControl.InvalidRowHandle;
        public int GetDataSourceRowIndex(int rowHandle) => IsDataRow(rowHandle) ? rows[rowHandle] : -1;
        public object GetRow(int rowHandle) { int i = GetDataSourceRowIndex(rowHandle); return i < 0 || i >= ListCount ? null : list[i]; }
        public DataRow GetDataRow(int rowHandle) { var r = GetRow(rowHandle); return r as DataRow ?? (r as DataRowView)?.Row; }
        public DataRow GetFocusedDataRow() => GetDataRow(focusedRowHandle);
        public int GetVisibleIndex(int rowHandle) => visibleIndexOf.TryGetValue(rowHandle, out int i) ? i : -1;
        public int GetVisibleRowHandle(int visibleIndex) => visibleIndex >= 0 && visibleIndex < Display.Count ? Display[visibleIndex].Handle : GridControl.InvalidRowHandle;

        public object GetRowCellValue(int rowHandle, GridColumn column) => column == null ? null : GetListValue(GetDataSourceRowIndex(rowHandle), column);
        public object GetRowCellValue(int rowHandle, string fieldName) => GetRowCellValue(rowHandle, Columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName });

        /// <summary>The text shown in a cell: the column editor's text for the value, passed through CustomColumnDisplayText.</summary>
        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            object v = GetRowCellValue(rowHandle, column);
            return GetDisplayText(rowHandle, column, v);
        }
        internal string GetDisplayText(int rowHandle, GridColumn column, object v)
        {
            var ri = column.RealColumnEdit;
            string text = ri != null ? ri.GetDisplayText(v) : v == null || v is DBNull ? "" : v.ToString();
            if (CustomColumnDisplayText != null)
            {
                var e = new CustomColumnDisplayTextEventArgs(rowHandle, column, v, text);
                CustomColumnDisplayText(this, e);
                text = e.DisplayText;
            }
            return text ?? "";
        }

        /// <summary>Writes a value into the list item, converting it to the column's type.</summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            object item = GetRow(rowHandle);
            var pd = column == null ? null : props?.Find(column.FieldName, true);
            if (item == null || pd == null || pd.IsReadOnly) return;
            object v = ConvertValue(value, pd.PropertyType, item is DataRowView);
            if (Equals(pd.GetValue(item), v)) return;
            if (item is IEditableObject eo && editingItem != item) { eo.BeginEdit(); editingItem = item; }
            pd.SetValue(item, v);
            if (rowHandle == focusedRowHandle) FocusedRowModified = true;
            Invalidate();
        }
        public void SetRowCellValue(int rowHandle, string fieldName, object value) => SetRowCellValue(rowHandle, Columns.ColumnByFieldName(fieldName), value);
        static object ConvertValue(object value, Type t, bool dbNull)
        {
            Type u = Nullable.GetUnderlyingType(t) ?? t;
            if (value == null || value is DBNull || (value is string s && s.Length == 0 && u != typeof(string)))
                return dbNull ? DBNull.Value : null;
            if (u.IsInstanceOfType(value) || u == typeof(object)) return value;
            if (u.IsEnum) return value is string es ? Enum.Parse(u, es) : Enum.ToObject(u, value);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(u)) return Convert.ChangeType(value, u);
            var conv = TypeDescriptor.GetConverter(u);
            return conv.CanConvertFrom(value.GetType()) ? conv.ConvertFrom(value) : value;
        }

        /// <summary>Ends the pending edit of the focused row (if the view began one).</summary>
        public virtual bool UpdateCurrentRow()
        {
            if (!CloseEditorCore(true)) return false;
            if (editingItem is IEditableObject eo) { try { if (cm != null && cm.Current == editingItem) cm.EndCurrentEdit(); else eo.EndEdit(); } catch (Exception ex) { MessageBox.Show(ex.Message); return false; } }
            editingItem = null; FocusedRowModified = false;
            return true;
        }
        public void CancelUpdateCurrentRow()
        {
            HideEditor();
            if (editingItem is IEditableObject eo) eo.CancelEdit();
            editingItem = null; FocusedRowModified = false; Invalidate();
        }

        public bool CanAddNewRow => bindingList != null && bindingList.AllowNew && OptionsBehavior.Editable;
        public bool CanDeleteRow => bindingList != null ? bindingList.AllowRemove : list != null && !list.IsReadOnly && !list.IsFixedSize;
        /// <summary>Adds a new item to the list (through the CurrencyManager when there is one) and focuses it.</summary>
        public void AddNewRow()
        {
            if (!CanAddNewRow || !UpdateCurrentRow()) return;
            if (cm != null) cm.AddNew(); else bindingList.AddNew();
            RefreshRows(cm?.Position ?? ListCount - 1);
        }
        public void DeleteRow(int rowHandle)
        {
            int i = GetDataSourceRowIndex(rowHandle);
            if (i < 0 || !CanDeleteRow) return;
            HideEditor();
            if (editingItem == list[i]) { editingItem = null; FocusedRowModified = false; }
            if (cm != null) cm.RemoveAt(i); else list.RemoveAt(i);
            RefreshRows(Math.Min(i, ListCount - 1));
        }

        // ---------------- focus -----------------
        public int FocusedRowHandle { get => focusedRowHandle; set => SetFocusedRowHandle(value, true); }
        public GridColumn FocusedColumn
        {
            get => focusedColumn;
            set
            {
                if (focusedColumn == value) return;
                if (!CloseEditorCore(true)) return;
                var prev = focusedColumn; focusedColumn = value;
                Host?.SyncCurrentCell();
                FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(prev, value));
                Invalidate();
            }
        }
        internal void SetFocusedRowHandle(int handle, bool syncCurrency, bool force = false)
        {
            if (!force && handle == focusedRowHandle) return;
            if (handle != GridControl.InvalidRowHandle && !IsValidRowHandle(handle)) return;
            if (!force && focusedRowHandle != handle && !UpdateCurrentRow()) return;
            int prev = focusedRowHandle;
            focusedRowHandle = handle;
            if (syncCurrency && cm != null && IsDataRow(handle) && cm.Position != rows[handle])
            {
                focusLock++;
                try { cm.Position = rows[handle]; } finally { focusLock--; }
            }
            if (focusedColumn == null || !VisibleColumns.Contains(focusedColumn)) focusedColumn = VisibleColumns.Count > 0 ? VisibleColumns[0] : focusedColumn;
            Host?.SyncCurrentCell();
            if (prev != handle) { FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, handle)); OnFocusedRowChanged(prev, handle); }
            Invalidate();
        }
        internal virtual void OnFocusedRowChanged(int prev, int handle) { }
        public void MoveFirst() => FocusedRowHandle = GetVisibleRowHandle(0);
        public void MoveLast() => FocusedRowHandle = GetVisibleRowHandle(Display.Count - 1);
        public void MoveNext() => MoveBy(1);
        public void MovePrev() => MoveBy(-1);
        public void MoveBy(int delta) { int v = GetVisibleIndex(focusedRowHandle) + delta; if (v >= 0 && v < Display.Count) FocusedRowHandle = GetVisibleRowHandle(v); }
        public bool IsLastVisibleRow => GetVisibleIndex(focusedRowHandle) == Display.Count - 1;

        // ---------------- selection -----------------
        internal bool IsCellSelect => this is GridView && OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect;
        public bool IsRowSelected(int rowHandle)
        {
            if (!OptionsSelection.MultiSelect) return rowHandle == focusedRowHandle && IsDataRow(rowHandle);
            int i = GetDataSourceRowIndex(rowHandle);
            return i >= 0 && (selectedIndexes.Contains(i) || selectedCells.Any(c => c.Item1 == i));
        }
        internal bool IsCellSelected(int rowHandle, GridColumn column)
        {
            if (!OptionsSelection.MultiSelect || !IsCellSelect) return IsRowSelected(rowHandle);
            return selectedCells.Contains(Tuple.Create(GetDataSourceRowIndex(rowHandle), column));
        }
        public void SelectRow(int rowHandle)
        {
            int i = GetDataSourceRowIndex(rowHandle);
            if (i < 0) return;
            if (IsCellSelect) foreach (GridColumn c in VisibleColumns) selectedCells.Add(Tuple.Create(i, c));
            else selectedIndexes.Add(i);
            Invalidate();
        }
        public void UnselectRow(int rowHandle)
        {
            int i = GetDataSourceRowIndex(rowHandle);
            selectedIndexes.Remove(i); selectedCells.RemoveWhere(c => c.Item1 == i); Invalidate();
        }
        public void SelectRange(int startRowHandle, int endRowHandle)
        {
            int a = GetVisibleIndex(startRowHandle), b = GetVisibleIndex(endRowHandle);
            if (a < 0 || b < 0) return;
            for (int v = Math.Min(a, b); v <= Math.Max(a, b); v++) SelectRow(GetVisibleRowHandle(v));
        }
        public void SelectRows(int startRowHandle, int endRowHandle) => SelectRange(startRowHandle, endRowHandle);
        public void SelectAll() { for (int h = 0; h < rows.Count; h++) SelectRow(h); }
        public void ClearSelection() { ClearSelectionCore(); Invalidate(); }
        void ClearSelectionCore() { selectedIndexes.Clear(); selectedCells.Clear(); }
        internal void SelectCell(int rowHandle, GridColumn column, bool toggle)
        {
            var key = Tuple.Create(GetDataSourceRowIndex(rowHandle), column);
            if (key.Item1 < 0) return;
            if (toggle && selectedCells.Contains(key)) selectedCells.Remove(key); else selectedCells.Add(key);
            Invalidate();
        }
        public int[] GetSelectedRows()
        {
            if (!OptionsSelection.MultiSelect) return IsDataRow(focusedRowHandle) ? new[] { focusedRowHandle } : new int[0];
            return selectedIndexes.Concat(selectedCells.Select(c => c.Item1)).Distinct().Select(GetRowHandle).Where(h => h >= 0).OrderBy(h => h).ToArray();
        }
        public GridCell[] GetSelectedCells()
        {
            if (!OptionsSelection.MultiSelect) return IsDataRow(focusedRowHandle) && focusedColumn != null ? new[] { new GridCell(focusedRowHandle, focusedColumn) } : new GridCell[0];
            var cells = selectedCells.Select(c => new GridCell(GetRowHandle(c.Item1), c.Item2))
                .Concat(selectedIndexes.SelectMany(i => VisibleColumns.Cast<GridColumn>().Select(c => new GridCell(GetRowHandle(i), c))));
            return cells.Where(c => c.RowHandle >= 0).OrderBy(c => c.RowHandle).ThenBy(c => c.Column.VisibleIndex).ToArray();
        }
        /// <summary>Mouse/keyboard selection: plain focus selects one row, Ctrl toggles, Shift selects from the anchor.</summary>
        internal void SelectByUser(int rowHandle, GridColumn column, Keys modifiers)
        {
            if (!OptionsSelection.MultiSelect || !IsDataRow(rowHandle)) { selectionAnchor = rowHandle; return; }
            bool ctrl = (modifiers & Keys.Control) != 0, shift = (modifiers & Keys.Shift) != 0;
            if (IsCellSelect)
            {
                if (!ctrl) selectedCells.Clear();
                if (shift && selectionAnchor >= 0)
                {
                    int a = GetVisibleIndex(selectionAnchor), b = GetVisibleIndex(rowHandle);
                    for (int v = Math.Min(a, b); v <= Math.Max(a, b); v++) SelectCell(GetVisibleRowHandle(v), column, false);
                }
                else { SelectCell(rowHandle, column, ctrl); selectionAnchor = rowHandle; }
            }
            else
            {
                if (ctrl) { if (IsRowSelected(rowHandle)) UnselectRow(rowHandle); else SelectRow(rowHandle); selectionAnchor = rowHandle; }
                else if (shift && selectionAnchor >= 0) { selectedIndexes.Clear(); SelectRange(selectionAnchor, rowHandle); }
                else { selectedIndexes.Clear(); SelectRow(rowHandle); selectionAnchor = rowHandle; }
            }
            Invalidate();
        }

        // ---------------- sorting / grouping / columns -----------------
        public void BeginSort() => sortLock++;
        public void EndSort() { if (sortLock > 0) sortLock--; if (sortLock == 0) RefreshData(); }
        public void ClearSorting() { BeginSort(); try { foreach (var c in SortInfo.Ordered.Select(s => s.Column).ToList()) if (c.GroupIndex < 0) SortInfo.Add(c, ColumnSortOrder.None); } finally { EndSort(); } }
        public void ClearGrouping() { BeginSort(); try { foreach (GridColumn c in Columns) c.GroupIndex = -1; } finally { EndSort(); } }
        public virtual bool CanSortColumn(GridColumn column) => column != null && OptionsCustomization.AllowSort && column.OptionsColumn.AllowSort != DefaultBoolean.False;
        public virtual bool CanGroupColumn(GridColumn column) => column != null && OptionsCustomization.AllowGroup && column.OptionsColumn.AllowGroup;
        protected virtual void OnBeforeSorting() { }
        protected void RaiseCustomColumnSort(CustomColumnSortEventArgs e) => CustomColumnSort?.Invoke(this, e);
        /// <summary>Header click: cycles the column's sort order; Shift adds to the sort, Ctrl clears the column's sort.</summary>
        protected virtual void DoMouseSortColumn(GridColumn column, Keys key)
        {
            if (!CanSortColumn(column)) return;
            ColumnSortOrder order = key == Keys.Control ? ColumnSortOrder.None : column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            BeginSort();
            try
            {
                if (key != Keys.Shift && key != Keys.Control && column.GroupIndex < 0) ClearSorting();
                column.SortOrder = order;
            }
            finally { EndSort(); OnBeforeSorting(); }
        }
        internal void DoMouseSortColumnInternal(GridColumn column, Keys key) => DoMouseSortColumn(column, key);
        internal void OnSortChanged() { if (!IsLoading) RefreshData(); }
        internal void OnGroupingChanged(GridColumn column)
        {
            var grouped = Columns.Cast<GridColumn>().Where(c => c.GroupIndex >= 0 && c != column).OrderBy(c => c.GroupIndex).ToList();
            if (column.GroupIndex >= 0) grouped.Insert(Math.Min(column.GroupIndex, grouped.Count), column);
            for (int i = 0; i < grouped.Count; i++) grouped[i].SetGroupIndexRaw(i);
            OnColumnChanged(column, true);
            if (!IsLoading) RefreshData();
        }
        internal void OnColumnChanged(GridColumn column, bool layout) { if (layout) { ColumnsVersion++; Host?.SyncColumns(); } Invalidate(); }
        internal void OnColumnsCollectionChanged() { ColumnsVersion++; Host?.SyncColumns(); }
        internal virtual List<GridColumn> ComputeVisibleColumns()
            => Columns.Cast<GridColumn>().Where(c => c.VisibleIndex >= 0 && (c.GroupIndex < 0 || OptionsView.ShowGroupedColumns))
                .OrderBy(c => c.Fixed == FixedStyle.Left ? 0 : c.Fixed == FixedStyle.None ? 1 : 2).ThenBy(c => c.VisibleIndex).ToList();

        /// <summary>The repository item for a column without ColumnEdit (from the grid's repository by value type).</summary>
        protected virtual RepositoryItem GetColumnDefaultRepositoryItem(GridColumn column) => GridControl?.GetDefaultRepositoryItem(GetColumnType(column));
        internal RepositoryItem GetColumnDefaultRepositoryItemInternal(GridColumn column) => GetColumnDefaultRepositoryItem(column);
        protected bool CanDataSummaryColumn(GridColumn column)
        {
            var t = Nullable.GetUnderlyingType(column.ColumnType) ?? column.ColumnType;
            return t.IsPrimitive && t != typeof(bool) && t != typeof(char) || t == typeof(decimal);
        }
        internal bool CanDataSummaryColumnInternal(GridColumn column) => CanDataSummaryColumn(column);
        internal virtual void UpdateTotalSummaries() { }

        // ---------------- editing -----------------
        protected virtual bool CanShowEditor(GridColumn column)
            => column != null && IsDataRow(focusedRowHandle) && OptionsBehavior.Editable && column.OptionsColumn.AllowEdit && Host != null;
        /// <summary>Opens the column's editor (from its repository item) over the focused cell.</summary>
        public virtual void ShowEditor()
        {
            if (ActiveEditor != null || !CanShowEditor(focusedColumn)) return;
            var ce = new CancelEventArgs();
            ShowingEditor?.Invoke(this, ce);
            if (ce.Cancel) return;
            var ri = focusedColumn.RealColumnEdit ?? new RepositoryItemTextEdit();
            BaseEdit editor = ri.CreateEditor();
            editor.InplaceType = true;
            if (focusedColumn.OptionsColumn.ReadOnly || OptionsBehavior.ReadOnly) editor.Properties.ReadOnly = true;
            editor.Properties.LockEvents();
            try { editor.EditValue = GetRowCellValue(focusedRowHandle, focusedColumn); } finally { editor.Properties.UnLockEvents(); }
            editor.IsModified = false;
            ActiveEditor = editor;
            Host.PlaceEditor(editor);
            RaiseShownEditor();
        }
        public virtual void ShowEditorByMouse() => ShowEditor();
        protected virtual void RaiseShownEditor() => ShownEditor?.Invoke(this, EventArgs.Empty);
        /// <summary>Closes the editor without saving its value.</summary>
        public virtual void HideEditor()
        {
            var ed = ActiveEditor;
            if (ed == null) return;
            ActiveEditor = null;
            Host?.RemoveEditor(ed);
            HiddenEditor?.Invoke(this, EventArgs.Empty);
            ed.Dispose();
        }
        public virtual void RefreshEditor(bool updateEditorValue)
        {
            if (ActiveEditor == null || !updateEditorValue) return;
            ActiveEditor.Properties.LockEvents();
            try { ActiveEditor.EditValue = GetRowCellValue(focusedRowHandle, focusedColumn); } finally { ActiveEditor.Properties.UnLockEvents(); }
            ActiveEditor.IsModified = false;
        }
        /// <summary>Saves the editor's value into the focused cell.</summary>
        public virtual bool PostEditor()
        {
            var ed = ActiveEditor;
            if (ed == null || !ed.IsModified) return true;
            try { SetRowCellValue(focusedRowHandle, focusedColumn, ed.EditValue); ed.IsModified = false; return true; }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException || ex is InvalidConstraintException || ex is NoNullAllowedException || ex is ConstraintException || ex is ReadOnlyException)
            {
                ed.ErrorText = ex.Message;
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }
        protected virtual void CloseEditor(bool causeValidation)
        {
            var ed = ActiveEditor;
            if (ed == null) return;
            bool modified = ed.IsModified;
            if (causeValidation && !ed.DoValidate()) return;
            ed.IsModified = modified;
            if (PostEditor()) HideEditor();
        }
        public bool CloseEditor() => CloseEditorCore(true);
        internal bool CloseEditorCore(bool validate) { if (ActiveEditor != null) CloseEditor(validate); return ActiveEditor == null; }

        internal override void Attach(GridHost host) { Host = host; host.SyncColumns(); BindData(); }
        public override void LayoutChanged() { if (!IsLoading) Host?.SyncColumns(); base.LayoutChanged(); }
        internal override void Detach() { HideEditor(); Host = null; }
        protected override void OnGridControlChanged(GridControl old) { painter = null; }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                HideEditor();
                if (bindingList != null) bindingList.ListChanged -= List_ListChanged;
                if (cm != null) cm.PositionChanged -= Cm_PositionChanged;
            }
            base.Dispose(disposing);
        }
    }

    internal class RowEntry
    {
        public RowEntry(int handle, int level, GroupEntry group) { Handle = handle; Level = level; Group = group; }
        public int Handle { get; }
        public int Level { get; }
        public GroupEntry Group { get; }
    }
    internal class GroupEntry
    {
        public int Handle; public GridColumn Column; public object Value; public int Level; public List<int> Handles; public bool Expanded; public string Key;
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn) { PrevFocusedColumn = prevFocusedColumn; FocusedColumn = focusedColumn; }
        public GridColumn PrevFocusedColumn { get; }
        public GridColumn FocusedColumn { get; }
    }
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(int rowHandle, GridColumn column, object value, string displayText) { RowHandle = rowHandle; Column = column; Value = value; DisplayText = displayText; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class CustomColumnSortEventArgs : EventArgs
    {
        public CustomColumnSortEventArgs(GridColumn column, object value1, object value2, ColumnSortOrder sortOrder) { Column = column; Value1 = value1; Value2 = value2; SortOrder = sortOrder; }
        public GridColumn Column { get; }
        public object Value1 { get; }
        public object Value2 { get; }
        public ColumnSortOrder SortOrder { get; }
        public int ListSourceRowIndex1 { get; internal set; }
        public int ListSourceRowIndex2 { get; internal set; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    /// <summary>Arguments of custom drawing of an element (footer, row...): draw with Graphics/Cache and set Handled to skip the default drawing.</summary>
    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) { Cache = cache; Bounds = bounds; Appearance = appearance; }
        public Utils.Drawing.GraphicsCache Cache { get; }
        public Graphics Graphics => Cache.Graphics;
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
    }

    public class RowCellCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowCellCustomDrawEventArgs(Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue, string displayText)
            : base(cache, bounds, appearance) { RowHandle = rowHandle; Column = column; CellValue = cellValue; DisplayText = displayText; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public string DisplayText { get; set; }
    }
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class RowObjectCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowObjectCustomDrawEventArgs(Utils.Drawing.GraphicsCache cache, int rowHandle, Utils.Drawing.ObjectInfoArgs info, AppearanceObject appearance)
            : base(cache, info.Bounds, appearance) { RowHandle = rowHandle; Info = info; }
        public int RowHandle { get; }
        public Utils.Drawing.ObjectInfoArgs Info { get; }
    }
    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);
}
