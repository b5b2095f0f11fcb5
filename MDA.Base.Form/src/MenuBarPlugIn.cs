/*
 * Binds a bar item to two expressions, each evaluated against the owner item and the workbench's
 * active form. CommandExpr runs when the item is clicked. IsEnable sets the item's Enabled state
 * each time the item raises BarEnableCheck. Activate hooks both events on the owner.
 */
using System;
using Welroren.MDA.Base;
using DevExpress.XtraBars;
using Welroren.MDA.Utils;
using Welroren.MDA.Forms;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 菜单条插件
    /// </summary>
    public class MenuBarPlugIn : BasePlugin_BarItem
    {
        /// <summary>
        /// 菜单条可用的接口
        /// </summary>
        public IExpr<bool, IBaseMDForm> IsEnable { get; set; }

        /// <summary>
        /// 命令筒接口
        /// </summary>
        public IExpr<bool, IBaseMDForm> CommandExpr { get; set; }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="Owner"></param>
        public MenuBarPlugIn(IBarItem Owner)
            : base(Owner)
        {

        }

        /// <summary>
        /// 退出命令, 清理插件
        /// </summary>
        protected override void Deactivate()
        {
            IBarItem iBarItem = Owner;
            (iBarItem as BarItem).ItemClick -= new ItemClickEventHandler(aItem_ItemClick);
            iBarItem.BarEnableCheck -= new EventHandler(aItem_BarEnableCheck);

            base.Deactivate();
        }

        /// <summary>
        /// 初始化命令,绑定时事件
        /// </summary>
        protected override void Activate()
        {
            base.Activate();

            IBarItem iBarItem = Owner;
            (iBarItem as BarItem).ItemClick += new ItemClickEventHandler(aItem_ItemClick);
            iBarItem.BarEnableCheck += new EventHandler(aItem_BarEnableCheck);
        }

        /// <summary>
        /// 如果IsEnable有数据时，判断当前窗体是否可用得到命令菜单条的可用设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void aItem_BarEnableCheck(object sender, EventArgs e)
        {
            // Without IsEnable, the item's Enabled state is left unchanged.
            if (IsEnable == null) return;
            bool ok = IsEnable.GetValue(Owner, WorkbenchService.ActiveMDForm);

            (sender as BarItem).Enabled = ok;
        }

        /// <summary>
        /// 命令菜单条点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void aItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The expression's result is discarded; evaluating it is the action.
            CommandExpr.GetValue(Owner, WorkbenchService.ActiveMDForm);
        }
    }
}
