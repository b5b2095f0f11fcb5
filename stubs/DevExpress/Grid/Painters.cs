// Part of the stand-in for the DevExpress WinForms controls (not the real suite): view painters (cells,
// indicator, column headers, group rows, footer, group panel), draw arguments, view infos and hit infos.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.Drawing;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Supplies the images of elements (the row indicator images).</summary>
    public class GridElementsPainter
    {
        public virtual object GetIndicatorImages(object defaultImages) => defaultImages;
    }

    /// <summary>Draws a column view inside the grid's host: cells through the column editors' painters, headers, indicator, group rows.</summary>
    public class BaseViewPainter
    {
        public BaseViewPainter(BaseView view) { BaseView = view; }
        internal BaseView BaseView { get; }
        internal ColumnView ColumnView => (ColumnView)BaseView;
        public GridElementsPainter ElementsPainter { get; } = new GridElementsPainter();

        /// <summary>The appearance of a cell: the view's appearances by priority (focused cell, focused/selected row with their defaults, odd/even, column, row) over the defaults.</summary>
        internal AppearanceObject GetCellAppearance(int rowHandle, GridColumn column)
        {
            var v = ColumnView; var a = v.AppearanceInternal; var d = GridViewAppearances.Defaults;
            bool focusedRow = rowHandle == v.FocusedRowHandle && v.OptionsSelection.EnableAppearanceFocusedRow;
            bool focusedCell = focusedRow && column == v.FocusedColumn && v.OptionsSelection.EnableAppearanceFocusedCell;
            bool inverted = focusedCell && v.OptionsSelection.InvertSelection;
            bool selected = v.OptionsSelection.MultiSelect ? v.IsCellSelected(rowHandle, column) : focusedRow;
            int vis = v.GetVisibleIndex(rowHandle);
            var list = new List<AppearanceObject>();
            if (focusedCell) list.Add(a.FocusedCell);
            if (focusedRow && !inverted) { list.Add(a.FocusedRow); list.Add(d.FocusedRow); }
            if (selected && !inverted) { list.Add(a.SelectedRow); list.Add(d.SelectedRow); }
            if (v.OptionsView.EnableAppearanceEvenRow && vis % 2 == 0) list.Add(a.EvenRow);
            if (v.OptionsView.EnableAppearanceOddRow && vis % 2 == 1) list.Add(a.OddRow);
            list.Add(column.AppearanceCell); list.Add(a.Row);
            list.Add(d.Row);
            return Merge(list, v.GridControl?.Font);
        }
        internal static AppearanceObject Merge(IEnumerable<AppearanceObject> sources, Font font)
        {
            var r = new AppearanceObject();
            foreach (var s in sources)
            {
                if (s == null) continue;
                if (!r.Options.UseBackColor && s.Options.UseBackColor) { r.BackColor = s.BackColor; r.BackColor2 = s.BackColor2; r.GradientMode = s.GradientMode; }
                if (!r.Options.UseForeColor && s.Options.UseForeColor) r.ForeColor = s.ForeColor;
                if (!r.Options.UseFont && s.Options.UseFont) r.Font = s.Font;
                if (!r.Options.UseTextOptions && s.Options.UseTextOptions) { r.TextOptions.Assign(s.TextOptions); r.Options.UseTextOptions = true; }
            }
            if (!r.Options.UseFont && font != null) r.Font = font;
            return r;
        }

        internal virtual void PaintCell(GraphicsCache cache, Rectangle bounds, int rowHandle, GridColumn column)
        {
            var appearance = GetCellAppearance(rowHandle, column);
            object value = ColumnView.GetRowCellValue(rowHandle, column);
            string text = ColumnView.GetDisplayText(rowHandle, column, value);
            // Cell merging here only blanks the text of a cell whose value equals the cell above;
            // each cell still gets its own background, border and editor painting. DevExpress
            // instead draws a run of merged cells as one cell spanning those rows.
            if (IsMergedWithPrevious(rowHandle, column, value)) text = "";
            var e = new RowCellCustomDrawEventArgs(cache, bounds, appearance, rowHandle, column, value, text);
            ColumnView.RaiseCustomDrawCell(e);
            if (!e.Handled)
            {
                var info = CreateEditViewInfo(column, value, e.DisplayText, bounds);
                DrawCellCore(cache, info, rowHandle, column, bounds, value, appearance);
            }
            DrawCellBorder(cache, bounds, rowHandle, column);
        }
        internal BaseEditViewInfo CreateEditViewInfo(GridColumn column, object value, string text, Rectangle bounds)
        {
            var ri = column.RealColumnEdit ?? new RepositoryItemTextEdit();
            var info = ri.CreateViewInfo();
            info.EditValue = value; info.SetDisplayText(text); info.Bounds = info.ClientRect = bounds;
            return info;
        }
        internal virtual void DrawCellCore(GraphicsCache cache, BaseEditViewInfo info, int rowHandle, GridColumn column, Rectangle bounds, object value, AppearanceObject appearance)
            => DrawEditValue(cache, info, bounds, appearance);
        internal static void DrawEditValue(GraphicsCache cache, BaseEditViewInfo info, Rectangle bounds, AppearanceObject appearance)
        {
            info.PaintAppearance.Assign(appearance);
            info.Item.CreatePainter().Draw(new ControlGraphicsInfoArgs(info, cache, bounds));
        }
        void DrawCellBorder(GraphicsCache cache, Rectangle r, int rowHandle, GridColumn column)
        {
            // Grid lines are always drawn here in a fixed light gray, ignoring
            // OptionsView.ShowHorizontalLines, ShowVerticalLines and the HorzLine and VertLine
            // appearances. DevExpress applies those settings when it draws the lines.
            var p = cache.GetPen(Color.FromArgb(216, 216, 216));
            cache.Graphics.DrawLine(p, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
            cache.Graphics.DrawLine(p, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
            var v = ColumnView;
            if (rowHandle == v.FocusedRowHandle && column == v.FocusedColumn && v.ActiveEditor == null && v.GridControl != null && v.GridControl.ContainsFocus)
                ControlPaint.DrawFocusRectangle(cache.Graphics, Rectangle.Inflate(r, -1, -1));
        }
        internal virtual bool IsMergedWithPrevious(int rowHandle, GridColumn column, object value) => false;

        internal virtual void PaintHeader(GraphicsCache cache, Rectangle r, GridColumn column)
        {
            var app = Merge(new[] { column.AppearanceHeader, ColumnView.AppearanceInternal.HeaderPanel, GridViewAppearances.Defaults.HeaderPanel }, ColumnView.GridControl?.Font);
            var info = new HeaderObjectInfoArgs { Cache = cache, Bounds = r, Appearance = app, Caption = column.Caption };
            if (!app.Options.UseTextOptions) { app.TextOptions.HAlignment = HorzAlignment.Near; app.TextOptions.VAlignment = VertAlignment.Center; app.Options.UseTextOptions = true; }
            int glyph = column.SortOrder != ColumnSortOrder.None ? 14 : 0;
            info.CaptionRect = new Rectangle(r.X + 3, r.Y, Math.Max(0, r.Width - 6 - glyph), r.Height);
            new ObjectPainter().DrawObject(info);
            if (glyph > 0)
            {
                int x = r.Right - 12, y = r.Y + r.Height / 2;
                Point[] tri = column.SortOrder == ColumnSortOrder.Ascending
                    ? new[] { new Point(x, y + 2), new Point(x + 8, y + 2), new Point(x + 4, y - 3) }
                    : new[] { new Point(x, y - 2), new Point(x + 8, y - 2), new Point(x + 4, y + 3) };
                cache.Graphics.FillPolygon(Brushes.DimGray, tri);
            }
        }

        internal virtual void PaintIndicator(GraphicsCache cache, Rectangle r, int rowHandle, IndicatorKind kind)
        {
            var info = new IndicatorObjectInfoArgs(r, GetIndicatorAppearance(), GridPainter.Indicator, GetIndicatorImageIndex(rowHandle, kind), kind) { Cache = cache, IsRowIndicator = kind == IndicatorKind.Row };
            DrawIndicatorObject(info);
        }
        internal AppearanceObject GetIndicatorAppearance() => Merge(new[] { ColumnView.AppearanceInternal.HeaderPanel, GridViewAppearances.Defaults.HeaderPanel }, ColumnView.GridControl?.Font);
        internal int GetIndicatorImageIndex(int rowHandle, IndicatorKind kind)
        {
            var v = ColumnView;
            if (kind != IndicatorKind.Row || rowHandle != v.FocusedRowHandle) return -1;
            return v.ActiveEditor != null || v.FocusedRowModified ? 1 : 0;
        }
        internal static void DrawIndicatorObject(IndicatorObjectInfoArgs info)
        {
            new ObjectPainter().DrawObject(info);
            ControlPaint.DrawBorder3D(info.Graphics, info.Bounds, Border3DStyle.Etched, Border3DSide.Right | Border3DSide.Bottom);
        }

        internal virtual void PaintGroupRow(GraphicsCache cache, Rectangle r, GroupEntry g)
        {
            var v = ColumnView;
            bool focused = g.Handle == v.FocusedRowHandle;
            var app = Merge(new[] { focused ? v.AppearanceInternal.FocusedRow : null, v.AppearanceInternal.GroupRow, focused ? GridViewAppearances.Defaults.FocusedRow : null, GridViewAppearances.Defaults.GroupRow }, v.GridControl?.Font);
            app.FillRectangle(cache, r);
            int x = r.X + 4 + g.Level * 16, y = r.Y + (r.Height - 9) / 2;
            var box = new Rectangle(x, y, 9, 9);
            cache.Graphics.FillRectangle(Brushes.White, box); cache.Graphics.DrawRectangle(Pens.Gray, box);
            cache.Graphics.DrawLine(Pens.Black, x + 2, y + 4, x + 6, y + 4);
            if (!g.Expanded) cache.Graphics.DrawLine(Pens.Black, x + 4, y + 2, x + 4, y + 6);
            string text = g.Column.Caption + ": " + v.GetDisplayText(g.Handle, g.Column, g.Value) + " (" + g.Handles.Count + ")" + GroupSummaryText(g);
            app.DrawString(cache, text, new Rectangle(x + 14, r.Y, Math.Max(0, r.Right - x - 14), r.Height), app.GetForeBrush(cache), new StringFormat { LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap });
            cache.Graphics.DrawLine(cache.GetPen(Color.FromArgb(216, 216, 216)), r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
        }
        internal virtual string GroupSummaryText(GroupEntry g) => "";
        internal Rectangle GetGroupExpandBox(Rectangle rowBounds, GroupEntry g) => new Rectangle(rowBounds.X + 2 + g.Level * 16, rowBounds.Y, 14, rowBounds.Height);
    }
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    /// <summary>What a view painter needs about a view: the view and its paint appearances.</summary>
    public class BaseViewInfo
    {
        public BaseViewInfo(BaseView view) { View = view; }
        public BaseView View { get; }
        public Rectangle Bounds { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Base.ViewInfo;

    public class GridViewInfo : BaseViewInfo
    {
        GridViewAppearances paint;
        public GridViewInfo(GridView view) : base(view) { }
        public new GridView View => (GridView)base.View;
        /// <summary>The view's appearances with the defaults filled in.</summary>
        public GridViewAppearances PaintAppearance
        {
            get
            {
                if (paint != null) return paint;
                paint = new GridViewAppearances();
                foreach (var p in typeof(GridViewAppearances).GetProperties().Where(p => p.PropertyType == typeof(AppearanceObject)))
                    ((AppearanceObject)p.GetValue(paint)).Assign(BaseViewPainter.Merge(new[] { (AppearanceObject)p.GetValue(View.Appearance), (AppearanceObject)p.GetValue(GridViewAppearances.Defaults) }, View.GridControl?.Font));
                return paint;
            }
        }
    }

    public class GridCellInfo
    {
        public GridCellInfo(GridColumn column, int rowHandle, Rectangle bounds) { Column = column; RowHandle = rowHandle; Bounds = bounds; }
        public GridColumn Column { get; }
        public int RowHandle { get; }
        public Rectangle Bounds { get; }
        public Rectangle CellValueRect => Bounds;
        public object CellValue { get; set; }
        public BaseEditViewInfo ViewInfo { get; set; }
        public AppearanceObject Appearance { get; set; }
    }

    public enum GridHitTest { None, Row, RowCell, RowIndicator, RowEdge, Column, ColumnEdge, ColumnButton, ColumnPanel, GroupPanel, GroupPanelColumn, Footer, RowFooter, EmptyRow, GroupRow, Band }

    public class GridHitInfo
    {
        public GridHitTest HitTest { get; set; }
        public Point HitPoint { get; set; }
        public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; set; }
        public BaseView View { get; set; }
        public bool InRow => RowHandle != GridControl.InvalidRowHandle && (HitTest == GridHitTest.Row || HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator || HitTest == GridHitTest.GroupRow);
        public bool InRowCell => HitTest == GridHitTest.RowCell;
        public bool InColumn => HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnEdge;
        public bool InColumnPanel => InColumn || HitTest == GridHitTest.ColumnPanel;
        public bool InGroupPanel => HitTest == GridHitTest.GroupPanel || HitTest == GridHitTest.GroupPanelColumn;
        public bool InFooter => HitTest == GridHitTest.Footer || HitTest == GridHitTest.RowFooter;
    }
}

namespace DevExpress.XtraGrid.Views.Grid.Drawing
{
    using DevExpress.XtraGrid.Views.Base;

    public class GridViewDrawArgs
    {
        public GridViewDrawArgs(GraphicsCache cache, GridViewInfo viewInfo, Rectangle bounds) { Cache = cache; ViewInfo = viewInfo; Bounds = bounds; }
        public GraphicsCache Cache { get; }
        public Graphics Graphics => Cache.Graphics;
        public GridViewInfo ViewInfo { get; }
        public Rectangle Bounds { get; }
    }

    /// <summary>The grid view painter: cells are drawn by DrawCellEdit, indicator cells by DrawIndicator (both overridable).</summary>
    public class GridPainter : BaseViewPainter
    {
        static ImageCollection indicator;
        public GridPainter(GridView view) : base(view) { }
        public GridView View => (GridView)BaseView;

        /// <summary>The indicator images: 0 focused row, 1 editing row, 2 new row, 3 error.</summary>
        public static ImageCollection Indicator
        {
            get
            {
                if (indicator != null) return indicator;
                indicator = new ImageCollection { ImageSize = new Size(9, 11) };
                for (int i = 0; i < 4; i++)
                {
                    var b = new Bitmap(9, 11);
                    using (var g = Graphics.FromImage(b))
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        if (i == 0) g.FillPolygon(Brushes.Black, new[] { new Point(2, 1), new Point(7, 5), new Point(2, 10) });
                        else if (i == 1) { g.DrawLine(Pens.Black, 1, 9, 7, 2); g.DrawLine(Pens.Black, 2, 10, 8, 3); }
                        else if (i == 2) { g.DrawLine(Pens.Black, 4, 1, 4, 9); g.DrawLine(Pens.Black, 0, 5, 8, 5); g.DrawLine(Pens.Black, 1, 2, 7, 8); g.DrawLine(Pens.Black, 7, 2, 1, 8); }
                        else { g.FillEllipse(Brushes.Red, 0, 1, 9, 9); g.DrawLine(Pens.White, 4, 3, 4, 6); g.DrawLine(Pens.White, 4, 8, 4, 8); }
                    }
                    indicator.AddImage(b);
                }
                return indicator;
            }
        }

        GridViewDrawArgs Args(GraphicsCache cache, Rectangle r) => new GridViewDrawArgs(cache, View.ViewInfo, r);

        internal override void DrawCellCore(GraphicsCache cache, BaseEditViewInfo info, int rowHandle, GridColumn column, Rectangle bounds, object value, AppearanceObject appearance)
        {
            var cell = new GridCellInfo(column, rowHandle, bounds) { CellValue = value, ViewInfo = info, Appearance = appearance };
            DrawCellEdit(Args(cache, bounds), info, cell, appearance, View.IsCellSelected(rowHandle, column));
        }
        /// <summary>Draws the value of a cell with its editor's painter.</summary>
        protected virtual void DrawCellEdit(GridViewDrawArgs e, BaseEditViewInfo editInfo, GridCellInfo cell, AppearanceObject appearance, bool isSelectedCell)
            => DrawEditValue(e.Cache, editInfo, cell.Bounds, appearance);

        internal override void PaintIndicator(GraphicsCache cache, Rectangle r, int rowHandle, IndicatorKind kind)
            => DrawIndicator(Args(cache, r), r, rowHandle, GetIndicatorImageIndex(rowHandle, kind), null, kind, null);
        protected virtual void DrawIndicator(GridViewDrawArgs e, Rectangle r, int rowHandle, int imageIndex, AppearanceObject appearance, IndicatorKind kind, HeaderObjectInfoArgs columnInfo)
        {
            var info = new IndicatorObjectInfoArgs(r, appearance ?? GetIndicatorAppearance(), ElementsPainter.GetIndicatorImages(Indicator), imageIndex, kind);
            DrawIndicatorCore(e, info, rowHandle, kind);
        }
        /// <summary>Raises CustomDrawRowIndicator and, unless handled, draws the indicator cell.</summary>
        protected virtual void DrawIndicatorCore(GridViewDrawArgs e, IndicatorObjectInfoArgs info, int rowHandle, IndicatorKind kind)
        {
            info.Cache = e.Cache;
            info.IsRowIndicator = kind == IndicatorKind.Row;
            var ce = new RowIndicatorCustomDrawEventArgs(e.Cache, rowHandle, info);
            View.RaiseCustomDrawRowIndicator(ce);
            if (!ce.Handled) DrawIndicatorObject(info);
        }

        internal override bool IsMergedWithPrevious(int rowHandle, GridColumn column, object value)
        {
            if (!View.OptionsView.AllowCellMerge || !View.GetColumnAllowMergeInternal(column)) return false;
            int prev = View.GetVisibleRowHandle(View.GetVisibleIndex(rowHandle) - 1);
            if (!View.IsDataRow(prev)) return false;
            object pv = View.GetRowCellValue(prev, column);
            var e = new CellMergeEventArgs(column, prev, rowHandle, pv, value) { Merge = ColumnView.CompareValues(pv, value) == 0 };
            View.RaiseCellMerge(e);
            return e.Merge;
        }
        internal override string GroupSummaryText(GroupEntry g) => View.GetGroupSummaryText(g);

        /// <summary>Draws the footer: CustomDrawFooter first, then each visible column's total summary under it.</summary>
        internal void PaintFooter(GraphicsCache cache, Rectangle r, IList<KeyValuePair<GridColumn, Rectangle>> columns)
        {
            var app = Merge(new[] { View.Appearance.FooterPanel, GridViewAppearances.Defaults.FooterPanel }, View.GridControl?.Font);
            var e = new RowObjectCustomDrawEventArgs(cache, GridControl.InvalidRowHandle, new ObjectInfoArgs(cache, r, ObjectState.Normal), app);
            View.RaiseCustomDrawFooter(e);
            if (e.Handled) return;
            app.FillRectangle(cache, r);
            cache.Graphics.DrawLine(SystemPens.ControlDark, r.Left, r.Top, r.Right, r.Top);
            foreach (var kv in columns)
            {
                var s = kv.Key.SummaryItem;
                if (s.SummaryType == SummaryItemType.None) continue;
                var cr = Rectangle.Inflate(new Rectangle(kv.Value.X, r.Y + 2, kv.Value.Width, r.Height - 4), -1, 0);
                ControlPaint.DrawBorder3D(cache.Graphics, cr, Border3DStyle.SunkenOuter);
                var sf = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap, Trimming = StringTrimming.EllipsisCharacter };
                app.DrawString(cache, s.GetDisplayText(s.SummaryValue), Rectangle.Inflate(cr, -3, 0), app.GetForeBrush(cache), sf);
            }
        }

        internal void PaintGroupPanel(GraphicsCache cache, Rectangle r)
        {
            var app = Merge(new[] { View.Appearance.GroupPanel, GridViewAppearances.Defaults.GroupPanel }, View.GridControl?.Font);
            app.FillRectangle(cache, r);
            var grouped = View.Columns.Cast<GridColumn>().Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToList();
            if (grouped.Count == 0) { app.DrawString(cache, Localization.GridLocalizer.Active.GetLocalizedString(Localization.GridStringId.GridGroupPanelText), Rectangle.Inflate(r, -8, 0)); return; }
            int x = r.X + 8;
            foreach (var c in View.GroupPanelColumnBounds(cache.Graphics, r)) PaintHeader(cache, c.Value, c.Key);
        }
    }
}
