// Part of the stand-in for the DevExpress WinForms controls (not the real suite): the grid view (rows and
// columns with indicator, group rows, group panel, footer with summaries, cell merging and grid menus).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect, CellSelect }
    public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }
    public enum NewItemRowPosition { None, Top, Bottom }
    public enum GridMenuType { User, Column, Group, Footer, Row, Summary }

    public class GridViewAppearances : BaseAppearanceCollection
    {
        internal static readonly GridViewAppearances Defaults = CreateDefaults();
        static GridViewAppearances CreateDefaults()
        {
            var d = new GridViewAppearances();
            d.Row.BackColor = SystemColors.Window; d.Row.ForeColor = SystemColors.WindowText;
            d.FocusedRow.BackColor = SystemColors.Highlight; d.FocusedRow.ForeColor = SystemColors.HighlightText;
            d.SelectedRow.BackColor = Color.FromArgb(198, 218, 247); d.SelectedRow.ForeColor = SystemColors.WindowText;
            d.HeaderPanel.BackColor = SystemColors.Control; d.HeaderPanel.ForeColor = SystemColors.ControlText;
            d.FooterPanel.BackColor = SystemColors.Control; d.FooterPanel.ForeColor = SystemColors.ControlText;
            d.GroupRow.BackColor = SystemColors.ControlLight; d.GroupRow.ForeColor = SystemColors.ControlText;
            d.GroupPanel.BackColor = SystemColors.ControlDark; d.GroupPanel.ForeColor = SystemColors.ControlLightLight;
            d.BandPanel.BackColor = SystemColors.Control; d.BandPanel.ForeColor = SystemColors.ControlText;
            d.Empty.BackColor = SystemColors.Window;
            return d;
        }
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject BandPanel { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject TopNewRow { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject GroupPanel { get; } = new AppearanceObject();
    }

    public class GridView : ColumnView
    {
        GridViewInfo viewInfo; Form customization;
        public GridView() { GroupSummary = new GridGroupSummaryItemCollection(this); }
        public GridView(GridControl grid) : this() { GridControl = grid; }
        protected override string ViewName => "GridView";
        public GridViewAppearances Appearance => AppearanceInternal;
        public GridGroupSummaryItemCollection GroupSummary { get; }
        public GroupFooterShowMode GroupFooterShowMode { get; set; } = GroupFooterShowMode.VisibleIfExpanded;
        internal GridViewInfo ViewInfo => viewInfo ?? (viewInfo = CreateViewInfo());
        internal GridViewInfo CreateViewInfo() => GridControl?.AvailableViews[ViewName]?.CreateViewInfo(this) as GridViewInfo ?? new GridViewInfo(this);
        internal void ResetViewInfo() => viewInfo = null;
        internal override BaseViewPainter CreateDefaultPainter() => new GridPainter(this);

        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event CellMergeEventHandler CellMerge;
        public event RowObjectCustomDrawEventHandler CustomDrawFooter;
        public event GridMenuEventHandler ShowGridMenu;
        internal void RaiseCustomDrawRowIndicator(RowIndicatorCustomDrawEventArgs e) => CustomDrawRowIndicator?.Invoke(this, e);
        internal void RaiseCellMerge(CellMergeEventArgs e) { if (CellMerge != null) { CellMerge(this, e); } }
        internal void RaiseCustomDrawFooter(RowObjectCustomDrawEventArgs e) => CustomDrawFooter?.Invoke(this, e);

        protected virtual bool GetColumnAllowMerge(GridColumn column) => column != null && column.OptionsColumn.AllowMerge != DefaultBoolean.False;
        internal bool GetColumnAllowMergeInternal(GridColumn column) => GetColumnAllowMerge(column);

        // ---------------- summaries -----------------
        public void UpdateSummary() { UpdateTotalSummaries(); Invalidate(); }
        /// <summary>
        /// In this stub, UpdateGroupSummary only repaints, while the library's method recalculates
        /// the group summaries. Here the group values are recomputed each time GetGroupSummaryText
        /// builds a group row's text.
        /// </summary>
        public void UpdateGroupSummary() => Invalidate();
        internal override void UpdateTotalSummaries()
        {
            var all = Enumerable.Range(0, RowCount).ToList();
            foreach (GridColumn c in Columns) if (c.SummaryItem.SummaryType != SummaryItemType.None) c.SummaryItem.SummaryValue = CalcSummary(c.SummaryItem, all);
        }
        internal object CalcSummary(GridSummaryItem s, IList<int> handles)
        {
            var col = Columns.ColumnByFieldName(s.FieldName) ?? (s as GridColumnSummaryItem)?.Column;
            if (s.SummaryType == SummaryItemType.Count) return handles.Count;
            if (col == null) return null;
            var values = handles.Select(h => GetRowCellValue(h, col)).Where(v => v != null && !(v is DBNull)).ToList();
            switch (s.SummaryType)
            {
                case SummaryItemType.Min: return values.Count == 0 ? null : values.Aggregate((a, b) => CompareValues(a, b) <= 0 ? a : b);
                case SummaryItemType.Max: return values.Count == 0 ? null : values.Aggregate((a, b) => CompareValues(a, b) >= 0 ? a : b);
                case SummaryItemType.Sum:
                case SummaryItemType.Average:
                    decimal sum = 0; int n = 0;
                    foreach (var v in values) { try { sum += Convert.ToDecimal(v); n++; } catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException) { } }
                    return s.SummaryType == SummaryItemType.Sum ? sum : n == 0 ? (object)null : sum / n;
                default: return null;
            }
        }
        internal string GetGroupSummaryText(GroupEntry g)
        {
            var parts = GroupSummary.Cast<GridGroupSummaryItem>().Where(s => s.SummaryType != SummaryItemType.None)
                .Select(s => { s.SummaryValue = CalcSummary(s, g.Handles); return s.GetDisplayText(s.SummaryValue); }).ToList();
            return parts.Count == 0 ? "" : "  " + string.Join(", ", parts);
        }

        // ---------------- hit test and menus -----------------
        /// <summary>What is under a point given in the grid control's client coordinates.</summary>
        public GridHitInfo CalcHitInfo(Point pt) => GridControl == null ? new GridHitInfo { HitPoint = pt, View = this } : GridControl.CalcHitInfo(this, pt);
        public GridHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));

        /// <summary>Shows the grid menu for a point: column header, footer or group panel menu (ShowGridMenu may replace or cancel it).</summary>
        internal void ShowMenuAt(Point gridPoint)
        {
            var hi = CalcHitInfo(gridPoint);
            GridViewMenu menu = null; var type = GridMenuType.User;
            if (hi.InColumn && hi.Column != null && OptionsMenu.EnableColumnMenu) { menu = new GridViewColumnMenu(this); type = GridMenuType.Column; }
            else if (hi.InFooter && hi.Column != null && OptionsMenu.EnableFooterMenu) { menu = new GridViewFooterMenu(this); type = GridMenuType.Summary; }
            else if (hi.InGroupPanel && OptionsMenu.EnableGroupPanelMenu) { menu = new GridViewGroupPanelMenu(this); type = GridMenuType.Group; }
            else if (hi.InRow) type = GridMenuType.Row;
            else menu = CreateOtherMenu(hi, ref type);
            var e = new GridMenuEventArgs(type, menu, hi, gridPoint);
            ShowGridMenu?.Invoke(this, e);
            DoShowGridMenu(e);
        }
        internal virtual GridViewMenu CreateOtherMenu(GridHitInfo hi, ref GridMenuType type) => null;
        protected virtual void DoShowGridMenu(GridMenuEventArgs e)
        {
            if (e.Allow && e.Menu != null) DoShowGridMenu(e.Menu, e.HitInfo);
        }
        protected virtual void DoShowGridMenu(GridViewMenu menu, GridHitInfo hitInfo)
        {
            if (menu == null || GridControl == null) return;
            menu.Init(hitInfo);
            menu.Show(hitInfo.HitPoint);
        }

        // ---------------- customization -----------------
        /// <summary>Shows the column chooser: ticking a column shows it, unticking hides it.</summary>
        public void ColumnsCustomization()
        {
            if (customization != null && !customization.IsDisposed) { customization.Activate(); return; }
            // In this stub, the column chooser is a tool window with a checked list of every
            // column allowed in the customization form, ticked by visibility. The library's
            // Customization Form instead lists the hidden columns, which are dragged onto the
            // column header panel to show them.
            var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            foreach (GridColumn c in Columns) if (c.OptionsColumn.ShowInCustomizationForm) list.Items.Add(c, c.Visible);
            list.ItemCheck += (s, e) => ((GridColumn)list.Items[e.Index]).Visible = e.NewValue == CheckState.Checked;
            customization = new Form { Text = Localization.GridLocalizer.Active.GetLocalizedString(Localization.GridStringId.CustomizationCaption), FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false, ClientSize = new Size(200, 260), StartPosition = FormStartPosition.CenterParent };
            customization.Controls.Add(list);
            customization.Show(GridControl?.FindForm());
        }
        public void DestroyCustomization() { customization?.Close(); customization = null; }

        internal void BestFit(GridColumn c)
        {
            if (GridControl == null) return;
            using (var g = GridControl.CreateGraphics())
            {
                var font = GridControl.Font;
                float w = g.MeasureString(c.Caption, font).Width + 20;
                for (int h = 0; h < Math.Min(RowCount, 500); h++) w = Math.Max(w, g.MeasureString(GetRowCellDisplayText(h, c), font).Width + 8);
                c.Width = (int)w;
            }
        }

        internal IEnumerable<KeyValuePair<GridColumn, Rectangle>> GroupPanelColumnBounds(Graphics g, Rectangle panel)
        {
            int x = panel.X + 8;
            foreach (var c in Columns.Cast<GridColumn>().Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex))
            {
                int w = (int)g.MeasureString(c.Caption, GridControl.Font).Width + 24;
                yield return new KeyValuePair<GridColumn, Rectangle>(c, new Rectangle(x, panel.Y + 5 + c.GroupIndex * 4, w, 20));
                x += w + 6;
            }
        }
        protected override void Dispose(bool disposing) { if (disposing) DestroyCustomization(); base.Dispose(disposing); }
    }

    public class CellMergeEventArgs : EventArgs
    {
        public CellMergeEventArgs(GridColumn column, int rowHandle1, int rowHandle2, object cellValue1, object cellValue2)
        { Column = column; RowHandle1 = rowHandle1; RowHandle2 = rowHandle2; CellValue1 = cellValue1; CellValue2 = cellValue2; }
        public GridColumn Column { get; }
        public int RowHandle1 { get; }
        public int RowHandle2 { get; }
        public object CellValue1 { get; }
        public object CellValue2 { get; }
        public bool Merge { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void CellMergeEventHandler(object sender, CellMergeEventArgs e);

    public class RowIndicatorCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowIndicatorCustomDrawEventArgs(GraphicsCache cache, int rowHandle, IndicatorObjectInfoArgs info) : base(cache, info.Bounds, info.Appearance) { RowHandle = rowHandle; Info = info; }
        public int RowHandle { get; }
        public IndicatorObjectInfoArgs Info { get; }
    }
    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);

    public class GridMenuEventArgs : EventArgs
    {
        public GridMenuEventArgs(GridMenuType menuType, GridViewMenu menu, GridHitInfo hitInfo, Point point) { MenuType = menuType; Menu = menu; HitInfo = hitInfo; Point = point; }
        public GridMenuType MenuType { get; }
        public GridViewMenu Menu { get; set; }
        public GridHitInfo HitInfo { get; }
        public Point Point { get; }
        public bool Allow { get; set; } = true;
    }
    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);
}

