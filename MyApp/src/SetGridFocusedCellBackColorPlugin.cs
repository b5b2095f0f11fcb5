/*
 * Applies configured colors to the focused cell of a grid editor. Activate evaluates both color
 * expressions once, then, if the edit item is an MDGridControl whose main view is an MDGridView,
 * it either applies the colors at once or, when the owner has a format, waits for AfterLoadFormat.
 * Deactivate detaches that handler.
 */
using System;
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid;

namespace MyApp
{
    /// <summary>
    /// 设置GridView选中单元格的背景颜色
    /// </summary>
    public partial class SetGridFocusedCellBackColorPlugin : BasePlugin_IPresentItem
    {
        /// <summary>
        /// 背景颜色表达式
        /// </summary>
        public IExpr<object, IRecContext> BackColor { get; set; }
        /// <summary>
        /// 背景颜色表达式
        /// </summary>
        public IExpr<object, IRecContext> BackColor2 { get; set; }

        public SetGridFocusedCellBackColorPlugin(IEditWrapper owner)
            : base(owner)
        {
            gridControl = null;
            gridView = null;
            backColor = Color.Empty;
            backColor2 = Color.Empty;
        }

        protected override void Activate()
        {
            base.Activate();

            // Each expression must yield a Color, since the result is cast straight to Color; an
            // unset expression counts as Color.Empty.
            backColor = (Color)(BackColor == null ? Color.Empty : BackColor.GetValue(this, null));
            backColor2 = (Color)(BackColor2 == null ? Color.Empty : BackColor2.GetValue(this, null));

            if (Owner.EditItem is MDGridControl)
            {
                gridControl = (Owner.EditItem as MDGridControl);
                if (gridControl.MainView is MDGridView)
                    gridView = (gridControl.MainView as MDGridView);
                if (gridView != null)
                {
                    if (Owner.Owner.HasFormat)
                    {
                        // Removing before adding keeps a single subscription if Activate runs more
                        // than once.
                        gridControl.AfterLoadFormat -= new Action<IUnit>(RowBackColorPlugin_AfterLoadFormat);
                        gridControl.AfterLoadFormat += new Action<IUnit>(RowBackColorPlugin_AfterLoadFormat);
                    }
                    else
                        RowBackColorPlugin_AfterLoadFormat(gridControl);
                }
            }
        }
        private void RowBackColorPlugin_AfterLoadFormat(IUnit obj)
        {
            if (obj is MDGridControl)
            {
                // Nothing changes unless at least one color is set; if only BackColor is set,
                // BackColor2 is still written as Color.Empty.
                if (backColor != Color.Empty || backColor2 != Color.Empty)
                {
                    gridView.OptionsSelection.EnableAppearanceFocusedCell = true;
                    // Assigns only when the value differs, so an unchanged color is left alone.
                    if (gridView.Appearance.FocusedCell.BackColor != backColor)
                        gridView.Appearance.FocusedCell.BackColor = backColor;
                    if (gridView.Appearance.FocusedCell.BackColor2 != backColor2)
                        gridView.Appearance.FocusedCell.BackColor2 = backColor2;
                }
            }
        }
        protected override void Deactivate()
        {
            // Unsubscribing a handler that was never added has no effect, so this is fine when the
            // colors were applied directly.
            if (gridControl != null)
                gridControl.AfterLoadFormat -= new Action<IUnit>(RowBackColorPlugin_AfterLoadFormat);

            base.Deactivate();
        }
    }
}
