/*
 * Edits the caller's list of SysAppInfo entries and writes the chosen one into the service's exe
 * configuration. On load the list is seeded from that configuration if it is empty, and the last
 * used entry is selected. Selecting an entry copies its fields into the text boxes, and edits
 * there are not applied until Use. Use checks the boxes, writes them to the selected entry,
 * rewrites every entry's file, updates the configuration only when a value differs, and records
 * the entry's name as the last used.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace Welroren.MDA.WinHost
{
    /// <summary>
    /// 系统管理: 维护各套系统的服务配置, 选用一套写入服务配置文件
    /// </summary>
    public class AppManagerFrm : Form
    {
        public AppManagerFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be set before the form is shown: Load reads it and may add to it, and every edit
        /// changes this same list.
        /// </summary>
        public List<SysAppInfo> AppList { get; set; }

        private void InitializeComponent()
        {
            this.lb_Apps = new System.Windows.Forms.ListBox();
            this.lbl_AppName = new System.Windows.Forms.Label();
            this.txt_AppName = new System.Windows.Forms.TextBox();
            this.lbl_ServerTitle = new System.Windows.Forms.Label();
            this.txt_ServerTitle = new System.Windows.Forms.TextBox();
            this.lbl_HostAddress = new System.Windows.Forms.Label();
            this.txt_HostAddress = new System.Windows.Forms.TextBox();
            this.lbl_UserDB = new System.Windows.Forms.Label();
            this.txt_UserDB = new System.Windows.Forms.TextBox();
            this.btn_Add = new System.Windows.Forms.Button();
            this.btn_Delete = new System.Windows.Forms.Button();
            this.btn_Use = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lb_Apps
            // 
            this.lb_Apps.DisplayMember = "AppName";
            this.lb_Apps.Location = new System.Drawing.Point(12, 12);
            this.lb_Apps.Name = "lb_Apps";
            this.lb_Apps.Size = new System.Drawing.Size(160, 160);
            this.lb_Apps.TabIndex = 0;
            this.lb_Apps.SelectedIndexChanged += new System.EventHandler(this.lb_Apps_SelectedIndexChanged);
            // 
            // lbl_AppName
            // 
            this.lbl_AppName.AutoSize = true;
            this.lbl_AppName.Location = new System.Drawing.Point(184, 14);
            this.lbl_AppName.Name = "lbl_AppName";
            this.lbl_AppName.Text = "系统名称：";
            // 
            // txt_AppName
            // 
            this.txt_AppName.Location = new System.Drawing.Point(184, 30);
            this.txt_AppName.Name = "txt_AppName";
            this.txt_AppName.Size = new System.Drawing.Size(428, 21);
            this.txt_AppName.TabIndex = 1;
            // 
            // lbl_ServerTitle
            // 
            this.lbl_ServerTitle.AutoSize = true;
            this.lbl_ServerTitle.Location = new System.Drawing.Point(184, 54);
            this.lbl_ServerTitle.Name = "lbl_ServerTitle";
            this.lbl_ServerTitle.Text = "服务名称：";
            // 
            // txt_ServerTitle
            // 
            this.txt_ServerTitle.Location = new System.Drawing.Point(184, 70);
            this.txt_ServerTitle.Name = "txt_ServerTitle";
            this.txt_ServerTitle.Size = new System.Drawing.Size(428, 21);
            this.txt_ServerTitle.TabIndex = 2;
            // 
            // lbl_HostAddress
            // 
            this.lbl_HostAddress.AutoSize = true;
            this.lbl_HostAddress.Location = new System.Drawing.Point(184, 94);
            this.lbl_HostAddress.Name = "lbl_HostAddress";
            this.lbl_HostAddress.Text = "服务地址：";
            // 
            // txt_HostAddress
            // 
            this.txt_HostAddress.Location = new System.Drawing.Point(184, 110);
            this.txt_HostAddress.Name = "txt_HostAddress";
            this.txt_HostAddress.Size = new System.Drawing.Size(428, 21);
            this.txt_HostAddress.TabIndex = 3;
            // 
            // lbl_UserDB
            // 
            this.lbl_UserDB.AutoSize = true;
            this.lbl_UserDB.Location = new System.Drawing.Point(184, 134);
            this.lbl_UserDB.Name = "lbl_UserDB";
            this.lbl_UserDB.Text = "用户库连接：";
            // 
            // txt_UserDB
            // 
            this.txt_UserDB.Location = new System.Drawing.Point(184, 150);
            this.txt_UserDB.Name = "txt_UserDB";
            this.txt_UserDB.Size = new System.Drawing.Size(428, 21);
            this.txt_UserDB.TabIndex = 4;
            // 
            // btn_Add
            // 
            this.btn_Add.Location = new System.Drawing.Point(12, 182);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(80, 24);
            this.btn_Add.TabIndex = 5;
            this.btn_Add.Text = "新增(&A)";
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // btn_Delete
            // 
            this.btn_Delete.Location = new System.Drawing.Point(100, 182);
            this.btn_Delete.Name = "btn_Delete";
            this.btn_Delete.Size = new System.Drawing.Size(80, 24);
            this.btn_Delete.TabIndex = 6;
            this.btn_Delete.Text = "删除(&D)";
            this.btn_Delete.Click += new System.EventHandler(this.btn_Delete_Click);
            // 
            // btn_Use
            // 
            this.btn_Use.Location = new System.Drawing.Point(444, 182);
            this.btn_Use.Name = "btn_Use";
            this.btn_Use.Size = new System.Drawing.Size(80, 24);
            this.btn_Use.TabIndex = 7;
            this.btn_Use.Text = "启用(&U)";
            this.btn_Use.Click += new System.EventHandler(this.btn_Use_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.Location = new System.Drawing.Point(532, 182);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(80, 24);
            this.btn_Close.TabIndex = 8;
            this.btn_Close.Text = "关闭(&C)";
            this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // AppManagerFrm
            // 
            this.CancelButton = this.btn_Close;
            this.ClientSize = new System.Drawing.Size(624, 218);
            this.Controls.Add(this.lb_Apps);
            this.Controls.Add(this.lbl_AppName);
            this.Controls.Add(this.txt_AppName);
            this.Controls.Add(this.lbl_ServerTitle);
            this.Controls.Add(this.txt_ServerTitle);
            this.Controls.Add(this.lbl_HostAddress);
            this.Controls.Add(this.txt_HostAddress);
            this.Controls.Add(this.lbl_UserDB);
            this.Controls.Add(this.txt_UserDB);
            this.Controls.Add(this.btn_Add);
            this.Controls.Add(this.btn_Delete);
            this.Controls.Add(this.btn_Use);
            this.Controls.Add(this.btn_Close);
            this.Font = new System.Drawing.Font("SimSun", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppManagerFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "系统管理";
            this.Load += new System.EventHandler(this.AppManagerFrm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.ListBox lb_Apps;
        private System.Windows.Forms.Label lbl_AppName;
        private System.Windows.Forms.TextBox txt_AppName;
        private System.Windows.Forms.Label lbl_ServerTitle;
        private System.Windows.Forms.TextBox txt_ServerTitle;
        private System.Windows.Forms.Label lbl_HostAddress;
        private System.Windows.Forms.TextBox txt_HostAddress;
        private System.Windows.Forms.Label lbl_UserDB;
        private System.Windows.Forms.TextBox txt_UserDB;
        private System.Windows.Forms.Button btn_Add;
        private System.Windows.Forms.Button btn_Delete;
        private System.Windows.Forms.Button btn_Use;
        private System.Windows.Forms.Button btn_Close;

        private void AppManagerFrm_Load(object sender, EventArgs e)
        {
            //还没有系统设置时, 以服务配置文件中的当前设置作为第一套
            if (AppList.Count < 1)
            {
                // ServerTitle, HostAddress and UserDB must all exist in the configuration, since
                // each lookup is dereferenced at once; AppName starts as the server title.
                Configuration config = ConfigurationManager.OpenExeConfiguration(ServerManager.EXEConfigPath);
                SysAppInfo app = new SysAppInfo();
                app.ServerTitle = config.AppSettings.Settings["ServerTitle"].Value;
                app.AppName = app.ServerTitle;
                app.HostAddress = config.AppSettings.Settings["HostAddress"].Value;
                app.UserDB = config.ConnectionStrings.ConnectionStrings["UserDB"].ConnectionString;
                AppList.Add(app);
            }
            string lastApp = File.Exists(SysAppInfo.GetLastFilePath()) ? File.ReadAllText(SysAppInfo.GetLastFilePath()) : "";
            foreach (SysAppInfo app in AppList)
            {
                lb_Apps.Items.Add(app);
                // This is an exact, case-sensitive match against the name Use wrote; if several
                // entries share that name, the last one stays selected.
                if (app.AppName == lastApp)
                    lb_Apps.SelectedItem = app;
            }
            // With no match the first entry is chosen, and the seeding above means the list has at
            // least one entry here; the selection change fills the text boxes.
            if (lb_Apps.SelectedIndex < 0)
                lb_Apps.SelectedIndex = 0;
        }

        private void lb_Apps_SelectedIndexChanged(object sender, EventArgs e)
        {
            SysAppInfo app = lb_Apps.SelectedItem as SysAppInfo;
            if (app == null)
                return;
            txt_AppName.Text = app.AppName;
            txt_ServerTitle.Text = app.ServerTitle;
            txt_HostAddress.Text = app.HostAddress;
            txt_UserDB.Text = app.UserDB;
        }

        private void btn_Add_Click(object sender, EventArgs e)
        {
            SysAppInfo app = new SysAppInfo();
            // With two entries this gives 新系统3; the other fields come from the text boxes, so they
            // copy whatever is shown, edited or not.
            app.AppName = "新系统" + (AppList.Count + 1);
            app.ServerTitle = txt_ServerTitle.Text;
            app.HostAddress = txt_HostAddress.Text;
            app.UserDB = txt_UserDB.Text;
            AppList.Add(app);
            lb_Apps.Items.Add(app);
            lb_Apps.SelectedItem = app;
        }

        private void btn_Delete_Click(object sender, EventArgs e)
        {
            if (lb_Apps.Items.Count <= 1)
            {
                MessageBox.Show("必须确保至少有一套系统", "提示信息");
                return;
            }
            SysAppInfo app = (SysAppInfo)lb_Apps.SelectedItem;
            AppList.Remove(app);
            lb_Apps.Items.Remove(app);
            // Selecting index 0 refills the boxes from the first remaining entry.
            lb_Apps.SelectedIndex = 0;
        }

        private void btn_Use_Click(object sender, EventArgs e)
        {
            int index = lb_Apps.SelectedIndex;
            SysAppInfo app = (SysAppInfo)lb_Apps.SelectedItem;
            if (string.IsNullOrEmpty(txt_AppName.Text) || string.IsNullOrEmpty(txt_HostAddress.Text))
            {
                MessageBox.Show("系统名称与服务地址不能为空！", "提示信息");
                return;
            }
            // Nothing is written to the entry until both checks pass, so a rejected Use leaves the
            // entry and all files unchanged.
            if (!ServerManager.IsModelDB(txt_UserDB.Text))
            {
                MessageBox.Show("系统配置错误，请检查用户库连接", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            app.AppName = txt_AppName.Text;
            app.ServerTitle = txt_ServerTitle.Text;
            app.HostAddress = txt_HostAddress.Text;
            app.UserDB = txt_UserDB.Text;
            // Assigning the item back refreshes its line, so the list shows an edited AppName.
            lb_Apps.Items[index] = app;

            //保存各套系统, 删除已移去的
            foreach (FileInfo file in new DirectoryInfo(SysAppInfo.GetAppFolderPath()).GetFiles(SysAppInfo.GetAppFileName("*")))
                file.Delete();
            // Saving only after every matching file is deleted means an entry removed from AppList
            // is not written back.
            foreach (SysAppInfo item in AppList)
                item.Save();

            //选用的一套写入服务配置; 有改动时各节都写回(Mono 保存时略去未改动的节)
            Configuration config = ConfigurationManager.OpenExeConfiguration(ServerManager.EXEConfigPath);
            KeyValueConfigurationCollection settings = config.AppSettings.Settings;
            ConnectionStringSettings conn = config.ConnectionStrings.ConnectionStrings["UserDB"];
            // When all three values already match, the configuration file is left untouched.
            if (settings["ServerTitle"].Value != app.ServerTitle || settings["HostAddress"].Value != app.HostAddress || conn.ConnectionString != app.UserDB)
            {
                settings["ServerTitle"].Value = app.ServerTitle;
                settings["HostAddress"].Value = app.HostAddress;
                conn.ConnectionString = app.UserDB;
                config.Save(ConfigurationSaveMode.Modified);
            }
            // This is written whether or not the configuration changed; Load reads it to reselect
            // this entry.
            File.WriteAllText(SysAppInfo.GetLastFilePath(), app.AppName);
            // Setting DialogResult closes the modal form and reports OK to the caller.
            DialogResult = DialogResult.OK;
        }
    }
}
