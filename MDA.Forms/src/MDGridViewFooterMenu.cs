/*
 * Extends the DevExpress grid footer context menu. Init picks the summary item under the click:
 * for a group row footer, the first group summary whose field name matches the column, ignoring
 * case; otherwise the column's total summary. At runtime CreateItems adds a ShowFooter check item
 * (total footer only) and a ColumnFormat item when that summary has a type other than None, and
 * OnMyMenuItemClick carries out the chosen action.
 */
namespace Welroren.MDA.Forms
{
    using DevExpress.Data;
    using DevExpress.Utils.Menu;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Menu;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;


    /// <summary>
    /// 表格尾栏菜单[管理层,表现层,公开类,服务器,需反射,DevExpress按钮菜单,关联设计器编辑器]
    /// </summary>
    public class MDGridViewFooterMenu : GridViewFooterMenu
    {
        /// <summary>
        /// The summary item chosen by Init for the clicked cell; CreateItems reads it and the
        /// format dialog edits it.
        /// </summary>
        private GridSummaryItem FSummaryItem;

        /// <summary>
        /// 表格尾栏菜单构造
        /// </summary>
        /// <param name="view"></param>
        public MDGridViewFooterMenu(GridView view)
            : base(view)
        {
        }


        public override void Init(object info)
        {
            GridHitInfo local = info as GridHitInfo;
            if (local.HitTest == GridHitTest.RowFooter)
            {
                foreach (GridGroupSummaryItem item in base.View.GroupSummary)
                {
                    if (((GridSummaryItem) item).FieldName.Equals(local.Column.FieldName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        this.FSummaryItem = item;
                        break;
                    }
                }
            }
            else
            {
                this.FSummaryItem = local.Column.SummaryItem;
            }
            // Called after FSummaryItem is set, so the item already reflects this hit when the
            // base menu initializes.
            base.Init(info);
        }

        /// <summary>
        /// 创建菜单
        /// </summary>
        protected override void CreateItems()
        {
            base.CreateItems();
            // At design time only the base items are shown.
            if (!Utils.TUtility.IsRuntime)
                return;
            if (!base.IsGroupSummary)
                base.Items.Add(MDCreateGridMenuItem.CreateMenuCheckItem(GridMenuID.ShowFooter, new EventHandler(this.OnMyMenuItemClick),
                    true, true));
            if ((this.FSummaryItem != null) && (this.FSummaryItem.SummaryType != SummaryItemType.None))
            {
                base.Items.Add(MDCreateGridMenuItem.CreateMenuItem(GridMenuID.ColumnFormat,
                    new EventHandler(this.OnMyMenuItemClick), base.IsGroupSummary));
            }
        }

        /// <summary>
        /// 菜单点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMyMenuItemClick(object sender, EventArgs e)
        {
            DXMenuItem item = sender as DXMenuItem;
            // The item's Tag holds the GridMenuID it was created with, which selects the action.
            switch ((GridMenuID)item.Tag)
            {
            case GridMenuID.ShowFooter:
                // The check state after the click becomes the footer's visibility.
                base.View.OptionsView.ShowFooter = (sender as DXMenuCheckItem).Checked;
                break;

            case GridMenuID.ColumnFormat:
                // Both total and group summaries are refreshed, but only when the dialog returns
                // true, since the edited item may be either kind.
                if (GridColumnFormatDlg.ShowDialog(this.FSummaryItem))
                {
                    base.View.UpdateSummary();
                    base.View.UpdateGroupSummary();
                }
                break;
            }
        }
    }
}
