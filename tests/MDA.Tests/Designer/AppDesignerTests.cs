/*
 * Adds an app through the designer in a live workbench over the test server. The list's Insert
 * opens the new-app box modally and does not return until the box closes, so a timer tick does the
 * typing from inside that modal loop: it fills the box's row, confirms it and cancels the box.
 * After Insert returns, the test checks the App_ID taken from the box, the list's row count and
 * the name saved in the database.
 */
using System.Linq;
using System.Windows.Forms;
using MDA.Startup;
using MDA.Tests.Server;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Designer
{
    /// <summary>The designer's apps over the test server: the list of apps adds an app through its new-app box, under a new App_ID.</summary>
    [Collection("Server")]
    public class AppDesignerTests : DesignerClient
    {
        public AppDesignerTests(ServerFixture server) : base(server)
        {
        }

        [Fact]
        public void TheListOfAppsAddsAnAppThroughItsBoxUnderANewAppID()
        {
            // Run-time mode is switched on only for this test and switched off again in the
            // finally block, so a failing assertion does not leave it set.
            TUtility.IsRuntime = true;
            // Turned off before any form is created, so creating the workbench's controls does not
            // install a Windows Forms synchronization context on the test thread.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            try
            {
                using (Form main = Program.CreateWorkbench(Client).MainForm)
                using (Timer timer = new Timer { Interval = 100 })
                {
                    main.Show();
                    IBaseMDForm list = MenuForms.Show("mdApp.List");
                    int rows = list.Entity.MTable.Rows.Count;
                    object app = null;
                    // the box opens with a row under a new App_ID; its OK adds the app typed in
                    timer.Tick += (s, e) =>
                    {
                        // The tick polls until the box is among the open forms, and LastOrDefault
                        // takes the most recently opened form of that name.
                        IBaseMDForm box = Application.OpenForms.OfType<IBaseMDForm>().LastOrDefault(f => f.Define != null && f.Define.Form_Name == "mdApp.AddBox");
                        if (box == null) return;
                        timer.Stop();
                        // The App_ID is kept only when the box holds exactly one row. Otherwise
                        // app stays null and the first assertion fails, showing the value in its
                        // message.
                        app = box.Entity.MTable.Rows.Count == 1 ? box.Entity.MTable.Rows[0]["App_ID"] : null;
                        box.Entity.MTable.Rows[0]["App_Name"] = "DsgApp";
                        box.Entity.MTable.Rows[0]["App_Title"] = "New app";
                        box.Entity.ExecuteFunction("Confirm", new FunctionClientContext());
                        // Setting DialogResult closes the modal box, which lets the list's Insert
                        // call return.
                        box.AsForm.DialogResult = DialogResult.Cancel;
                    };
                    timer.Start();
                    list.Entity.ExecuteFunction("Insert", new FunctionClientContext());
                    Assert.True(app is int && (int)app > 0, "App_ID " + app);
                    // The list's own table is expected to hold as many rows as before Insert,
                    // although the app is then read back from the database.
                    Assert.Equal(rows, list.Entity.MTable.Rows.Count);
                    using (TConnection db = ConnectionService.GetConnection(1))
                        Assert.Equal("DsgApp", DBHelper.ExecuteScalar(db, "select App_Name from mdApp where App_ID = {0}", app));
                }
            }
            finally
            {
                TUtility.IsRuntime = false;
            }
        }
    }
}
