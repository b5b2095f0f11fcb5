/*
 * Builds context menus from a form's bar manager. ShowFormPopup copies the items of the bar named
 * "PopupBar" into a new PopupMenu shown at a screen point. AppendMenus adds, for each command of
 * the editor's control type, a menu item that clicks the bar item defined for that command.
 */
using System.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 弹出菜单服务: a form's context menu shows the links of its pop-up bar; an editor's context
    /// menu gets the commands of its control type, each running the form's bar item of that command.
    /// </summary>
    public static class MenuPopupService
    {
        public static void ShowFormPopup(IBaseMDForm form, Point screenPoint)
        {
            MDBarManager manager = form == null ? null : form.BarManager as MDBarManager;
            // Without an MDBarManager, or without a bar named PopupBar, no menu appears.
            MDBar bar = manager == null ? null : BarManagerService.GetBarByName("PopupBar", manager);
            if (bar == null) return;
            PopupMenu menu = new PopupMenu(manager);
            foreach (LinkPersistInfo info in bar.LinksPersistInfo)
                if (info.Item != null)
                    menu.AddItem(info.Item).BeginGroup = info.BeginGroup;
            // An empty menu, for example from a bar whose links all have null items, is not shown.
            if (menu.ItemLinks.Count > 0)
                menu.ShowPopup(screenPoint);
        }

        public static void AppendMenus(IEditWrapper wrapper, DXMenuItemCollection items)
        {
            if (wrapper == null || wrapper.Define == null || wrapper.Owner == null) return;
            BarManager manager = wrapper.Owner.BarManager as BarManager;
            if (manager == null) return;
            // Only the first item added starts a group, which separates the commands from the
            // items already in the collection.
            bool first = true;
            foreach (CommandDefine command in wrapper.Define.ControlType.GetCommands())
            {
                foreach (BarItem barItem in manager.Items)
                {
                    IBarItem item = barItem as IBarItem;
                    if (item == null || item.Define != command) continue;
                    BarItem target = barItem;
                    // The delegate captures target, so each menu item clicks the bar item it was
                    // made for; Enabled is copied once, when the menu is built.
                    DXMenuItem menuItem = new DXMenuItem(barItem.Caption, delegate { target.PerformClick(); });
                    menuItem.Enabled = barItem.Enabled;
                    menuItem.BeginGroup = first;
                    items.Add(menuItem);
                    first = false;
                    // Only the first bar item that matches a command is used, and a command with
                    // no matching bar item adds nothing.
                    break;
                }
            }
        }
    }
}
