/*
 * Dialog that, when loaded, lists one row per session held by SessionService, skipping
 * SystemSession, with user number and name, section, client computer, login time and last access
 * time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Welroren.MDA.Base;

namespace Welroren.MDA.WinHost
{
    /// <summary>
    /// 用户列表: 运行中的服务上各客户端的连接(系统自身的连接除外)
    /// </summary>
    public class UsersListFrm : Form
    {
        public UsersListFrm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lv_Users = new System.Windows.Forms.ListView();
            this.btn_Close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lv_Users
            // 
            this.lv_Users.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lv_Users.Columns.Add("使用者编号", 90);
            this.lv_Users.Columns.Add("使用者名称", 90);
            this.lv_Users.Columns.Add("分区", 70);
            this.lv_Users.Columns.Add("客户端", 90);
            this.lv_Users.Columns.Add("登录时间", 140);
            this.lv_Users.Columns.Add("最后访问", 140);
            this.lv_Users.FullRowSelect = true;
            this.lv_Users.Location = new System.Drawing.Point(12, 12);
            this.lv_Users.Name = "lv_Users";
            this.lv_Users.Size = new System.Drawing.Size(680, 220);
            this.lv_Users.TabIndex = 0;
            this.lv_Users.View = System.Windows.Forms.View.Details;
            // 
            // btn_Close
            // 
            this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Close.Location = new System.Drawing.Point(612, 242);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(80, 24);
            this.btn_Close.TabIndex = 1;
            this.btn_Close.Text = "关闭(&C)";
            // 
            // UsersListFrm
            // 
            this.CancelButton = this.btn_Close;
            this.ClientSize = new System.Drawing.Size(704, 278);
            this.Controls.Add(this.lv_Users);
            this.Controls.Add(this.btn_Close);
            this.Font = new System.Drawing.Font("SimSun", 9F);
            this.MinimizeBox = false;
            this.Name = "UsersListFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "用户列表";
            this.Load += new System.EventHandler(this.UsersListFrm_Load);
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.ListView lv_Users;
        private System.Windows.Forms.Button btn_Close;

        private void UsersListFrm_Load(object sender, EventArgs e)
        {
            // Iterates a copy of the session values, not the live collection.
            foreach (ServerSessionInfo session in new List<ServerSessionInfo>(SessionService.GetSessions().Values))
            {
                if (session == SessionService.SystemSession)
                    continue;
                lv_Users.Items.Add(new ListViewItem(new string[] {
                    session.UserNo,
                    session.UserName,
                    session.Section == null ? "" : session.Section.Section_Name,
                    session.ClientComputer,
                    session.LoginTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    session.LastAccessTime.ToString("yyyy-MM-dd HH:mm:ss") }));
            }
        }
    }
}
