/*
 * Builds and maintains the DevExpress toolbars of a form. Init creates an MDBarManager owned by
 * the form and docks it to the form with four BarDockControls. Build then lets each root command's
 * builder fill the bars, removes any bars left empty, and passes the manager to
 * EditWrapperService. Afterwards, Update re-checks which bar items are enabled, and CreateShorCut
 * turns a command's key settings into an item shortcut. WebShowFormService lets a COM caller open
 * an entity's form by name.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Base;
using DevExpress.XtraBars;
using System.Windows.Forms;
using System.ComponentModel;
using Welroren.MDA.Forms;
using Welroren.MDA.Core;
using DevExpress.XtraTab;

namespace Welroren.MDA.Forms
{
    public static class BarManagerService
    {
        #region "初始化工具栏"
        /// <summary>
        /// The order matters: Build reads the manager's Owner, which Create sets, and it expects
        /// the manager to be attached to the form by InitManager.
        /// </summary>
        public static void Init(IBaseMDForm form)
        {
            MDBarManager barManager = Create(form);
            InitManager(form.AsForm, barManager);
            Build(barManager);
        }


        public static MDBarManager Create(IBaseMDForm form)
        {
            MDBarManager barManager = new MDBarManager() { Owner = form };
            return barManager;
        }

        /// <summary>
        /// 初始化工具栏管理器
        /// </summary>
        /// <param name="form"></param>
        /// <param name="manager"></param>
        public static void InitManager(Form form, MDBarManager manager)
        {
            // Each of the four dock controls is registered with the manager and also added to the
            // form's controls, so bars can dock to every side of the form.
            BarDockControl barDockControl3 = new BarDockControl();
            BarDockControl barDockControl4 = new BarDockControl();
            BarDockControl barDockControl1 = new BarDockControl();
            BarDockControl barDockControl2 = new BarDockControl();

            ((System.ComponentModel.ISupportInitialize)(manager)).BeginInit();
            // Layout is suspended between the manager's BeginInit and EndInit, so the form does
            // not re-layout after each docking control is added.
            form.SuspendLayout();

            manager.DockControls.Add(barDockControl3);
            manager.DockControls.Add(barDockControl4);
            manager.DockControls.Add(barDockControl1);
            manager.DockControls.Add(barDockControl2);

            manager.StatusBar = null;
            manager.Form = form;
            manager.MaxItemId = 0;

            form.Controls.Add(barDockControl1);
            form.Controls.Add(barDockControl2);
            form.Controls.Add(barDockControl3);
            form.Controls.Add(barDockControl4);
            form.TransparencyKey = System.Drawing.Color.ForestGreen;
            ((System.ComponentModel.ISupportInitialize)(manager)).EndInit();
            form.ResumeLayout(false);
        }

        /// <summary>
        /// 按名称获取工具条
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static MDBar GetBarByName(string name, MDBarManager manager)
        {
            Bar bar = null;
            Bars bars = null;
            if (manager == null || string.IsNullOrEmpty(name))
                return null;
            else
            {
                bars = manager.Bars;
                if (bars == null)
                    return null;
                else
                {
                    foreach (Bar item in bars)
                    {
                        // Names are compared case-insensitively, and the first match wins. A match
                        // that is not an MDBar still yields null.
                        if (name.ToUpper() == item.BarName.ToUpper())
                        {
                            bar = item;
                            break;
                        }
                    }
                    return bar as MDBar;
                }
            }
        }

        #endregion

        #region "更新工具栏按钮可用性"
        /// <summary>
        /// 更新按钮可用性
        /// </summary>
        /// <param name="manager"></param>
        public static void Update(MDBarManager manager)
        {
            // A null manager returns at once, and then the workbench's bar manager is not
            // refreshed either.
            if (manager == null)
                return;
            ExecUpdate(manager);

            // After the given manager, the workbench's own bar manager is always refreshed too, so
            // its shared commands follow the current state.
            ExecUpdate(((IBaseMDForm)WorkbenchService.Workbench).BarManager as MDBarManager);


        }

        /// <summary>
        /// Items with no links are not shown anywhere and are skipped. Only IBarItem items that
        /// have a Define get OnEnableCheck, which sets their availability.
        /// </summary>
        private static void ExecUpdate(MDBarManager manager)
        {
            if (manager == null)
                return;
            BarItems items = manager.Items;
            IBarItem item;
            foreach (BarItem barItem in manager.Items)
            {
                if (barItem == null || barItem.Links.Count == 0)
                {
                    continue;
                }
                if (barItem is IBarItem)
                {
                    if ((barItem as IBarItem).Define != null)
                    {
                        item = barItem as IBarItem;
                        item.OnEnableCheck();
                    }
                }
            }
        }
        #endregion

        #region 装载插件

        public static void CreatePlugin(IBaseMDForm form)
        {
            MDBarManager barManager = form.BarManager as MDBarManager;
            Bars bars = null;
            if (barManager != null)
                bars = barManager.Bars;
            if (bars == null)
                return;
            // The foreach casts every bar to MDBar.
            foreach (MDBar bar in bars)
                CreatePlugin(bar);

        }

        public static void CreatePlugin(MDBar bar)
        {
            LinksInfo linksInfo = null;
            if (bar == null)
                return;
            linksInfo = bar.LinksPersistInfo;
            if (linksInfo == null)
            {
            }

        }

        public static void LoadPlugin(IBaseMDForm form)
        {

        }

        public static void UnLoadPlugin(IBaseMDForm form)
        {

        }
        #endregion

        public static void Build(IBarManager manager)
        {
            // Callers must pass an MDBarManager whose Owner is set; otherwise the following lines
            // fail on null.
            MDBarManager barManager = manager as MDBarManager;
            IBaseMDForm form = barManager.Owner;
            barManager.BeginUpdate();
            // Each root command's builder adds its own bars and items to the manager.
            CommandDefineList cmds = form.Define.GetRootCommands();
            if (cmds != null)
            {
                foreach (CommandDefine cmd in cmds)
                    cmd.Builder.Build(manager, cmd);
            }
            // Empty bars are gathered first and removed afterwards, so Bars is not changed while
            // it is being enumerated.
            List<Bar> list = new List<Bar>(4);
            foreach (Bar bar in barManager.Bars)
            {
                // A bar counts as empty only if it has neither persisted links nor live item
                // links.
                if (bar.LinksPersistInfo.Count == 0 && bar.ItemLinks.Count == 0)
                    list.Add(bar);
            }
            int index;
            if (list.Count != 0)
            {
                foreach (Bar bar in list)
                {
                    index = barManager.Bars.IndexOf(bar);
                    barManager.Bars.RemoveAt(index);
                    bar.Dispose();
                }
            }
            barManager.EndUpdate();
            // The manager is registered under the key "<form name>.BarManager".
            EditWrapperService.Build(barManager.Owner.Define.Form_Name + ".BarManager", barManager, form);
        }
        public static void CreateShorCut(CommandDefine Define, DevExpress.XtraBars.BarItem item)
        {
            Keys shortcutkey = Keys.None;
            int shortkey = Define.ShortCutChar;
            // A ShortCutChar of 0 means the command has no shortcut, so the item keeps its current
            // one.
            if (shortkey == 0)
                return;
            if (Define.IsCtrlDown)
                shortcutkey |= (Keys)Enum.Parse(typeof(Keys), "Control");
            if (Define.IsShiftDown)
                shortcutkey |= (Keys)Enum.Parse(typeof(Keys), "Shift");
            if (Define.IsAltDown)
                shortcutkey |= (Keys)Enum.Parse(typeof(Keys), "Alt");
            // The key code is combined with the modifier flags. For example, ShortCutChar 83 with
            // IsCtrlDown gives Keys.Control | Keys.S, which is Ctrl+S.
            shortcutkey |= (Keys)shortkey;
            item.ItemShortcut = new DevExpress.XtraBars.BarShortcut(shortcutkey);
        }
    }

    /// <summary>
    /// COM-visible, so that COM clients can call ShowForm with an entity name.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class WebShowFormService
    {

        [System.Runtime.InteropServices.ComVisible(true)]
        public void ShowForm(string entityName)
        {
            EntityDefine define = EntityDefine.GetByName(entityName, false);
            // Unknown entity names are ignored without an error.
            if (define == null)
                return;
            try
            {
                // The form definition is looked up by the same name as the entity. Failures while
                // loading or showing it are published through ErrorService and not thrown back to
                // the COM caller.
                FormDefine formD = FormDefine.GetByName(entityName, false);
                FormService.Show(formD);
            }
            catch (Exception ex)
            {
                ErrorService.Publish(ex);
            }
        }
    }
}
