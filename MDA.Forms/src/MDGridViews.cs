/*
 * Defines the project's banded grid view and card layout view, plus the registrators that map each
 * view name to its view class. Each view creates its own MDGridViewHelper in both constructors and
 * disposes it after the base view. The name each view returns from ViewName is the same string its
 * registrator returns. The grid and banded registrators also supply the project's painters.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using System.ComponentModel;

namespace Welroren.MDA.Forms
{
    /// <summary>Creates a registrator the first time its view kind is asked for.</summary>
    public delegate BaseInfoRegistrator CreateMDInfoRegistrator();

    /// <summary>分带表格视图</summary>
    public class MDBandedGridView : BandedGridView, IGridView, IAddGridBand
    {
        /// <summary>
        /// Created in every constructor and released in Dispose, so it is non-null for the whole
        /// life of the view.
        /// </summary>
        private MDGridViewHelper viewHelper;

        public MDBandedGridView()
        {
            // Both constructors go through Init, so the helper is built the same way whether or
            // not a grid is passed.
            Init();
        }

        public MDBandedGridView(GridControl grid)
            : base(grid)
        {
            Init();
        }

        private void Init()
        {
            viewHelper = new MDGridViewHelper(this);
            // The banded view calls ViewInit right after creating the helper, while MDLayoutView
            // only creates its helper.
            viewHelper.ViewInit();
        }

        protected override string ViewName
        {
            get { return "MDBandedGridView"; }
        }

        /// <summary>
        /// Filled on first read of VisibleColumns and reused afterwards.
        /// </summary>
        private MDBandedGridColumnReadOnlyCollection visibleColumns;

        public bool GetColumnCanMerge(GridColumn Column)
        {
            // Merge permission comes from the base view's own GetColumnAllowMerge rule for the
            // column.
            return GetColumnAllowMerge(Column);
        }

        /// <summary>A band name not used by any band of the view.</summary>
        public string GetBandName()
        {
            // Counts up from 1 until a name is free. With gridBand1 and a nested gridBand2 already
            // present, the result is gridBand3.
            int n = 1;
            while (BandNameUsed(Bands, "gridBand" + n)) n++;
            return "gridBand" + n;
        }

        private static bool BandNameUsed(GridBandCollection bands, string name)
        {
            // The search recurses into Children, so names of nested bands count as used too.
            foreach (GridBand band in bands)
                if (band.Name == name || BandNameUsed(band.Children, name)) return true;
            return false;
        }

        public override GridColumnReadOnlyCollection VisibleColumns
        {
            get
            {
                // The project's collection replaces the base list and is built only once per view.
                if (visibleColumns == null) visibleColumns = new MDBandedGridColumnReadOnlyCollection(this);
                return visibleColumns;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MDGridControl MDGridControl
        {
            // This is null when the view sits in a plain GridControl rather than an MDGridControl.
            get { return GridControl as MDGridControl; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MDGridViewHelper GridViewHelper
        {
            get { return viewHelper; }
        }

        protected override void Dispose(bool disposing)
        {
            // The base view is disposed first. Clearing the field afterwards means a repeated
            // Dispose skips the helper.
            base.Dispose(disposing);
            if (viewHelper != null)
            {
                viewHelper.Dispose();
                viewHelper = null;
            }
        }
    }

    /// <summary>卡片布局视图</summary>
    public class MDLayoutView : LayoutView, IGridView
    {
        private MDGridViewHelper viewHelper;

        public MDLayoutView()
        {
            // Unlike the banded view, no ViewInit call follows here.
            viewHelper = new MDGridViewHelper(this);
        }

        public MDLayoutView(GridControl grid)
            : base(grid)
        {
            viewHelper = new MDGridViewHelper(this);
        }

        protected override string ViewName
        {
            get { return "MDLayoutView"; }
        }

        /// <summary>Cards merge no cells.</summary>
        public bool GetColumnCanMerge(GridColumn Column)
        {
            return false;
        }

        protected override GridColumnCollection CreateColumnCollection()
        {
            // The view's column collection is replaced by the project's own collection type.
            return new MDLayoutViewColumnCollection(this);
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MDGridControl MDGridControl
        {
            get { return GridControl as MDGridControl; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MDGridViewHelper GridViewHelper
        {
            get { return viewHelper; }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (viewHelper != null)
            {
                viewHelper.Dispose();
                viewHelper = null;
            }
        }
    }

    /// <summary>The view kinds of an MDGridControl, each with the project's painter.</summary>
    public class MDGridInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName { get { return "MDGridView"; } }
        public override BaseView CreateView(GridControl grid) { return new MDGridView(grid); }
        /// <summary>
        /// The cast requires that the view given here is a GridView.
        /// </summary>
        public override BaseViewPainter CreatePainter(BaseView view) { return new MDGridPainter((GridView)view); }
    }

    public class MDBandedGridInfoRegistrator : BandedGridInfoRegistrator
    {
        public override string ViewName { get { return "MDBandedGridView"; } }
        public override BaseView CreateView(GridControl grid) { return new MDBandedGridView(grid); }
        /// <summary>
        /// The cast requires that the view given here is a BandedGridView.
        /// </summary>
        public override BaseViewPainter CreatePainter(BaseView view) { return new MDBandedGridPainter((BandedGridView)view); }
    }

    public class MDLayoutViewInfoRegistrator : LayoutViewInfoRegistrator
    {
        public override string ViewName { get { return "MDLayoutView"; } }
        /// <summary>
        /// CreatePainter is not overridden here, so the layout view keeps the painter of the base
        /// registrator.
        /// </summary>
        public override BaseView CreateView(GridControl grid) { return new MDLayoutView(grid); }
    }
}
