// Part of the stand-in for the DevExpress WinForms controls (not the real suite): banded grid views (bands
// drawn as header rows above the column headers, columns ordered by band) and the layout view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : GridColumn
    {
        GridBand ownerBand;
        /// <summary>The band showing this column.</summary>
        public GridBand OwnerBand
        {
            get => ownerBand;
            set { if (ownerBand == value) return; ownerBand?.Columns.Remove(this); ownerBand = value; if (value != null && !value.Columns.Contains(this)) value.Columns.Add(this); }
        }
        internal void SetOwnerBandRaw(GridBand b) => ownerBand = b;
    }

    public class BandedGridColumnCollection : GridColumnCollection
    {
        public BandedGridColumnCollection(ColumnView view) : base(view) { }
        protected override GridColumn CreateColumn() => new BandedGridColumn();
    }

    public class BandedGridColumnReadOnlyCollection : GridColumnReadOnlyCollection
    {
        public BandedGridColumnReadOnlyCollection(ColumnView view) : base(view) { }
    }

    /// <summary>The columns of a band, in band order.</summary>
    public class GridBandColumnCollection : CollectionBase
    {
        readonly GridBand band;
        internal GridBandColumnCollection(GridBand band) { this.band = band; }
        public BandedGridColumn this[int index] => (BandedGridColumn)List[index];
        public int Add(BandedGridColumn column) => List.Contains(column) ? List.IndexOf(column) : List.Add(column);
        public void Remove(BandedGridColumn column) => List.Remove(column);
        public bool Contains(BandedGridColumn column) => List.Contains(column);
        protected override void OnInsertComplete(int index, object value) { ((BandedGridColumn)value).SetOwnerBandRaw(band); band.View?.OnBandsChanged(); }
        protected override void OnRemoveComplete(int index, object value) { ((BandedGridColumn)value).SetOwnerBandRaw(null); band.View?.OnBandsChanged(); }
    }

    public class GridBand : Component
    {
        string caption; bool visible = true; FixedStyle fixedStyle;
        public GridBand() { Children = new GridBandCollection(null, this); Columns = new GridBandColumnCollection(this); }
        public string Name { get; set; } = "";
        public string Caption { get => caption ?? Name; set { caption = value; View?.Invalidate(); } }
        public bool Visible { get => visible; set { visible = value; View?.OnBandsChanged(); } }
        public FixedStyle Fixed { get => fixedStyle; set { fixedStyle = value; View?.OnBandsChanged(); } }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public GridBandCollection Children { get; }
        public GridBandColumnCollection Columns { get; }
        public GridBand ParentBand { get; internal set; }
        public BandedGridView View { get; internal set; }
        public int BandLevel => ParentBand == null ? 0 : ParentBand.BandLevel + 1;
        public bool HasChildren => Children.Count > 0;
        internal GridBandCollection Collection { get; set; }
        internal IEnumerable<GridBand> VisibleLeaves() => !visible ? Enumerable.Empty<GridBand>() : HasChildren ? Children.Ordered.SelectMany(c => c.VisibleLeaves()) : new[] { this };
        internal void SetView(BandedGridView view) { View = view; foreach (GridBand c in Children) c.SetView(view); }
        protected override void Dispose(bool disposing)
        {
            if (disposing) { Collection?.Remove(this); foreach (BandedGridColumn c in Columns.Cast<BandedGridColumn>().ToList()) c.OwnerBand = null; }
            base.Dispose(disposing);
        }
        public override string ToString() => Caption;
    }

    public class GridBandCollection : CollectionBase
    {
        readonly BandedGridView view; readonly GridBand owner;
        internal GridBandCollection(BandedGridView view, GridBand owner) { this.view = view; this.owner = owner; }
        public BandedGridView View => view ?? owner?.View;
        public GridBand this[int index] => (GridBand)List[index];
        public int Add(GridBand band) => List.Contains(band) ? List.IndexOf(band) : List.Add(band);
        public void AddRange(GridBand[] bands) { foreach (var b in bands) Add(b); }
        public void Remove(GridBand band) => List.Remove(band);
        public int IndexOf(GridBand band) => List.IndexOf(band);
        public int VisibleBandCount => List.Cast<GridBand>().Count(b => b.Visible);
        internal IEnumerable<GridBand> Ordered => List.Cast<GridBand>().OrderBy(b => b.Fixed == FixedStyle.Left ? 0 : b.Fixed == FixedStyle.None ? 1 : 2);
        protected override void OnInsertComplete(int index, object value)
        {
            var b = (GridBand)value;
            b.Collection?.Remove(b);
            b.Collection = this; b.ParentBand = owner; b.SetView(View);
            View?.OnBandsChanged();
        }
        protected override void OnRemoveComplete(int index, object value) { var b = (GridBand)value; b.Collection = null; b.ParentBand = null; View?.OnBandsChanged(); b.SetView(null); }
    }

    public class BandedGridView : GridView
    {
        public BandedGridView() { Bands = new GridBandCollection(this, null); }
        public BandedGridView(GridControl grid) : this() { GridControl = grid; }
        protected override string ViewName => "BandedGridView";
        protected override GridColumnCollection CreateColumnCollection() => new BandedGridColumnCollection(this);
        public GridBandCollection Bands { get; }
        internal override BaseViewPainter CreateDefaultPainter() => new Drawing.BandedGridPainter(this);
        internal void OnBandsChanged() => OnColumnsCollectionChanged();
        internal IEnumerable<GridBand> AllBands(GridBandCollection c) => c.Cast<GridBand>().SelectMany(b => new[] { b }.Concat(AllBands(b.Children)));
        internal int BandLevelCount => Bands.Count == 0 ? 0 : AllBands(Bands).Where(b => b.Visible).Select(b => b.BandLevel).DefaultIfEmpty(-1).Max() + 1;

        /// <summary>Columns in band order (leaf bands from left to right), each band's columns by visible index.</summary>
        internal override List<GridColumn> ComputeVisibleColumns()
        {
            if (Bands.Count == 0) return base.ComputeVisibleColumns();
            var shown = new HashSet<GridColumn>(base.ComputeVisibleColumns());
            return Bands.Ordered.SelectMany(b => b.VisibleLeaves())
                .SelectMany(b => b.Columns.Cast<BandedGridColumn>().Where(shown.Contains).OrderBy(c => c.VisibleIndex)).Cast<GridColumn>().ToList();
        }

        IEnumerable<KeyValuePair<GridBand, Rectangle>> BandRects(DataGridView host)
        {
            var colRect = new Dictionary<GridColumn, Rectangle>();
            foreach (DataGridViewColumn dc in host.Columns) { var r = host.GetColumnDisplayRectangle(dc.Index, false); if (r.Width > 0) colRect[(GridColumn)dc.Tag] = r; }
            foreach (var b in AllBands(Bands).Where(b => b.Visible))
            {
                var rs = b.VisibleLeaves().SelectMany(l => l.Columns.Cast<GridColumn>()).Where(colRect.ContainsKey).Select(c => colRect[c]).ToList();
                if (rs.Count == 0) continue;
                int left = rs.Min(r => r.Left), right = rs.Max(r => r.Right), top = b.BandLevel * 22;
                int bottom = b.HasChildren ? top + 22 : host.ColumnHeadersHeight - 22;
                yield return new KeyValuePair<GridBand, Rectangle>(b, new Rectangle(left, top, right - left, bottom - top));
            }
        }
        internal void PaintBands(GraphicsCache cache, DataGridView host)
        {
            var app = BaseViewPainter.Merge(new[] { Appearance.BandPanel, GridViewAppearances.Defaults.BandPanel }, GridControl?.Font);
            foreach (var kv in BandRects(host))
            {
                var a = BaseViewPainter.Merge(new[] { kv.Key.AppearanceHeader, app }, null);
                if (!a.Options.UseTextOptions) { a.TextOptions.HAlignment = HorzAlignment.Center; a.Options.UseTextOptions = true; }
                new ObjectPainter().DrawObject(new HeaderObjectInfoArgs { Cache = cache, Bounds = kv.Value, Appearance = a, Caption = kv.Key.Caption });
            }
        }
        internal GridBand BandAt(DataGridView host, Point p) => BandRects(host).Where(kv => kv.Value.Contains(p)).Select(kv => kv.Key).LastOrDefault();

        internal override GridViewMenu CreateOtherMenu(GridHitInfo hi, ref GridMenuType type) { if (hi.HitTest == GridHitTest.Band) type = GridMenuType.Column; return null; }
        /// <summary>A menu shown for a band header is initialized with the band.</summary>
        protected override void DoShowGridMenu(GridViewMenu menu, GridHitInfo hitInfo)
        {
            if (menu != null && hitInfo is BandedGridHitInfo bh && bh.Band != null && GridControl != null) { menu.Init(bh.Band); menu.Show(hitInfo.HitPoint); }
            else base.DoShowGridMenu(menu, hitInfo);
        }
    }

    /// <summary>
    /// This stub adds nothing to BandedGridView, so each band shows its columns side by side in one
    /// row, whereas DevExpress's AdvBandedGridView can arrange a band's columns over several rows.
    /// </summary>
    public class AdvBandedGridView : BandedGridView
    {
        public AdvBandedGridView() { }
        public AdvBandedGridView(GridControl grid) : base(grid) { }
        protected override string ViewName => "AdvBandedGridView";
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo
{
    public class BandedGridHitInfo : GridHitInfo
    {
        public GridBand Band { get; set; }
    }
    public class BandedGridViewInfo : GridViewInfo
    {
        public BandedGridViewInfo(BandedGridView view) : base(view) { }
        public new BandedGridView View => (BandedGridView)base.View;
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid.Drawing
{
    using DevExpress.XtraGrid.Views.Grid.Drawing;
    public class BandedGridPainter : GridPainter
    {
        public BandedGridPainter(BandedGridView view) : base(view) { }
        public new BandedGridView View => (BandedGridView)base.View;
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    /// <summary>A view of records with caption/value fields; the stand-in shows its records as rows.</summary>
    public class LayoutView : ColumnView
    {
        public LayoutView() { }
        public LayoutView(GridControl grid) : base(grid) { }
        protected override string ViewName => "LayoutView";
        protected override GridColumnCollection CreateColumnCollection() => new LayoutViewColumnCollection(this);
    }
}

namespace DevExpress.XtraGrid.Frames
{
    using DevExpress.XtraGrid.Views.BandedGrid;
    /// <summary>A designer page showing the print-related settings of a banded view in a property grid.</summary>
    [ToolboxItem(false)]
    public class BandedViewPrinting : UserControl
    {
        readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, HelpVisible = false };
        public BandedViewPrinting() { Controls.Add(grid); }
        public virtual void InitFrame(object editingObject) => EditingView = editingObject as BandedGridView;
        public BandedGridView EditingView { get => grid.SelectedObject as BandedGridView; set => grid.SelectedObject = value; }
    }
}

namespace DevExpress.XtraGrid.Views.Card
{
    /// <summary>A view of records as cards; the stand-in shows its records as rows.</summary>
    public class CardView : ColumnView
    {
        public CardView() { }
        public CardView(GridControl grid) : base(grid) { }
        protected override string ViewName => "CardView";
    }
}
