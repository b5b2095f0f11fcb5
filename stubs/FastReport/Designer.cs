// Stand-in for the FastReport report engine (not served): the report designer. A plain window with a main menu
// (plugin "MainMenu"), a tool bar (plugin "StandardToolbar"), the enabled data sources with their fields (a double
// click puts a band or a field into the format) and the format text. Saving goes through the save hooks of
// Config.DesignerSettings when a program sets them, else to a file.
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using FastReport.Data;
using FastReport.Design;
using FastReport.Design.StandardDesigner;
using FastReport.Utils;

namespace FastReport.Design
{
    public delegate void OpenSaveDialogEventHandler(object sender, OpenSaveDialogEventArgs e);

    public delegate void OpenSaveReportEventHandler(object sender, OpenSaveReportEventArgs e);

    public class OpenSaveDialogEventArgs : EventArgs
    {
        internal OpenSaveDialogEventArgs(Designer designer)
        {
            Designer = designer;
        }

        public Designer Designer { get; private set; }

        public bool Cancel { get; set; }

        public string FileName { get; set; }
    }

    public class OpenSaveReportEventArgs : EventArgs
    {
        internal OpenSaveReportEventArgs(Report report, string fileName)
        {
            Report = report;
            FileName = fileName;
        }

        public Report Report { get; private set; }

        public string FileName { get; private set; }
    }

    /// <summary>
    /// Only one of FastReport's designer restrictions is present here, and none of the designer
    /// code reads it, so setting it changes nothing.
    /// </summary>
    public class DesignerRestrictions
    {
        /// <summary>Kept only: the designer keeps no list of recent files.</summary>
        public bool DontShowRecentFiles { get; set; }
    }

    /// <summary>The designer's menus and tool bars, found by name.</summary>
    public class PluginCollection : Collection<Control>
    {
        public Control Find(string name)
        {
            return this.FirstOrDefault(p => p.Name == name);
        }
    }

    public class ToolbarBase : ToolStrip
    {
    }

    /// <summary>
    /// FastReport's designer lays out pages, bands and objects visually; this stub instead edits
    /// the report as the plain-text format that Report.Prepare parses, in a text box beside a tree
    /// of the enabled data sources and their columns.
    /// </summary>
    public class Designer : UserControl
    {
        private const string Filter = "Report files (*.frx)|*.frx";
        private readonly TreeView dataTree = new TreeView();
        private readonly TextBox formatBox = new TextBox();
        private Report report;
        private bool modified;

