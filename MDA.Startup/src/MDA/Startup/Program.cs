using System;
using System.Configuration;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Base.Download;
using Welroren.MDA.Core;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;

namespace MDA.Startup
{
    public static class Program
    {
        /// <summary>
        /// 应用程序的主入口点: logs in at once with the switches of LoginInfo (-r server address, -t protocol, -s section,
        /// -u user, -p password; -g a session already opened), else through the login window; then brings the client
        /// files up to date from the server and opens the client. Leaving it logs out.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Mono's WCF client completes a call through the calling thread's synchronization context: with the one that
            // WinForms installs on the UI thread, a call made there while no message is pumped would wait forever.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // a command that fails (a menu item's plugin) shows its error and the workbench stays open
            Application.ThreadException += (sender, e) => MessageBox.Show(e.Exception.Message, "提示信息");
            LoginInfo loginInfo = new LoginInfo(new CommandLineParams(args));
            AppEnvClient env = null;
            if (!string.IsNullOrEmpty(loginInfo.ServerURL) && !string.IsNullOrEmpty(loginInfo.User_No))
            {
                try
                {
                    env = Login(loginInfo);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "登录失败");
                }
            }
            if (env == null)
            {
                using (LoginFrm frm = new LoginFrm(loginInfo))
                {
                    if (frm.ShowDialog() != DialogResult.OK)
                        return;
                    env = frm.Env;
                }
            }
            using (env)
            {
                try
                {
                    LoggingService.InfoFormatted("{0} client files brought up to date", ClientUpdate.Update(PathService.InstallPath));
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "客户端文件更新失败");
                }
                try
                {
                    OpenWorkbench(env);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "工作台打开失败");
                }
            }
        }

        /// <summary>Logs in to the server that loginInfo names and holds the session; a refused login throws with the server's message.</summary>
        public static AppEnvClient Login(LoginInfo loginInfo)
        {
            return AppEnvClient.Login(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None), loginInfo);
        }

        /// <summary>Opens the workbench of the current app and runs it until it is closed; the session ends when this returns.</summary>
        static void OpenWorkbench(AppEnvClient env)
        {
            Form main = CreateWorkbench(env).MainForm;
            main.Shown += (sender, e) => OpenMainMenu();
            Application.Run(main);
        }

        /// <summary>
        /// Opens the main menu form of the current app (AppDefine.MainMenuForm_ID, unless it is abstract) in the workbench: a
        /// menu entry picked in it opens its form.
        /// </summary>
        public static void OpenMainMenu()
        {
            FormDefine menu = FormDefine.GetByID(AppDefine.Current.MainMenuForm_ID, false);
            if (menu == null || menu.IsAbstract)
                return;
            IBaseMDForm form = FormService.Create(menu);
            // the entry is typed or picked into the entity's memory table, which takes it in a row of its own, ended at once: the
            // function OpenForm accepts the table's changes, and on Mono that drops a row still being added
            foreach (MDTable table in form.Entity.MDTables)
                if (table.IsMemoryTable && table.DefaultSource.Position < 0)
                {
                    table.DefaultSource.AddNew();
                    table.DefaultSource.EndEdit();
                }
            FormService.Show(form);
        }

        /// <summary>
        /// The workbench of the app that the session logged in to (AppDefine.WorkbenchForm_ID), built by the form service
        /// and initialized; its window is not yet shown.
        /// </summary>
        public static IWorkbench CreateWorkbench(AppEnvClient env)
        {
            AppDefine.AssignCurrent(env.App_ID);
            LoggingService.InfoFormatted("{0} logged in to {1}, section {2} of {3}, session {4}", env.UserNo, AppDefine.Current.Title, env.Section.Section_Name, WCFServicesEnv.ServiceURL, env.SessionID);
            FormServiceManager.FormService = FormServiceInstance.Current;
            IWorkbench workbench = (IWorkbench)FormService.Create(AppDefine.Current.WorkbenchForm_ID);
            workbench.Initialize();
            // the status bar stands before the workbench's Load fills in its sections
            MDStatusBar.Init();
            return workbench;
        }
    }
}
