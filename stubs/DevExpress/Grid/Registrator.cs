// Part of the stand-in for the DevExpress WinForms controls (not the real suite): view registrators. A grid
// creates views, painters and view infos through the registrator registered under the view's name.
using System;
using System.Collections;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;

namespace DevExpress.XtraGrid.Registrator
{
    /// <summary>Describes one kind of view: its name and how to create the view, its painter and its view info.</summary>
    public abstract class BaseInfoRegistrator
    {
        bool stylesRegistered;
        public abstract string ViewName { get; }
        public virtual BaseView CreateView(GridControl grid) => null;
        public virtual BaseViewPainter CreatePainter(BaseView view) => null;
        public virtual BaseViewInfo CreateViewInfo(BaseView view) => null;
        /// <summary>Registers the paint styles of the view kind (called once, before the first use).</summary>
        protected virtual void RegisterViewPaintStyles() { }
        internal void EnsureStyles() { if (stylesRegistered) return; stylesRegistered = true; RegisterViewPaintStyles(); }
        public override string ToString() => ViewName;
    }

    public class GridInfoRegistrator : BaseInfoRegistrator
    {
        public override string ViewName => "GridView";
        public override BaseView CreateView(GridControl grid) => new GridView(grid);
        public override BaseViewPainter CreatePainter(BaseView view) => new GridPainter((GridView)view);
        public override BaseViewInfo CreateViewInfo(BaseView view) => new GridViewInfo((GridView)view);
    }
    public class BandedGridInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName => "BandedGridView";
        public override BaseView CreateView(GridControl grid) => new BandedGridView(grid);
        public override BaseViewPainter CreatePainter(BaseView view) => new BandedGridPainter((BandedGridView)view);
    }
    public class AdvBandedGridInfoRegistrator : BandedGridInfoRegistrator
    {
        public override string ViewName => "AdvBandedGridView";
        public override BaseView CreateView(GridControl grid) => new AdvBandedGridView(grid);
    }
    public class LayoutViewInfoRegistrator : BaseInfoRegistrator
    {
        public override string ViewName => "LayoutView";
        public override BaseView CreateView(GridControl grid) => new LayoutView(grid);
        public override BaseViewPainter CreatePainter(BaseView view) => new BaseViewPainter(view);
    }

    /// <summary>The registrators known to a grid, by index and by view name.</summary>
    public class InfoCollection : CollectionBase
    {
        protected Hashtable Names { get; } = new Hashtable();
        public virtual BaseInfoRegistrator this[int index] => (BaseInfoRegistrator)List[index];
        public virtual BaseInfoRegistrator this[string name] => name == null ? null : (BaseInfoRegistrator)Names[name];
        public void Add(BaseInfoRegistrator info)
        {
            var old = this[info.ViewName];
            if (old != null) List.Remove(old);
            info.EnsureStyles();
            List.Add(info);
            Names[info.ViewName] = info;
        }
        protected override void OnRemoveComplete(int index, object value) { var r = (BaseInfoRegistrator)value; if (Names[r.ViewName] == r) Names.Remove(r.ViewName); }
        protected override void OnClearComplete() => Names.Clear();
        protected override void OnSetComplete(int index, object oldValue, object newValue) { var r = (BaseInfoRegistrator)newValue; if (Names[r.ViewName] == oldValue) Names[r.ViewName] = r; }
    }
}

namespace DevExpress.XtraGrid.Registrator.Info
{
    /// <summary>The view names of the registrators that every grid registers.</summary>
    public static class StandardViewNames
    {
        public const string Grid = "GridView", BandedGrid = "BandedGridView", AdvBandedGrid = "AdvBandedGridView", Layout = "LayoutView";
    }
}

namespace DevExpress.XtraGrid.Registrator.Info.Printing
{
    /// <summary>What a printed view includes.</summary>
    public enum PrintViewPart { Header, Rows, Footer, GroupFooter }
}