        public Designer()
        {
            dataTree.Dock = DockStyle.Fill;
            dataTree.NodeMouseDoubleClick += (s, e) => formatBox.SelectedText = e.Node.Parent == null
                ? string.Format("Band: {0}: {1}\r\n", e.Node.Text, string.Join(", ", e.Node.Nodes.Cast<TreeNode>().Select(n => n.Text)))
                : e.Node.Text;
            formatBox.Dock = DockStyle.Fill;
            formatBox.Multiline = true;
            formatBox.AcceptsReturn = true;
            formatBox.AcceptsTab = true;
            formatBox.ScrollBars = ScrollBars.Both;
            formatBox.WordWrap = false;
            formatBox.Font = new Font(FontFamily.GenericMonospace, 10f);
            formatBox.TextChanged += (s, e) => modified = true;
            SplitContainer split = new SplitContainer { Size = new Size(900, 600), SplitterDistance = 220, FixedPanel = FixedPanel.Panel1, Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(dataTree);
            split.Panel2.Controls.Add(formatBox);
            Controls.Add(split);

            DesignerMenu menu = new DesignerMenu(this);
            ToolbarBase toolbar = new ToolbarBase { Name = "StandardToolbar" };
            toolbar.Items.Add(new ToolStripButton("New", null, (s, e) => New()) { Name = "btnStdNew" });
            toolbar.Items.Add(new ToolStripButton("Open", null, (s, e) => Open()) { Name = "btnStdOpen" });
            toolbar.Items.Add(new ToolStripButton("Save", null, (s, e) => Save(false)) { Name = "btnStdSave" });
            toolbar.Items.Add(new ToolStripButton("Preview", null, (s, e) => Preview()) { Name = "btnStdPreview" });
            Plugins.Add(menu);
            Plugins.Add(toolbar);
        }

        public Report Report
        {
            get { return report; }
            set
            {
                report = value;
                report.Designer = this;
                dataTree.Nodes.Clear();
                foreach (DataSourceBase source in report.DataSources.Where(s => s.Enabled))
                    dataTree.Nodes.Add(source.Name, source.Name).Nodes.AddRange(
                        source.Table.Columns.Cast<DataColumn>().Select(c => new TreeNode(c.ColumnName)).ToArray());
                ShowFormat();
            }
        }

        public Report ActiveReport
        {
            get { return report; }
        }

        public DesignerRestrictions Restrictions { get; } = new DesignerRestrictions();

        public PluginCollection Plugins { get; } = new PluginCollection();

        /// <summary>Shows the report's format; a new report starts with a band a data source.</summary>
        private void ShowFormat()
        {
            formatBox.Text = report.Format.Length > 0 ? report.Format
                : string.Join("\r\n", new[] { "Title: " + report.FileName }.Concat(dataTree.Nodes.Cast<TreeNode>().Select(n => "Band: " + n.Text))) + "\r\n";
            modified = false;
            UpdateCaption();
        }

        private void UpdateCaption()
        {
            Form form = FindForm();
            if (form != null)
                form.Text = "Report designer - " + (report.FileName.Length == 0 ? "untitled" : report.FileName);
        }

        internal void New()
        {
            if (!SaveChanges())
                return;
            report.Clear();
            ShowFormat();
        }

        internal void Open()
        {
            if (!SaveChanges())
                return;
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = Filter })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                report.Load(dialog.FileName);
            }
            ShowFormat();
        }

        /// <summary>Saves the format under the report's name, asking for a name when it has none or save-as is asked.</summary>
        internal bool Save(bool saveAs)
        {
            report.Format = formatBox.Text;
            string fileName = report.FileName;
            if (saveAs || fileName.Length == 0)
            {
                OpenSaveDialogEventArgs e = new OpenSaveDialogEventArgs(this) { FileName = fileName };
                if (!Config.DesignerSettings.OnCustomSaveDialog(this, e))
                    using (SaveFileDialog dialog = new SaveFileDialog { Filter = Filter, FileName = fileName })
                    {
                        e.Cancel = dialog.ShowDialog(this) != DialogResult.OK;
                        e.FileName = dialog.FileName;
                    }
                if (e.Cancel)
                    return false;
                fileName = e.FileName;
            }
            if (!Config.DesignerSettings.OnCustomSaveReport(this, new OpenSaveReportEventArgs(report, fileName)))
                report.Save(fileName);
            report.FileName = fileName;
            modified = false;
            UpdateCaption();
            return true;
        }

        /// <summary>Asks whether to save a changed format; false when the user cancels.</summary>
        internal bool SaveChanges()
        {
            if (!modified)
                return true;
            switch (MessageBox.Show(this, "Save the changes to the report?", "Report designer", MessageBoxButtons.YesNoCancel))
            {
                case DialogResult.Yes:
                    return Save(false);
                case DialogResult.No:
                    return true;
                default:
                    return false;
            }
        }

        internal void Preview()
        {
            Run(report.Show);
        }

        internal void Print()
        {
            Run(report.Print);
        }

        private void Run(Action action)
        {
            report.Format = formatBox.Text;
            try
            {
                action();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Report designer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

namespace FastReport.Design.StandardDesigner
{
    /// <summary>
    /// FastReport's designer menu also has Edit, View, Report and Data menus; this stub has only
    /// File and Help, with each item wired straight to a Designer method.
    /// </summary>
    public class DesignerMenu : MenuStrip
    {
        public readonly ButtonItem miFile;
        public readonly ButtonItem miFileNew;
        public readonly ButtonItem miFileOpen;
        public readonly ButtonItem miFileSave;
        public readonly ButtonItem miFileSaveAs;
        public readonly ButtonItem miFilePreview;
        public readonly ButtonItem miFilePrint;
        public readonly ButtonItem miFileExit;
        public readonly ButtonItem miHelp;

        internal DesignerMenu(Designer designer)
        {
            Name = "MainMenu";
            miFile = new ButtonItem("File", null);
            miFileNew = new ButtonItem("New", (s, e) => designer.New());
            miFileOpen = new ButtonItem("Open...", (s, e) => designer.Open());
            miFileSave = new ButtonItem("Save", (s, e) => designer.Save(false));
            miFileSaveAs = new ButtonItem("Save as...", (s, e) => designer.Save(true));
            miFilePreview = new ButtonItem("Preview", (s, e) => designer.Preview());
            miFilePrint = new ButtonItem("Print", (s, e) => designer.Print());
            miFileExit = new ButtonItem("Exit", (s, e) => designer.FindForm().Close()) { BeginGroup = true };
            foreach (ButtonItem item in new[] { miFileNew, miFileOpen, miFileSave, miFileSaveAs, miFilePreview, miFilePrint, miFileExit })
                miFile.SubItems.Add(item);
            miHelp = new ButtonItem("Help", (s, e) => MessageBox.Show(designer,
                "A format has a line a band, 'Band: data source: field, field', and may name the page heading, 'Title: text'. "
                + "A double click on a data source or a field puts it into the format.", "Report designer"));
            Items.Add(miFile.MenuItem);
            Items.Add(miHelp.MenuItem);
        }
    }

    public class DesignerForm : Form
    {
        public DesignerForm()
        {
            Designer = new Designer { Dock = DockStyle.Fill };
            Size = new Size(900, 640);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(Designer);
            foreach (Control plugin in Designer.Plugins.Reverse())
                Controls.Add(plugin);
            MainMenuStrip = (MenuStrip)Designer.Plugins.Find("MainMenu");
        }

        public Designer Designer { get; private set; }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            e.Cancel = !Designer.SaveChanges();
            base.OnFormClosing(e);
        }
    }
}

namespace FastReport.Utils
{
    public static class Config
    {
        public static DesignerSettings DesignerSettings { get; } = new DesignerSettings();
    }

    /// <summary>The save hooks: a program that handles them asks for the name and keeps the format itself.</summary>
    public class DesignerSettings
    {
        public event OpenSaveDialogEventHandler CustomSaveDialog;

        public event OpenSaveReportEventHandler CustomSaveReport;

        internal bool OnCustomSaveDialog(Designer designer, OpenSaveDialogEventArgs e)
        {
            CustomSaveDialog?.Invoke(designer, e);
            return CustomSaveDialog != null;
        }

        internal bool OnCustomSaveReport(Designer designer, OpenSaveReportEventArgs e)
        {
            CustomSaveReport?.Invoke(designer, e);
            return CustomSaveReport != null;
        }
    }

    public static class Res
    {
        /// <summary>Kept only: the stand-in's captions are not translated.</summary>
        public static string LocaleFolder { get; set; }
    }
}
