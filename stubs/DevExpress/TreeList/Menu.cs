// Part of the stand-in for the DevExpress WinForms controls (not the real suite): tree list menus.
using System;
using System.Drawing;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Menu
{
    /// <summary>A popup menu of a tree list: Init(info) rebuilds the items through CreateItems, Show opens it.</summary>
    public class TreeListMenu : DXPopupMenu
    {
        public TreeListMenu(TreeList treeList) { TreeList = treeList; }
        public TreeList TreeList { get; }
        protected object Info { get; private set; }
        public virtual void Init(object info) { Info = info; Items.Clear(); CreateItems(); }
        protected virtual void CreateItems() { }
        public void Show(Point pt) { if (TreeList != null && Items.Count > 0) ShowPopup(TreeList, pt); }
    }

    /// <summary>The column header menu: sorting, best fit and the column chooser.</summary>
    public class TreeListColumnMenu : TreeListMenu
    {
        public TreeListColumnMenu(TreeList treeList) : base(treeList) { }
        public TreeListColumn Column => (Info as TreeListHitInfo)?.Column ?? Info as TreeListColumn;
        /// <summary>
        /// Only the sort, clear-sorting, hide-column and full expand/collapse items are built.
        /// There is no Best Fit or Column Chooser item, as the DevExpress column menu has.
        /// </summary>
        protected override void CreateItems()
        {
            var c = Column; bool sort = c != null && c.OptionsColumn.AllowSort;
            Items.Add(new DXMenuCheckItem("Sort Ascending", c?.SortOrder == ColumnSortOrder.Ascending) { Enabled = sort });
            Items[0].Click += (s, e) => SetSort(c, ColumnSortOrder.Ascending);
            Items.Add(new DXMenuCheckItem("Sort Descending", c?.SortOrder == ColumnSortOrder.Descending) { Enabled = sort });
            Items[1].Click += (s, e) => SetSort(c, ColumnSortOrder.Descending);
            Items.Add(new DXMenuItem("Clear Sorting", (s, e) => SetSort(c, ColumnSortOrder.None)) { Enabled = sort && c.SortOrder != ColumnSortOrder.None });
            Items.Add(new DXMenuItem("Hide This Column", (s, e) => c.Visible = false) { Enabled = c != null && TreeList.VisibleColumns.Count() > 1, BeginGroup = true });
            Items.Add(new DXMenuItem("Full Expand", (s, e) => TreeList.ExpandAll()) { BeginGroup = true });
            Items.Add(new DXMenuItem("Full Collapse", (s, e) => TreeList.CollapseAll()));
        }
        void SetSort(TreeListColumn c, ColumnSortOrder order)
        {
            if (c == null) return;
            foreach (var o in TreeList.Columns.Where(x => x != c)) o.SortOrder = ColumnSortOrder.None;
            c.SortOrder = order;
        }
    }
}
