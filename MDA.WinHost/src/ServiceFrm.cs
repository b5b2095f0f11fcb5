/*
 * Runs a borderless, tray-resident control panel that starts and stops an in-process service host
 * and shows its configuration. The constructor loads skin images and makes sure the app folder
 * exists. Load records the config file's write time. Shown deserializes every app XML file into
 * AppList, reads the database settings through GetAppManager and, if they are valid, calls
 * StartService. A 2000 ms timer then polls AppEnv.State and the session count and redraws labels,
 * the button caption and the icons from them. Configuration edits made through DoSysAppManagement
 * are detected by comparing file write times, and lead to a relaunch of the host.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Configuration.Install;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using Welroren.MDA.WinHost.Properties;
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;

namespace Welroren.MDA.WinHost
{
    public class ServiceFrm : Form
    {
        /// <summary>
        /// Used only by OnMouseDown to send the window a fake non-client mouse press, which lets
        /// the borderless form be dragged.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        /// <summary>
        /// Paired with HT_CAPTION, this message makes Windows handle the press as if it landed on a
        /// title bar, which starts its own window-move loop.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HT_CAPTION = 0x2;
        /// <summary>
        /// Field initializers, including AppFolderPath, run before this body. The images loaded
        /// here replace the resource images set in InitializeComponent. Image.FromFile throws if a
        /// file is missing under ImgPath, so the form cannot be built without those files.
        /// </summary>
        public ServiceFrm()
        {
            InitializeComponent();

            //设置服务器背景
            BackgroundImage = Image.FromFile(Path.Combine(ImgPath, "WinHost_bg.png"));
            btn_AppManager.BackgroundImage = Image.FromFile(Path.Combine(ImgPath, "WinHost_buttonBg.png"));
            btn_UsersList.BackgroundImage = Image.FromFile(Path.Combine(ImgPath, "WinHost_buttonBg.png"));
            btn_Service.BackgroundImage = Image.FromFile(Path.Combine(ImgPath, "WinHost_buttonBg.png"));

            if (!Directory.Exists(AppFolderPath))
                Directory.CreateDirectory(AppFolderPath);
        }
        /// <summary>
        /// Recomputed on every access from PathService.InstallPath, so it follows any change to the
        /// install path.
        /// </summary>
        public string ImgPath
        {
            get { return PathService.PathCombine(PathService.InstallPath, "Bin\\images"); }
        }
        private IContainer components = null;
        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                notifyIcon.Dispose(); // not in components under Mono: its finalizer would remove it from a closed display
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. Besides building controls and wiring every handler, it turns the timer
        /// on with a 2000 ms interval and makes the tray icon visible with cms_Server as its menu,
        /// so polling and the tray entry exist before Load runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceFrm));
            this.ts_Server = new System.Windows.Forms.ToolStrip();
            this.tsbtn_Start = new System.Windows.Forms.ToolStripButton();
            this.tsbtn_Stop = new System.Windows.Forms.ToolStripButton();
            this.cms_Server = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cms_ShowForm = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_StartServer = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_StopServer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cms_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.lbl_SoftName = new System.Windows.Forms.Label();
            this.lbl_ServerTitle = new System.Windows.Forms.Label();
            this.lbl_14 = new System.Windows.Forms.Label();
            this.lbl_Soft = new System.Windows.Forms.Label();
            this.lbl_UserCount = new System.Windows.Forms.Label();
            this.lbl_HostAddress = new System.Windows.Forms.Label();
            this.btn_AppManager = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btn_UsersList = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_Service = new System.Windows.Forms.Button();
            this.lbl_ServerState = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_ModelDB = new System.Windows.Forms.Label();
            this.lbl_UserDB = new System.Windows.Forms.Label();
            this.lbl_DataSource = new System.Windows.Forms.Label();
            this.Tsmi_System = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_StartService = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_StopService = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_AppSys = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Upgrade = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Build = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_BuildClientFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_BuildServerFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_logs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_RunLog = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Helper = new System.Windows.Forms.ToolStripMenuItem();
            this.rtsmi_RegSoft = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_help = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_About = new System.Windows.Forms.ToolStripMenuItem();
            this.ms_system = new System.Windows.Forms.MenuStrip();
            this.lbl_StateBar = new System.Windows.Forms.Label();
            this.btn_Mini = new System.Windows.Forms.Button();
            this.gbox_service = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ts_Server.SuspendLayout();
            this.cms_Server.SuspendLayout();
            this.ms_system.SuspendLayout();
            this.gbox_service.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ts_Server
            // 
            this.ts_Server.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtn_Start,
            this.tsbtn_Stop});
            this.ts_Server.Location = new System.Drawing.Point(0, 24);
            this.ts_Server.Name = "ts_Server";
            this.ts_Server.Size = new System.Drawing.Size(313, 25);
            this.ts_Server.TabIndex = 8;
            this.ts_Server.Text = "toolStrip1";
            this.ts_Server.Visible = false;
            // 
            // tsbtn_Start
            // 
            this.tsbtn_Start.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtn_Start.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtn_Start.Name = "tsbtn_Start";
            this.tsbtn_Start.Size = new System.Drawing.Size(23, 22);
            this.tsbtn_Start.Text = "启动服务";
            // 
            // tsbtn_Stop
            // 
            this.tsbtn_Stop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtn_Stop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtn_Stop.Name = "tsbtn_Stop";
            this.tsbtn_Stop.Size = new System.Drawing.Size(23, 22);
            this.tsbtn_Stop.Text = "停止服务";
            // 
            // cms_Server
            // 
            this.cms_Server.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cms_ShowForm,
            this.cms_StartServer,
            this.cms_StopServer,
            this.toolStripSeparator2,
            this.cms_Exit});
            this.cms_Server.Name = "cms_Server";
            this.cms_Server.Size = new System.Drawing.Size(123, 98);
            // 
            // cms_ShowForm
            // 
            this.cms_ShowForm.Name = "cms_ShowForm";
            this.cms_ShowForm.Size = new System.Drawing.Size(122, 22);
            this.cms_ShowForm.Text = "显示界面";
            this.cms_ShowForm.Click += new System.EventHandler(this.cms_ShowForm_Click);
            // 
            // cms_StartServer
            // 
            this.cms_StartServer.Image = ((System.Drawing.Image)(resources.GetObject("cms_StartServer.Image")));
            this.cms_StartServer.Name = "cms_StartServer";
            this.cms_StartServer.Size = new System.Drawing.Size(122, 22);
            this.cms_StartServer.Text = "启动服务";
            this.cms_StartServer.Click += new System.EventHandler(this.cms_StartServer_Click);
            // 
            // cms_StopServer
            // 
            this.cms_StopServer.Image = ((System.Drawing.Image)(resources.GetObject("cms_StopServer.Image")));
            this.cms_StopServer.Name = "cms_StopServer";
            this.cms_StopServer.Size = new System.Drawing.Size(122, 22);
            this.cms_StopServer.Text = "停止服务";
            this.cms_StopServer.Click += new System.EventHandler(this.cms_StopServer_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(119, 6);
            // 
            // cms_Exit
            // 
            this.cms_Exit.Name = "cms_Exit";
            this.cms_Exit.Size = new System.Drawing.Size(122, 22);
            this.cms_Exit.Text = "退出系统";
            this.cms_Exit.Click += new System.EventHandler(this.cms_Exit_Click);
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.cms_Server;
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "iModel服务";
            this.notifyIcon.Visible = true;
            this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 2000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // lbl_SoftName
            // 
            this.lbl_SoftName.AutoSize = true;
            this.lbl_SoftName.BackColor = System.Drawing.Color.Transparent;
            this.lbl_SoftName.Location = new System.Drawing.Point(124, 29);
            this.lbl_SoftName.Name = "lbl_SoftName";
            this.lbl_SoftName.Size = new System.Drawing.Size(35, 12);
            this.lbl_SoftName.TabIndex = 11;
            this.lbl_SoftName.Text = "     ";
            // 
            // lbl_ServerTitle
            // 
            this.lbl_ServerTitle.AutoSize = true;
            this.lbl_ServerTitle.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ServerTitle.Location = new System.Drawing.Point(124, 59);
            this.lbl_ServerTitle.Name = "lbl_ServerTitle";
            this.lbl_ServerTitle.Size = new System.Drawing.Size(35, 12);
            this.lbl_ServerTitle.TabIndex = 10;
            this.lbl_ServerTitle.Text = "     ";
            // 
            // lbl_14
            // 
            this.lbl_14.AutoSize = true;
            this.lbl_14.BackColor = System.Drawing.Color.Transparent;
            this.lbl_14.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_14.Location = new System.Drawing.Point(24, 58);
            this.lbl_14.Name = "lbl_14";
            this.lbl_14.Size = new System.Drawing.Size(72, 13);
            this.lbl_14.TabIndex = 9;
            this.lbl_14.Text = "服务名称：";
            // 
            // lbl_Soft
            // 
            this.lbl_Soft.AutoSize = true;
            this.lbl_Soft.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Soft.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_Soft.Location = new System.Drawing.Point(24, 28);
            this.lbl_Soft.Name = "lbl_Soft";
            this.lbl_Soft.Size = new System.Drawing.Size(74, 13);
            this.lbl_Soft.TabIndex = 8;
            this.lbl_Soft.Text = "软    件：";
            // 
            // lbl_UserCount
            // 
            this.lbl_UserCount.AutoSize = true;
            this.lbl_UserCount.BackColor = System.Drawing.Color.Transparent;
            this.lbl_UserCount.Location = new System.Drawing.Point(124, 149);
            this.lbl_UserCount.Name = "lbl_UserCount";
            this.lbl_UserCount.Size = new System.Drawing.Size(11, 12);
            this.lbl_UserCount.TabIndex = 7;
            this.lbl_UserCount.Text = "0";
            // 
            // lbl_HostAddress
            // 
            this.lbl_HostAddress.AutoSize = true;
            this.lbl_HostAddress.BackColor = System.Drawing.Color.Transparent;
            this.lbl_HostAddress.Location = new System.Drawing.Point(124, 89);
            this.lbl_HostAddress.Name = "lbl_HostAddress";
            this.lbl_HostAddress.Size = new System.Drawing.Size(35, 12);
            this.lbl_HostAddress.TabIndex = 5;
            this.lbl_HostAddress.Text = "     ";
            // 
            // btn_AppManager
            // 
            this.btn_AppManager.BackColor = System.Drawing.Color.Transparent;
            this.btn_AppManager.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_AppManager.BackgroundImage")));
            this.btn_AppManager.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_AppManager.FlatAppearance.BorderSize = 0;
            this.btn_AppManager.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_AppManager.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_AppManager.ForeColor = System.Drawing.Color.White;
            this.btn_AppManager.Location = new System.Drawing.Point(336, 52);
            this.btn_AppManager.Name = "btn_AppManager";
            this.btn_AppManager.Size = new System.Drawing.Size(88, 24);
            this.btn_AppManager.TabIndex = 2;
            this.btn_AppManager.Text = "系统管理(&M)";
            this.btn_AppManager.UseVisualStyleBackColor = false;
            this.btn_AppManager.Click += new System.EventHandler(this.btn_AppManager_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(24, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "服务地址：";
            // 
            // btn_UsersList
            // 
            this.btn_UsersList.BackColor = System.Drawing.Color.Transparent;
            this.btn_UsersList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_UsersList.BackgroundImage")));
            this.btn_UsersList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_UsersList.FlatAppearance.BorderSize = 0;
            this.btn_UsersList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_UsersList.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_UsersList.ForeColor = System.Drawing.Color.White;
            this.btn_UsersList.Location = new System.Drawing.Point(336, 142);
            this.btn_UsersList.Name = "btn_UsersList";
            this.btn_UsersList.Size = new System.Drawing.Size(88, 24);
            this.btn_UsersList.TabIndex = 6;
            this.btn_UsersList.Text = "用户列表(&C)";
            this.btn_UsersList.UseVisualStyleBackColor = false;
            this.btn_UsersList.Click += new System.EventHandler(this.btn_UsersList_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(24, 148);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "客户端链接：";
            // 
            // btn_Service
            // 
            this.btn_Service.BackColor = System.Drawing.Color.Transparent;
            this.btn_Service.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Service.BackgroundImage")));
            this.btn_Service.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Service.Enabled = false;
            this.btn_Service.FlatAppearance.BorderSize = 0;
            this.btn_Service.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Service.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Service.ForeColor = System.Drawing.Color.White;
            this.btn_Service.Location = new System.Drawing.Point(336, 112);
            this.btn_Service.Name = "btn_Service";
            this.btn_Service.Size = new System.Drawing.Size(88, 24);
            this.btn_Service.TabIndex = 2;
            this.btn_Service.Text = "启动服务(&R)";
            this.btn_Service.UseVisualStyleBackColor = false;
            this.btn_Service.Click += new System.EventHandler(this.btn_Service_Click);
            // 
            // lbl_ServerState
            // 
            this.lbl_ServerState.AutoSize = true;
            this.lbl_ServerState.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ServerState.ForeColor = System.Drawing.Color.Red;
            this.lbl_ServerState.Location = new System.Drawing.Point(124, 119);
            this.lbl_ServerState.Name = "lbl_ServerState";
            this.lbl_ServerState.Size = new System.Drawing.Size(41, 12);
            this.lbl_ServerState.TabIndex = 1;
            this.lbl_ServerState.Text = "已启动";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(24, 118);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "服务器状态：";
            // 
            // lbl_ModelDB
            // 
            this.lbl_ModelDB.AutoSize = true;
            this.lbl_ModelDB.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ModelDB.Font = new System.Drawing.Font("SimSun", 9.75F);
            this.lbl_ModelDB.Location = new System.Drawing.Point(24, 94);
            this.lbl_ModelDB.Name = "lbl_ModelDB";
            this.lbl_ModelDB.Size = new System.Drawing.Size(85, 13);
            this.lbl_ModelDB.TabIndex = 3;
            this.lbl_ModelDB.Text = "模型数据库：";
            // 
            // lbl_UserDB
            // 
            this.lbl_UserDB.AutoSize = true;
            this.lbl_UserDB.BackColor = System.Drawing.Color.Transparent;
            this.lbl_UserDB.Font = new System.Drawing.Font("SimSun", 9.75F);
            this.lbl_UserDB.Location = new System.Drawing.Point(24, 62);
            this.lbl_UserDB.Name = "lbl_UserDB";
            this.lbl_UserDB.Size = new System.Drawing.Size(85, 13);
            this.lbl_UserDB.TabIndex = 1;
            this.lbl_UserDB.Text = "用户数据库：";
            // 
            // lbl_DataSource
            // 
            this.lbl_DataSource.AutoSize = true;
            this.lbl_DataSource.BackColor = System.Drawing.Color.Transparent;
            this.lbl_DataSource.Font = new System.Drawing.Font("SimSun", 9.75F);
            this.lbl_DataSource.Location = new System.Drawing.Point(24, 30);
            this.lbl_DataSource.Name = "lbl_DataSource";
            this.lbl_DataSource.Size = new System.Drawing.Size(85, 13);
            this.lbl_DataSource.TabIndex = 0;
            this.lbl_DataSource.Text = "数据库地址：";
            // 
            // Tsmi_System
            // 
            this.Tsmi_System.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_StartService,
            this.tsmi_StopService,
            this.toolStripSeparator3,
            this.tsmi_AppSys,
            this.tsmi_Upgrade,
            this.toolStripSeparator1,
            this.tsmi_Exit});
            this.Tsmi_System.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Tsmi_System.Name = "Tsmi_System";
            this.Tsmi_System.ShortcutKeyDisplayString = "S";
            this.Tsmi_System.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
            this.Tsmi_System.Size = new System.Drawing.Size(60, 20);
            this.Tsmi_System.Text = "系统(&S)";
            // 
            // tsmi_StartService
            // 
            this.tsmi_StartService.Image = ((System.Drawing.Image)(resources.GetObject("tsmi_StartService.Image")));
            this.tsmi_StartService.Name = "tsmi_StartService";
            this.tsmi_StartService.ShortcutKeyDisplayString = "";
            this.tsmi_StartService.Size = new System.Drawing.Size(146, 22);
            this.tsmi_StartService.Text = "启动服务";
            this.tsmi_StartService.Click += new System.EventHandler(this.tsmi_StartService_Click);
            // 
            // tsmi_StopService
            // 
            this.tsmi_StopService.Image = ((System.Drawing.Image)(resources.GetObject("tsmi_StopService.Image")));
            this.tsmi_StopService.Name = "tsmi_StopService";
            this.tsmi_StopService.Size = new System.Drawing.Size(146, 22);
            this.tsmi_StopService.Text = "停止服务";
            this.tsmi_StopService.Click += new System.EventHandler(this.tsmi_StopService_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(143, 6);
            // 
            // tsmi_AppSys
            // 
            this.tsmi_AppSys.Name = "tsmi_AppSys";
            this.tsmi_AppSys.Size = new System.Drawing.Size(146, 22);
            this.tsmi_AppSys.Text = "系统管理...";
            this.tsmi_AppSys.Click += new System.EventHandler(this.tsmi_AppSys_Click);
            // 
            // tsmi_Upgrade
            // 
            this.tsmi_Upgrade.Name = "tsmi_Upgrade";
            this.tsmi_Upgrade.Size = new System.Drawing.Size(146, 22);
            this.tsmi_Upgrade.Text = "服务器升级...";
            this.tsmi_Upgrade.Click += new System.EventHandler(this.tsmi_Upgrade_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(143, 6);
            // 
            // tsmi_Exit
            // 
            this.tsmi_Exit.Name = "tsmi_Exit";
            this.tsmi_Exit.Size = new System.Drawing.Size(146, 22);
            this.tsmi_Exit.Text = "退出系统";
            this.tsmi_Exit.Click += new System.EventHandler(this.tsmi_Exit_Click);
            // 
            // tsmi_Build
            // 
            this.tsmi_Build.BackColor = System.Drawing.Color.Transparent;
            this.tsmi_Build.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_BuildClientFiles,
            this.tsmi_BuildServerFiles});
            this.tsmi_Build.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsmi_Build.Name = "tsmi_Build";
            this.tsmi_Build.ShortcutKeyDisplayString = "P";
            this.tsmi_Build.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
            this.tsmi_Build.Size = new System.Drawing.Size(60, 20);
            this.tsmi_Build.Text = "发布(&P)";
            // 
            // tsmi_BuildClientFiles
            // 
            this.tsmi_BuildClientFiles.Name = "tsmi_BuildClientFiles";
            this.tsmi_BuildClientFiles.Size = new System.Drawing.Size(182, 22);
            this.tsmi_BuildClientFiles.Text = "制作客户端升级文件";
            this.tsmi_BuildClientFiles.Click += new System.EventHandler(this.tsmi_BuildClientFiles_Click);
            // 
            // tsmi_BuildServerFiles
            // 
            this.tsmi_BuildServerFiles.Name = "tsmi_BuildServerFiles";
            this.tsmi_BuildServerFiles.Size = new System.Drawing.Size(182, 22);
            this.tsmi_BuildServerFiles.Text = "制作云端升级文件";
            this.tsmi_BuildServerFiles.Click += new System.EventHandler(this.tsmi_BuildServerFiles_Click);
            // 
            // tsmi_logs
            // 
            this.tsmi_logs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_RunLog});
            this.tsmi_logs.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsmi_logs.Name = "tsmi_logs";
            this.tsmi_logs.ShortcutKeyDisplayString = "L";
            this.tsmi_logs.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control)));
            this.tsmi_logs.Size = new System.Drawing.Size(59, 20);
            this.tsmi_logs.Text = "日志(&L)";
            // 
            // tsmi_RunLog
            // 
            this.tsmi_RunLog.Name = "tsmi_RunLog";
            this.tsmi_RunLog.Size = new System.Drawing.Size(134, 22);
            this.tsmi_RunLog.Text = "运行日志...";
            this.tsmi_RunLog.Click += new System.EventHandler(this.tsmi_RunLog_Click);
            // 
            // tsmi_Helper
            // 
            this.tsmi_Helper.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rtsmi_RegSoft,
            this.tsmi_help,
            this.toolStripSeparator4,
            this.tsmi_About});
            this.tsmi_Helper.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsmi_Helper.Name = "tsmi_Helper";
            this.tsmi_Helper.ShortcutKeyDisplayString = "H";
            this.tsmi_Helper.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Control)));
            this.tsmi_Helper.Size = new System.Drawing.Size(61, 20);
            this.tsmi_Helper.Text = "帮助(&H)";
            // 
            // rtsmi_RegSoft
            // 
            this.rtsmi_RegSoft.Enabled = false;
            this.rtsmi_RegSoft.Name = "rtsmi_RegSoft";
            this.rtsmi_RegSoft.Size = new System.Drawing.Size(152, 22);
            this.rtsmi_RegSoft.Text = "软件注册";
            // 
            // tsmi_help
            // 
            this.tsmi_help.Name = "tsmi_help";
            this.tsmi_help.Size = new System.Drawing.Size(152, 22);
            this.tsmi_help.Text = "系统帮助(&H)...";
            this.tsmi_help.Click += new System.EventHandler(this.tsmi_help_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(149, 6);
            // 
            // tsmi_About
            // 
            this.tsmi_About.Name = "tsmi_About";
            this.tsmi_About.Size = new System.Drawing.Size(152, 22);
            this.tsmi_About.Text = "关于(&A)...";
            this.tsmi_About.Click += new System.EventHandler(this.tsmi_About_Click);
            // 
            // ms_system
            // 
            this.ms_system.BackColor = System.Drawing.Color.Transparent;
            this.ms_system.Dock = System.Windows.Forms.DockStyle.None;
            this.ms_system.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Tsmi_System,
            this.tsmi_Build,
            this.tsmi_logs,
            this.tsmi_Helper});
            this.ms_system.Location = new System.Drawing.Point(9, 34);
            this.ms_system.Name = "ms_system";
            this.ms_system.Size = new System.Drawing.Size(248, 24);
            this.ms_system.TabIndex = 7;
            this.ms_system.Text = "menuStrip1";
            // 
            // lbl_StateBar
            // 
            this.lbl_StateBar.AutoSize = true;
            this.lbl_StateBar.BackColor = System.Drawing.Color.Transparent;
            this.lbl_StateBar.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_StateBar.Location = new System.Drawing.Point(12, 412);
            this.lbl_StateBar.Name = "lbl_StateBar";
            this.lbl_StateBar.Size = new System.Drawing.Size(59, 13);
            this.lbl_StateBar.TabIndex = 12;
            this.lbl_StateBar.Text = "服务状态";
            // 
            // btn_Mini
            // 
            this.btn_Mini.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Mini.BackgroundImage")));
            this.btn_Mini.FlatAppearance.BorderSize = 0;
            this.btn_Mini.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Mini.Location = new System.Drawing.Point(446, 40);
            this.btn_Mini.Name = "btn_Mini";
            this.btn_Mini.Size = new System.Drawing.Size(28, 18);
            this.btn_Mini.TabIndex = 13;
            this.btn_Mini.UseVisualStyleBackColor = true;
            this.btn_Mini.Click += new System.EventHandler(this.btn_Mini_Click);
            // 
            // gbox_service
            // 
            this.gbox_service.BackColor = System.Drawing.Color.Transparent;
            this.gbox_service.Controls.Add(this.lbl_HostAddress);
            this.gbox_service.Controls.Add(this.btn_Service);
            this.gbox_service.Controls.Add(this.lbl_ServerState);
            this.gbox_service.Controls.Add(this.label2);
            this.gbox_service.Controls.Add(this.lbl_SoftName);
            this.gbox_service.Controls.Add(this.label3);
            this.gbox_service.Controls.Add(this.btn_UsersList);
            this.gbox_service.Controls.Add(this.label1);
            this.gbox_service.Controls.Add(this.btn_AppManager);
            this.gbox_service.Controls.Add(this.lbl_UserCount);
            this.gbox_service.Controls.Add(this.lbl_14);
            this.gbox_service.Controls.Add(this.lbl_ServerTitle);
            this.gbox_service.Controls.Add(this.lbl_Soft);
            this.gbox_service.Location = new System.Drawing.Point(19, 75);
            this.gbox_service.Name = "gbox_service";
            this.gbox_service.Size = new System.Drawing.Size(455, 177);
            this.gbox_service.TabIndex = 14;
            this.gbox_service.TabStop = false;
            this.gbox_service.Text = "服务器信息";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.lbl_DataSource);
            this.groupBox1.Controls.Add(this.lbl_UserDB);
            this.groupBox1.Controls.Add(this.lbl_ModelDB);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox1.Location = new System.Drawing.Point(19, 263);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(455, 130);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "数据库信息";
            // 
            // ServiceFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(486, 432);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbox_service);
            this.Controls.Add(this.lbl_StateBar);
            this.Controls.Add(this.ms_system);
            this.Controls.Add(this.ts_Server);
            this.Controls.Add(this.btn_Mini);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("SimSun", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.ms_system;
            this.MaximizeBox = false;
            this.Name = "ServiceFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "iModel服务管理器";
            this.Load += new System.EventHandler(this.ServiceFrm_Load);
            this.Shown += new System.EventHandler(this.ServiceFrm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ServiceFrm_FormClosing);
            this.ts_Server.ResumeLayout(false);
            this.ts_Server.PerformLayout();
            this.cms_Server.ResumeLayout(false);
            this.ms_system.ResumeLayout(false);
            this.ms_system.PerformLayout();
            this.gbox_service.ResumeLayout(false);
            this.gbox_service.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.ToolStrip ts_Server;
        private System.Windows.Forms.ContextMenuStrip cms_Server;
        private System.Windows.Forms.ToolStripMenuItem cms_StartServer;
        private System.Windows.Forms.ToolStripMenuItem cms_StopServer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem cms_Exit;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ToolStripButton tsbtn_Start;
        private System.Windows.Forms.ToolStripButton tsbtn_Stop;
        /// <summary>
        /// Drives timer_Tick. Because this is a Windows Forms timer, each tick runs on the UI
        /// thread and can touch the controls directly.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Label lbl_ServerState;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_Service;
        private System.Windows.Forms.Label lbl_DataSource;
        private System.Windows.Forms.Label lbl_UserDB;
        private System.Windows.Forms.Button btn_AppManager;
        private System.Windows.Forms.ToolStripMenuItem cms_ShowForm;
        private System.Windows.Forms.Label lbl_ModelDB;
        private System.Windows.Forms.Label lbl_UserCount;
        private System.Windows.Forms.Button btn_UsersList;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbl_HostAddress;
        private System.Windows.Forms.Label lbl_Soft;
        private System.Windows.Forms.Label lbl_14;
        private System.Windows.Forms.Label lbl_ServerTitle;
        private System.Windows.Forms.Label lbl_SoftName;
        private System.Windows.Forms.ToolStripMenuItem Tsmi_System;
        private System.Windows.Forms.ToolStripMenuItem tsmi_StartService;
        private System.Windows.Forms.ToolStripMenuItem tsmi_StopService;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem tsmi_AppSys;
        private System.Windows.Forms.ToolStripMenuItem tsmi_Upgrade;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmi_Exit;
        private System.Windows.Forms.ToolStripMenuItem tsmi_Build;
        private System.Windows.Forms.ToolStripMenuItem tsmi_BuildClientFiles;
        private System.Windows.Forms.ToolStripMenuItem tsmi_BuildServerFiles;
        private System.Windows.Forms.ToolStripMenuItem tsmi_logs;
        private System.Windows.Forms.ToolStripMenuItem tsmi_RunLog;
        private System.Windows.Forms.ToolStripMenuItem tsmi_Helper;
        private System.Windows.Forms.ToolStripMenuItem rtsmi_RegSoft;
        private System.Windows.Forms.ToolStripMenuItem tsmi_help;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem tsmi_About;
        private System.Windows.Forms.MenuStrip ms_system;
        private System.Windows.Forms.Label lbl_StateBar;
        private System.Windows.Forms.Button btn_Mini;
        private System.Windows.Forms.GroupBox gbox_service;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// 订阅配置文件是否发生变化
        /// </summary>
        public DateTime LastTime { get; set; }

        /// <summary>
        /// Created in Load and filled in Shown. The same list instance is handed to AppManagerFrm,
        /// so edits that dialog makes to the list are seen here.
        /// </summary>
        public List<SysAppInfo> AppList { get; set; }
        /// <summary>
        /// Stays null when no deserialized app's name matches the text stored at LastAppPath.
        /// </summary>
        public SysAppInfo CurrentApp { get; set; }

        public string ServerState { get; set; }
        public string AppFolderPath = SysAppInfo.GetAppFolderPath();
        /// <summary>
        /// Path of a file whose whole text is the name of the last selected app. Shown reads it,
        /// and DoSysAppManagement checks whether it exists.
        /// </summary>
        public string LastAppPath = SysAppInfo.GetLastFilePath();
        /// <summary>
        /// Gives AppList an instance before Shown adds to it, and records the config file's write
        /// time as the baseline that IsConfigChg compares against. GetLastWriteTime returns a fixed
        /// placeholder time instead of throwing when the file is absent.
        /// </summary>
        private void ServiceFrm_Load(object sender, System.EventArgs e)
        {
            AppList = new List<SysAppInfo>();
            btn_Service.Text = "启动服务(&R)";
            lbl_ServerState.Text = "已停止";
            string strConfigs = System.IO.Path.Combine(PathService.InstallPath, "Bin\\\\MDA.Service.exe.config");
            LastTime = File.GetLastWriteTime(strConfigs);
        }
        /// <summary>
        /// 窗体显示后
        /// </summary>
        private void ServiceFrm_Shown(object sender, EventArgs e)
        {
            //获取最后一次选择
            var appName = "";
            // With no file, appName stays empty and the match test in the loop is skipped, so
            // CurrentApp is never set.
            if (File.Exists(LastAppPath))
                appName = File.ReadAllText(LastAppPath);

            //读取配置
            var dir = new DirectoryInfo(AppFolderPath);
            // The search pattern comes from GetAppFileName("*"), so every file that follows the
            // app naming scheme is loaded, in the order the directory returns them.
            var files = dir.GetFiles(SysAppInfo.GetAppFileName("*"));
            for (int i = 0; i < files.Length; i++)
            {
                var fileInfo = files[i];
                var appInfo = TUtility.DeserializeXmlFile(typeof(SysAppInfo), fileInfo.FullName) as SysAppInfo;
                AppList.Add(appInfo);
                // The match ignores case. If several files carry the same app name, the last one
                // enumerated becomes CurrentApp.
                if (!string.IsNullOrEmpty(appName) && appInfo.AppName.Equals(appName, StringComparison.OrdinalIgnoreCase))
                {
                    CurrentApp = appInfo;
                }
            }
            // With no app files the service is not started and only the title label reports the
            // missing setup.
            if (AppList.Count < 1)
                lbl_ServerTitle.Text = "没有进行系统设置";
            else
            {
                // The service is started only when GetAppManager could read the connection string,
                // query the model database and fill the labels. Any failure there leaves the
                // service stopped.
                if (GetAppManager())
                    StartService();
            }

            //压缩客户端包
            string manifesfile = System.IO.Path.Combine(PathService.InstallPath, "ClientApp\\manifest.v");
            // A missing manifest opens the client-package dialog (Type 1) modally, so Shown does
            // not return until the user closes it.
            if (!File.Exists(manifesfile))
                tsmi_BuildClientFiles_Click(sender, e);


        }
        #region 私有方法

        #endregion
        #region 控件事件

        #region 系统菜单
        private void tsmi_StartService_Click(object sender, EventArgs e)
        {
            StartService();
        }

        /// <summary>
        /// The order matters: the service is stopped, the startup program is launched, and only
        /// then does Application.Exit end this process, so the launcher is already running when the
        /// host goes away.
        /// </summary>
        private void tsmi_Upgrade_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("升级将退出当前系统，确认升级？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                StopService();
                Process progAppLoader = new Process();
                progAppLoader.StartInfo = new ProcessStartInfo(PathService.PathCombine(PathService.InstallPath, "Bin\\MDA.HostStartup.exe"));
                progAppLoader.Start();
                StopService();
                Application.Exit();
            }
        }
        /// <summary>
        /// Type 1 builds client upgrade files and Type 2 builds server upgrade files, as the menu
        /// captions say. The dialog is disposed when it closes.
        /// </summary>
        private void tsmi_BuildClientFiles_Click(object sender, EventArgs e)
        {
            using (CompressFrm frm = new CompressFrm())
            {
                frm.Type = 1;
                frm.ShowDialog(this);
            }
        }
        private void tsmi_BuildServerFiles_Click(object sender, EventArgs e)
        {
            using (CompressFrm frm = new CompressFrm())
            {
                frm.Type = 2;
                frm.ShowDialog(this);
            }
        }
        /// <summary>
        /// Opens the help file by starting a process on its path. If that fails, the exception
        /// leaves this handler.
        /// </summary>
        private void tsmi_help_Click(object sender, EventArgs e)
        {
            Process proc = new Process();
            proc.StartInfo = new ProcessStartInfo(PathService.PathCombine(PathService.InstallPath, "Help\\help.chm"));
            proc.Start();
        }
        private void tsmi_About_Click(object sender, EventArgs e)
        {
            using (About About = new About())
            {
                About.ShowDialog(this);
            }
        }
        private void tsmi_RunLog_Click(object sender, EventArgs e)
        {
            using (ShowLogInfo logFrm = new ShowLogInfo(1))
            {
                logFrm.ShowDialog(this);
            }
        }
        /// <summary>
        /// Only stops the service, and only after the user confirms. Declining leaves the service
        /// in its current state.
        /// </summary>
        private void tsmi_PortSys_Click(object sender, EventArgs e)
        {
            if (AppEnv.State != AppEnvState.Stop)
            {
                if (MessageBox.Show("配置端口前需要停止服务，确定停止服务？", "提示信息", MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return;
                StopService();
            }
        }
        private void tsmi_AppSys_Click(object sender, EventArgs e)
        {
            DoSysAppManagement();
        }
        private void tsmi_StopService_Click(object sender, EventArgs e)
        {
            StopService();
        }

        /// <summary>
        /// StopService runs before Application.Exit so the hosted environment is closed first.
        /// Application.Exit closes the form with a reason other than UserClosing, so
        /// ServiceFrm_FormClosing does not cancel it.
        /// </summary>
        private void tsmi_Exit_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("您确定要退出iModel服务吗？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                StopService();
                Application.Exit();
            }
        }
        //升级数据库
        private void tsmi_DBUpgrade_Click(object sender, EventArgs e)
        {
            // The database upgrade needs the service stopped. Declining either prompt returns with
            // nothing changed.
            if (AppEnv.State != AppEnvState.Stop)
            {
                if (MessageBox.Show("数据库升级前需要停止服务，确定停止服务？", "提示信息", MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return;
                StopService();
            }
            if (MessageBox.Show("确定升级数据库？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                return;

            // A missing UserDB entry makes the indexer return null and the property access throw.
            // That exception is replaced by one asking the user to select the system in use, and
            // the replacement is not caught here.
            System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ServerManager.EXEConfigPath);
            var connStr = "";
            try
            {
                connStr = config.ConnectionStrings.ConnectionStrings["UserDB"].ConnectionString;
            }
            catch (Exception)
            {

                throw new Exception("请先选择当前正在使用的系统，否则无法升级对应的数据库！");
            }

            // The names from GetDBName are handed to UpgradeFrm (Type 1). Any result other than OK
            // is reported as a failed upgrade.
            var dic = GetDBName(connStr);
            UpgradeFrm UpdateDataBase = new UpgradeFrm();
            UpdateDataBase.Type = 1;
            UpdateDataBase.Dic = dic;
            if (UpdateDataBase.ShowDialog(this) == DialogResult.OK)
                MessageBox.Show("系统升级成功！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
                MessageBox.Show("系统升级失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// Maps rows of the app database table to role names by DB_ID: 1 gives ModelDB, 10 gives
        /// UserDB and 11 gives DataDB. For example, a row with DB_ID "10" and RealDB_Name "U1"
        /// gives dic["UserDB"] = "U1". Other ids are ignored. Dictionary.Add throws if two rows
        /// share one of these ids. The result is empty if the table has no rows.
        /// </summary>
        private static Dictionary<string, string> GetDBName(string connStr)
        {
            var sqlText = "select * from mymda_AppDB";
            var dTable = DBHelper.ExecuteTable(new TConnection(DatabaseType.MsSql, connStr), sqlText);
            var dic = new Dictionary<string, string>();
            foreach (DataRow item in dTable.Rows)
            {
                var dbId = item["DB_ID"].ToString();//1系统库，10用户库，11业务库
                switch (dbId)
                {
                    case "1":
                        dic.Add("ModelDB", item["RealDB_Name"].ToString());
                        break;
                    case "10":
                        dic.Add("UserDB", item["RealDB_Name"].ToString());
                        break;
                    case "11":
                        dic.Add("DataDB", item["RealDB_Name"].ToString());
                        break;
                }
            }
            return dic;
        }
        #endregion
        #region 右键菜单
        /// <summary>
        /// Setting TopMost on and then off raises the window above others once without leaving it
        /// pinned on top.
        /// </summary>
        private void cms_ShowForm_Click(object sender, EventArgs e)
        {
            Show();
            TopMost = true;//设置窗口是否置顶
            BringToFront();
            TopMost = false;//设置窗口是否置顶
        }

        private void cms_StartServer_Click(object sender, EventArgs e)
        {
            StartService();
        }

        private void cms_StopServer_Click(object sender, EventArgs e)
        {
            StopService();
        }

        private void cms_Exit_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("您确定要退出iModel服务吗？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                StopService();
                Application.Exit();
            }
        }
        /// <summary>
        /// Closing through the window (including btn_Mini) only hides the form, so the host keeps
        /// running in the tray. Exits through Application.Exit carry a different CloseReason and
        /// pass through.
        /// </summary>
        private void ServiceFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
        /// <summary>
        /// Double-clicking the tray icon toggles between hidden and shown. Showing uses the same
        /// raise-without-pinning trick as cms_ShowForm_Click.
        /// </summary>
        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (Visible)
                Hide();
            else
            {
                Show();
                TopMost = true;//设置窗口是否置顶
                BringToFront();
                TopMost = false;//设置窗口是否置顶
            }


        }

        #endregion


        #region 主界面事件
        /// <summary>
        /// The button's caption is the state flag here. GetServiceStatus and StopService write the
        /// same caption string, so any change to that text must be made in all these places, or the
        /// button will always take the stop branch.
        /// </summary>
        private void btn_Service_Click(object sender, EventArgs e)
        {
            if (btn_Service.Text == "启动服务(&R)")
            {
                StartService();
            }
            else
            {
                StopService();
                btn_Service.Text = "启动服务(&R)";
            }
        }

        private void btn_RunLog_Click(object sender, EventArgs e)
        {
            using (ShowLogInfo logFrm = new ShowLogInfo(1))
            {
                logFrm.ShowDialog(this);
            }
        }

        private void btn_AppManager_Click(object sender, EventArgs e)
        {
            DoSysAppManagement();
        }
        /// <summary>
        /// The service must be stopped before the app manager opens. After the dialog closes, a
        /// changed config write time relaunches the host and exits. If the time is unchanged and a
        /// last-app file exists, the labels are reloaded and a restart is offered. Otherwise the
        /// host is relaunched as well.
        /// </summary>
        private void DoSysAppManagement()
        {
            if (AppEnv.State != AppEnvState.Stop)
            {
                if (MessageBox.Show("使用系统配置前需要停止服务，确定停止服务？", "提示信息", MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return;
                StopService();
            }
            using (var frm = new AppManagerFrm())
            {
                frm.AppList = AppList;
                frm.ShowDialog(this);
            }
            // IsConfigChg updates LastTime when it finds a change, so the relaunch branch is taken
            // only once for each change of the file.
            if (IsConfigChg())
            {
                MessageBox.Show("系统配置已修改，请重新启动服务", "提示信息");
                RestartWinHost();
                Application.Exit();
            }
            else if (File.Exists(LastAppPath))
            {
                GetAppManager();

                if (MessageBox.Show("是否重新启动服务？", "提示信息", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    StartService();
            }
            else
            {
                MessageBox.Show("系统配置已修改，请重新启动服务", "提示信息");

                RestartWinHost();
                Application.Exit();
            }

        }
        private void btn_UsersList_Click(object sender, EventArgs e)
        {
            using (UsersListFrm UsersListFrm = new UsersListFrm())
            {
                UsersListFrm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Stops the in-process service first, then starts a new copy of the host with this
        /// process's own command-line arguments. Callers then call Application.Exit.
        /// </summary>
        private void RestartWinHost()
        {
            StopService();
            Process proc = new Process();
            proc.StartInfo = new ProcessStartInfo(PathService.PathCombine(PathService.InstallPath, "Bin\\MDA.WinHost.exe"), WinHostProgram.CommandLineArgs.GetArgString());
            proc.Start();
        }
        /// <summary>
        /// Shows the session count minus one, clamped at zero. For example, 3 sessions display "2",
        /// and 0 or 1 session display "0".
        /// </summary>
        private void GetSessions()
        {
            Dictionary<Guid, ServerSessionInfo> sel = SessionService.GetSessions();
            lbl_UserCount.Text = (sel.Count - 1) < 0 ? "0" : (sel.Count - 1).ToString();
        }

        /// <summary>
        /// Returns true only when every step succeeds. It reads the UserDB connection string, opens
        /// the connection, queries the name of the database with db_id 1, and fills the database,
        /// host-address and title labels and the window and tray texts. An empty result (Rows[0]),
        /// a missing HostAddress or ServerTitle setting, or a connection error all land in the
        /// catch, which clears the labels and returns false.
        /// </summary>
        private bool GetAppManager()
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ServerManager.EXEConfigPath);
                // A missing connection string is reported separately from other errors, and in a
                // different label than the catch uses.
                if (config.ConnectionStrings.ConnectionStrings["UserDB"] == null)
                {
                    lbl_DataSource.Text = "数据库配置错误！";
                    lbl_UserDB.Text = "";
                    lbl_ModelDB.Text = "";
                    return false;
                }
                var connStr = config.ConnectionStrings.ConnectionStrings["UserDB"].ConnectionString;
                SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder();
                using (var conn = new TConnection(DatabaseType.MsSql, connStr))
                {
                    // Closing first lets a connection left in the Broken state be opened again.
                    // Closing a connection that is already closed has no effect.
                    if (conn.DBConnection.State != ConnectionState.Open)
                    {
                        conn.DBConnection.Close();
                        conn.DBConnection.Open();
                    }
                    string strSql = "select * from mymda_appdb where db_id=1";
                    string modelDB = "";
                    using (var myDateTable = DBHelper.ExecuteTable(conn, strSql))
                    {
                        modelDB = myDateTable.Rows[0]["RealDB_Name"].ToString();
                    }

                    // The builder only parses the string, to show the server (DataSource) and the
                    // user database (InitialCatalog) separately.
                    connBuilder.ConnectionString = connStr;
                    lbl_DataSource.Text = "数据库服务：" + connBuilder.DataSource;
                    lbl_UserDB.Text = "当前用户库：" + connBuilder.InitialCatalog;
                    lbl_ModelDB.Text = "当前模型库：" + modelDB;

                    lbl_HostAddress.Text = config.AppSettings.Settings["HostAddress"].Value.ToString();

                    Text = string.Format("{0}—iModel服务管理器", config.AppSettings.Settings["ServerTitle"].Value.ToString());
                    notifyIcon.Text = string.Format("{0}—iModel服务管理器", config.AppSettings.Settings["ServerTitle"].Value.ToString());
                    lbl_ServerTitle.Text = config.AppSettings.Settings["ServerTitle"].Value.ToString();
                }

                return true;
            }
            catch (Exception)
            {
                lbl_ServerTitle.Text = "系统配置出现错误！";
                lbl_DataSource.Text = "";
                lbl_UserDB.Text = "";
                lbl_ModelDB.Text = "";
                return false;
            }


        }
        /// <summary>
        /// Runs every 2000 ms on the UI thread. It is the only code that moves the display out of
        /// the transitional states set by StartService.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            GetServiceStatus();

            GetSessions();
        }
        #endregion

        /// <summary>
        /// Compares the config file's current write time with LastTime for exact equality. On a
        /// difference it stores the new time, so a second call right after returns false.
        /// </summary>
        private bool IsConfigChg()
        {
            string strPath = ServerManager.EXEConfigPath + ".config";
            DateTime dtNew = File.GetLastWriteTime(strPath);
            DateTime dtOld = LastTime;
            if (dtNew == dtOld)
                return false;
            else
            {
                LastTime = dtNew;
                return true;
            }
        }
        #endregion
        #region win服务


        /// <summary>
        /// Shows a busy state and pumps messages once so the label repaints before the early
        /// returns. If the environment is already starting or started, the method returns with the
        /// button disabled, and the next timer tick restores it.
        /// </summary>
        private void StartService()
        {
            lbl_ServerState.Text = "正在启动服务，请稍后...";
            btn_Service.Enabled = false;
            Application.DoEvents();
            if (AppEnv.State == AppEnvState.Start) return;
            if (AppEnv.State == AppEnvState.Starting) return;

            // The start work runs on a worker thread. This loop keeps pumping messages every 100
            // ms so the window stays responsive, while StartService itself does not return until
            // the thread ends.
            var thread = new Thread(ThreadStartService);
            thread.Start();
            while (thread.IsAlive)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
        }
        /// <summary>
        /// Logging is set up from the config file's path before CloudAppEnv.WebInit runs. Any
        /// exception is shown in a message box, because an unhandled exception on a worker thread
        /// would end the process.
        /// </summary>
        private void ThreadStartService()
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ServerManager.EXEConfigPath);
                //初始化日志文件
                ServiceManager.LoggingService = new log4netLoggingService(config.FilePath);
                CloudAppEnv.WebInit(config, WinHostProgram.CommandLineArgs);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("服务启动失败：" + ex.Message, "提示信息");
            }
            
        }
        /// <summary>
        /// Closes the environment on the calling thread and sets the stopped captions right away.
        /// The next timer tick redraws them from AppEnv.State anyway.
        /// </summary>
        private void StopService()
        {
            CloudAppEnv.SafeWebClose();
            lbl_StateBar.Text = "当前服务已停止";
            lbl_ServerState.Text = "已停止";
            btn_Service.Text = "启动服务(&R)";
        }
        /// <summary>
        /// Maps each of the four AppEnv states to the button, labels and icons. The button is
        /// enabled only in Start and Stop. Both transitional states show the stop caption and the
        /// logo icon. Any other state leaves the display as it is.
        /// </summary>
        private void GetServiceStatus()
        {
            if (AppEnv.State == AppEnvState.Start)
            {
                btn_Service.Enabled = true;
                lbl_StateBar.Text = "当前服务已启动";
                lbl_ServerState.Text = "已启动";
                lbl_SoftName.Text = AppDefine.Current.Title;
                btn_Service.Text = "停止服务(&R)";
                notifyIcon.Icon = Resources.RunServer;
                Icon = Resources.RunServer;
            }
            else if (AppEnv.State == AppEnvState.Starting)
            {
                btn_Service.Enabled = false;
                lbl_StateBar.Text = "正在启动服务，请稍后...";
                lbl_ServerState.Text = "正在启动服务，请稍后...";
                btn_Service.Text = "停止服务(&R)";
                notifyIcon.Icon = Resources.LogoServer;
                Icon = Resources.LogoServer;
            }
            else if (AppEnv.State == AppEnvState.Stop)
            {
                btn_Service.Enabled = true;
                lbl_StateBar.Text = "当前服务已停止";
                lbl_ServerState.Text = "已停止";
                btn_Service.Text = "启动服务(&R)";
                lbl_SoftName.Text = "";
                notifyIcon.Icon = Resources.StopServer;
                Icon = Resources.StopServer;
            }
            else if (AppEnv.State == AppEnvState.Stopping)
            {
                btn_Service.Enabled = false;
                lbl_StateBar.Text = "正在停止服务，请稍后...";
                lbl_ServerState.Text = "正在停止服务，请稍后...";
                btn_Service.Text = "停止服务(&R)";
                notifyIcon.Icon = Resources.LogoServer;
                Icon = Resources.LogoServer;
            }
        }
        #endregion


        /// <summary>
        /// Close is turned into Hide by ServiceFrm_FormClosing, so this button sends the form to
        /// the tray.
        /// </summary>
        private void btn_Mini_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Controls an installed Windows service rather than the in-process host. After the model
        /// database check it returns early if the service is already running. Otherwise it requests
        /// a start, blocks the UI thread for 10 seconds, and reports success only if
        /// GetServerStatus then finds the service running.
        /// </summary>
        private void StartServer()
        {
            ServiceController sc = new System.ServiceProcess.ServiceController("imodel.Service");

            //检查元模型是否正确
            if (!ServerManager.IsModelDB(""))
            {
                MessageBox.Show("系统配置错误，请检查系统配置", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                if (sc.Status == ServiceControllerStatus.Running)
                {
                    MessageBox.Show("服务已经启动！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    GetServerStatus();
                    return;
                }

                lbl_ServerState.Text = "正在启动服务，请稍后....";

                sc.Start();
                System.Threading.Thread.Sleep(10000);

                if (GetServerStatus())
                    MessageBox.Show("服务启动成功！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);


            }
            catch (Exception err)
            {
                MessageBox.Show("启动服务失败，错误原因：" + err.Message);
            }
        }

        /// <summary>
        /// Asks for confirmation only when the service is missing. Otherwise it requests a stop if
        /// the service is running and then refreshes the labels through GetServerStatus.
        /// </summary>
        private void StopServer()
        {
            if (!ServiceIsExisted("iModel.Service"))
            {
                MessageBox.Show("服务尚未安装！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                ServiceController sc = new System.ServiceProcess.ServiceController("imodel.Service");
                if (sc.Status == ServiceControllerStatus.Running)
                    sc.Stop();

                MessageBox.Show("停止服务成功！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                GetServerStatus();
            }
        }
        /// <summary>
        /// 安装服务
        /// </summary>
        private void tsmi_InstalService_Click(object sender, EventArgs e)
        {
            // InstallHelper takes installer-style arguments. Here the only argument is the service
            // executable's file name, so the file is looked up relative to the current directory.
            // Install errors are shown and end the handler before the status refresh.
            string[] cmdline = { "MDA.Service.exe" };
            ServiceController sc = new ServiceController("iModel.Service");
            if (!ServiceIsExisted("iModel.Service"))
            {
                try
                {

                    System.Configuration.Install.ManagedInstallerClass.InstallHelper(cmdline);
                }
                catch (Exception addErr)
                {

                    MessageBox.Show(addErr.Message);
                    return;
                }
                MessageBox.Show("服务安装成功", "提示信息", MessageBoxButtons.OK);

            }
            else
            {
                MessageBox.Show("该服务已经存在，不用重复安装。");
            }
            GetServerStatus();
        }

        private void tsmi_DelService_Click(object sender, EventArgs e)
        {
            // Removes the service through the system sc tool, then refreshes the labels.
            string msg = CommendDo.Execute("sc delete imodel.service");
            GetServerStatus();
        }

        /// <summary>
        /// Returns true only if the service is installed and reports Running. When it is stopped,
        /// the database labels are also reloaded through GetAppManager.
        /// </summary>
        private bool GetServerStatus()
        {
            if (!ServiceIsExisted("iModel.Service"))
            {
                lbl_StateBar.Text = "服务尚未安装！";
                lbl_ServerState.Text = "服务尚未安装！";

                return false;
            }
            else
            {
                ServiceController sc = new System.ServiceProcess.ServiceController("imodel.Service");
                if (sc.Status == ServiceControllerStatus.Running)
                {
                    lbl_StateBar.Text = "当前服务已启动";
                    lbl_ServerState.Text = "已启动";
                    return true;
                }

                else
                {
                    lbl_StateBar.Text = "当前服务已停止";
                    lbl_ServerState.Text = "已停止";
                    GetAppManager();
                    return false;
                }
            }
        }
        /// <summary>
        /// Scans all installed services and compares ServiceName with ==, an exact, case-sensitive
        /// comparison. It returns false when nothing matches.
        /// </summary>
        private bool ServiceIsExisted(string svcName)
        {
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController s in services)
            {
                if (s.ServiceName == svcName)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 本窗体是无边框的窗体，应表现为可拉动窗体
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Capture is released first so Windows can take over the mouse for the move loop. The
            // override does not call base.OnMouseDown, so MouseDown event handlers on the form are
            // not raised.
            if (e.Button == MouseButtons.Left && this.WindowState == FormWindowState.Normal)//如果鼠标左键按下并且窗口不是最小化
            {
                //拖动窗体
                this.Capture = false;
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }
    }
}
