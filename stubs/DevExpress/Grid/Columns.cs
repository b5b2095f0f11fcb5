// Part of the stand-in for the DevExpress WinForms controls (not the real suite): grid columns and their
// collections (all columns, visible columns, sort information).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;

namespace DevExpress.XtraGrid
{
    public enum ColumnFilterMode { Value, DisplayText }
}

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left, Right }
    /// <summary>
    /// This stub's enum has only four popup modes, while the library's FilterPopupMode also has
    /// date-specific modes such as DateSmart, so code that sets those modes will not compile
    /// against this stub.
    /// </summary>
    public enum FilterPopupMode { Default, List, CheckedList, Excel }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool FixedWidth { get; set; }
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowMerge { get; set; } = DefaultBoolean.Default;
        public bool AllowGroup { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public FilterPopupMode FilterPopupMode { get; set; }
        public bool AllowFilter { get; set; } = true;
    }

    public class GridColumn : Component
    {
        string fieldName = "", caption; int visibleIndex = -1, width = 75, groupIndex = -1;
        ColumnSortOrder sortOrder; FixedStyle fixedStyle; RepositoryItem columnEdit;

        public GridColumn() { SummaryItem = new GridColumnSummaryItem { Column = this }; }
        public ColumnView View { get; internal set; }
        public string Name { get; set; } = "";
        public string FieldName { get => fieldName; set { fieldName = value ?? ""; Changed(true); } }
        public string Caption { get => caption ?? fieldName; set { caption = value; Changed(false); } }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public ColumnFilterMode FilterMode { get; set; }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public GridColumnSummaryItem SummaryItem { get; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public int MinWidth { get; set; } = 20;
        public int AbsoluteIndex => View == null ? -1 : View.Columns.IndexOf(this);
        public bool ReadOnly => OptionsColumn.ReadOnly || !OptionsColumn.AllowEdit;
        public int Width { get => width; set { width = Math.Max(MinWidth, value); Changed(true); } }
        public FixedStyle Fixed { get => fixedStyle; set { fixedStyle = value; Changed(true); } }

        public RepositoryItem ColumnEdit { get => columnEdit; set { columnEdit = value; Changed(false); } }
        public string ColumnEditName { get => columnEdit?.Name ?? ""; set { var r = View?.GridControl?.RepositoryItems[value]; if (r != null) ColumnEdit = r; } }
        /// <summary>The repository item that shows and edits the cells: ColumnEdit or the view's default for the column.</summary>
        public RepositoryItem RealColumnEdit => columnEdit ?? View?.GetColumnDefaultRepositoryItemInternal(this);
        /// <summary>The type of the column's values in the data source.</summary>
        public Type ColumnType => View?.GetColumnType(this) ?? typeof(object);

        public bool Visible { get => visibleIndex >= 0; set { if (value != Visible) VisibleIndex = value ? int.MaxValue : -1; } }
        public int VisibleIndex
        {
            get => visibleIndex;
            set
            {
                if (View == null) { visibleIndex = value; return; }
                var list = View.Columns.Cast<GridColumn>().Where(c => c != this && c.visibleIndex >= 0).OrderBy(c => c.visibleIndex).ToList();
                if (value >= 0) list.Insert(Math.Min(value, list.Count), this);
                visibleIndex = -1;
                for (int i = 0; i < list.Count; i++) list[i].visibleIndex = i;
                Changed(true);
            }
        }
        internal void SetVisibleIndexRaw(int v) => visibleIndex = v;

        public ColumnSortOrder SortOrder
        {
            get => sortOrder;
            set { if (sortOrder == value) return; sortOrder = value; View?.SortInfo.OnColumnSortChanged(this); }
        }
        internal void SetSortOrderRaw(ColumnSortOrder s) => sortOrder = s;
        public int SortIndex => View == null ? -1 : View.SortInfo.IndexOf(this);
        public int GroupIndex
        {
            get => groupIndex;
            set
            {
                if (groupIndex == value) return;
                groupIndex = value;
                if (value >= 0 && sortOrder == ColumnSortOrder.None) SortOrder = ColumnSortOrder.Ascending;
                View?.OnGroupingChanged(this);
            }
        }
        internal void SetGroupIndexRaw(int g) => groupIndex = g;

        void Changed(bool layout) => View?.OnColumnChanged(this, layout);
        public override string ToString() => Caption;
    }

    public class LayoutViewColumn : GridColumn { }

    public class GridColumnCollection : CollectionBase, IEnumerable<GridColumn>
    {
        public GridColumnCollection(ColumnView view) { View = view; }
        public ColumnView View { get; }
        public GridColumn this[int index] => (GridColumn)List[index];
        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);
        public GridColumn ColumnByFieldName(string fieldName) => this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        protected virtual GridColumn CreateColumn() => new GridColumn();
        public virtual GridColumn Add() { var c = CreateColumn(); Add(c); return c; }
        public GridColumn AddField(string fieldName) { var c = CreateColumn(); c.FieldName = fieldName; Add(c); return c; }
        public void Add(GridColumn column) { if (!List.Contains(column)) List.Add(column); }
        public void AddRange(GridColumn[] columns) { View?.BeginUpdate(); try { foreach (var c in columns) Add(c); } finally { View?.EndUpdate(); } }
        public void Remove(GridColumn column) => List.Remove(column);
        public int IndexOf(GridColumn column) => List.IndexOf(column);
        protected void SetItemIndex(GridColumn column, int index)
        {
            if (!List.Contains(column)) return;
            InnerList.Remove(column); InnerList.Insert(Math.Max(0, Math.Min(index, InnerList.Count)), column);
            View?.OnColumnChanged(column, true);
        }
        protected void ClearColumns(bool dispose)
        {
            var all = this.ToList();
            Clear();
            if (dispose) foreach (var c in all) c.Dispose();
        }
        protected override void OnInsertComplete(int index, object value)
        {
            var c = (GridColumn)value; int vi = c.VisibleIndex;
            c.View = View;
            if (vi >= 0) { c.SetVisibleIndexRaw(-1); c.VisibleIndex = vi; }
            if (c.SortOrder != ColumnSortOrder.None) View?.SortInfo.OnColumnSortChanged(c);
            View?.OnColumnsCollectionChanged();
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            var c = (GridColumn)value;
            c.VisibleIndex = -1; View?.SortInfo.RemoveColumn(c); c.View = null;
            View?.OnColumnsCollectionChanged();
        }
        protected override void OnClearComplete() => View?.OnColumnsCollectionChanged();
        protected override void OnClear() { foreach (GridColumn c in List) { View?.SortInfo.RemoveColumn(c); c.View = null; } }
        IEnumerator<GridColumn> IEnumerable<GridColumn>.GetEnumerator() => InnerList.Cast<GridColumn>().GetEnumerator();
    }

    /// <summary>The visible columns in visible order; kept in step with the view's columns.</summary>
    public class GridColumnReadOnlyCollection : ReadOnlyCollectionBase, IEnumerable<GridColumn>
    {
        int version = -1;
        public GridColumnReadOnlyCollection(ColumnView view) { View = view; }
        public ColumnView View { get; }
        void Sync()
        {
            if (View == null || version == View.ColumnsVersion) return;
            version = View.ColumnsVersion;
            InnerList.Clear();
            InnerList.AddRange(View.ComputeVisibleColumns());
        }
        public GridColumn this[int index] { get { Sync(); return (GridColumn)InnerList[index]; } }
        public override int Count { get { Sync(); return InnerList.Count; } }
        public int IndexOf(GridColumn column) { Sync(); return InnerList.IndexOf(column); }
        public bool Contains(GridColumn column) => IndexOf(column) >= 0;
        public override IEnumerator GetEnumerator() { Sync(); return InnerList.GetEnumerator(); }
        IEnumerator<GridColumn> IEnumerable<GridColumn>.GetEnumerator() { Sync(); return InnerList.Cast<GridColumn>().ToList().GetEnumerator(); }
        protected void ClearCore() { Sync(); InnerList.Clear(); }
        protected void AddCore(GridColumn column) { Sync(); if (!InnerList.Contains(column)) InnerList.Add(column); }
        protected void MoveToVisibleIndex(GridColumn column, int visibleIndex) { column.VisibleIndex = visibleIndex; Sync(); }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    /// <summary>The sorted columns in sort order (grouped columns first).</summary>
    public class GridColumnSortInfoCollection : CollectionBase
    {
        readonly ColumnView view;
        internal GridColumnSortInfoCollection(ColumnView view) { this.view = view; }
        public GridColumnSortInfo this[int index] => (GridColumnSortInfo)List[index];
        public int IndexOf(GridColumn column) { for (int i = 0; i < Count; i++) if (this[i].Column == column) return i; return -1; }
        public void Add(GridColumn column, ColumnSortOrder order)
        {
            int i = IndexOf(column);
            if (i >= 0) InnerList.RemoveAt(i);
            if (order != ColumnSortOrder.None) InnerList.Add(new GridColumnSortInfo(column, order));
            column.SetSortOrderRaw(order);
            view.OnSortChanged();
        }
        public new void Clear()
        {
            foreach (GridColumnSortInfo s in InnerList) s.Column.SetSortOrderRaw(ColumnSortOrder.None);
            InnerList.Clear();
            view.OnSortChanged();
        }
        internal void OnColumnSortChanged(GridColumn c) => Add(c, c.SortOrder);
        internal void RemoveColumn(GridColumn c) { int i = IndexOf(c); if (i >= 0) { InnerList.RemoveAt(i); view.OnSortChanged(); } }
        internal IEnumerable<GridColumnSortInfo> Ordered => InnerList.Cast<GridColumnSortInfo>().OrderBy(s => s.Column.GroupIndex < 0 ? int.MaxValue : s.Column.GroupIndex);
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    using DevExpress.XtraGrid.Columns;

    public class LayoutViewColumnCollection : GridColumnCollection
    {
        public LayoutViewColumnCollection(LayoutView view) : base(view) { }
        protected override GridColumn CreateColumn() => new LayoutViewColumn();
    }
}
