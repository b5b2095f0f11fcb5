/*
 * Opens the support screens in the workbench after an admin login and checks what they show and
 * what they save: users, sessions, sections, role assignments, permissions, report formats, option
 * pages and grid layouts kept as views. InWorkbench logs in through Program.Login, shows the main
 * form, runs one step and disposes both, with TUtility.IsRuntime set only while it runs. Each step
 * opens forms through MenuForms, FormService or FormviewService and reads results back through
 * DataService or a freshly built MDEntityClient. Modal boxes are handled by a WinForms timer whose
 * Tick finds the box in Application.OpenForms and closes it, because the call that opened the box
 * does not return until then. Tests that add rows delete them again, and typed values are made
 * unique with the clock.
 */
using System.Linq;
using System.Windows.Forms;
using MDA.Startup;
using MDA.Tests.Server;
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Support
{
    /// <summary>The support screens open in the workbench over their entities, with the controls their sockets name, in the workbench's window area.</summary>
    [Collection("Server")]
    public class SupportScreenTests
    {
        /// <summary>
        /// The fixture is shared by the Server collection and supplies the URL that every login
        /// here uses.
        /// </summary>
        private readonly ServerFixture server;

        public SupportScreenTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void TheSupportScreensOpenInTheWorkbench()
        {
            TUtility.IsRuntime = true; // as the launcher's Main
            // With AutoInstall off, the forms created here do not install a
            // WindowsFormsSynchronizationContext on the test thread.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            try
            {
                using (AppEnvClient env = Program.Login(new LoginInfo(new CommandLineParams(new[] { "-r=" + server.Url, "-t=3", "-s=Main", "-u=admin", "-p=admin" }))))
                using (Form main = Program.CreateWorkbench(env).MainForm)
                {
                    main.Show();
                    // Each screen is opened from the menu and must be visible; its name is the
                    // assertion message, so a failure says which screen it was.
                    foreach (string name in new[] { "mymda_User_Edit", "mymda_UserPassWord", "mymda_User_Self", "mymda_Session_Manager",
                        "mymda_Session_His", "mymda_Section_Edit", "mymda_Section_Add", "mymda_UserRole_Assign", "mymda_UserRole_Change", "mdReportFmt_Prefer", "Option_CompanyInfo", "Option_SystemInfo" })
                    {
                        IBaseMDForm form = MenuForms.Show(name);
                        Assert.True(form.AsForm.Visible, name);
                    }
                    IBaseMDForm users = Application.OpenForms.OfType<IBaseMDForm>().Single(f => f.Define.Form_Name == "mymda_User_Edit");
                    // The user entity's rows, in the order loaded, hold the three seeded user
                    // numbers.
                    Assert.Equal(new[] { "System", "admin", "user1" }, users.Entity.MTable.Rows.Cast<System.Data.DataRow>().Select(r => r["User_No"]));
                    IBaseMDForm assign = Application.OpenForms.OfType<IBaseMDForm>().Single(f => f.Define.Form_Name == "mymda_UserRole_Assign");
                    // The role list's editor must expose a SimpleCheckedPlugin, the tick list the
                    // assignment relies on.
                    Assert.NotNull(assign.EditWrappers["RoleListEx", true].AsType(typeof(Welroren.MDA.PlugIn.SimpleCheckedPlugin), false));
                    // the views of a form's grid layout: the form that FormviewManager opens over mdFormView, its preferred view a radio tick
                    FormviewService.Manager(users);
                    // Last takes the views form opened most recently, so any earlier instance is
                    // ignored.
                    IBaseMDForm views = Application.OpenForms.OfType<IBaseMDForm>().Last(f => f.Define != null && f.Define.Form_Name == "mdFormView_Edit");
                    Assert.NotNull(views.EditWrappers["C__16735", true].AsType(typeof(Welroren.MDA.PlugIn.SimpleCheckedPlugin), false));
                    // the report box fills the workbench's window area, its buttons in sight
                    Form box = MenuForms.Show("mdReportFmt_Box").AsForm;
                    // An MDI child's bounds are in the coordinates of the MdiClient, so the box
                    // must lie inside that client rectangle; the bounds text is the failure
                    // message.
                    Assert.True(main.Controls.OfType<MdiClient>().Single().ClientRectangle.Contains(box.Bounds), box.Bounds.ToString());
                    foreach (string name in new[] { "btnDesignNew", "btnDesign", "btnAssign" })
                    {
                        Control button = (Control)((IBaseMDForm)box).EditWrappers[name, true].EditItem;
                        // Each button's rectangle is mapped to the screen and back into the box's
                        // client coordinates, so panels nested in between do not matter, and it
                        // must lie inside the box's client area.
                        Assert.True(box.ClientRectangle.Contains(box.RectangleToClient(button.RectangleToScreen(button.ClientRectangle))), name);
                    }
                }
            }
            finally
            {
                TUtility.IsRuntime = false;
            }
        }

        /// <summary>Runs the step with the workbench of an admin session shown, as the launcher's Main opens it.</summary>
        private void InWorkbench(System.Action step)
        {
            // Uses the same login switches and setup as TheSupportScreensOpenInTheWorkbench;
            // leaving the usings disposes the workbench form and the session after the step, even
            // when the step throws.
            TUtility.IsRuntime = true;
            WindowsFormsSynchronizationContext.AutoInstall = false;
            try
            {
                using (AppEnvClient env = Program.Login(new LoginInfo(new CommandLineParams(new[] { "-r=" + server.Url, "-t=3", "-s=Main", "-u=admin", "-p=admin" }))))
                using (Form main = Program.CreateWorkbench(env).MainForm)
                {
                    main.Show();
                    step();
                }
            }
            finally
            {
                TUtility.IsRuntime = false;
            }
        }

        private static int[] PermissionsOf(int roleID)
        {
            // Reads Permission_ID of every mymda_RolePermission row of the role, converts the
            // values to int and sorts them, so comparisons do not depend on the order the rows
            // come back in.
            return DataService.GetTable("mymda_RolePermission", "Permission_ID", new TWhereInfo("Role_ID", TWhereOperator.Equal, roleID)).Rows
                .Cast<System.Data.DataRow>().Select(r => TConvert.ToInt(r[0])).OrderBy(id => id).ToArray();
        }

        [Fact]
        public void APermissionTickedInTheTreeCarriesToItsChildrenAndParentsAndIsSaved()
        {
            InWorkbench(() =>
            {
                IBaseMDForm form = MenuForms.Show("mymda_RolePermission_Edit");
                MDTable roles = form.Entity.GetTable("RoleList");
                // Before the role changes, every permission row of the first role has IsAssign set
                // to true or false, never DBNull.
                Assert.DoesNotContain(form.Entity.GetTable("PermissionList").Rows.Cast<System.Data.DataRow>(), r => r.IsNull("IsAssign")); // the first role's ticks
                // LocateKey finds the row of role 2902001, and setting Position makes it the
                // current role, so the ticks below apply to it.
                roles.DefaultSource.Position = roles.DefaultSource.LocateKey(2902001);
                MDTreeList tree = (MDTreeList)form.EditWrappers["CheckTree", true].EditItem;
                // A tick imitates a click on the cell: the node and the IsAssign column are
                // focused, then the editor is opened and closed, which toggles the value, as the
                // saved lists below show.
                System.Action<int> tick = id =>
                {
                    tree.FocusedNode = tree.FindNodeByKeyID(id);
                    tree.FocusedColumn = tree.Columns["IsAssign"];
                    tree.ShowEditor();
                    tree.CloseEditor();
                };
                tick(2902011); // System: its children too
                tick(2902016); // Design reports: its parent Reports too
                Assert.True(form.Entity.ApplyUpdate());
                // Ticking System and Design reports saves six IDs, 2902011 to 2902016: System's
                // subtree together with Design reports and its parent, which falls inside that
                // range.
                Assert.Equal(new[] { 2902011, 2902012, 2902013, 2902014, 2902015, 2902016 }, PermissionsOf(2902001));
                tick(2902012);
                tick(2902015);
                Assert.True(form.Entity.ApplyUpdate());
                // Unticking 2902012 and 2902015 leaves 2902011, 2902013 and 2902014; 2902016 is
                // removed along with them.
                Assert.Equal(new[] { 2902011, 2902013, 2902014 }, PermissionsOf(2902001));
                tick(2902011);
                Assert.True(form.Entity.ApplyUpdate());
                // Unticking System clears everything left under it, so the role ends with no
                // permissions.
                Assert.Empty(PermissionsOf(2902001));
            });
        }

        [Fact]
        public void ARoleTickedInTheGridIsTickedInItsRowWithTheTickStillInItsEditor()
        {
            InWorkbench(() =>
            {
                IBaseMDForm form = MenuForms.Show("mymda_UserRole_Assign");
                IEditWrapper roles = form.EditWrappers["RoleListEx", true];
                string field = ((Welroren.MDA.PlugIn.SimpleCheckedPlugin)roles.AsType(typeof(Welroren.MDA.PlugIn.SimpleCheckedPlugin), false)).FieldName;
                var view = ((MDGridControl)roles.EditItem).MainView;
                view.FocusedRowHandle = view.RowCount - 1; // a click on the tick of the last role
                view.FocusedColumn = view.Columns.ColumnByFieldName(field);
                // This is the value before the click; opening the editor alone must flip it, and
                // the editor must still be active afterwards.
                bool ticked = TConvert.ToBoolean(view.GetRowCellValue(view.FocusedRowHandle, field));
                view.ShowEditor();
                Assert.Equal(!ticked, TConvert.ToBoolean(view.GetRowCellValue(view.FocusedRowHandle, field)));
                Assert.NotNull(view.ActiveEditor);
                // The flipped tick is discarded, so the stored assignment is left as it was.
                form.Entity.CancelUpdate();
            });
        }

        [Fact]
        public void TickingPreferredOnTheFormatsScreenMakesThatFormatTheOnePreferred()
        {
            InWorkbench(() =>
            {
                IBaseMDForm form = MenuForms.Show("mdReportFmt_Prefer");
                MDTable formats = form.Entity.MTable;
                // Restricts the entity to the formats of form 16283.
                form.Entity.Open(new TWhereInfo("Form_ID", TWhereOperator.Equal, 16283), true);
                // Takes the first format that is not yet preferred; at least one such row must
                // exist for the [0] index.
                int format = TConvert.ToInt(formats.Select("IsPrefer = false")[0]["ReportFmt_ID"]);
                formats.DefaultSource.Position = formats.DefaultSource.LocateKey(format);
                var view = (DevExpress.XtraGrid.Views.Grid.GridView)((MDGridControl)form.EditWrappers["GridmdReportFmt", true].EditItem).MainView;
                view.FocusedColumn = view.Columns.ColumnByFieldName("IsPrefer");
                // Opening and closing the editor on IsPrefer ticks it for the current row.
                view.ShowEditor();
                view.CloseEditor();
                Assert.True(form.Entity.ApplyUpdate());
                form.Entity.Open(new TWhereInfo("Form_ID", TWhereOperator.Equal, 16283), true);
                // Reopened from the server, exactly one format is preferred, the one ticked, so
                // saving the tick cleared any other preferred format of this form.
                Assert.Equal(new[] { format }, formats.Select("IsPrefer = true").Select(r => TConvert.ToInt(r["ReportFmt_ID"])));
            });
        }

        [Fact]
        public void ARoleTickedOnAFormatsRolesAndSavedOnTheBarIsStoredAndAnUntickToo()
        {
            InWorkbench(() =>
            {
                IBaseMDForm form = MenuForms.Show("mymdaRoleReportAssign");
                form.Entity.Props.Add("ReportFmtID", ParamDirection.Input, 2902802); // as the report box's Assign to roles
                form.Entity.Open();
                var view = ((MDGridControl)form.EditWrappers["GridRoles", true].EditItem).MainView;
                var bar = (MDBarManager)form.BarManager;
                // The first pass ticks role 1 and expects one stored assignment; the second pass
                // unticks it and expects none, so the order of the array matters.
                foreach (int stored in new[] { 1, 0 })
                {
                    form.Entity.MTable.DefaultSource.Position = form.Entity.MTable.DefaultSource.LocateKey(1);
                    view.FocusedColumn = view.Columns.ColumnByFieldName("IsAssign");
                    view.ShowEditor(); // a click on the role's tick, then Save on the bar as the workbench's timer left it
                    // Refreshes the bar items' state so that RecordSave is enabled before it is
                    // clicked.
                    BarManagerService.Update(bar);
                    Assert.True(bar.Items["RecordSave"].Enabled);
                    bar.Items["RecordSave"].PerformClick();
                    // The stored count is read straight from mymda_ReportFmtAssign, not from the
                    // form, so it shows what the save wrote.
                    Assert.Equal(stored, DataService.GetTable("mymda_ReportFmtAssign", "Role_ID",
                        new TWhereInfo("ReportFmt_ID", TWhereOperator.Equal, 2902802)).Rows.Count);
                }
            });
        }

        [Fact]
        public void AValueTypedInAnOptionPageIsSavedByTheOptionsFormsOk()
        {
            // The clock's ticks make the name differ from anything stored before, so the final
            // check can only pass through this save.
            string name = "Company " + System.DateTime.Now.Ticks;
            InWorkbench(() =>
            {
                // System > Parameters: the options form's tree lists the pages, the focused page shows in its right panel
                IBaseMDForm options = FormService.Create(FormDefine.GetByName("mdOption.Setting", true));
                // The entity must open before the form is shown with its tree of pages.
                Assert.True(options.Entity.Open());
                options.AsForm.Show();
                MDTreeList pages = (MDTreeList)options.EditWrappers["MainTreeList", true].EditItem;
                // Focusing page 10901021 shows the company information page in the right panel,
                // and Single requires it to be the only visible form there.
                pages.FocusedNode = pages.FindNodeByKeyID(10901021);
                Control panel = options.AsForm.Controls.Find("plOptionRight", true).Single();
                IBaseMDForm page = panel.Controls.OfType<IBaseMDForm>().Single(f => f.AsForm.Visible);
                Assert.Equal("mdOption.CompanyInfo", page.Define.Form_Name);
                // the logos: picture cells of a grid, loaded from a file by the designer's ImagePlugIn on a double click
                MDGridControl logos = (MDGridControl)page.EditWrappers["Logos", true].EditItem;
                // The logo column edits pictures, and its field must be seekable.
                Assert.IsType<DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit>(((DevExpress.XtraGrid.Views.Base.ColumnView)logos.MainView).Columns.ColumnByFieldName("LOGO1").RealColumnEdit);
                Assert.True(logos.Table.Fields["LOGO1"].CanSeek);
                ((MDTextBox)page.EditWrappers["CompanyName", true].EditItem).Text = name;
                ((MDButton)options.AsForm.Controls.Find("btnOK", true).Single()).PerformClick();
                Assert.False(options.AsForm.Visible);
                using (MDEntityClient info = MDEntityClient.Build("Option_CompanyInfo"))
                {
                    info.Open();
                    Assert.Equal(name, info.MTable.CurrentRecord(true)["CompanyName"].AsString);
                }
            });
        }

        [Fact]
        public void AnEmptyCompanyNameIsRefusedWithItsMessageAndTheStoredOrANewNameTypedAfterIsSaved()
        {
            string name = "Company " + System.DateTime.Now.Ticks;
            InWorkbench(() =>
            {
                TOption.Current["Option_CompanyInfo", "CompanyName"].Value = name + " old"; // a company stored
                IBaseMDForm form = MenuForms.Show("Option_CompanyInfo");
                MDTextBox box = (MDTextBox)form.EditWrappers["CompanyName", true].EditItem;
                box.Text = "";
                // The empty name fails validation, and the box carries the refusal text next.
                Assert.False(form.AsForm.ValidateChildren()); // the box keeps the focus, its error shown
                Assert.Equal("值不能为空", box.ErrorText);
                box.Text = name + " old"; // the stored name typed back (by the user: written to the row) is taken, with an address
                box.IsModified = true;
                ((MDTextBox)form.EditWrappers["Address", true].EditItem).Text = name + " Street";
                // && runs ApplyUpdate only after validation has passed; both must succeed.
                Assert.True(form.AsForm.ValidateChildren() && form.Entity.ApplyUpdate(true));
                box.Text = name;
                // A new name is then saved over the stored one, and a fresh entity must read that
                // new name back.
                Assert.True(form.AsForm.ValidateChildren() && form.Entity.ApplyUpdate(true));
                using (MDEntityClient info = MDEntityClient.Build("Option_CompanyInfo"))
                {
                    info.Open();
                    Assert.Equal(name, info.MTable.CurrentRecord(true)["CompanyName"].AsString);
                }
            });
        }

        [Fact]
        public void AnAddressTypedFirstWhereNoCompanyNameIsStoredIsNoRefusal()
        {
            InWorkbench(() =>
            {
                TOption.Current["Option_CompanyInfo", "CompanyName"].Value = null; // no company stored yet
                IBaseMDForm form = MenuForms.Show("Option_CompanyInfo");
                MDTextBox box = (MDTextBox)form.EditWrappers["Address", true].EditItem;
                box.Text = "Address " + System.DateTime.Now.Ticks;
                Assert.True(form.AsForm.ValidateChildren()); // the focus leaves the box
                // With no company name stored, leaving the address box raises no error, so
                // ErrorText stays null.
                Assert.Null(box.ErrorText);
            });
        }

        /// <summary>Saves a company name in the company information form, then empties it: the box refuses it.</summary>
        private static void RefuseAnEmptyCompanyName()
        {
            IBaseMDForm form = MenuForms.Show("Option_CompanyInfo");
            MDTextBox box = (MDTextBox)form.EditWrappers["CompanyName", true].EditItem;
            box.Text = "Company " + System.DateTime.Now.Ticks;
            // The name is saved first, so a stored name exists when the box is then emptied.
            Assert.True(form.AsForm.ValidateChildren() && form.Entity.ApplyUpdate(true));
            box.Text = "";
            Assert.False(form.AsForm.ValidateChildren());
        }

        [Fact]
        public void ARefusalShowsItsTipOnASecondFormAfterOneWasShownOnAFirst()
        {
            // the runner may go on with the tests on another thread: the first form is refused on a thread of its own
            System.Exception error = null;
            // The first workbench runs and is torn down on its own thread, with any exception
            // captured into error; Join waits for that thread before the second workbench opens on
            // this one.
            System.Threading.Thread first = new System.Threading.Thread(() => { try { InWorkbench(RefuseAnEmptyCompanyName); } catch (System.Exception e) { error = e; } });
            // WinForms requires a single-threaded apartment on a thread that creates forms.
            first.SetApartmentState(System.Threading.ApartmentState.STA);
            first.Start();
            first.Join();
            Assert.Null(error);
            InWorkbench(() =>
            {
                // The same refusal happens again on a new form, now on this thread.
                RefuseAnEmptyCompanyName();
                // the tip: a window of the process that shows the refusal, painted as this thread's events are handled
                var windows = (System.Collections.Hashtable)typeof(Control).Assembly.GetType("System.Windows.Forms.Hwnd")
                    .GetField("windows", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
                // The handles come from the private static window table of System.Windows.Forms,
                // read by reflection above; each is mapped to its Control, and exactly one visible
                // control must carry the refusal text.
                Control tip = windows.Keys.Cast<System.IntPtr>().Select(Control.FromHandle).Distinct().Single(c => c != null && c.Visible && c.Text == "值不能为空");
                bool painted = false;
                tip.Paint += (s, e) => painted = true;
                // Invalidate requests a paint, and the loop pumps messages up to 100 times with 10
                // ms sleeps, about a second, until the Paint handler has run.
                tip.Invalidate();
                for (int i = 0; i < 100 && !painted; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                Assert.True(painted);
            });
        }

        [Fact]
        public void TheDesignersSeekOnTheDateFormatSetsAnItemOfItsEnumeration()
        {
            InWorkbench(() =>
            {
                using (MDEntityClient info = MDEntityClient.Build("Option_SystemInfo"))
                using (Timer timer = new Timer { Interval = 100 })
                {
                    info.Open();
                    MDField field = info.MTable.Fields["SYS_DateType"];
                    // field.Seek shows a modal seek form and returns only when it closes; the tick
                    // finds that modal form, selects item 2 and closes it with OK.
                    timer.Tick += (s, e) =>
                    {
                        MDEnumSeekForm seek = Application.OpenForms.OfType<MDEnumSeekForm>().FirstOrDefault(f => f.Modal);
                        if (seek == null) return;
                        timer.Stop();
                        seek.SetSelect(2);
                        seek.DialogResult = DialogResult.OK;
                    };
                    timer.Start();
                    field.Seek(null, info.MTable.DefaultSource);
                    // Once Seek has returned, the selected item 2 is the field's value.
                    Assert.Equal(2, TConvert.ToInt(field.Value));
                }
            });
        }

        [Fact]
        public void TheDateFormatsBoxShowsTheTitleOfItsItemAndTakesATitleTyped()
        {
            InWorkbench(() =>
            {
                IBaseMDForm form = MenuForms.Show("Option_SystemInfo");
                MDTextBox box = (MDTextBox)form.EditWrappers["SYS_DateType", true].EditItem;
                // The box shows the title of the stored item rather than its number.
                Assert.Equal("Gregorian", box.Text);
                box.Text = "Republic of China years";
                // WriteValue pushes the typed title through the binding, where it becomes item 2
                // of the field.
                box.DataBindings[0].WriteValue();
                Assert.Equal(2, TConvert.ToInt(form.Entity.MTable.Fields["SYS_DateType"].Value));
            });
        }

        /// <summary>
        /// Finds the grid editor named C__2DC7A1 on the form and returns its Name column; it is
        /// looked up again on each call.
        /// </summary>
        private static DevExpress.XtraGrid.Columns.GridColumn NameColumn(IBaseMDForm form)
        {
            MDGridControl grid = (MDGridControl)form.EditWrappers["C__2DC7A1", true].EditItem;
            return ((DevExpress.XtraGrid.Views.Base.ColumnView)grid.MainView).Columns.ColumnByFieldName("Name");
        }

        [Fact]
        public void AViewSavedOverKeepsTheSizeOfItsNewFormat()
        {
            InWorkbench(() =>
            {
                IBaseMDForm form = MenuForms.Show("Sample1");
                using (Timer timer = new Timer { Interval = 100 })
                {
                    timer.Tick += (s, e) => // the new view is saved in its box, which is then closed
                    {
                        IBaseMDForm box = Application.OpenForms.OfType<IBaseMDForm>().LastOrDefault(f => f.AsForm.Modal && f.Define.Form_Name == "mdFormView_Edit");
                        // Ticks skip until the modal views box is open with no result yet; setting
                        // DialogResult closes the box, and that check keeps the next tick from
                        // saving again.
                        if (box == null || box.AsForm.DialogResult != DialogResult.None) return;
                        Assert.True(box.Entity.ApplyUpdate());
                        box.AsForm.DialogResult = DialogResult.Cancel;
                    };
                    timer.Start();
                    // SaveAs returns once the box has closed; the layout is then changed by a
                    // width and a hidden column and saved over the same view.
                    FormviewService.SaveAs(form);
                }
                NameColumn(form).Width = 12345;
                NameColumn(form).Visible = false;
                FormviewService.Save(form);
                using (MDEntityClient views = MDEntityClient.Build("mdFormView_Edit"))
                {
                    // Single requires exactly one view of form 3000112. FormatSize must equal the
                    // byte length of Format, and the view is then deleted so the form has none
                    // again.
                    views.Open(new TWhereInfo("Form_ID", TWhereOperator.Equal, 3000112), true);
                    System.Data.DataRow view = views.MTable.Rows.Cast<System.Data.DataRow>().Single();
                    Assert.Equal(TConvert.ToBinary(view["Format"]).Length, TConvert.ToInt(view["FormatSize"]));
                    view.Delete();
                    Assert.True(views.ApplyUpdate());
                }
            });
        }

        [Fact]
        public void AGridLayoutKeptAsAViewOfAFormIsLoadedWhenTheFormOpensAndWhenChosen()
        {
            InWorkbench(() =>
            {
                using (Timer timer = new Timer { Interval = 100 })
                {
                    // the new view is saved in its box (Save), which is then closed
                    timer.Tick += (s, e) =>
                    {
                        IBaseMDForm box = Application.OpenForms.OfType<IBaseMDForm>().LastOrDefault(f => f.AsForm.Modal && f.Define.Form_Name == "mdFormView_Edit");
                        if (box == null || box.AsForm.DialogResult != DialogResult.None) return;
                        Assert.True(box.Entity.ApplyUpdate());
                        box.AsForm.DialogResult = DialogResult.Cancel;
                    };
                    timer.Start();
                    IBaseMDForm form = MenuForms.Show("Sample1");
                    // Width 222 goes into the first saved view; resetting the width to 100 before
                    // each load shows whether the stored layout comes back.
                    NameColumn(form).Width = 222;
                    FormviewService.SaveAs(form);
                    // The timer is stopped between saves so it acts only on boxes that SaveAs
                    // opens.
                    timer.Stop();
                    NameColumn(form).Width = 100;
                    FormviewService.LoadDefault(form); // as the form does when it first shows
                    Assert.Equal(222, NameColumn(form).Width);
                    NameColumn(form).Width = 100;
                    FormviewService.Manager(form);
                    // Load applies the view selected in the views manager just opened, so the
                    // width is 222 again.
                    FormviewService.Load();
                    Assert.Equal(222, NameColumn(form).Width);

                    // a second view, assigned to the session's role through the views' Assign (mdFormatAssign), is the one the form loads
                    NameColumn(form).Width = 333;
                    timer.Start();
                    FormviewService.SaveAs(form);
                    timer.Stop();
                    // Runs the Assign function of the newest views form, which opens
                    // mdFormatAssign.
                    Application.OpenForms.OfType<IBaseMDForm>().Last(f => f.Define != null && f.Define.Form_Name == "mdFormView_Edit").Entity.Funcs["Assign", true].Execute(null);
                    IBaseMDForm assign = Application.OpenForms.OfType<IBaseMDForm>().Last(f => f.Define != null && f.Define.Form_Name == "mdFormatAssign");
                    MDTable roles = assign.Entity.GetTable("mymda_FormViewAssign");
                    // The role row is built from the newest view's row, the one with the highest
                    // FormView_ID, and is given the session's first role.
                    System.Data.DataRow role = roles.NewRow(true, assign.Entity.MTable.Select("FormView_ID = max(FormView_ID)").Single());
                    role["Role_ID"] = AppEnv.Current.Session.RoleIDs[0];
                    roles.Rows.Add(role);
                    Assert.True(assign.Entity.ApplyUpdate());
                    MemCacheService.RemoveAll(false); // as a new login
                    FormviewService.LoadDefault(form);
                    // With the role assignment in place, the second view, 333, wins over the
                    // first; the assignment is then deleted again.
                    Assert.Equal(333, NameColumn(form).Width);
                    role.Delete();
                    Assert.True(assign.Entity.ApplyUpdate());

                    // a copy of the second view, added in the views box and saved with its Preferred tick, is the one the form loads
                    FormviewService.Manager(form);
                    IBaseMDForm box = Application.OpenForms.OfType<IBaseMDForm>().Last(f => f.Define != null && f.Define.Form_Name == "mdFormView_Edit");
                    // The copy takes the second view's title, form, time, layout bytes and their
                    // size; the tick below makes it the preferred one.
                    System.Data.DataRow second = box.Entity.MTable.Select("FormView_ID = max(FormView_ID)").Single(), copy = box.Entity.MTable.NewRow(true);
                    foreach (string field in new[] { "FormView_Title", "Form_ID", "Modified_Time", "Format", "FormatSize", "IsNative" })
                        copy[field] = second[field];
                    copy["IsPrefer"] = true; // as the radio tick
                    box.Entity.MTable.Rows.Add(copy);
                    Assert.True(box.Entity.ApplyUpdate());
                    MemCacheService.RemoveAll(false); // as a new login
                    NameColumn(form).Width = 100;
                    FormviewService.LoadDefault(form);
                    // The preferred copy carries width 333, so LoadDefault gives 333 even after
                    // the role assignment has been removed.
                    Assert.Equal(333, NameColumn(form).Width);

                    using (MDEntityClient views = MDEntityClient.Build("mdFormView_Edit"))
                    {
                        views.Open(new TWhereInfo("Form_ID", TWhereOperator.Equal, 3000112), true);
                        // Every view of form 3000112 is deleted, so a later run starts with none;
                        // ToArray takes the rows first, before any is marked deleted.
                        foreach (System.Data.DataRow row in views.MTable.Rows.Cast<System.Data.DataRow>().ToArray())
                            row.Delete();
                        Assert.True(views.ApplyUpdate());
                    }
                }
            });
        }
    }
}
