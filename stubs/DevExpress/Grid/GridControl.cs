// Part of the stand-in for the DevExpress WinForms controls (not the real suite): the grid control. It
// shows its main view in a virtual-mode DataGridView host, with a group panel above it and a footer and
// the embedded navigator below it, and creates views through registrators (AvailableViews).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public partial class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;

        object dataSource; string dataMember = ""; ColumnView mainView; int initLock, updateLock; InfoCollection availableViews;
        bool useNavigator; GridControlNavigator navigator;
        readonly Dictionary<Type, RepositoryItem> defaultItems = new Dictionary<Type, RepositoryItem>();
        internal readonly GridHost Host;
        internal readonly BufferedPanel GroupPanel = new BufferedPanel { Dock = DockStyle.Top, Height = 32, Visible = false };
        internal readonly BufferedPanel Footer = new BufferedPanel { Dock = DockStyle.Bottom, Height = 22, Visible = false };

        public GridControl()
        {
            Host = new GridHost(this) { Dock = DockStyle.Fill };
            Controls.Add(Host); Controls.Add(GroupPanel); Controls.Add(Footer);
            ViewCollection = new ViewRepositoryCollection(this);
            RepositoryItems = new RepositoryItemCollection(this);
            GroupPanel.Paint += (s, e) => { if (MainView is GridView gv && gv.Painter is GridPainter p) using (var c = new GraphicsCache(e.Graphics)) p.PaintGroupPanel(c, GroupPanel.ClientRectangle); };
            Footer.Paint += (s, e) => PaintFooter(e.Graphics);
            GroupPanel.MouseUp += (s, e) => PanelMouseUp(GroupPanel, e);
            Footer.MouseUp += (s, e) => PanelMouseUp(Footer, e);
            Host.Scroll += (s, e) => Footer.Invalidate();
            Host.ColumnWidthChanged += (s, e) => Footer.Invalidate();
            Size = new Size(400, 200);
        }

        [DefaultValue(null), AttributeProvider(typeof(IListSource))]
        public virtual object DataSource { get => dataSource; set { if (dataSource == value) return; dataSource = value; OnDataSourceChanged(); } }
        [DefaultValue("")]
        public virtual string DataMember { get => dataMember; set { dataMember = value ?? ""; OnDataSourceChanged(); } }
        public ViewRepositoryCollection ViewCollection { get; }
        public RepositoryItemCollection RepositoryItems { get; }
        internal bool IsInitializing => initLock > 0;

        /// <summary>The view shown by the grid; created by CreateDefaultView when none was assigned.</summary>
        public ColumnView MainView
        {
            get
            {
                if (mainView == null && initLock == 0 && !IsDisposed && !Disposing) MainView = CreateDefaultView() as ColumnView;
                return mainView;
            }
            set
            {
                if (mainView == value) return;
                mainView?.Detach();
                mainView = value;
                if (value == null) return;
                value.GridControl = this;
                if (initLock == 0) AttachView();
            }
        }
        internal ColumnView MainViewRaw => mainView;
        internal void DetachMainView() { mainView?.Detach(); mainView = null; }
        void AttachView() { if (mainView != null) { mainView.Attach(Host); UpdatePanels(); } }

        /// <summary>The registrators of the view kinds this grid can create (by view name).</summary>
        public InfoCollection AvailableViews
        {
            get
            {
                if (availableViews != null) return availableViews;
                availableViews = CreateAvailableViews();
                RegisterAvailableViewsCore(availableViews);
                return availableViews;
            }
        }
        protected virtual InfoCollection CreateAvailableViews() => new InfoCollection();
        protected virtual void RegisterAvailableViewsCore(InfoCollection collection)
        {
            // Only four view kinds are registered here, so CreateView returns null for other names
            // such as "CardView" or "TileView". The library's grid registers those kinds as well
            // and can create them.
            collection.Add(new GridInfoRegistrator());
            collection.Add(new BandedGridInfoRegistrator());
            collection.Add(new AdvBandedGridInfoRegistrator());
            collection.Add(new LayoutViewInfoRegistrator());
        }
        public virtual BaseView CreateView(string name)
        {
            var view = AvailableViews[name]?.CreateView(this);
            if (view != null && view.GridControl != this) view.GridControl = this;
            return view;
        }
        protected virtual BaseView CreateDefaultView() => CreateView("GridView");

        // ---------------- navigator -----------------
        [DefaultValue(false)]
        public bool UseEmbeddedNavigator { get => useNavigator; set { useNavigator = value; UpdatePanels(); } }
        public GridControlNavigator EmbeddedNavigator => navigator ?? (navigator = CreateEmbeddedNavigator());
        protected virtual GridControlNavigator CreateEmbeddedNavigator() => new GridControlNavigator(this);

        // ---------------- repository -----------------
        internal RepositoryItem GetDefaultRepositoryItem(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t ?? typeof(object);
            if (defaultItems.TryGetValue(t, out var r)) return r;
            if (t == typeof(bool)) r = new RepositoryItemCheckEdit();
            else if (t == typeof(DateTime)) r = new RepositoryItemDateEdit();
            else if (typeof(Image).IsAssignableFrom(t) || t == typeof(byte[])) r = new RepositoryItemPictureEdit();
            else r = new RepositoryItemTextEdit();
            return defaultItems[t] = r;
        }

        // ---------------- updates -----------------
        public void BeginUpdate() => updateLock++;
        public void EndUpdate() { if (updateLock > 0) updateLock--; if (updateLock == 0) { Host.SyncColumns(); InvalidateView(mainView); } }
        public void BeginInit() => initLock++;
        public void EndInit() { if (initLock > 0) initLock--; if (initLock == 0) { if (mainView != null) AttachView(); } }
        public void ForceInitialize() { if (mainView == null) _ = MainView; }
        public void RefreshDataSource() => mainView?.BindData();

        void OnDataSourceChanged() { if (initLock == 0) MainView?.BindData(); }
        protected override void OnBindingContextChanged(EventArgs e) { base.OnBindingContextChanged(e); if (dataSource != null) OnDataSourceChanged(); }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); ForceInitialize(); }

        internal void InvalidateView(BaseView view)
        {
            if (view != mainView || updateLock > 0) return;
            UpdatePanels();
            Host.Invalidate(); GroupPanel.Invalidate(); Footer.Invalidate(); navigator?.Refresh();
        }
        void UpdatePanels()
        {
            var gv = mainView as GridView;
            GroupPanel.Visible = gv != null && gv.OptionsView.ShowGroupPanel;
            Footer.Visible = gv != null && gv.OptionsView.ShowFooter;
            if (useNavigator && !Controls.Contains(EmbeddedNavigator)) { EmbeddedNavigator.Dock = DockStyle.Bottom; Controls.Add(EmbeddedNavigator); Controls.SetChildIndex(Host, 0); }
            if (navigator != null) navigator.Visible = useNavigator;
            Host.UpdateOptions();
        }

        void PaintFooter(Graphics g)
        {
            if (!(mainView is GridView gv) || !(gv.Painter is GridPainter p)) return;
            gv.UpdateTotalSummaries();
            using (var c = new GraphicsCache(g)) p.PaintFooter(c, Footer.ClientRectangle, FooterColumns());
        }
        List<KeyValuePair<GridColumn, Rectangle>> FooterColumns()
        {
            var list = new List<KeyValuePair<GridColumn, Rectangle>>();
            foreach (DataGridViewColumn dc in Host.Columns)
            {
                var r = Host.GetColumnDisplayRectangle(dc.Index, false);
                if (r.Width > 0 && dc.Tag is GridColumn gc) list.Add(new KeyValuePair<GridColumn, Rectangle>(gc, new Rectangle(r.X + Host.Left, 0, r.Width, Footer.Height)));
            }
            return list;
        }
        void PanelMouseUp(Control panel, MouseEventArgs e)
        {
            var pt = PointToClient(panel.PointToScreen(e.Location));
            if (e.Button == MouseButtons.Right && mainView is GridView gv) gv.ShowMenuAt(pt);
            OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, pt.X, pt.Y, e.Delta));
        }

        /// <summary>Hit test of a point in the grid's client coordinates.</summary>
        internal GridHitInfo CalcHitInfo(BaseView view, Point pt)
        {
            var hi = view is Views.BandedGrid.BandedGridView ? new Views.BandedGrid.ViewInfo.BandedGridHitInfo() : new GridHitInfo();
            hi.HitPoint = pt; hi.View = view;
            if (view != mainView) return hi;
            if (GroupPanel.Visible && GroupPanel.Bounds.Contains(pt))
            {
                hi.HitTest = GridHitTest.GroupPanel;
                if (view is GridView gv) using (var g = CreateGraphics())
                        foreach (var kv in gv.GroupPanelColumnBounds(g, GroupPanel.ClientRectangle))
                            if (kv.Value.Contains(pt.X - GroupPanel.Left, pt.Y - GroupPanel.Top)) { hi.Column = kv.Key; hi.HitTest = GridHitTest.GroupPanelColumn; }
                return hi;
            }
            if (Footer.Visible && Footer.Bounds.Contains(pt))
            {
                hi.HitTest = GridHitTest.Footer;
                hi.Column = FooterColumns().FirstOrDefault(kv => kv.Value.Left <= pt.X && pt.X < kv.Value.Right).Key;
                return hi;
            }
            if (Host.Bounds.Contains(pt)) Host.FillHitInfo(hi, new Point(pt.X - Host.Left, pt.Y - Host.Top));
            return hi;
        }

        internal void RaiseDoubleClick(EventArgs e) => OnDoubleClick(e);
        internal void RaiseClick(EventArgs e) => OnClick(e);
        internal void RaiseKeyDown(KeyEventArgs e) => OnKeyDown(e);
        internal void RaiseKeyUp(KeyEventArgs e) => OnKeyUp(e);
        internal void RaiseKeyPress(KeyPressEventArgs e) => OnKeyPress(e);
        internal void RaiseMouseDown(MouseEventArgs e) => OnMouseDown(e);
        internal void RaiseMouseUp(MouseEventArgs e) => OnMouseUp(e);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                var views = ViewCollection.Cast<BaseView>().ToList();
                mainView?.Detach(); mainView = null;
                foreach (var v in views) v.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class ViewRepositoryCollection : CollectionBase
    {
        readonly GridControl grid;
        internal ViewRepositoryCollection(GridControl grid) { this.grid = grid; }
        public BaseView this[int index] => (BaseView)List[index];
        public int Add(BaseView view) => List.Contains(view) ? List.IndexOf(view) : List.Add(view);
        public void AddRange(BaseView[] views) { foreach (var v in views) Add(v); }
        public void Remove(BaseView view) => List.Remove(view);
        public bool Contains(BaseView view) => List.Contains(view);
        protected override void OnInsertComplete(int index, object value) { var v = (BaseView)value; if (v.GridControl != grid) v.GridControl = grid; }
    }

    [ToolboxItem(false)]
    internal class BufferedPanel : Panel
    {
        public BufferedPanel() { DoubleBuffered = true; ResizeRedraw = true; }
    }
}
