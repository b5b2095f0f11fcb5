/*
 * Exercises the designer's tool entities against the shared test server. Each test builds an
 * entity, or a whole workbench form, the way the designer's screens do. It then checks the result
 * in the entity, the database or the client's caches. The class derives from DesignerClient, whose
 * constructor takes the ServerFixture. It also implements IHintServiceImplement, so a test can
 * register the instance and collect hints in its list. Add types a row into an emptied table from
 * name and value pairs. The timer helpers answer pop-ups while a step blocks in their modal loop.
 * Retitle, ImportMenuTitles, RunBox and CultureValue wrap the edits and queries the control,
 * command and translation tests share. Several tests write seeded rows directly with DBHelper and
 * undo some of those writes before they return.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MDA.Tests.Designer;
using MDA.Tests.Server;
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Tools
{
    /// <summary>
    /// The designer's tools over the test server (Welroren.MDA.Tools): classes compiled by the project's compiler, the deploy form,
    /// tickets passed on and developers made users, control types, controls, commands and the client caches, through the designer's
    /// entities as their forms use them.
    /// </summary>
    [Collection("Server")]
    public class DesignerToolsTests : DesignerClient, IHintServiceImplement
    {
        /// <summary>
        /// Filled only while a test has registered this instance with HintService.
        /// </summary>
        private readonly System.Collections.Generic.List<string> hints = new System.Collections.Generic.List<string>();
        public void HintInfo(string msg) { hints.Add(msg); }
        public void CloseHint() { }
        public void ShowTitle(string msg) { }

        /// <summary>A row typed into the empty table of an entity.</summary>
        private static DataRow Add(MDEntityClient entity, string table, params object[] values)
        {
            // OpenEmpty leaves the table without rows before the new one is added. Only the
            // returned row is in it afterwards.
            MDTable rows = entity.GetTable(table);
            rows.OpenEmpty();
            DataRow row = rows.NewRow(true);
            // Values come in pairs: a field name at each even index, its value at the next. For
            // example ("Culture_ID", 9922901, "CultureField_ID", f) sets two fields. An odd count
            // makes values[i + 1] index past the end.
            for (int i = 0; i < values.Length; i += 2)
                row[(string)values[i]] = values[i + 1];
            // The row is added only after its fields are set. It is returned so the caller can
            // keep editing it.
            rows.Rows.Add(row);
            return row;
        }

        public DesignerToolsTests(ServerFixture server) : base(server)
        {
        }

        [Fact]
        public void AClassCompilesInItsDynamicAssemblyAndAnErrorInItIsReportedWithItsLine()
        {
            using (MDEntityClient classes = MDEntityClient.Build("mdClass_Edit"))
            {
                // A class with a script that compiles, so the first Compile succeeds without
                // raising.
                DataRow row = Add(classes, "mdClass", "Assembly_ID", 9905008, "ClassName", "ToolsClass", "ClassTitle", "Tools class",
                    "ClassType_ID", 11, "ScriptText", "public class ToolsClass { public int Value() { return 1; } }");
                classes.ExecuteFunction("Compile", new FunctionClientContext());
                // The script now uses a name that is not declared, so the next Compile must fail.
                row["ScriptText"] = "public class ToolsClass { public int Value() { return undefinedName; } }";
                // The prompt is answered No. The error surfaces as an MDAException whose message
                // names the file, the line and the compiler's error.
                MDAException error = Assert.Throws<MDAException>(() => AnsweringNo(() => { }, () => classes.ExecuteFunction("Compile", new FunctionClientContext())));
                Assert.Matches(@"File: ToolsClass\.cs, Line: \d+, Error: .*undefinedName", error.Message);
                // Yes goes on with the version compiled before (the assembly's, compiled when the class's Check loads it, telling that
                // the class is not in it yet): no success is reported
                IHintServiceImplement before = HintService.Register(this);
                // This time the prompt is answered Yes. Check runs first, so Compile has the
                // assembly's earlier build to go on with.
                Answering(DialogResult.Yes, () => { }, () =>
                {
                    classes.ExecuteFunction("Check", new FunctionClientContext());
                    classes.ExecuteFunction("Compile", new FunctionClientContext());
                });
                // The previous hint service is restored before asserting, so a failed assertion
                // cannot leave this instance registered.
                HintService.Register(before);
                // No hint at all means Compile reported no success.
                Assert.Empty(hints);
            }
        }

        [Fact]
        public void TheDeployFormShowsWhetherTheModelIsDesigned()
        {
            using (MDEntityClient deploy = MDEntityClient.Build("mdDeploy"))
            {
                // OpenEmpty still yields exactly one row, whose IsDesigning mirrors
                // AppEnv.IsDesigning.
                deploy.MTable.OpenEmpty();
                Assert.Equal(AppEnv.IsDesigning, (bool)Assert.Single(deploy.MTable.Select())["IsDesigning"]);
            }
        }

        [Fact]
        public void TheAssembliesDeployOneCompilesTheAssemblyAndKeepsItsImageForItsDownload()
        {
            // The download images are deleted first, so any image found afterwards was written by
            // this deploy.
            string images = Path.Combine(Server.InstallPath, "Cache", "DownLoadApp");
            if (Directory.Exists(images)) Directory.Delete(images, true);
            using (MDEntityClient assemblies = MDEntityClient.Build("mdAssembly_Edit"))
            {
                FunctionContext e = new FunctionClientContext();
                e.Add("Assembly_ID", ParamDirection.Input, 9905008);
                // Runs the server function from its definition, with the assembly's ID as an input
                // parameter, without opening the entity.
                MDEntityClient.ExecuteServerFunction(assemblies.Define.Funcs["DeployOne", true], e);
                // Server-side errors are collected in the context, not thrown, so they are
                // asserted on.
                Assert.Empty(e.Errors);
            }
            // The deploy writes an image matching this name pattern into the download folder.
            Assert.NotEmpty(Directory.GetFiles(images, "MDA.Studio.Common.*.App"));
        }

        [Fact]
        public void TheDeployFormsDeployDeploysEveryDynamicAssembly()
        {
            string images = Path.Combine(Server.InstallPath, "Cache", "DownLoadApp");
            if (Directory.Exists(images)) Directory.Delete(images, true);
            FunctionContext e = new FunctionClientContext();
            // This overload names the entity and the function rather than passing a definition.
            MDEntityClient.ExecuteServerFunction("mdDeploy", "Deploy", e);
            Assert.Empty(e.Errors);
            // The app's server assembly is among the images written.
            Assert.NotEmpty(Directory.GetFiles(images, "MyApp.Server.*.App"));
        }

        [Fact]
        public void ATicketIsPassedOnToADeveloper()
        {
            using (MDEntityClient pass = MDEntityClient.Build("mdTicketProcess_Add"))
            {
                // Confirm runs on the row typed into the empty table.
                Add(pass, "mdTicketProcess", "Ticket_ID", 9916000, "ToUser_ID", 1, "Content", "Over to you");
                pass.ExecuteFunction("Confirm", new FunctionClientContext());
            }
            // Reads the saved content straight from the database behind connection 1, bypassing
            // the entity.
            using (TConnection db = ConnectionService.GetConnection(1))
                Assert.Equal("Over to you", DBHelper.ExecuteScalar(db, "select Content from mdTicketProcess where Ticket_ID = {0}", 9916000));
        }

        [Fact]
        public void ADeveloperMadeAUserTakesTheDevelopersPassword()
        {
            using (MDEntityClient developers = MDEntityClient.Build("mdUser_Edit"))
            {
                FunctionContext e = new FunctionClientContext();
                // The parameters are InputOutput, so the server function reads them and can write
                // back into them.
                e.Add("User_No", ParamDirection.InputOutput, "dev9");
                e.Add("User_Name", ParamDirection.InputOutput, "Developer");
                e.Add("Password", ParamDirection.InputOutput, "secret");
                MDEntityClient.ExecuteServerFunction(developers.Define.Funcs["InjectUser", true], e);
                Assert.Empty(e.Errors);
            }
            // Connection 10 is the database holding mymda_User and mymda_UserLogin.
            using (TConnection db = ConnectionService.GetConnection(10))
            {
                // The new user is found by the User_No given above, and the password stored for
                // that user is compared.
                object user = DBHelper.ExecuteScalar(db, "select User_ID from mymda_User where User_No = {0}", "dev9");
                Assert.Equal("secret", DBHelper.ExecuteScalar(db, "select Password from mymda_UserLogin where User_ID = {0}", user));
                // the other tests know the users of the seed only
                DBHelper.ExecuteNonQuery(db, "delete from mymda_UserLogin where User_ID = {0}", user);
                // The login row goes first, then the user row, removing the injected developer.
                DBHelper.ExecuteNonQuery(db, "delete from mymda_User where User_ID = {0}", user);
            }
        }

        [Fact]
        public void ADevelopersResponsibilityIsPickedAmongTheMessageResponders()
        {
            using (MDEntityClient developers = MDEntityClient.Build("mdUser_Edit"))
            using (MDEntityClient classes = MDEntityClient.Build("mdClass_Ref_Help"))
            {
                // A new responsibility whose Class_ID field is then looked up.
                DataRow resp = Add(developers, "mdResp", "Resp_Title", "Order messages");
                // The field's reference table equals the seek entity's main table. Opening that
                // entity with the field's reference condition therefore lists what the seek form
                // would offer.
                MDField field = developers.GetTable("mdResp").Fields["Class_ID"];
                // the classes its seek form lists
                Assert.Equal(classes.Define.MainTable.Table_ID, field.TDefine.RefTable.Table_ID);
                classes.Open(field.GetRefCondition(resp, true));
                // Every class offered has ClassType_ID 8.
                Assert.Empty(classes.MTable.Select("ClassType_ID <> 8"));
            }
        }

        [Fact]
        public void AResponsibilityTypedIntoItsNewRowIsSavedAndTheRowIsNoLongerEdited()
        {
            // Keeps WinForms from installing its synchronization context, as in the other tests
            // that build the workbench.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            using (Form main = MDA.Startup.Program.CreateWorkbench(Client).MainForm)
            {
                main.Show();
                // Opens the developers' edit form through the menu, as a user would.
                IBaseMDForm form = MenuForms.Show("mdUser.Edit");
                // The grid view that shows the mdResp rows.
                var view = (DevExpress.XtraGrid.Views.Grid.GridView)((MDGridControl)form.EditWrappers["RespGrid", true].EditItem).MainView;
                // Add, then the title typed into the new row's cell and Save, without leaving the cell
                form.Entity.GetTable("mdResp").DefaultSource.AddNew(true);
                view.FocusedColumn = view.Columns.ColumnByFieldName("Resp_Title");
                view.ShowEditor();
                view.ActiveEditor.EditValue = "Deploy messages";
                // IsModified is set after the value, so the editor's value counts as typed and is
                // not treated as untouched.
                view.ActiveEditor.IsModified = true;
                // Saves while the cell editor is still open.
                Assert.True(form.Entity.ApplyUpdate(true));
                // Saving closed the editor and posted the row, so nothing is left in edit.
                Assert.Null(view.ActiveEditor);
                Assert.False(view.FocusedRowModified);
                using (TConnection db = ConnectionService.GetConnection(1))
                    Assert.Equal(1, TConvert.ToInt(DBHelper.ExecuteScalar(db, "select count(*) from mdResp where Resp_Title = {0}", "Deploy messages")));
            }
        }

        [Fact]
        public void TheClientCachesListAndRemoveThePublicEntriesToo()
        {
            // Adds an entry to the public cache (first argument true) with the NoStorage option.
            // It must appear in the list and be removed with it.
            MemCacheService.Add(true, "ToolsTests", "a public value", 60, MemCacheItemOption.NoStorage);
            using (MDEntityClient caches = MDEntityClient.Build("mdCacheManage_Client"))
            {
                // GetCacheInfo fills the main table with one row per cache entry.
                caches.ExecuteFunction("GetCacheInfo", new FunctionClientContext());
                DataRow row = caches.MTable.Select("CacheName = 'ToolsTests'")[0];
                // RemoveSelected acts on the current row, so the position is moved to the test's
                // entry.
                caches.MTable.DefaultSource.Position = caches.MTable.Rows.IndexOf(row);
                caches.ExecuteFunction("RemoveSelected", new FunctionClientContext());
            }
            // The entry is gone from the public cache itself, not only from the list.
            Assert.Null(MemCacheService.GetObject(true, "ToolsTests"));
        }

        [Fact]
        public void AControlTypeKeepsTheControlsItContains()
        {
            using (MDEntityClient types = MDEntityClient.Build("mdControlType_Edit"))
            {
                types.Open(new TWhereInfo("ControlType_ID", TWhereOperator.Equal, 14702));
                TBindSource rules = types.GetTable("ContainRule").DefaultSource;
                ((DataRowView)rules.AddNew(true)).Row["SubControlType_ID"] = 2910022;
                // EndEdit commits the new rule row, so ApplyUpdate saves it.
                rules.EndEdit();
                Assert.True(types.ApplyUpdate(true));
            }
            using (MDEntityClient types = MDEntityClient.Build("mdControlType_Edit"))
            {
                types.Open(new TWhereInfo("ControlType_ID", TWhereOperator.Equal, 14702));
                // A second entity re-reads the type. The rule's name column is filled from the
                // referenced control type.
                Assert.Equal("TextBox", types.GetTable("ContainRule").Select("SubControlType_ID = 2910022")[0]["SubControlType_Name"]);
            }
        }

        [Fact]
        public void AControlsTypeIsPickedAmongTheTypesItsParentsContainmentRulesAllow()
        {
            // the form editor's control added under the grid of the control types' seek form
            using (MDEntityClient forms = MDEntityClient.Build("mdForm_Edit"))
            using (MDEntityClient types = MDEntityClient.Build("mdControlType_Edit_Help"))
            {
                // Form 9906176 gets a new control placed under control 9906168.
                forms.Open(new TWhereInfo("Form_ID", TWhereOperator.Equal, 9906176));
                MDTable controls = forms.GetTable("Control");
                DataRow control = ((DataRowView)controls.DefaultSource.AddNew(true)).Row;
                control["Parent_ID"] = 9906168;
                MDField field = controls.Fields["ControlType_ID"];
                // The seek entity is the one the field refers to, so its list equals what the seek
                // form shows.
                Assert.Equal(types.Define.MainTable.Table_ID, field.TDefine.RefTable.Table_ID);
                types.Open(field.GetRefCondition(control, true));
                // Under that parent, exactly types 2906016 and 2910022 are allowed, compared in ID
                // order.
                Assert.Equal(new[] { 2906016, 2910022 }, types.MTable.Select("", "ControlType_ID").Select(r => TConvert.ToInt(r["ControlType_ID"])));
                // under the layout that the form inherits from its ancestor, a grid too
                control["Parent_ID"] = 2910102;
                // The condition is rebuilt from the row, so the new parent's rules apply.
                types.Open(field.GetRefCondition(control, true));
                Assert.Single(types.MTable.Select("ControlType_ID = 14701"));
            }
        }

        [Fact]
        public void ControlsAndCommandsChangedInTheDesignerShowInTheirFormOnceTheirCacheIsRefreshed()
        {
            // the client has built the form editor and its ancestor before; a control and a command are retitled in the designer's lists
            int form = FormDefine.GetByName("mdForm.Edit", true).ID;
            // Appending + gives titles that differ from the cached ones, even if an earlier run
            // already appended one.
            string control = FormDefine.GetByID(form).SelfControls["btnCommand_Inheriting_Set"].Control_Title + "+";
            string command = FormDefine.GetByID(49).SelfCommands["FormDefine"].Command_Title + "+";
            // The titles are saved through the designer's list entities, not through the form
            // definitions.
            Retitle("mdControl_List", "Control_ID", 9915001, "Control_Title", control);
            Retitle("mdCommand_List", "Command_ID", 2910416, "Command_Title", command);
            // Each table's cache is refreshed through the cache editor's RefreshCurrentTable, with
            // one entity per table.
            foreach (string table in new[] { "mdControl", "mdCommand" })
                using (MDEntityClient caches = MDEntityClient.Build("mdTableCache_Edit"))
                {
                    caches.Open(new TWhereInfo("Table_Name", TWhereOperator.Equal, table));
                    caches.ExecuteFunction("RefreshCurrentTable", new FunctionClientContext());
                }
            // The cached form definitions now return the new titles.
            Assert.Equal(control, FormDefine.GetByID(form).SelfControls["btnCommand_Inheriting_Set"].Control_Title);
            Assert.Equal(command, FormDefine.GetByID(49).SelfCommands["FormDefine"].Command_Title);
        }

        /// <summary>Runs the step while a timer waits for the pop-up that the step opens, does what the user does in it, then clicks its OK.</summary>
        private static void AnsweringPopup(string popupName, Action<IBaseMDForm> userAction, Action step)
        {
            // The timer polls every 100 ms for the most recently opened form with the given name.
            // It acts only once that form is visible.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    IBaseMDForm popup = Application.OpenForms.OfType<IBaseMDForm>().LastOrDefault(f => f.Define != null && f.Define.Form_Name == popupName);
                    if (popup == null || !popup.AsForm.Visible) return;
                    // Stopped before acting, so the pop-up is handled once even if it stays open.
                    timer.Stop();
                    userAction(popup);
                    ((MDBarManager)popup.BarManager).Items["BtnOKMenu"].PerformClick();
                };
                timer.Start();
                // The step blocks in the pop-up's modal loop, where the timer ticks.
                step();
            }
        }

        /// <summary>Shows a pop-up modally, does what the user does in it, then clicks its OK (Cancel if OK leaves it open).</summary>
        private static bool ShownModallyClosesWithOK(IBaseMDForm popup, Action userAction)
        {
            // Returns ShowModal's result, which is true only when the OK click closed the pop-up.
            using (Timer timer = new Timer { Interval = 100 })
            {
                // Counts only the ticks while the pop-up is visible. Tick 1 acts and clicks OK. If
                // the pop-up is still open at tick 50, about five seconds later, Cancel closes it,
                // so the test fails instead of hanging.
                int ticks = 0;
                timer.Tick += (s, e) =>
                {
                    if (!popup.AsForm.Visible) return;
                    if (++ticks == 1)
                    {
                        userAction();
                        ((MDBarManager)popup.BarManager).Items["BtnOKMenu"].PerformClick();
                    }
                    else if (ticks == 50)
                        popup.AsForm.DialogResult = DialogResult.Cancel;
                };
                timer.Start();
                return popup.ShowModal();
            }
        }

        [Fact]
        public void ThePopupOfTheCommandsOfTheAncestorClosesWithOKSoTheCommandsTickedInItAreHandedBack()
        {
            // the form editor hands the ticked commands back only when the pop-up it shows modally closes with OK
            WindowsFormsSynchronizationContext.AutoInstall = false;
            using (Form main = MDA.Startup.Program.CreateWorkbench(Client).MainForm)
            {
                main.Show();
                // Builds the commands pop-up the way the form editor does, without showing it yet.
                IBaseMDForm helps = FormService.Build("mdCommand_Helps", true, true);
                // its socket's tick column, where a parent's tick ticks its children
                Assert.Equal("isSelect", helps.EditWrappers["C__4D227", true].Define.Field.Field_Name);
                // The pop-up's form is disposed once its modal loop ends.
                using (helps.AsForm)
                    Assert.True(ShownModallyClosesWithOK(helps, () => { }));
            }
        }

        [Fact]
        public void ACommandOfTheAncestorUntickedInItsPopupIsDeletedFromTheFormBySaving()
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            using (TConnection db = ConnectionService.GetConnection(1))
            using (Form main = MDA.Startup.Program.CreateWorkbench(Client).MainForm)
            {
                main.Show();
                // The form editor opened from its menu, with its entity loaded below.
                IBaseMDForm form = MenuForms.Show("mdForm.Edit");
                // a form over ChildFormBase, with its own Copy saved
                form.Entity.Open(new TWhereInfo("Form_ID", TWhereOperator.Equal, 9906137));
                // A Copy command is added and saved, so there is a stored command for the pop-up
                // to untick.
                TBindSource commands = form.Entity.GetTable("Command").DefaultSource;
                DataRow copy = ((DataRowView)commands.AddNew(true)).Row;
                copy["Command_Name"] = "RecordCopy";
                copy["Command_Title"] = "Copy";
                copy["CommandType_ID"] = 2900022;
                commands.EndEdit();
                Assert.True(form.Entity.ApplyUpdate(true));
                // The pop-up opened by Command_Inheriting_Set unticks RecordCopy, then closes with
                // OK.
                AnsweringPopup("mdCommand_Helps", helps => helps.Entity.MTable.Select("Command_Name = 'RecordCopy'")[0]["isSelect"] = false,
                    () => form.Entity.ExecuteFunction("Command_Inheriting_Set", new FunctionClientContext()));
                // Saving the form removes the unticked command.
                Assert.True(form.Entity.ApplyUpdate(true));
                // No RecordCopy row is left for the form in the database.
                Assert.Equal(0, TConvert.ToInt(DBHelper.ExecuteScalar(db, "select count(*) from mdCommand where Form_ID = {0} and Command_Name = {1}", 9906137, "RecordCopy")));
            }
        }

        [Fact]
        public void ACommandOfTheAncestorTickedInItsPopupWhoseMenuTheFormLacksIsAddedAtTheTopLevel()
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            using (Form main = MDA.Startup.Program.CreateWorkbench(Client).MainForm)
            {
                main.Show();
                IBaseMDForm form = MenuForms.Show("mdForm.Edit");
                form.Entity.Open(new TWhereInfo("Form_ID", TWhereOperator.Equal, 9906137)); // a form over ChildFormBase, with no RecordMenu
                // Ticking RecordCopy asks the editor to add a command whose usual parent menu this
                // form lacks.
                AnsweringPopup("mdCommand_Helps", helps => helps.Entity.MTable.Select("Command_Name = 'RecordCopy'")[0]["isSelect"] = true,
                    () => form.Entity.ExecuteFunction("Command_Inheriting_Set", new FunctionClientContext()));
                // A Parent_ID of 0 means the command sits at the top level.
                Assert.Equal(0, TConvert.ToInt(form.Entity.GetTable("Command").Select("Command_Name = 'RecordCopy'")[0]["Parent_ID"]));
            }
        }

        [Fact]
        public void AFunctionTickedForATopLevelButtonIsAddedAtTheTopLevel()
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            using (Form main = MDA.Startup.Program.CreateWorkbench(Client).MainForm)
            {
                main.Show();
                IBaseMDForm form = MenuForms.Show("mdForm.Edit");
                form.Entity.Open(new TWhereInfo("Form_ID", TWhereOperator.Equal, 9906137));
                MDTable commands = form.Entity.GetTable("Command");
                // A new top-level button (Parent_ID 0) for the function pop-up to fill in.
                DataRow button = ((DataRowView)commands.DefaultSource.AddNew(true)).Row;
                button["Command_Name"] = "btnTop";
                button["CommandType_ID"] = 9905061;
                button["Parent_ID"] = 0;
                commands.DefaultSource.EndEdit();
                // Command_ItemSet opens the function pop-up, where the function named Use is
                // ticked.
                AnsweringPopup("mdFunction_Helps", helps => helps.Entity.MTable.Select("Function_Name = 'Use'")[0]["isSelect"] = true,
                    () => form.Entity.ExecuteFunction("Command_ItemSet", new FunctionClientContext()));
                // Exactly one command was added for the ticked function, and it is at the top
                // level.
                Assert.Equal(0, TConvert.ToInt(Assert.Single(commands.Select("Function_ID = 9907149"))["Parent_ID"]));
                // The added rows are discarded, so nothing is saved to the shared model.
                form.Entity.CancelUpdate();
            }
        }

        [Fact]
        public void ThePopupOfTheFieldsOfAContainerHandsTheFieldsTickedInItBackByItsOKWithoutAskingToSaveThem()
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            using (Form main = MDA.Startup.Program.CreateWorkbench(Client).MainForm)
            {
                main.Show();
                // as the form editor's Fields of the container (Control_ItemSet) opens it: the fields of the container's table
                IBaseMDForm helps = FormService.Build("mdField_Helps", true, true);
                // Loads only the fields of the container's table, as Control_ItemSet does, by
                // setting the query and re-querying.
                TWhereInfo where = new TWhereInfo();
                where.AddField("Table_ID", TWhereOperator.Equal, 77564);
                helps.Entity.MTable.QryInfo = where;
                helps.Entity.MTable.ReQuery();
                DataRow field = helps.Entity.MTable.Select("Field_Name = 'Control_Name'")[0];
                // Starts true, so the assertion fails if FormClosing never runs.
                bool asks = true;
                helps.AsForm.FormClosing += (s, e) =>
                {
                    // the form asks to save what its entity still needs to apply when it closes
                    asks = helps.Entity.NeedApplyUpdate();
                    // Accepting the changes stops the form from prompting in the test when it
                    // would have asked.
                    if (asks) helps.Entity.AcceptChanges();
                };
                using (helps.AsForm)
                    Assert.True(ShownModallyClosesWithOK(helps, () => field["isSelect"] = true));
                // The OK already left nothing to apply by the time the form closed.
                Assert.False(asks);
                // The tick made in the pop-up is still on the row it hands back.
                Assert.True(TConvert.ToBoolean(field["isSelect"]));
            }
        }

        [Fact]
        public void AFormsDataExportStartsWithTheDataOfAllItsRows()
        {
            // as a form's Data > Export loads the exporter over the form's entity
            using (MDEntityClient developers = MDEntityClient.Build("mdUser_Edit"))
            using (MDEntityClient exporter = MDEntityClient.Build("mdDataExporter"))
            {
                FunctionClientContext context = new FunctionClientContext();
                // The exporter receives the form's entity as the ExportEntity parameter.
                context.Add("ExportEntity", ParamDirection.In, developers);
                exporter.ExecuteFunction("LoadEntity", context);
                // LoadEntity leaves a single condition row holding the export options.
                DataRow cond = Assert.Single(exporter.GetTable("Cond").Select());
                Assert.Equal(DataExportOption.ExportStructureAndData, (DataExportOption)TConvert.ToInt(cond["DataExportOption"]));
                Assert.Equal(ExportRecordRange.DataSource, (ExportRecordRange)TConvert.ToInt(cond["ExportRecRange"]));
                // the condition boxes show the titles of the items
                Assert.Equal("All the rows", exporter.GetTable("Cond").Fields["ExportRecRange"].AsText(cond));
            }
        }

        [Fact]
        public void APermissionAddedToThePermissionsTreeIsSavedAmongThePermissionsOfTheRoles()
        {
            int id;
            using (MDEntityClient permissions = MDEntityClient.Build("mdPermission"))
            {
                Assert.True(permissions.Open());
                // The Permission table carries the client tree plugin that builds the permission
                // tree.
                Assert.NotNull(permissions.GetTable("Permission").AsType(typeof(Welroren.MDA.PlugIn.ClientTreePlugin), false));
                DataRow row = permissions.MTable.NewRow(true);
                // GetNextID supplies a new key, kept in id to find the row later.
                row["Permission_ID"] = id = permissions.GetNextID();
                row["Parent_ID"] = 0;
                // A Parent_ID of 0 places the new permission at the root of the tree.
                row["Permission_Name"] = row["Permission_Title"] = "Designer";
                permissions.MTable.Rows.Add(row);
                Assert.True(permissions.ApplyUpdate(true));
            }
            using (MDEntityClient roles = MDEntityClient.Build("mymda_RolePermission_Edit"))
            {
                Assert.True(roles.Open());
                // The roles' permission list shows the new permission under its title.
                Assert.Equal("Designer", roles.GetTable("PermissionList").Select("Permission_ID = " + id)[0]["Permission_Title"]);
            }
        }

        [Fact]
        public void ThePermissionsImportedFromAPathTickedInItsPopupAreSavedWithTheFunctionsTheyGuard()
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            using (TConnection db = ConnectionService.GetConnection(1))
            using (Form main = MDA.Startup.Program.CreateWorkbench(Client).MainForm)
            {
                main.Show();
                // The permission editor opened from its menu, as a user would.
                IBaseMDForm form = MenuForms.Show("mdPermission.Edit");
                // a root path of this app (the tree shows its roots first) holding the saved records' entity (Use, Save the record, Initialise)
                DBHelper.ExecuteNonQuery(db, "insert into mdPath (Path_ID, Parent_ID, TopParent_ID, App_ID, Path_Name, Path_Title) values ({0}, 0, {0}, {1}, {2}, {2})",
                    9930030, AppEnv.Current.App_ID, "Saving");
                // Moves entity 329331 into the new path, so importing that path brings in the
                // entity's functions.
                DBHelper.ExecuteNonQuery(db, "update mdEntity set Path_ID = {0} where Entity_ID = {1}", 9930030, 329331);
                // Captured inside the pop-up handler, so the pop-up can be disposed once the
                // import returns.
                IBaseMDForm paths = null;
                AnsweringPopup("mdPath_TreeHelps", popup =>
                {
                    paths = popup;
                    // the path ticked in the tree's tick column, then OK at once (its cell still open)
                    MDTreeList tree = (MDTreeList)paths.EditWrappers["PathTree", true].EditItem;
                    // Focuses the new path's node and its IsSelect cell, opens the editor and sets
                    // it as if typed, then OK runs with the cell still open.
                    tree.FocusedNode = tree.FindNodeByKeyID(9930030);
                    tree.FocusedColumn = tree.Columns.ColumnByFieldName("IsSelect");
                    tree.ShowEditor();
                    tree.ActiveEditor.IsModified = true;
                    tree.ActiveEditor.EditValue = true;
                }, () => form.Entity.ExecuteFunction("PermissionImportByFunction", new FunctionClientContext()));
                // Puts the entity back into path 9910003 and deletes the test path.
                DBHelper.ExecuteNonQuery(db, "update mdEntity set Path_ID = {0} where Entity_ID = {1}", 9910003, 329331);
                DBHelper.ExecuteNonQuery(db, "delete from mdPath where Path_ID = {0}", 9930030);
                // The pop-up is disposed after it closes.
                paths.AsForm.Dispose();
                // The last row named Saving is the one this import added.
                DataRow path = form.Entity.MTable.Select("Permission_Name = 'Saving'").Last();
                Assert.True(form.Entity.ApplyUpdate(true));
                // the function's row in the grid of the permission's functions shows its name and title
                Assert.Equal("Save the record", form.Entity.GetTable("Select").Rows.Find(9907150)["Function_Title"]);
                // The guarded function now records a permission whose parent is the imported
                // path's permission.
                object guard = DBHelper.ExecuteScalar(db, "select Permission_ID from mdFunction where Function_ID = {0}", 9907150);
                using (TConnection users = ConnectionService.GetConnection(10))
                    Assert.Equal(path["Permission_ID"], DBHelper.ExecuteScalar(users, "select Parent_ID from mymda_Permission where Permission_ID = {0}", guard));
            }
        }

        /// <summary>
        /// Opens the one row with the given ID, sets its title and saves with the merge of returned
        /// rows.
        /// </summary>
        private static void Retitle(string entityName, string idField, int id, string titleField, string title)
        {
            using (MDEntityClient entity = MDEntityClient.Build(entityName))
            {
                entity.Open(new TWhereInfo(idField, TWhereOperator.Equal, id));
                entity.MTable.Rows[0][titleField] = title;
                Assert.True(entity.ApplyUpdate(true));
            }
        }

        /// <summary>The culture field of the menus' titles, after the translation's Import the fields.</summary>
        private static int ImportMenuTitles()
        {
            // ImportField runs on the server and is expected to report no errors.
            FunctionContext e = new FunctionClientContext();
            MDEntityClient.ExecuteServerFunction("mdCultureTranslate", "ImportField", e);
            Assert.Empty(e.Errors);
            using (TConnection db = ConnectionService.GetConnection(1))
            {
                // the cultures of these tests start without values (a run before keeps its own)
                DBHelper.ExecuteNonQuery(db, "delete from mdCultureValue where Culture_ID between {0} and {1}", 9922901, 9922903);
                // Returns the ID of the culture field for mdMenu.Menu_Title.
                return TConvert.ToInt(DBHelper.ExecuteScalar(db, "select CultureField_ID from mdCultureField where Table_Name = {0} and Field_Name = {1}", "mdMenu", "Menu_Title"));
            }
        }

        /// <summary>A culture's values of a culture field saved or loaded through the OK of its box.</summary>
        private static void RunBox(string box, int culture, int field)
        {
            // The box's Confirm either saves or loads, depending on the box name. It acts on the
            // single row naming the culture and the field.
            using (MDEntityClient values = MDEntityClient.Build(box))
            {
                Add(values, "mdCultureField_Value", "Culture_ID", culture, "CultureField_ID", field);
                values.ExecuteFunction("Confirm", new FunctionClientContext());
            }
        }

        /// <summary>
        /// Returns null when the culture has no value for that record.
        /// </summary>
        private static object CultureValue(int culture, int field, int record)
        {
            using (TConnection db = ConnectionService.GetConnection(1))
                return DBHelper.ExecuteScalar(db, "select Value from mdCultureValue where Culture_ID = {0} and CultureField_ID = {1} and Rec_ID = {2}", culture, field, record);
        }

        [Fact]
        public void TheTranslationImportsEachTitleFieldOfTheModelOnce()
        {
            // Importing twice must still leave a single culture field for the menu title.
            ImportMenuTitles();
            ImportMenuTitles();
            using (TConnection db = ConnectionService.GetConnection(1))
                Assert.Equal(1, TConvert.ToInt(DBHelper.ExecuteScalar(db, "select count(*) from mdCultureField where Table_Name = {0} and Field_Name = {1}", "mdMenu", "Menu_Title")));
        }

        [Fact]
        public void SavingTheValuesOfACultureKeepsTheTitlesOfTheModelAndTheValuesTypedIntoTheTranslation()
        {
            int field = ImportMenuTitles();
            RunBox("mdCultureField_SaveValue", 9922901, field);
            // Saving copies the model's current menu title into the culture's value.
            Assert.Equal("Translation", CultureValue(9922901, field, 9905754));
            using (MDEntityClient translate = MDEntityClient.Build("mdCultureTranslate"))
            {
                translate.Open(new TWhereInfo("CultureField_ID", TWhereOperator.Equal, field));
                translate.GetTable("mdCultureValue").Select("Culture_ID = 9922901 and Rec_ID = 9905754")[0]["Value"] = "Uebersetzung";
                // Types a different value for the same record through the translation entity.
                Assert.True(translate.ApplyUpdate(true));
            }
            // Saving again keeps the typed value rather than overwriting it with the model's
            // title.
            RunBox("mdCultureField_SaveValue", 9922901, field);
            Assert.Equal("Uebersetzung", CultureValue(9922901, field, 9905754));
        }

        [Fact]
        public void LoadingTheValuesOfACultureWritesThemIntoTheModel()
        {
            int field = ImportMenuTitles();
            // Both cultures get the model's current titles, then one of them is changed in the
            // database.
            RunBox("mdCultureField_SaveValue", 9922902, field);
            RunBox("mdCultureField_SaveValue", 9922903, field);
            using (TConnection db = ConnectionService.GetConnection(1))
            {
                DBHelper.ExecuteNonQuery(db, "update mdCultureValue set Value = {0} where Culture_ID = {1} and Rec_ID = {2}", "Traduction", 9922903, 9905754);
                // Loading that culture writes its value into mdMenu.
                RunBox("mdCultureField_LoadValue", 9922903, field);
                Assert.Equal("Traduction", DBHelper.ExecuteScalar(db, "select Menu_Title from mdMenu where Menu_ID = {0}", 9905754));
                // Loading the other culture writes the old title back, which restores the model
                // for the other tests.
                RunBox("mdCultureField_LoadValue", 9922902, field);
                Assert.Equal("Translation", DBHelper.ExecuteScalar(db, "select Menu_Title from mdMenu where Menu_ID = {0}", 9905754));
            }
        }
    }
}
