// Part of the stand-in for the DevExpress WinForms controls (not the real suite): tree list columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>
    /// Holds the tree list's columns. Each column reports changes to its field name, caption,
    /// width, editor or visible index to its owning TreeList through OnColumnsChanged, and reports
    /// sort-order changes through OnNodesLayoutChanged. The collection sets that owner when a
    /// column is inserted and clears it when the column is removed. Shown columns keep visible
    /// indexes 0 to n-1 with no gaps, and -1 means hidden.
    /// </summary>
    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowSort { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    public class TreeListColumn : Component
    {
        string fieldName = "", caption; int visibleIndex = -1, width = 75; RepositoryItem columnEdit; ColumnSortOrder sortOrder;
        public TreeList TreeList { get; internal set; }
        public string Name { get; set; } = "";
        public string FieldName { get => fieldName; set { fieldName = value ?? ""; Changed(); } }
        public string Caption { get => caption ?? fieldName; set { caption = value; Changed(); } }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public int MinWidth { get; set; } = 20;
        public int Width { get => width; set { width = Math.Max(MinWidth, value); Changed(); } }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public int AbsoluteIndex => TreeList == null ? -1 : TreeList.Columns.IndexOf(this);
        public RepositoryItem ColumnEdit { get => columnEdit; set { columnEdit = value; Changed(); } }
        public string ColumnEditName { get => columnEdit?.Name ?? ""; set { var r = TreeList?.RepositoryItems[value]; if (r != null) ColumnEdit = r; } }
        public RepositoryItem RealColumnEdit => columnEdit ?? TreeList?.GetDefaultRepositoryItem(ColumnType);
        public Type ColumnType => TreeList?.GetColumnType(this) ?? typeof(object);
        public ColumnSortOrder SortOrder { get => sortOrder; set { sortOrder = value; TreeList?.OnNodesLayoutChanged(true); } }
        public bool Visible { get => visibleIndex >= 0; set { if (value != Visible) VisibleIndex = value ? int.MaxValue : -1; } }
        public int VisibleIndex
        {
            get => visibleIndex;
            set
            {
                if (TreeList == null) { visibleIndex = value; return; }
                var list = TreeList.Columns.Where(c => c != this && c.visibleIndex >= 0).OrderBy(c => c.visibleIndex).ToList();
                if (value >= 0) list.Insert(Math.Min(value, list.Count), this);
                visibleIndex = -1;
                for (int i = 0; i < list.Count; i++) list[i].visibleIndex = i;
                Changed();
            }
        }
        internal void SetVisibleIndexRaw(int v) => visibleIndex = v;
        void Changed() => TreeList?.OnColumnsChanged();
        public override string ToString() => Caption;
    }

    public class TreeListColumnCollection : CollectionBase, IEnumerable<TreeListColumn>
    {
        readonly TreeList tree;
        public TreeListColumnCollection(TreeList tree) { this.tree = tree; }
        public TreeListColumn this[int index] => (TreeListColumn)List[index];
        public TreeListColumn this[string fieldName] => ColumnByFieldName(fieldName);
        public TreeListColumn ColumnByFieldName(string fieldName) => this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        protected virtual TreeListColumn CreateColumn() => new TreeListColumn();
        public TreeListColumn AddVisible(string fieldName, string caption) { var c = CreateColumn(); c.FieldName = fieldName; c.Caption = caption; Add(c); c.Visible = true; return c; }
        public void Add(TreeListColumn column) { if (!List.Contains(column)) List.Add(column); }
        public void AddRange(TreeListColumn[] columns) { tree.BeginUpdate(); try { foreach (var c in columns) Add(c); } finally { tree.EndUpdate(); } }
        public void Remove(TreeListColumn column) => List.Remove(column);
        public int IndexOf(TreeListColumn column) => List.IndexOf(column);
        protected override void OnInsertComplete(int index, object value)
        {
            var c = (TreeListColumn)value; int vi = c.VisibleIndex;
            c.TreeList = tree;
            if (vi >= 0) { c.SetVisibleIndexRaw(-1); c.VisibleIndex = vi; }
            tree.OnColumnsChanged();
        }
        protected override void OnRemoveComplete(int index, object value) { var c = (TreeListColumn)value; c.VisibleIndex = -1; c.TreeList = null; tree.OnColumnsChanged(); }
        protected override void OnClearComplete() => tree.OnColumnsChanged();
        IEnumerator<TreeListColumn> IEnumerable<TreeListColumn>.GetEnumerator() => InnerList.Cast<TreeListColumn>().GetEnumerator();
    }
}
