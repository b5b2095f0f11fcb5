/*
 * Dialog that shows the run log. For LogType 1 it finds each log4net file appender in the default
 * repository and appends the contents of its existing file to a read-only text box, then scrolls
 * to the end. Any other LogType leaves the box empty.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using log4net;
using log4net.Appender;

namespace Welroren.MDA.WinHost
{
    /// <summary>
    /// 日志查看: 1 为运行日志, 即服务的日志(log4net)写入的文件
    /// </summary>
    public class ShowLogInfo : Form
    {
        private int LogType;

        public ShowLogInfo(int logType)
        {
            LogType = logType;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.txt_Log = new System.Windows.Forms.TextBox();
            this.btn_Close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txt_Log
            // 
            this.txt_Log.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Log.Font = new System.Drawing.Font("Courier New", 9F);
            this.txt_Log.Multiline = true;
            this.txt_Log.Name = "txt_Log";
            this.txt_Log.ReadOnly = true;
            this.txt_Log.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txt_Log.Location = new System.Drawing.Point(12, 12);
            this.txt_Log.Size = new System.Drawing.Size(676, 344);
            this.txt_Log.WordWrap = false;
            this.txt_Log.TabIndex = 0;
            // 
            // btn_Close
            // 
            this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Close.Location = new System.Drawing.Point(608, 364);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(80, 24);
            this.btn_Close.TabIndex = 1;
            this.btn_Close.Text = "关闭(&C)";
            // 
            // ShowLogInfo
            // 
            this.CancelButton = this.btn_Close;
            this.ClientSize = new System.Drawing.Size(700, 400);
            this.Controls.Add(this.txt_Log);
            this.Controls.Add(this.btn_Close);
            this.Font = new System.Drawing.Font("SimSun", 9F);
            this.MinimizeBox = false;
            this.Name = "ShowLogInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "运行日志";
            this.Load += new System.EventHandler(this.ShowLogInfo_Load);
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.TextBox txt_Log;
        private System.Windows.Forms.Button btn_Close;

        private void ShowLogInfo_Load(object sender, EventArgs e)
        {
            if (LogType != 1)
                return;
            StringBuilder text = new StringBuilder();
            foreach (IAppender appender in LogManager.GetRepository().GetAppenders())
            {
                FileAppender file = appender as FileAppender;
                if (file == null || !File.Exists(file.File))
                    continue;
                //日志文件正由服务写入, 共享读取
                using (var stream = new FileStream(file.File, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(stream))
                    text.Append(reader.ReadToEnd());
            }
            // An empty result, whether from no file appenders, missing files or empty files, shows
            // the not-started message instead.
            txt_Log.Text = text.Length == 0 ? "服务尚未启动，没有运行日志" : text.ToString();
            // Moving the caret to the end and scrolling brings the newest entries into view.
            txt_Log.SelectionStart = txt_Log.TextLength;
            txt_Log.ScrollToCaret();
        }
    }
}
