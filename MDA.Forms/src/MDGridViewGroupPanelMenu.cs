/*
 * Group panel menu for a GridView whose CreateItems only calls the base. The menu therefore
 * contains exactly the standard DevExpress items, and the override gives subclasses a place to
 * change them.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// MDGrid头部菜单
    /// </summary>
    public class MDGridViewGroupPanelMenu : GridViewGroupPanelMenu
    {
        /// <summary>构造</summary>
        /// <param name="view">视图</param>
        public MDGridViewGroupPanelMenu(GridView view)
            : base(view)
        {
        }

        /// <summary>
        /// 创建项
        /// </summary>
        protected override void CreateItems()
        {
            base.CreateItems();
        }

    }
}
