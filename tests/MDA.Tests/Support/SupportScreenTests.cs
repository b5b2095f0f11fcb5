using System.Linq;
using System.Windows.Forms;
using MDA.Startup;
using MDA.Tests.Server;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Support
{
    /// <summary>The support screens open in the workbench over their entities, with the controls their sockets name, in the workbench's window area.</summary>
    [Collection("Server")]
    public class SupportScreenTests
    {
        private readonly ServerFixture server;

        public SupportScreenTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void TheSupportScreensOpenInTheWorkbench()
        {
            TUtility.IsRuntime = true; // as the launcher's Main
            WindowsFormsSynchronizationContext.AutoInstall = false;
            try
            {
                using (AppEnvClient env = Program.Login(new LoginInfo(new CommandLineParams(new[] { "-r=" + server.Url, "-t=3", "-s=Main", "-u=admin", "-p=admin" }))))
                using (Form main = Program.CreateWorkbench(env).MainForm)
                {
                    main.Show();
                    foreach (string name in new[] { "mymda_User_Edit", "mymda_UserPassWord", "mymda_User_Self", "mymda_Session_Manager",
                        "mymda_Session_His", "mymda_Section_Edit", "mymda_Section_Add", "mymda_UserRole_Assign", "mymda_UserRole_Change", "mdReportFmt_Prefer" })
                    {
                        FormService.Show(name);
                        IBaseMDForm form = Application.OpenForms.OfType<IBaseMDForm>().Last(f => f.Define != null && f.Define.Form_Name == name);
                        Assert.True(form.AsForm.Visible, name);
                    }
                    IBaseMDForm users = Application.OpenForms.OfType<IBaseMDForm>().Single(f => f.Define.Form_Name == "mymda_User_Edit");
                    Assert.Equal(new[] { "System", "admin", "user1" }, users.Entity.MTable.Rows.Cast<System.Data.DataRow>().Select(r => r["User_No"]));
                    IBaseMDForm assign = Application.OpenForms.OfType<IBaseMDForm>().Single(f => f.Define.Form_Name == "mymda_UserRole_Assign");
                    Assert.NotNull(assign.EditWrappers["RoleListEx", true].AsType(typeof(Welroren.MDA.PlugIn.SimpleCheckedPlugin), false));
                    // the views of a form's grid layout: the form that FormviewManager opens over mdFormView, its preferred view a radio tick
                    FormviewService.Manager(users);
                    IBaseMDForm views = Application.OpenForms.OfType<IBaseMDForm>().Last(f => f.Define != null && f.Define.Form_Name == "mdFormView_Edit");
                    Assert.NotNull(views.EditWrappers["C__16735", true].AsType(typeof(Welroren.MDA.PlugIn.SimpleCheckedPlugin), false));
                    // the report box fills the workbench's window area, its buttons in sight
                    FormService.Show("mdReportFmt_Box");
                    Form box = Application.OpenForms.OfType<IBaseMDForm>().Last(f => f.Define != null && f.Define.Form_Name == "mdReportFmt_Box").AsForm;
                    Assert.True(main.Controls.OfType<MdiClient>().Single().ClientRectangle.Contains(box.Bounds), box.Bounds.ToString());
                    foreach (string name in new[] { "btnDesignNew", "btnDesign", "btnAssign" })
                    {
                        Control button = (Control)((IBaseMDForm)box).EditWrappers[name, true].EditItem;
                        Assert.True(box.ClientRectangle.Contains(box.RectangleToClient(button.RectangleToScreen(button.ClientRectangle))), name);
                    }
                }
            }
            finally
            {
                TUtility.IsRuntime = false;
            }
        }
    }
}
