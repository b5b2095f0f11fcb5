/*
 * Builds and drives the main window's bottom status bar from one static class whose fields hold
 * the bar, its items, a marquee progress item and a delay timer. The bar is created lazily on
 * first use of Init or Current, with a spring-sized hint item on the left and five right-side
 * items. The public progress and marquee methods pass their work to
 * WorkbenchService.SafeThreadAsyncCall instead of touching the bar directly. DisplayProgress
 * clamps its numbers and updates the progress item and hint caption, and HideProgress resets them.
 * ResortStatusBar rebuilds the bar's links in SectionNo order.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;

#pragma warning disable 1591

namespace Welroren.MDA.Forms
{
    public static class MDStatusBar
    {
        #region ---> 初始化状态栏 <-----------------------------------
        static StatusProgressBars statusProgressBar = null; 
        static MDBar current = null;
        static MDBarStaticItem infohint = null;
        static MDBarStaticItem loginuser = null;
        static MDBarStaticItem loginSection = null;
        static MDBarStaticItem sysversion = null;
        static MDBarStaticItem databaseinfo = null;
        static MDBarStaticItem statussysinfo = null;
        static StatusMarqueeProgressBar marqueeprogress;
        static MDBarEditItem eItem;
        /// <summary>
        /// Set by DisplayProgress and cleared by HideProgress, so it records whether the progress
        /// item has been shown since the last hide.
        /// </summary>
        static bool statusProgressBarIsVisible;

        /// <summary>
        /// One WinForms timer shared by the marquee start and stop methods; each start gives it a
        /// single tick that adds the marquee item, so it acts as a delay.
        /// </summary>
        static Timer timer = new Timer();

        /// <summary>
        /// Safe to call repeatedly; the bar is built only while the current field is still null.
        /// </summary>
        public static void Init()
        {
            if (current == null)
                CreateStatusBar();
        }

        /// <summary>
        /// Any member that reads Current can trigger creation of the whole bar, so the workbench
        /// must already exist before the first call.
        /// </summary>
        public static MDBar Current
        {
            get 
            {
                if (current == null)
                    CreateStatusBar();

                return current; 
            }
        }

        private static void CreateStatusBar()
        {
            // Reads WorkbenchService.Workbench.BarManager, so this throws if the workbench has not
            // been created yet.
            current = new MDBar(WorkbenchService.Workbench.BarManager as MDBarManager);

            current.BarName = "MainStatus";
            current.CanDockStyle = BarCanDockStyle.Bottom;
            current.DockCol = 0;
            current.DockRow = 0;
            current.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            // InfoHint is added as a live link, while the other five items go into
            // LinksPersistInfo with the begin-group flag set, so each of those starts a new group.
            current.AddItem(InfoHint);
            current.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new LinkPersistInfo(LoginUser, true), new LinkPersistInfo(LoginSection, true), new LinkPersistInfo(SysVersion, true), new LinkPersistInfo(DatabaseInfo, true), new LinkPersistInfo(StatusSysInfo, true) });
            // Only the height of 20 is given for the floating size; the bar is set to dock at the
            // bottom and take the whole row.
            current.FloatSize = new System.Drawing.Size(0, 20);
            current.OptionsBar.AllowQuickCustomization = false;
            current.OptionsBar.DisableClose = true;
            current.OptionsBar.DrawDragBorder = false;
            current.OptionsBar.DrawSizeGrip = true;
            current.OptionsBar.UseWholeRow = true;
            current.Text = "Status Bar";

            #region ---> item param set <-----------------------------------

            // Spring sizing lets the hint take up free space on the bar, so it grows and shrinks
            // with the window.
            InfoHint.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            InfoHint.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            InfoHint.Caption = "Ready";
            InfoHint.Name = "InfoHint";
            InfoHint.TextAlignment = System.Drawing.StringAlignment.Near;
            InfoHint.Width = 32;

            LoginUser.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            LoginUser.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            LoginUser.Caption = "Login User  ";
            LoginUser.ImageIndex = IconService.Normal.GetIndex("User.ico");
            LoginUser.Name = "LoginUser";
            LoginUser.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            LoginUser.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            LoginUser.TextAlignment = System.Drawing.StringAlignment.Near;
            LoginUser.Width = 200;

            LoginSection.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            LoginSection.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            LoginSection.Caption = "Login Section  ";
            LoginSection.Name = "LoginSection";
            LoginSection.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            LoginSection.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            LoginSection.TextAlignment = System.Drawing.StringAlignment.Near;
            LoginSection.Width = 200;


            SysVersion.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            SysVersion.Caption = "Version";
            SysVersion.Name = "SysVersion";
            SysVersion.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            SysVersion.TextAlignment = System.Drawing.StringAlignment.Near;
            SysVersion.Width = 200;

            DatabaseInfo.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            DatabaseInfo.Caption = "Log Database";
            DatabaseInfo.Name = "DatabaseInfo";
            DatabaseInfo.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            DatabaseInfo.TextAlignment = System.Drawing.StringAlignment.Near;
            DatabaseInfo.Width = 200;

            // Unlike the other items, this one has no spring sizing, and its CaptionInMenu style
            // shows only the glyph on the bar itself.
            StatusSysInfo.Caption = "System Infomation";
            StatusSysInfo.Name = "StatusSysInfo";
            StatusSysInfo.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            StatusSysInfo.PaintStyle = BarItemPaintStyle.CaptionInMenu;
            StatusSysInfo.Width = 200;
            StatusSysInfo.ImageIndex = IconService.Normal.GetIndex("SystemInfo.ico");
            // The handler is attached only while the bar is being created, and that happens just
            // once while current stays set.
            StatusSysInfo.ItemClick += new ItemClickEventHandler(StatusSysInfo_ItemClick);

            #endregion ---> item param set <--------------------------------
        }

        /// <summary>
        /// Each item getter creates its item once, on first access, with its own StatusBarSection
        /// value, so CreateStatusBar and later callers always work on the same instance.
        /// </summary>
        public static MDBarStaticItem InfoHint
        {
            get
            {
                if (infohint == null)
                    infohint = new MDBarStaticItem(StatusBarSection.InfoHint);

                return infohint;
            }
        }

        public static MDBarStaticItem LoginUser
        {   
            get 
            {
                if (loginuser == null)
                    loginuser = new MDBarStaticItem(StatusBarSection.LoginUser);

                return loginuser;
            }
        }

        public static MDBarStaticItem LoginSection
        {
            get
            {
                if (loginSection == null)
                    loginSection = new MDBarStaticItem(StatusBarSection.LoginSection);

                return loginSection;
            }
        }

        public static MDBarStaticItem SysVersion
        {
            get
            {
                if (sysversion == null)
                    sysversion = new MDBarStaticItem(StatusBarSection.SysVersion);

                return sysversion;
            }
        }

        public static MDBarStaticItem DatabaseInfo
        {
            get
            {
                if (databaseinfo == null)
                    databaseinfo = new MDBarStaticItem(StatusBarSection.DatabaseInfo);

                return databaseinfo;
            }
        }

        public static MDBarStaticItem StatusSysInfo
        {
            get
            {
                if (statussysinfo == null)
                    statussysinfo = new MDBarStaticItem(StatusBarSection.StatusSysInfo);

                return statussysinfo;
            }
        }

        #endregion ---> 初始化状态栏 <-------------------------------

        #region 跑马进度条

        /// <summary>
        /// Wraps MarqueeProgress in a right-aligned edit item. The item is built once and stays off
        /// the bar until timer_Tick adds it.
        /// </summary>
        public static MDBarEditItem BarEditItem
        {
            get
            {
                if (eItem == null)
                {
                    eItem = new MDBarEditItem(StatusBarSection.LoginUser);
                    eItem.Caption = "MarqueeProgress:";
                    eItem.Edit = MarqueeProgress;
                    eItem.Width = 150;
                    eItem.Name = "MarqueeProgressContainer";
                    eItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
                }
                return eItem;
            }
        }

        public static StatusMarqueeProgressBar MarqueeProgress
        {
            get
            {
                if (marqueeprogress == null)
                {
                    marqueeprogress = new StatusMarqueeProgressBar();
                }
                return marqueeprogress;
            }
        }

        /// <summary>
        /// Delays showing the marquee. For example, with 500, the item appears only if
        /// StopMarqueeProgressBar does not stop the timer within 500 ms. A value below 1 is
        /// rejected by the WinForms Timer.Interval setter.
        /// </summary>
        public static void StartMarqueeProgressBar(int delayMilliseconds)
        {
            WorkbenchService.SafeThreadAsyncCall(
            delegate
            {
                timer.Interval = delayMilliseconds;
                timer.Start();
                // Removing the handler before adding it keeps exactly one subscription, however
                // often the marquee is started.
                timer.Tick -= timer_Tick;
                timer.Tick += timer_Tick;
            });
        }

        private static void timer_Tick(object sender, EventArgs e)
        {
            // Stopping the timer first makes the tick act once. The loop then leaves the bar
            // unchanged if the edit item is already linked, so the marquee never appears twice.
            timer.Stop();
            foreach (BarItemLink item in Current.ItemLinks)
            {
                if (item.Item == BarEditItem)
                    return;
            }
            Current.AddItem(BarEditItem);
        }

        public static void StopMarqueeProgressBar()
        {
            WorkbenchService.SafeThreadAsyncCall(
             delegate
             {
                 // Stopping the timer cancels any pending add. The loop keeps the last link that
                 // shows the edit item, or null if none is on the bar.
                 timer.Stop();
                 BarItemLink link = null;
                 foreach (BarItemLink item in Current.ItemLinks)
                 {
                     if (item.Item == BarEditItem)
                         link = item;
                 }

                 Current.RemoveLink(link);

             });
        }

        #endregion

        #region 状态进度条

        /// <summary>
        /// Created once on first access, right-aligned and 150 wide; it reaches the bar only
        /// through the link lists that ResortStatusBar rebuilds.
        /// </summary>
        public static StatusProgressBars StatusProgressBar
        {
            get 
            {
                if (statusProgressBar == null)
                {
                    statusProgressBar = new StatusProgressBars(StatusBarSection.Progress);
                    statusProgressBar.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
                    statusProgressBar.Width = 150;
                    statusProgressBar.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                return statusProgressBar;
            }
        }

        /// <summary>
        /// Only queues ResortStatusBar; it does not change the progress item's value or visibility
        /// itself.
        /// </summary>
        public static void StartProgressBar()
        {
            WorkbenchService.SafeThreadAsyncCall(
            delegate
            {
                ResortStatusBar();
            });
        }

        /// <summary>
        /// Finds the last link that shows the progress item, leaving link null when none is
        /// present, and queues its removal from the bar.
        /// </summary>
        public static void StopProgressBar()
        {
            WorkbenchService.SafeThreadAsyncCall(
            delegate
            {
                BarItemLink link = null;
                foreach (BarItemLink item in Current.ItemLinks)
                {
                    if (item.Item == StatusProgressBar)
                        link = item;
                }

                Current.RemoveLink(link);
            });
        }
        #endregion

        /// <summary>
        /// Puts the user name, the service URL joined to the section's database name, and the
        /// client and server design-mode flags into multi-line text. It shows that text in a
        /// skinned message box owned by the active form.
        /// </summary>
        static void StatusSysInfo_ItemClick(object sender, ItemClickEventArgs e)
        {
            StringBuilder str = new StringBuilder(512);
            str.AppendLine("用  户 : " + AppEnvClient.Current.UserName);
            str.AppendLine("数据源 : " + WCFServicesEnv.ServiceURL+"--"+AppEnv.Current.Section.DB_Name + " ");
            if (TUtility.DebugMode)
                str.AppendLine("客户端 : 设计");
            if (AppEnvClient.Current.ServerDesignMode)
                str.AppendLine("服务端 : 设计");
            str.AppendLine("版  本 : v1.06.15");

            XtraMessageBox.Show(DevExpress.LookAndFeel.UserLookAndFeel.Default, WorkbenchService.ActiveMDForm as MDBaseForm, str.ToString(), "系统信息");
        }

        #region 进度条方法

        /// <summary>
        /// Input is normalised before it is queued. For example, (null, 15, 10) becomes ("", 10,
        /// 10), and (name, -3, -1) becomes (name, 0, 0), so workDone always ends between 0 and
        /// totalWork.
        /// </summary>
        public static void DisplayProgress(string taskName, int workDone, int totalWork)
        {
            if (taskName == null)
                taskName = "";

            if (totalWork < 0)
                totalWork = 0;

            if (workDone < 0)
                workDone = 0;

            if (workDone > totalWork)
                workDone = totalWork;

            WorkbenchService.SafeThreadAsyncCall(
            delegate
            {
                // The flag is set on the first call after a hide, and visibility is set again
                // below on every call anyway.
                if (!statusProgressBarIsVisible)
                {
                    StatusProgressBar.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    statusProgressBarIsVisible = true;
                }
           
                StatusProgressBar.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;

                #region 数据重置
                // When the maximum changes, a current value above the new total is reset to 0
                // before the maximum is lowered. For example, value 80 with a new total of 50
                // gives value 0 and maximum 50, and then workDone is applied.
                if (StatusProgressBar.ProgressBarItem.Maximum != totalWork)
                {
                    if (TConvert.ToInt(StatusProgressBar.EditValue) > totalWork)
                        StatusProgressBar.EditValue = 0;
                    StatusProgressBar.ProgressBarItem.Maximum = totalWork;
                }

                StatusProgressBar.EditValue = workDone;

                #endregion

                // The hint caption is rewritten, and made visible again, only when the task name
                // differs from the last one shown. This avoids redrawing the caption on every
                // progress step.
                if (currentTaskName != taskName)
                {
                    currentTaskName = taskName;

                    InfoHint.Visibility = BarItemVisibility.Always;
                    InfoHint.Caption = taskName;
                }
            });


        }

        /// <summary>
        /// Holds the last task name that DisplayProgress showed. HideProgress clears it, so the
        /// next DisplayProgress with any non-empty name writes the caption again.
        /// </summary>
        static string currentTaskName;
        public static void HideProgress()
        {
            WorkbenchService.SafeThreadAsyncCall(
            delegate
            {
                // Clearing the flag and the remembered name means the next DisplayProgress starts
                // from a fresh state. StopProgressBar then queues the removal of the progress
                // link.
                statusProgressBarIsVisible = false;
                StatusProgressBar.Visibility = BarItemVisibility.Never;
                InfoHint.Caption = currentTaskName = "";
                StopProgressBar();
            });

        }

        #endregion

        /// <summary>
        /// 重排默认状态栏
        /// </summary>
        public static void ResortStatusBar()
        {
            // Collects each distinct item, first from the persisted links and then from the live
            // links, so an item found in both lists is added only once.
            List<BarItem> barItems = new List<BarItem>();
            LinksInfo links = Current.LinksPersistInfo;
            foreach (LinkPersistInfo link in links)
            {
                if (!barItems.Contains(link.Item))
                    barItems.Add(link.Item);
            }
            foreach (BarItemLink link in Current.ItemLinks)
            {
                if (!barItems.Contains(link.Item))
                    barItems.Add(link.Item);
            }
            barItems.Sort(ComparisonMenuRule);

            // BeginUpdate and EndUpdate wrap the rebuild. Both link collections are cleared, and
            // each sorted item is added back with begin-group set, so every item gets its own
            // group.
            Current.BeginUpdate();
            Current.LinksPersistInfo.Clear();
            Current.ItemLinks.Clear();

            foreach (BarItem item in barItems)
            {
                Current.ItemLinks.Add(item, true);
            }
            Current.EndUpdate();
        }

        /// <summary>
        /// 排序类
        /// </summary>
        /// <param name="x">BarItem</param>
        /// <param name="y">BarItem</param>
        /// <returns>值</returns>
        private static int ComparisonMenuRule(BarItem x, BarItem y)
        {
            // Every item on the bar must implement IStatusBarSection; a null cast here makes the
            // next line throw a NullReferenceException.
            IStatusBarSection menux = x as IStatusBarSection;
            IStatusBarSection menuy = y as IStatusBarSection;

            int a = (int)menux.SectionNo;
            int b = (int)menuy.SectionNo;

            // Sorts in ascending order: SectionNo values 3 and 5 return -2, so the item with 3
            // comes first.
            return (a - b);
        }
    }

}
#pragma warning restore 1591
