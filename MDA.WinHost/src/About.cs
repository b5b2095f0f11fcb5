/*
 * Shows a fixed dialog with the program name and the version from Application.ProductVersion;
 * btn_OK is the accept button and returns DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace Welroren.MDA.WinHost
{
    /// <summary>
    /// 关于: 程序名称与版本
    /// </summary>
    public class About : Form
    {
        public About()
        {
            InitializeComponent();
            lbl_Version.Text = "版本：" + Application.ProductVersion;
        }

        private void InitializeComponent()
        {
            this.lbl_Name = new System.Windows.Forms.Label();
            this.lbl_Version = new System.Windows.Forms.Label();
            this.btn_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_Name
            // 
            this.lbl_Name.AutoSize = true;
            this.lbl_Name.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Bold);
            this.lbl_Name.Location = new System.Drawing.Point(24, 24);
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.TabIndex = 0;
            this.lbl_Name.Text = "iModel服务管理器";
            // 
            // lbl_Version
            // 
            this.lbl_Version.AutoSize = true;
            this.lbl_Version.Location = new System.Drawing.Point(26, 60);
            this.lbl_Version.Name = "lbl_Version";
            this.lbl_Version.TabIndex = 1;
            // 
            // btn_OK
            // 
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(204, 96);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(80, 24);
            this.btn_OK.TabIndex = 2;
            this.btn_OK.Text = "确定";
            // 
            // About
            // 
            this.AcceptButton = this.btn_OK;
            this.ClientSize = new System.Drawing.Size(300, 134);
            this.Controls.Add(this.lbl_Name);
            this.Controls.Add(this.lbl_Version);
            this.Controls.Add(this.btn_OK);
            this.Font = new System.Drawing.Font("SimSun", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "关于";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.Label lbl_Name;
        private System.Windows.Forms.Label lbl_Version;
        private System.Windows.Forms.Button btn_OK;
    }
}
