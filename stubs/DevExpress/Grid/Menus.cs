// Part of the stand-in for the DevExpress WinForms controls (not the real suite): grid menus (column header,
// footer, group panel), their images and the grid's localized strings.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Menu
{
    /// <summary>A popup menu of a grid view: Init(info) rebuilds the items through CreateItems, Show opens it.</summary>
    public class GridViewMenu : DXPopupMenu
    {
        public GridViewMenu(GridView view) { View = view; }
        public GridView View { get; }
        protected object Info { get; private set; }
        protected static string Text(GridStringId id) => GridLocalizer.Active.GetLocalizedString(id);
        public virtual void Init(object info)
        {
            Info = info;
            Items.Clear();
            CreateItems();
        }
        protected virtual void CreateItems() { }
        /// <summary>Shows the menu at a point in the grid's client coordinates.</summary>
        public void Show(Point pt) { if (View?.GridControl != null && Items.Count > 0) ShowPopup(View.GridControl, pt); }
        protected DXMenuItem CreateMenuItem(string caption, Image image, object tag, bool enabled, EventHandler click)
            => new DXMenuItem(caption, click, image) { Tag = tag, Enabled = enabled };
        protected DXMenuCheckItem CreateMenuCheckItem(string caption, bool check, Image image, object tag, bool enabled, EventHandler click)
        {
            var i = new DXMenuCheckItem(caption, check, image, null) { Tag = tag, Enabled = enabled };
            if (click != null) i.Click += click;
            return i;
        }
    }

    /// <summary>The column header menu: sorting, grouping, group panel, hiding, column chooser, best fit.</summary>
    public class GridViewColumnMenu : GridViewMenu
    {
        public GridViewColumnMenu(GridView view) : base(view) { }
        public GridColumn Column => (Info as GridHitInfo)?.Column ?? Info as GridColumn;
        protected override void CreateItems()
        {
            var c = Column;
            bool sort = c != null && View.CanSortColumn(c), group = c != null && View.CanGroupColumn(c);
            Items.Add(CreateMenuCheckItem(Text(GridStringId.MenuColumnSortAscending), c?.SortOrder == ColumnSortOrder.Ascending, null, null, sort, (s, e) => SetSort(ColumnSortOrder.Ascending)));
            Items.Add(CreateMenuCheckItem(Text(GridStringId.MenuColumnSortDescending), c?.SortOrder == ColumnSortOrder.Descending, null, null, sort, (s, e) => SetSort(ColumnSortOrder.Descending)));
            Items.Add(CreateMenuItem(Text(GridStringId.MenuColumnClearSorting), null, null, sort && c.SortOrder != ColumnSortOrder.None, (s, e) => SetSort(ColumnSortOrder.None)));
            var g = CreateMenuItem(Text(c != null && c.GroupIndex >= 0 ? GridStringId.MenuColumnUnGroup : GridStringId.MenuColumnGroup), null, null, group, (s, e) => c.GroupIndex = c.GroupIndex >= 0 ? -1 : View.GroupCount);
            g.BeginGroup = true; Items.Add(g);
            Items.Add(CreateMenuItem(Text(View.OptionsView.ShowGroupPanel ? GridStringId.MenuGroupPanelHide : GridStringId.MenuGroupPanelShow), null, null, true, (s, e) => { View.OptionsView.ShowGroupPanel = !View.OptionsView.ShowGroupPanel; View.LayoutChanged(); }));
            var hide = CreateMenuItem(Text(GridStringId.MenuColumnRemoveColumn), null, null, c != null && View.VisibleColumns.Count > 1, (s, e) => c.Visible = false);
            hide.BeginGroup = true; Items.Add(hide);
            Items.Add(CreateMenuItem(Text(GridStringId.MenuColumnColumnCustomization), null, null, true, (s, e) => View.ColumnsCustomization()));
            Items.Add(CreateMenuItem(Text(GridStringId.MenuColumnBestFit), null, null, c != null, (s, e) => View.BestFit(c)));
        }
        void SetSort(ColumnSortOrder order)
        {
            var c = Column; if (c == null) return;
            View.BeginSort();
            try { if (c.GroupIndex < 0) View.ClearSorting(); c.SortOrder = order; } finally { View.EndSort(); }
        }
    }

    /// <summary>The footer menu: the summary kind of the column (or of the group footer).</summary>
    public class GridViewFooterMenu : GridViewMenu
    {
        public GridViewFooterMenu(GridView view) : base(view) { }
        public bool IsGroupSummary => (Info as GridHitInfo)?.HitTest == GridHitTest.RowFooter;
        GridColumn Column => (Info as GridHitInfo)?.Column;
        protected override void CreateItems()
        {
            var c = Column; if (c == null) return;
            GridSummaryItem item = IsGroupSummary ? View.GroupSummary.Cast<GridGroupSummaryItem>().FirstOrDefault(i => i.ShowInGroupColumnFooter == c) : (GridSummaryItem)c.SummaryItem;
            var current = item?.SummaryType ?? SummaryItemType.None;
            bool numeric = View.CanDataSummaryColumnInternal(c);
            var kinds = new[] { SummaryItemType.Sum, SummaryItemType.Min, SummaryItemType.Max, SummaryItemType.Count, SummaryItemType.Average, SummaryItemType.None };
            var ids = new[] { GridStringId.MenuFooterSum, GridStringId.MenuFooterMin, GridStringId.MenuFooterMax, GridStringId.MenuFooterCount, GridStringId.MenuFooterAverage, GridStringId.MenuFooterNone };
            for (int i = 0; i < kinds.Length; i++)
            {
                var kind = kinds[i];
                bool enabled = kind == SummaryItemType.Count || kind == SummaryItemType.None || numeric || kind == SummaryItemType.Min || kind == SummaryItemType.Max;
                var mi = CreateMenuCheckItem(Text(ids[i]), current == kind, i < 5 ? GridMenuImages.Footer.Images[i] : null, kind, enabled, (s, e) => SetSummary(c, kind));
                mi.BeginGroup = kind == SummaryItemType.None;
                Items.Add(mi);
            }
        }
        void SetSummary(GridColumn c, SummaryItemType kind)
        {
            GridSummaryItem item = c.SummaryItem;
            if (IsGroupSummary)
            {
                item = View.GroupSummary.Cast<GridGroupSummaryItem>().FirstOrDefault(i => i.ShowInGroupColumnFooter == c);
                if (item == null) View.GroupSummary.Add((GridGroupSummaryItem)(item = new GridGroupSummaryItem { FieldName = c.FieldName, ShowInGroupColumnFooter = c }));
            }
            item.FieldName = c.FieldName; item.SummaryType = kind;
            View.UpdateSummary();
        }
    }

    /// <summary>The group panel menu: expand or collapse all groups, clear grouping, hide the panel.</summary>
    public class GridViewGroupPanelMenu : GridViewMenu
    {
        public GridViewGroupPanelMenu(GridView view) : base(view) { }
        protected override void CreateItems()
        {
            bool grouped = View.GroupCount > 0;
            Items.Add(CreateMenuItem(Text(GridStringId.MenuGroupPanelFullExpand), null, null, grouped, (s, e) => View.ExpandAllGroups()));
            Items.Add(CreateMenuItem(Text(GridStringId.MenuGroupPanelFullCollapse), null, null, grouped, (s, e) => View.CollapseAllGroups()));
            Items.Add(CreateMenuItem(Text(GridStringId.MenuGroupPanelClearGrouping), null, null, grouped, (s, e) => View.ClearGrouping()));
            var hide = CreateMenuItem(Text(GridStringId.MenuGroupPanelHide), null, null, true, (s, e) => { View.OptionsView.ShowGroupPanel = false; View.LayoutChanged(); });
            hide.BeginGroup = true; Items.Add(hide);
        }
    }

    /// <summary>Images of the grid menus: Footer holds Sum, Min, Max, Count and Average.</summary>
    public static class GridMenuImages
    {
        static ImageCollection footer;
        public static ImageCollection Footer
        {
            get
            {
                if (footer != null) return footer;
                footer = new ImageCollection();
                // This stub draws the footer menu images at first use from text glyphs. DevExpress
                // supplies ready-made bitmap images for these items instead.
                foreach (var s in new[] { "Σ", "↓", "↑", "#", "x̄" })
                {
                    var b = new Bitmap(16, 16);
                    using (var g = Graphics.FromImage(b)) using (var f = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold))
                        g.DrawString(s, f, Brushes.Black, new RectangleF(0, 0, 16, 16), new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
                    footer.AddImage(b);
                }
                return footer;
            }
        }
    }
}

namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId
    {
        GridGroupPanelText, CustomizationCaption,
        MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnClearSorting, MenuColumnGroup, MenuColumnUnGroup,
        MenuColumnRemoveColumn, MenuColumnColumnCustomization, MenuColumnBestFit,
        MenuGroupPanelShow, MenuGroupPanelHide, MenuGroupPanelFullExpand, MenuGroupPanelFullCollapse, MenuGroupPanelClearGrouping,
        MenuFooterSum, MenuFooterMin, MenuFooterMax, MenuFooterCount, MenuFooterAverage, MenuFooterNone,
        GridGroupSummarySum, GridGroupSummaryMin, GridGroupSummaryMax, GridGroupSummaryCount, GridGroupSummaryAverage
    }

    /// <summary>The grid's user interface strings (replace Active to translate them).</summary>
    public class GridLocalizer
    {
        public static GridLocalizer Active { get; set; } = new GridLocalizer();
        /// <summary>
        /// This stub only has fixed English texts, and an id without an entry falls back to the
        /// enum name. The DevExpress localizer can also pick up translated resources for the
        /// current UI culture without a custom Active localizer.
        /// </summary>
        static readonly Dictionary<GridStringId, string> texts = new Dictionary<GridStringId, string>
        {
            [GridStringId.GridGroupPanelText] = "Drag a column header here to group by that column", [GridStringId.CustomizationCaption] = "Customization",
            [GridStringId.MenuColumnSortAscending] = "Sort Ascending", [GridStringId.MenuColumnSortDescending] = "Sort Descending",
            [GridStringId.MenuColumnClearSorting] = "Clear Sorting", [GridStringId.MenuColumnGroup] = "Group By This Column",
            [GridStringId.MenuColumnUnGroup] = "UnGroup", [GridStringId.MenuColumnRemoveColumn] = "Remove This Column",
            [GridStringId.MenuColumnColumnCustomization] = "Column Chooser", [GridStringId.MenuColumnBestFit] = "Best Fit",
            [GridStringId.MenuGroupPanelShow] = "Show Group By Box", [GridStringId.MenuGroupPanelHide] = "Hide Group By Box",
            [GridStringId.MenuGroupPanelFullExpand] = "Full Expand", [GridStringId.MenuGroupPanelFullCollapse] = "Full Collapse",
            [GridStringId.MenuGroupPanelClearGrouping] = "Clear Grouping",
            [GridStringId.MenuFooterSum] = "Sum", [GridStringId.MenuFooterMin] = "Min", [GridStringId.MenuFooterMax] = "Max",
            [GridStringId.MenuFooterCount] = "Count", [GridStringId.MenuFooterAverage] = "Average", [GridStringId.MenuFooterNone] = "None",
            [GridStringId.GridGroupSummarySum] = "SUM={0}", [GridStringId.GridGroupSummaryMin] = "MIN={0}", [GridStringId.GridGroupSummaryMax] = "MAX={0}",
            [GridStringId.GridGroupSummaryCount] = "COUNT={0}", [GridStringId.GridGroupSummaryAverage] = "AVG={0}",
        };
        public virtual string GetLocalizedString(GridStringId id) => texts.TryGetValue(id, out var s) ? s : id.ToString();
    }
}
