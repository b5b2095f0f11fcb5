/*
 * Lets the user maintain a list of ClintApp server entries in a read-only grid. On load the list
 * is either an AppList a caller assigned beforehand or, if there is none, one built by
 * deserializing each matching XML file in the app folder. The grid is bound to that list through a
 * BindingSource. Add and edit open EditUrlFrm modally and change the list only when it returns OK,
 * and delete removes the entry's file as well as its row. HasUpdate is reset on each load and set
 * after any successful change, so a caller can read it after the form closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
namespace MDA.Startup
{
    public partial class ConfigFrm : Form
    {
        public ConfigFrm()
        {
            InitializeComponent();
        }
        private string AppFolderPath = MDA.Startup.ClintApp.GetAppFolderName();
        public bool HasUpdate { get; set; }
        public List<ClintApp> AppList { get; set; }
        private void ConfigFrm_Load(object sender, EventArgs e)
        {
            HasUpdate = false;
            BindGrid();
        }

        /// <summary>
        /// Files are loaded only while AppList is null, so later calls just rebind the in-memory
        /// list. A fresh BindingSource makes the grid show items that were added or replaced.
        /// </summary>
        private void BindGrid()
        {
            if (AppList == null )
            {
                AppList = new List<ClintApp>();
                DirectoryInfo di = new DirectoryInfo(this.AppFolderPath);
                FileInfo[] fis = di.GetFiles( ClintApp.GetAppFileName("*"));
                foreach (FileInfo fi in fis)
                {
                    ClintApp ca = Welroren.MDA.Utils.TUtility.DeserializeXmlFile(typeof(ClintApp), fi.FullName) as ClintApp;
                    AppList.Add(ca);
                }
            }
            BindingSource bSource = new BindingSource();
            bSource.DataSource = AppList;
            dgvURL.DataSource = bSource;
        }

        private void tsbtn_Add_Click(object sender, EventArgs e)
        {
            using (EditUrlFrm frm=new EditUrlFrm())
            {
                frm.IsNew = true;
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    AppList.Add(frm.App);
                    BindGrid();
                    HasUpdate = true;
                }
            }
        }

        private void tsbtn_Edit_Click(object sender, EventArgs e)
        {
            DoEdit();
        }

        private void tsbtn_Delete_Click(object sender, EventArgs e)
        {
            // Refuses to delete while one row or fewer remains, so this form never empties the
            // list.
            if (this.dgvURL.Rows.Count <= 1)
            {
                System.Windows.Forms.MessageBox.Show("必须确保至少有一条链接信息", "提示信息", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }
            DialogResult dr = System.Windows.Forms.MessageBox.Show("确定删除该链接？？", "提示信息", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
            if (dr.Equals(System.Windows.Forms.DialogResult.OK))
            {
                try
                {
                    // The file name is built from the row's ServerName. If the delete throws, the
                    // catch below reports it and the row stays.
                    System.IO.File.Delete(System.IO.Path.Combine(this.AppFolderPath, ClintApp.GetAppFileName(this.dgvURL.CurrentRow.Cells["ServerName"].Value.ToString())));
                    // The row is removed through the BindingSource, which also drops the entry
                    // from the underlying AppList.
                    this.dgvURL.EndEdit();
                    ((BindingSource)this.dgvURL.DataSource).RemoveAt(this.dgvURL.CurrentRow.Index);
                    HasUpdate = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("删除失败：" + ex.Message);
                }
            }
        }
        private void dgvURL_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            DoEdit();
        }
        private void DoEdit()
        {
            if (this.dgvURL.SelectedRows.Count <1)
            {
                System.Windows.Forms.MessageBox.Show("请选择要修改的链接数据！");
                return;
            }
            using (EditUrlFrm frm = new EditUrlFrm())
            {
                // The dialog gets a copy, so cancelling leaves the listed entry unchanged. The
                // selected row's index is used directly as the AppList index.
                frm.App = AppList[this.dgvURL.SelectedRows[0].Index].Copy() as ClintApp;
                frm.IsNew = false;
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    AppList[this.dgvURL.SelectedRows[0].Index] = frm.App;
                    BindGrid();
                    HasUpdate = true;
                }
            }
        }

        private void tsbtn_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
