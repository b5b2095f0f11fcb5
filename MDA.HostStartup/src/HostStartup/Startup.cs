/*
 * Runs a server upgrade as soon as its window is shown. Files listed in the manifest in the
 * install folder's ServerApp folder replace missing or older copies in the install folder. The
 * updated names are listed and reported, and the service manager is started again from the Bin
 * folder before the window closes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using Welroren.MDA.Base.Download;
using Welroren.MDA.Utils;

namespace Welroren.MDA.HostStartup
{
    /// <summary>
    /// 服务器升级: 以制作好的云端升级文件(安装目录 ServerApp, 清单 manifest.v)更新安装目录中较旧的文件,
    /// 然后重新启动服务管理器
    /// </summary>
    public class Startup : Form
    {
        public Startup()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lbl_State = new System.Windows.Forms.Label();
            this.lb_Files = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lbl_State
            // 
            this.lbl_State.AutoSize = true;
            this.lbl_State.Location = new System.Drawing.Point(12, 12);
            this.lbl_State.Name = "lbl_State";
            this.lbl_State.TabIndex = 0;
            this.lbl_State.Text = "正在升级服务器，请稍后...";
            // 
            // lb_Files
            // 
            this.lb_Files.Location = new System.Drawing.Point(12, 36);
            this.lb_Files.Name = "lb_Files";
            this.lb_Files.Size = new System.Drawing.Size(400, 200);
            this.lb_Files.TabIndex = 1;
            // 
            // Startup
            // 
            this.ClientSize = new System.Drawing.Size(424, 248);
            this.Controls.Add(this.lbl_State);
            this.Controls.Add(this.lb_Files);
            this.Font = new System.Drawing.Font("SimSun", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Startup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "iModel服务器升级";
            this.Shown += new System.EventHandler(this.Startup_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.Label lbl_State;
        private System.Windows.Forms.ListBox lb_Files;

        private void Startup_Shown(object sender, EventArgs e)
        {
            // Lets the window paint before the upgrade blocks the UI thread.
            Application.DoEvents();
            string msg;
            try
            {
                List<string> files = UpgradeFiles(PathService.InstallPath);
                foreach (string file in files)
                    lb_Files.Items.Add(file);
                msg = files.Count == 0 ? "服务器文件已是最新" : string.Format("服务器升级完成，共更新 {0} 个文件", files.Count);
            }
            catch (Exception ex)
            {
                // Any failure stops the upgrade at that file; files already replaced stay
                // replaced.
                msg = "服务器升级失败：" + ex.Message;
            }
            lbl_State.Text = msg;
            MessageBox.Show(msg, "提示信息");

            //重新启动服务管理器
            Process proc = new Process();
            // The host is restarted whether the upgrade succeeded, failed or had nothing to do.
            proc.StartInfo = new ProcessStartInfo(Path.Combine(PathService.InstallPath, "Bin", "MDA.WinHost.exe"));
            proc.Start();
            Close();
        }

        /// <summary>
        /// 清单中的文件, 安装目录中没有或比升级文件旧的, 由升级文件解压(拷贝文件直接拷贝)覆盖; 返回更新了的文件
        /// </summary>
        public static List<string> UpgradeFiles(string installPath)
        {
            string appPath = Path.Combine(installPath, "ServerApp");
            FileManifest manifest = TUtility.DeserializeXmlFile(typeof(FileManifest), Path.Combine(appPath, "manifest.v")) as FileManifest;
            List<string> result = new List<string>();
            foreach (FilesInfo info in manifest.Files)
            {
                string deployFile = Path.Combine(appPath, info.Id + ".deploy");
                string fileName = Path.Combine(installPath, info.Id);
                // A target at least as new as its .deploy file is skipped, so running the upgrade
                // again updates only what changed.
                if (File.Exists(fileName) && File.GetLastWriteTime(fileName) >= File.GetLastWriteTime(deployFile))
                    continue;
                //正在使用的文件删不掉时移开
                Welroren.MDA.Base.PathService.AbandonFile(fileName);
                // File.Copy is called without overwrite here, so it throws if the target still
                // exists.
                if (info.IsCopy)
                    File.Copy(deployFile, fileName);
                else
                    TZip.Buffer2File(File.ReadAllBytes(deployFile), fileName, CompressionMode.Decompress);
                result.Add(info.Id);
            }
            return result;
        }
    }
}
