/*
 * A FastReport designer window for one MReport, whose saves go to the report-format store rather
 * than to files. Init hooks a save-dialog handler and a save handler on the shared
 * Config.DesignerSettings, and Final unhooks them; Init runs on load and Final on dispose, so a
 * closed designer stops receiving save events. On save, the dialog supplies a name, and SaveReport
 * writes the serialized layout into the manager's current item. The item is updated if it already
 * has an ID and added otherwise. The File menu gets its own New, Export and Import entries in
 * place of the hidden built-in ones.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using FastReport.Design.StandardDesigner;
using Welroren.MDA.Base;
using System.IO;
using FastReport;
using FastReport.Design;
using FastReport.Utils;
using FastReport.Data;
using DevComponents.DotNetBar;

namespace Welroren.MDA.Report
{
    public class ReportDesigner : DesignerForm
    {
        #region Fileds
        private MReport _DReport;
        private DesignerMenu menu;
        private bool Importing;
        /// <summary>
        /// Re-entry guard for ResetTitle, because setting Text raises TextChanged, which calls
        /// ResetTitle again.
        /// </summary>
        private bool IsResetTitle;
        #endregion

        #region properties
        public MReport DReport
        {
            get { return _DReport; }
            set { _DReport = value; }
        }
        #endregion

        #region Construction
        public ReportDesigner()
        {
        }
        public ReportDesigner(MReport report)
        {
            DReport = report;
            this.Designer.Report = DReport;
            Designer.Restrictions.DontShowRecentFiles = true;
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            // Final runs first, so the shared designer settings no longer point at this form once
            // it is gone.
            Final();
            base.Dispose(disposing);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            menu = DReport.Designer.Plugins.Find("MainMenu") as DesignerMenu;

            if (menu != null)
            {
                menu.miFileNew.Visible = false;
                menu.miFileOpen.Visible = false;
                menu.miFileSaveAs.Visible = false;
                menu.miHelp.Visible = false;
                //添加新报表按钮
                ButtonItem createNew = new ButtonItem();
                createNew.Text = "新建";
                createNew.Click += new EventHandler(OnNewReport);
                // Insert positions count the hidden built-in entries as well. New goes first,
                // Export at position 7, and Import at 8 right after it, starting a new group.
                menu.miFile.SubItems.Insert(0, createNew);

                //添加引出按钮
                ButtonItem export = new ButtonItem();
                export.Text = "引出...";
                export.Click += new EventHandler(OnExportReport);
                menu.miFile.SubItems.Insert(7, export);
                //添加引入按钮
                ButtonItem import = new ButtonItem();
                import.BeginGroup = true;
                import.Text = "引入...";
                import.Click += new EventHandler(OnImportReport);
                menu.miFile.SubItems.Insert(8, import);
            }

            ToolbarBase toolbar = Designer.Plugins.Find("StandardToolbar") as ToolbarBase;
            if (toolbar != null)
            {
                // The toolbar's New and Open buttons are hidden to match the hidden menu entries.
                toolbar.Items["btnStdNew"].Visible = false;
                toolbar.Items["btnStdOpen"].Visible = false;

            }
            IsResetTitle = false;
            ResetTitle();
            Init();
        }
        #region methods00
        public void Init()
        {
            // Config.DesignerSettings is shared by all designers, so these handlers stay attached
            // until Final removes them.
            Config.DesignerSettings.CustomSaveDialog += new OpenSaveDialogEventHandler(CustomSaveDialog_Handler);
            Config.DesignerSettings.CustomSaveReport += new OpenSaveReportEventHandler(CustomSaveReport_Handler);
            this.TextChanged += new EventHandler(Designer_TextChanged);
            string dir = Path.Combine(PathService.GetFolder(PathType.DevelRoot), @"Client\Localization");
            Res.LocaleFolder = dir;
        }
        public void Final()
        {
            Config.DesignerSettings.CustomSaveDialog -= CustomSaveDialog_Handler;
            Config.DesignerSettings.CustomSaveReport -= CustomSaveReport_Handler;
            this.TextChanged -= Designer_TextChanged;
        }
        #endregion
        #region Handller
        private void CustomOpenDialog_Handler(object sender, OpenSaveDialogEventArgs e)
        {
            MReport Report = e.Designer.ActiveReport as MReport;
            if (Importing)
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Filter = "Report files (*.frx)|*.frx";
                    e.Cancel = dialog.ShowDialog() != DialogResult.OK;
                    if (!e.Cancel) e.FileName = dialog.FileName;
                }
            }
        }

        private void CustomOpenReport_Handler(object sender, OpenSaveReportEventArgs e)
        {
            MReport Report = e.Report as MReport;
            if (Importing)
            {
                Report.Load(e.FileName);
            }
        }
        /// <summary>
        /// Handle SaveDialog opening
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">Arguments for event</param>
        private void CustomSaveDialog_Handler(object sender, OpenSaveDialogEventArgs e)
        {
            using (SaveDialogForm dialog = new SaveDialogForm())
            {
                // The form's title is offered as the name. Cancelling the dialog cancels the save,
                // and the entered name reaches CustomSaveReport_Handler as FileName.
                dialog.ReportName = DReport.ReportMngr.CurrentForm.Define.Form_Title;
                e.Cancel = dialog.ShowDialog() != DialogResult.OK;
                e.FileName = dialog.ReportName;
            }
        }
        private void SaveReport(MReport report,string reportName)
        {
            ReportFmtItem item = report.ReportMngr.CurReportFmt;
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                report.Save(stream);
                // A non-zero ReportFmtID means the item is already stored: only its bytes are
                // replaced and its title is kept. A new item also takes reportName as its title,
                // and Add gives it an ID, so the next save takes the update path.
                if (item.ReportFmtID != 0)
                {
                    item.ReportFmt = stream.ToArray();
                    report.ReportMngr.Update(item);
                }
                else
                {
                    item.ReportFmt = stream.ToArray();
                    item.ReportFmtTitle = reportName;
                    report.ReportMngr.Add(item);
                }
            }            
        }
        private void CustomSaveReport_Handler(object sender, OpenSaveReportEventArgs e)
        {
            //e.FileName 是CustomSaveDialog_Handler传过来的值
            SaveReport(e.Report as MReport, e.FileName);
        }
        #endregion
        #region method01
        void ResetTitle()
        {
            // Assigning Text fires TextChanged, which calls back here; the flag stops that nested
            // call, and finally clears it even if the assignment throws. An empty FileName shows
            // 未命名.
            if (IsResetTitle) return; 
            IsResetTitle = true;
            try
            {
                this.Text = "报表设计 - " + (DReport.FileName == string.Empty ? "未命名" : DReport.FileName);
            }
            finally
            {
                IsResetTitle = false;
            }
        }
        private void OnNewReport(object sender, EventArgs e)
        {
            // Closes this designer and unhooks its save handlers so they don't also fire for the
            // new designer. DesignNew then opens a new modal designer on the same manager, and
            // handlers are hooked here again only after that one closes.
            menu.miFileExit.RaiseClick();
            Final();
            DReport.ReportMngr.DesignNew();
            Init();
        }
        private void OnExportReport(object sender, EventArgs e)
        {
            MReport Report = this.Designer.ActiveReport as MReport;
            SaveFileDialog dialog = new SaveFileDialog();
            try
            {
                dialog.Filter = "Report files (*.frx)|*.frx";
                // Offers the current FileName, which LoadItem set to the layout title.
                dialog.FileName = DReport.FileName;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Report.Save(dialog.FileName);
                }
            }
            finally
            {
                if (dialog!= null)
                    dialog.Dispose();
            }
        }
        private void OnImportReport(object sender, EventArgs e)
        {
            FastReport.Report report = this.Designer.ActiveReport;
            Importing = true;
            try
            {
                // Importing is true only while the built-in open command runs, and finally resets
                // it even if that command throws.
                menu.miFileOpen.RaiseClick();
            }
            finally
            {
                Importing = false;
            }
        }
        private void Designer_TextChanged(object sender, EventArgs e)
        {
            ResetTitle();
        }
        #endregion
    }
}