namespace DevExpress.XtraGrid
{
    using DevExpress.XtraGrid.Views.Grid;

    public class GridSummaryItem
    {
        public GridSummaryItem() { }
        public string FieldName { get; set; } = "";
        public SummaryItemType SummaryType { get; set; } = SummaryItemType.None;
        public string DisplayFormat { get; set; } = "";
        public object Tag { get; set; }
        public object SummaryValue { get; internal set; }
        public string GetDisplayText(object value)
        {
            if (string.IsNullOrEmpty(DisplayFormat)) return value == null ? "" : value is decimal d ? d.ToString("0.##") : value.ToString();
            try { return string.Format(DisplayFormat.Contains("{") ? DisplayFormat : "{0:" + DisplayFormat + "}", value); } catch (FormatException) { return Convert.ToString(value); }
        }
    }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumn Column { get; internal set; }
    }

    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridColumn ShowInGroupColumnFooter { get; set; }
    }

    public class GridGroupSummaryItemCollection : CollectionBase
    {
        readonly GridView view;
        public GridGroupSummaryItemCollection(GridView view) { this.view = view; }
        public GridGroupSummaryItem this[int index] => (GridGroupSummaryItem)List[index];
        public int Add(GridGroupSummaryItem item) => List.Add(item);
        public void Remove(GridGroupSummaryItem item) => List.Remove(item);
        protected override void OnInsertComplete(int index, object value) => view.Invalidate();
        protected override void OnRemoveComplete(int index, object value) => view.Invalidate();
    }
}
