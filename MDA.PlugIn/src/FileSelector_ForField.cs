/*
 * Adds a file dialog to a field's seek action. The abstract base hooks Owner.Seeking while active
 * and shows the dialog that CreateDialog makes, using the shared settings. It calls Selected only
 * when the user confirms. The open variant writes file names, and optionally raw bytes, into rows;
 * the save variant writes a full path.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>文件选择 (字段级): 查找字段值时弹出文件对话框, 起始于 LocalPath 所指的文件夹</summary>
    public abstract class FileSelectorBase_ForField : BasePlugin_Field
    {
        public string DefaultExt { get; set; }
        public PathType LocalPath { get; set; }
        public string Filter { get; set; }
        public int FilterIndex { get; set; }

        protected FileSelectorBase_ForField(MDField owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            // Removing before adding keeps the handler from being attached twice if Activate runs
            // again.
            Owner.Seeking -= Owner_Seeking;
            Owner.Seeking += Owner_Seeking;
        }

        protected override void Deactivate()
        {
            Owner.Seeking -= Owner_Seeking;
            base.Deactivate();
        }

        private void Owner_Seeking(object sender, TFieldSeekArgs e)
        {
            if (e.IsDone || e.Row == null) return;
            using (FileDialog dlg = CreateDialog())
            {
                dlg.DefaultExt = DefaultExt;
                dlg.Filter = Filter;
                dlg.FilterIndex = FilterIndex;
                // The starting folder is whatever PathService returns for LocalPath.
                dlg.InitialDirectory = PathService.GetFolder(LocalPath);
                if (dlg.ShowDialog() == DialogResult.OK)
                    Selected(e.Row, dlg);
            }
            // Set whether or not the user confirmed the dialog, so the seek counts as handled
            // either way.
            e.IsDone = true;
        }

        protected abstract FileDialog CreateDialog();
        protected abstract void Selected(DataRow row, FileDialog dlg);
    }

    /// <summary>打开文件选择: 字段取文件名, ContentFieldName 字段取文件内容; 多选时其余文件各加一行</summary>
    public class OpenFileSelector_ForField : FileSelectorBase_ForField
    {
        public string ContentFieldName { get; set; }
        public bool Multiselect { get; set; }

        public OpenFileSelector_ForField(MDField owner) : base(owner) { }

        protected override FileDialog CreateDialog()
        {
            return new OpenFileDialog { Multiselect = Multiselect };
        }

        protected override void Selected(DataRow row, FileDialog dlg)
        {
            // The first file goes into the row being sought, and each further file first appends a
            // new row through AddNew and writes into that. For example, picking a.txt, b.txt and
            // c.txt puts a.txt in the current row and adds two rows for b.txt and c.txt.
            for (int i = 0; i < dlg.FileNames.Length; i++)
            {
                if (i > 0)
                {
                    Owner.Table.DefaultSource.AddNew(true);
                    row = Owner.Table.DefaultSource.Row;
                }
                // Only the file name without its folder is stored, while ContentFieldName receives
                // the file's raw bytes.
                Owner[row] = Path.GetFileName(dlg.FileNames[i]);
                if (!string.IsNullOrEmpty(ContentFieldName))
                    row[ContentFieldName] = File.ReadAllBytes(dlg.FileNames[i]);
            }
        }
    }

    /// <summary>保存文件选择: 字段取所选的完整路径</summary>
    public class SaveFileSelector_ForField : FileSelectorBase_ForField
    {
        public SaveFileSelector_ForField(MDField owner) : base(owner) { }

        protected override FileDialog CreateDialog()
        {
            return new SaveFileDialog();
        }

        protected override void Selected(DataRow row, FileDialog dlg)
        {
            // Unlike the open variant, the full path is stored.
            Owner[row] = dlg.FileName;
        }
    }
}
