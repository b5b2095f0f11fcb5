/*
 * Drives the launcher's Program.Login and Program.CreateWorkbench against the server fixture
 * shared by the Server collection, logging in through command-line switches as the launcher parses
 * them. Switches supplies the server URL, -t=3, section Main and user admin, and each test appends
 * the password or session switch it needs. The tests check the session list the server keeps, the
 * refusal of a wrong password, the menus, status bar and About form of the shown workbench, and
 * that ClientUpdate copies the client files once and then finds nothing left to do. Tests that
 * build the workbench set TUtility.IsRuntime and reset it in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using MDA.Startup;
using MDA.Tests.Server;
using Welroren.MDA.Base;
using Welroren.MDA.Base.Download;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Startup
{
    /// <summary>
    /// The launcher (MDA.Startup) against a running server: login by its switches, the session it holds, the update of
    /// the client files.
    /// </summary>
    [Collection("Server")]
    public class StartupTests
    {
        /// <summary>
        /// The fixture is shared by the whole Server collection, so its session list can also hold
        /// sessions that other tests opened.
        /// </summary>
        private readonly ServerFixture server;

        public StartupTests(ServerFixture server)
        {
            this.server = server;
        }

        private LoginInfo Switches(params string[] args)
        {
            // The test's own switches are appended after the fixed ones.
            return new LoginInfo(new CommandLineParams(new[] { "-r=" + server.Url, "-t=3", "-s=Main", "-u=admin" }.Concat(args).ToArray()));
        }

        [Fact]
        public void LoginBySwitchesHoldsASessionUntilExit()
        {
            // This session is not disposed here; the -g login below takes it over, and disposing
            // that one logs it out.
            AppEnvClient env = Program.Login(Switches("-p=admin"));
            Guid session = env.SessionID;
            Assert.Equal("admin", env.UserNo);
            Assert.Equal("Main", env.Section.Section_Name);
            Assert.Contains(session, server.SessionIDs);

            // -g: the session already opened is taken, and leaving logs it out
            using (AppEnvClient opened = Program.Login(Switches("-g=" + session)))
                Assert.Equal(session, opened.SessionID);
            // The logout may not show on the server at once, so the list is polled up to 50 times
            // at 100 ms, five seconds at most, before the final check.
            for (int i = 0; i < 50 && server.SessionIDs.Contains(session); i++)
                Thread.Sleep(100);
            Assert.DoesNotContain(session, server.SessionIDs);
        }

        [Fact]
        public void AWrongPasswordIsRefusedWithTheServersMessageAndLeavesNoSession()
        {
            Guid[] before = server.SessionIDs;
            // The refusal's message names the user, and no session ID appears that was not already
            // listed before the attempt.
            MDAException refused = Assert.Throws<MDAException>(() => Program.Login(Switches("-p=wrong")));
            Assert.Contains("admin", refused.Message);
            Assert.Empty(server.SessionIDs.Except(before));
        }

        [Fact]
        public void AfterLoginTheWorkbenchShowsTheMenusOfTheModelAndTheSession()
        {
            TUtility.IsRuntime = true; // as the launcher's Main
            try
            {
                using (AppEnvClient env = Program.Login(Switches("-p=admin")))
                using (Form main = Program.CreateWorkbench(env).MainForm)
                {
                    main.Show();
                    // The bar manager is cast to MDBarManager to reach its main menu and its items
                    // by name.
                    MDBarManager bars = (MDBarManager)WorkbenchService.Workbench.BarManager;
                    Assert.Equal("MyApp", main.Text);
                    Assert.Equal(new[] { "System", "Window", "Help" }, bars.MainMenu.ItemLinks.Cast<BarItemLink>().Select(l => l.Item.Caption));
                    Assert.Equal("Exit", ((BarSubItem)bars.Items["SystemMenu"]).ItemLinks.Cast<BarItemLink>().Last().Item.Caption);
                    Assert.Equal("Administrator(Administrators)", MDStatusBar.LoginUser.Caption);
                    Assert.Contains("Main section", MDStatusBar.LoginSection.Caption);
                    Assert.Equal(server.Url, MDStatusBar.DatabaseInfo.Caption);

                    // Help -> About opens (modal) the form that the workbench's socket names for it, which lists the apps
                    string[] columns = null, titles = null;
                    // About opens modally, so PerformClick does not return until the form closes.
                    // A WinForms timer ticks on this thread's message loop while the modal form
                    // runs; it waits for the form to be visible, reads its grid and closes it,
                    // which lets PerformClick return.
                    var timer = new System.Windows.Forms.Timer { Interval = 200 };
                    timer.Tick += delegate
                    {
                        IBaseMDForm form = Application.OpenForms.OfType<IBaseMDForm>().FirstOrDefault(f => f.Define != null && f.Define.Form_Name == "mdApp_About");
                        // Ticks that come before the form exists or is shown just return and wait
                        // for the next one.
                        if (form == null || !form.AsForm.Visible) return;
                        timer.Stop();
                        var apps = (DevExpress.XtraGrid.Views.Base.ColumnView)((MDGridControl)form.EditWrappers["AppGrid", true].EditItem).MainView;
                        columns = apps.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Select(c => c.FieldName).ToArray();
                        titles = Enumerable.Range(0, apps.RowCount).Select(i => (string)apps.GetRowCellValue(i, "App_Title")).ToArray();
                        form.AsForm.Close();
                    };
                    timer.Start();
                    bars.Items["AboutSystem"].PerformClick();
                    // columns and titles stay null unless the tick reached the form, so these
                    // checks also fail if the form never appeared.
                    Assert.Equal(new[] { "App_ID", "App_Name", "App_Title", "Timestamp" }, columns);
                    Assert.Contains("MyApp", titles);
                }
            }
            finally
            {
                TUtility.IsRuntime = false;
            }
        }

        [Fact]
        public void TheClientFilesAreBroughtUpToDate()
        {
            // The fixture packs the server's client files first, and ClientUpdate then fetches
            // them into an empty temporary folder.
            server.CompressClientFiles();
            string client = PathService.GetTempDirectory();
            try
            {
                using (Program.Login(Switches("-p=admin")))
                {
                    // The first update copies at least one file, and the binary and the launcher
                    // config come out byte for byte as installed.
                    Assert.True(ClientUpdate.Update(client) > 0);
                    foreach (string file in new[] { "MDA.Base.dll", "MDA.Startup.exe.config" })
                        Assert.Equal(File.ReadAllBytes(Path.Combine(server.InstallPath, "Bin", file)), File.ReadAllBytes(Path.Combine(client, "Bin", file)));
                    // the server's settings stay the server's
                    Assert.False(File.Exists(Path.Combine(client, "Bin", "MDA.Service.exe.config")));
                    // A second run, with everything already current, reports zero updated files.
                    Assert.Equal(0, ClientUpdate.Update(client));
                }
            }
            finally
            {
                // The temporary folder is removed recursively even when an assertion fails.
                Directory.Delete(client, true);
            }
        }
    }
}
