/*
 * Lets the user pick a server from a list kept as one XML file per server, pick a section that the
 * server reports, and log in. On load, every saved server file is read into AppList. BindServers
 * then shows the list and, through the selection handler, points the process-wide WCF connection
 * at the chosen server and fetches its sections. The login button copies the choices into the
 * shared LoginInfo and passes it to Program.Login. Only on success does it mark that server as
 * last used, remember its section and rewrite the files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;

namespace MDA.Startup
{
    /// <summary>
    /// 登录窗口: server from the user's server list (edited in ConfigFrm), section from the server, user and password.
    /// A refused login shows the server's message and the window stays.
    /// </summary>
    public partial class LoginFrm : Form
    {
        /// <summary>
        /// Given by the caller and filled from the window on each login attempt, so it keeps the
        /// last values typed even when the login fails.
        /// </summary>
        private readonly LoginInfo loginInfo;
        private List<ClintApp> AppList;

        public LoginFrm(LoginInfo loginInfo)
        {
            InitializeComponent();
            this.loginInfo = loginInfo;
        }

        /// <summary>the client's environment after a successful login</summary>
        public AppEnvClient Env { get; private set; }

        private void LoginFrm_Load(object sender, EventArgs e)
        {
            txtUser.Text = loginInfo.User_No;
            AppList = new List<ClintApp>();
            // Each file in ClintApp's folder that matches its file pattern becomes one entry, in
            // the order GetFiles returns them.
            foreach (FileInfo fi in new DirectoryInfo(ClintApp.GetAppFolderName()).GetFiles(ClintApp.GetAppFileName("*")))
                AppList.Add(TUtility.DeserializeXmlFile(typeof(ClintApp), fi.FullName) as ClintApp);
            BindServers();
        }

        private void BindServers()
        {
            // The handler is detached while the data source and the saved selection are set, and
            // is then called once by hand. It therefore runs once, for the final selection, rather
            // than for each intermediate one, and each run opens a server connection.
            cbServer.SelectedIndexChanged -= cbServer_SelectedIndexChanged;
            cbServer.DisplayMember = "ServerName";
            cbServer.DataSource = AppList.ToArray();
            // The server flagged IsLast by the last successful login is preselected; when none is
            // flagged, the combo keeps its first entry.
            ClintApp last = AppList.Find(a => a.IsLast);
            if (last != null)
                cbServer.SelectedItem = last;
            cbServer.SelectedIndexChanged += cbServer_SelectedIndexChanged;
            cbServer_SelectedIndexChanged(cbServer, EventArgs.Empty);
        }

        private void SaveServers()
        {
            // All server files are deleted and rewritten from AppList, so an entry removed from
            // the list loses its file. Files are named by ServerName, so two entries with one name
            // end up as a single file holding the later one.
            string folder = ClintApp.GetAppFolderName();
            foreach (FileInfo fi in new DirectoryInfo(folder).GetFiles(ClintApp.GetAppFileName("*")))
                fi.Delete();
            foreach (ClintApp app in AppList)
                TUtility.SerializeXmlFile(app, Path.Combine(folder, ClintApp.GetAppFileName(app.ServerName)));
        }

        private void cbServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClintApp app = cbServer.SelectedItem as ClintApp;
            cbSection.Items.Clear();
            if (app == null)
                return;
            try
            {
                // Switches the process-wide WCF settings to this server before the proxy is built,
                // since ProxyBuild(serviceName) reads them. A failure is shown, and the saved
                // section is still put back.
                WCFServicesEnv.InitConnection(app.ServiceURL, app.protocolType);
                using (ILoginServer server = new ProxyBuild<ILoginServer>("LoginServer").GetProxyService())
                    cbSection.Items.AddRange(server.GetSections().ToArray());
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "连接服务器失败");
            }
            cbSection.Text = app.SectionName;
            // Falls back to the first reported section when the server entry has none saved.
            if (cbSection.Text.Length == 0 && cbSection.Items.Count > 0)
                cbSection.SelectedIndex = 0;
        }

        private void btnConfig_Click(object sender, EventArgs e)
        {
            using (ConfigFrm frm = new ConfigFrm())
            {
                // The list is handed over as it is, so whatever ConfigFrm leaves in it is what
                // SaveServers writes.
                frm.AppList = AppList;
                frm.ShowDialog(this);
                if (frm.HasUpdate)
                {
                    SaveServers();
                    BindServers();
                }
            }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            ClintApp app = cbServer.SelectedItem as ClintApp;
            if (app == null)
            {
                MessageBox.Show(this, "请选择服务器", "提示信息");
                return;
            }
            loginInfo.ServerURL = app.ServiceURL;
            loginInfo.ProtocalType = app.protocolType;
            loginInfo.SectName = cbSection.Text;
            loginInfo.User_No = txtUser.Text;
            loginInfo.Password = txtPassword.Text;
            try
            {
                // On a refused login the message is shown, the password box gets focus, the window
                // stays open and nothing is saved.
                Env = Program.Login(loginInfo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "登录失败");
                txtPassword.Focus();
                return;
            }
            // Exactly one entry, the server just used, ends up with IsLast set.
            foreach (ClintApp a in AppList)
                a.IsLast = a == app;
            app.SectionName = loginInfo.SectName;
            SaveServers();
            // Setting DialogResult closes the modal window, after which Program reads Env.
            DialogResult = DialogResult.OK;
        }
    }
}
