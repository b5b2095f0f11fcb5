/*
 * Applies alternating odd and even row background colors to the grid or tree list behind the
 * owner's edit item. Activate evaluates the four color expressions once and caches them. It then
 * applies them at once, or, when the form has a saved format, each time that format finishes
 * loading, so the colors are set after the format. Deactivate detaches the handler again.
 */
using System;
using Welroren.MDA.Base;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using Welroren.MDA.Forms;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Welroren.MDA.Base.Control;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;

namespace Welroren.MDA.PlugIn
{
    public class RowBackColorPlugin : BasePlugin_IPresentItem
    {

        public RowBackColorPlugin(IEditWrapper owner)
            : base(owner)
        {

        }

        /// <summary>
        /// Each expression is evaluated with a null context and its result is cast to Color, so it
        /// must yield a Color value or Activate throws.
        /// </summary>
        public IExpr<Object, IRecContext> EvenBackColor { get; set; }
        public IExpr<Object, IRecContext> EvenBackColor2 { get; set; }
        public IExpr<Object, IRecContext> OddBackColor { get; set; }
        public IExpr<Object, IRecContext> OddBackColor2 { get; set; }
        private MDGridControl gridControl = null;
        private GridView gridView = null;
        private MDTreeList tree = null;
        /// <summary>
        /// Color.Empty stands for "not set"; when both colors of a pair stay empty, that row kind's
        /// appearance is left untouched.
        /// </summary>
        private Color evenBackColor = Color.Empty;
        private Color evenBackColor2 = Color.Empty;
        private Color oddBackColor = Color.Empty;
        private Color oddBackColor2 = Color.Empty;
        protected override void Activate()
        {
            base.Activate();
            evenBackColor = EvenBackColor == null ? Color.Empty : (Color)(EvenBackColor.GetValue(this, null));
            evenBackColor2 = EvenBackColor2 == null ? Color.Empty : (Color)(EvenBackColor2.GetValue(this, null));
            oddBackColor = OddBackColor == null ? Color.Empty : (Color)(OddBackColor.GetValue(this, null));
            oddBackColor2 = OddBackColor2 == null ? Color.Empty : (Color)(OddBackColor2.GetValue(this, null));
            // The grid path only works when MainView is a GridView; otherwise gridView stays null
            // and no colors are applied to the grid.
            if (Owner.EditItem is MDGridControl)
            {
                gridControl = Owner.EditItem as MDGridControl;
                if (gridControl != null)
                    if (gridControl.MainView is GridView)
                        gridView = gridControl.MainView as GridView;
                if (gridView != null)
                {
                    // With a saved format the colors are applied from AfterLoadFormat, so they are
                    // written after the format has loaded.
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
            if (Owner.EditItem is MDTreeList)
            {
                tree = Owner.EditItem as MDTreeList;
                if (Owner.Owner.HasFormat)
                {
                    tree.AfterLoadFormat -= new Action<IUnit>(RowBackColorPlugin_AfterLoadFormat);
                    tree.AfterLoadFormat += new Action<IUnit>(RowBackColorPlugin_AfterLoadFormat);
                }
                else
                    RowBackColorPlugin_AfterLoadFormat(tree);
            }
        }

        /// <summary>
        /// The sender decides the branch, and the handler reads the cached gridView or tree field
        /// set in Activate rather than obj itself.
        /// </summary>
        void RowBackColorPlugin_AfterLoadFormat(IUnit obj)
        {
            if (obj is MDGridControl)
            {
                // Example: OddBackColor gives Red and OddBackColor2 is unset, so odd-row
                // appearance is enabled with BackColor Red and BackColor2 Empty.
                if (oddBackColor != Color.Empty || oddBackColor2 != Color.Empty)
                {
                    gridView.OptionsView.EnableAppearanceOddRow = true;
                    // Each property is written only when it differs from the cached color.
                    if (gridView.Appearance.OddRow.BackColor != oddBackColor)
                        gridView.Appearance.OddRow.BackColor = oddBackColor;
                    if (gridView.Appearance.OddRow.BackColor2 != oddBackColor2)
                        gridView.Appearance.OddRow.BackColor2 = oddBackColor2;
                }
                if (evenBackColor != Color.Empty || evenBackColor2 != Color.Empty)
                {
                    gridView.OptionsView.EnableAppearanceEvenRow = true;
                    if (gridView.Appearance.EvenRow.BackColor != evenBackColor)
                        gridView.Appearance.EvenRow.BackColor = evenBackColor;
                    if (gridView.Appearance.EvenRow.BackColor2 != evenBackColor2)
                        gridView.Appearance.EvenRow.BackColor2 = evenBackColor2;
                }
            }
            if (obj is MDTreeList)
            {
                if (oddBackColor != Color.Empty || oddBackColor2 != Color.Empty)
                {
                    tree.OptionsView.EnableAppearanceOddRow = true;
                    if (tree.Appearance.OddRow.BackColor != oddBackColor)
                        tree.Appearance.OddRow.BackColor = oddBackColor;
                    if (tree.Appearance.OddRow.BackColor2 != oddBackColor2)
                        tree.Appearance.OddRow.BackColor2 = oddBackColor2;
                }
                if (evenBackColor != Color.Empty || evenBackColor2 != Color.Empty)
                {
                    tree.OptionsView.EnableAppearanceEvenRow = true;
                    if (tree.Appearance.EvenRow.BackColor != evenBackColor)
                        tree.Appearance.EvenRow.BackColor = evenBackColor;
                    if (tree.Appearance.EvenRow.BackColor2 != evenBackColor2)
                        tree.Appearance.EvenRow.BackColor2 = evenBackColor2;
                }
            }
        }

        /// <summary>
        /// Removing a handler that was never added does nothing, so both controls can be detached
        /// unconditionally.
        /// </summary>
        protected override void Deactivate()
        {
            if (gridControl != null)
                gridControl.AfterLoadFormat -= new Action<IUnit>(RowBackColorPlugin_AfterLoadFormat);
            if (tree != null)
                tree.AfterLoadFormat -= new Action<IUnit>(RowBackColorPlugin_AfterLoadFormat);
            base.Deactivate();
        }

    }
}
