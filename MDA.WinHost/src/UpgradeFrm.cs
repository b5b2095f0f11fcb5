/*
 * Modal dialog that, when shown, upgrades each database in Dic. It runs the scripts in Patch\<key>
 * under the install folder against the database named by the value, connecting with the UserDB
 * connection from the service config. It closes with OK when every run succeeds, or with Cancel
 * after showing the first error message.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.WinHost
{
    /// <summary>
    /// 数据库升级(Type 为 1): 对 Dic 中的每个库(ModelDB、UserDB、DataDB 对应的实际库名)执行
    /// 安装目录 Patch\库 下的升级脚本; 全部成功时返回 OK
    /// </summary>
    public class UpgradeFrm : Form
    {
        public UpgradeFrm()
        {
            InitializeComponent();
        }

        public int Type { get; set; }
        /// <summary>
        /// Keys pick the Patch subfolder and values name the database to connect to; it must be set
        /// before the form is shown.
        /// </summary>
        public Dictionary<string, string> Dic { get; set; }

        private void InitializeComponent()
        {
            this.lbl_State = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_State
            // 
            this.lbl_State.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_State.Name = "lbl_State";
            this.lbl_State.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UpgradeFrm
            // 
            this.ClientSize = new System.Drawing.Size(360, 80);
            this.ControlBox = false;
            this.Controls.Add(this.lbl_State);
            this.Font = new System.Drawing.Font("SimSun", 9F);
            this.Name = "UpgradeFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "数据库升级";
            this.Shown += new System.EventHandler(this.UpgradeFrm_Shown);
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.Label lbl_State;

        private void UpgradeFrm_Shown(object sender, EventArgs e)
        {
            // Read before the try, so a missing config or UserDB entry throws out of the handler
            // instead of ending as Cancel.
            string connStr = ConfigurationManager.OpenExeConfiguration(ServerManager.EXEConfigPath).ConnectionStrings.ConnectionStrings["UserDB"].ConnectionString;
            try
            {
                foreach (KeyValuePair<string, string> db in Dic)
                {
                    string folder = PathService.PathCombine(PathService.InstallPath, "Patch\\" + db.Key);
                    // When Type is not 1, or a database has no patch folder, that database is
                    // skipped, and the dialog can still close with OK.
                    if (Type != 1 || !Directory.Exists(folder))
                        continue;
                    lbl_State.Text = string.Format("正在升级数据库 {0}，请稍后...", db.Value);
                    Application.DoEvents();
                    using (var conn = new TConnection(DatabaseType.MsSql, connStr, db.Value))
                        SQLFileHelper.ExcuteFilesFromFolder(folder, conn, null);
                }
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示信息");
                DialogResult = DialogResult.Cancel;
            }
        }
    }
}
