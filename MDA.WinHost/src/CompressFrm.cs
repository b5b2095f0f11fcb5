/*
 * Modal dialog that builds an upgrade package when shown. It runs the client (Type 1) or server
 * (any other Type) compression of DownloadServices on a worker thread and keeps pumping UI
 * messages until that thread ends. It then reads the resulting manifest.v and lists each file id.
 * Type must be set before the form is shown.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Base.Download;
using Welroren.MDA.Utils;

namespace Welroren.MDA.WinHost
{
    /// <summary>
    /// 制作升级文件: Type 为 1 时把客户端文件打包到 ClientApp, 为 2 时把服务器文件打包到 ServerApp,
    /// 并列出清单(manifest.v)中的文件
    /// </summary>
    public class CompressFrm : Form
    {
        public CompressFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 1 selects the client package and the ClientApp folder; every other value selects the
        /// server package and ServerApp.
        /// </summary>
        public int Type { get; set; }

        private void InitializeComponent()
        {
            this.lbl_State = new System.Windows.Forms.Label();
            this.lb_Files = new System.Windows.Forms.ListBox();
            this.btn_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_State
            // 
            this.lbl_State.AutoSize = true;
            this.lbl_State.Location = new System.Drawing.Point(12, 12);
            this.lbl_State.Name = "lbl_State";
            this.lbl_State.TabIndex = 0;
            // 
            // lb_Files
            // 
            this.lb_Files.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lb_Files.Location = new System.Drawing.Point(12, 36);
            this.lb_Files.Name = "lb_Files";
            this.lb_Files.Size = new System.Drawing.Size(400, 200);
            this.lb_Files.TabIndex = 1;
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Enabled = false;
            this.btn_OK.Location = new System.Drawing.Point(332, 244);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(80, 24);
            this.btn_OK.TabIndex = 2;
            this.btn_OK.Text = "确定";
            // 
            // CompressFrm
            // 
            this.AcceptButton = this.btn_OK;
            this.ClientSize = new System.Drawing.Size(424, 280);
            this.ControlBox = false;
            this.Controls.Add(this.lbl_State);
            this.Controls.Add(this.lb_Files);
            this.Controls.Add(this.btn_OK);
            this.Font = new System.Drawing.Font("SimSun", 9F);
            this.Name = "CompressFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Shown += new System.EventHandler(this.CompressFrm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.Label lbl_State;
        private System.Windows.Forms.ListBox lb_Files;
        private System.Windows.Forms.Button btn_OK;

        private void CompressFrm_Shown(object sender, EventArgs e)
        {
            Text = Type == 1 ? "制作客户端升级文件" : "制作云端升级文件";
            lbl_State.Text = "正在制作升级文件，请稍后...";
            // Pumps messages once so the new title and state text paint before the waiting loop
            // starts.
            Application.DoEvents();

            DownloadServices download = new DownloadServices();
            var thread = new Thread(() =>
            {
                if (Type == 1)
                    download.CompressClientFiles();
                else
                    download.CompressServerFiles();
            });
            thread.Start();
            // Polls every 100 ms while pumping messages, so the dialog stays responsive; OK stays
            // disabled and ControlBox is off, so the user cannot close it mid-build.
            while (thread.IsAlive)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }

            string manifest = PathService.PathCombine(PathService.InstallPath, Type == 1 ? "ClientApp\\manifest.v" : "ServerApp\\manifest.v");
            // Success is judged only by whether the manifest exists after the worker ends.
            if (File.Exists(manifest))
            {
                FileManifest files = TUtility.DeserializeXmlFile(typeof(FileManifest), manifest) as FileManifest;
                foreach (FilesInfo info in files.Files)
                    lb_Files.Items.Add(info.Id);
                lbl_State.Text = string.Format("制作完成，共 {0} 个文件", files.Files.Count);
            }
            else
                lbl_State.Text = "制作失败";
            // Enabling OK is the only way out, and it closes with DialogResult.OK in both
            // outcomes.
            btn_OK.Enabled = true;
        }
    }
}
