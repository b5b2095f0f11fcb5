/*
 * Works on the designer's model as an admin client over the test server. Each test builds a
 * designer entity by name, adds or edits rows in its tables, saves them with ApplyUpdate and runs
 * the entity's functions. A function runs either whole through Funcs or only its server part
 * through RunOnServer. The helpers build on one another: AddPath and AddTable create fresh rows
 * under time-based names, AddEntity and AddFunction build on those, and FieldOf reads a field's ID
 * back. Model definitions are cached, so Stale or a Provider.Refresh must come after a save and
 * before the definition is read again. Form tests run inside InWorkbench, and a timer answers any
 * modal box.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using MDA.Tests.Server;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Designer
{
    /// <summary>
    /// The designer's jobs on the model (Welroren.MDA.Tools) through its entities over the test server: the client builds
    /// each designer entity, the library's sockets attach, rows are saved and the server functions of the designer run.
    /// </summary>
    [Collection("Server")]
    public class ModelDesignerTests : IDisposable
    {
        /// <summary>
        /// One admin login per test instance. xUnit builds the class anew for each test, so every
        /// test gets its own client, which Dispose releases.
        /// </summary>
        private readonly AppEnvClient client;

        public ModelDesignerTests(ServerFixture server)
        {
            client = server.LoginAdmin();
        }

        public void Dispose()
        {
            client.Dispose();
        }

        private static string NewName(string prefix)
        {
            // Keeps the last eight digits of the clock ticks. For example, ticks of
            // 638400000012345678 give "DsgAdd12345678", which keeps the names short and makes them
            // differ from run to run.
            return prefix + DateTime.Now.Ticks % 100000000;
        }

        /// <summary>A new row of the entity's table through its binding source, with the values given.</summary>
        private static DataRow Add(MDTable table, params object[] namesAndValues)
        {
            // A closed table is first opened empty so its binding source has a table to add to. A
            // table that is already open keeps its loaded rows and gets one more.
            if (!table.Active)
                table.OpenEmpty();
            // The row goes through the binding source, and the values are set between AddNew and
            // EndEdit. namesAndValues alternates column name and value, so ("Table_Name", "X",
            // "DB_ID", 11) sets two columns. An array of odd length throws when it reads past its
            // end.
            table.DefaultSource.AddNew(true);
            DataRow row = table.DefaultSource.Row;
            for (int i = 0; i < namesAndValues.Length; i += 2)
                row[(string)namesAndValues[i]] = namesAndValues[i + 1];
            // EndEdit commits the row. ANewTableWithoutItsNameIsRefused relies on a refusal of the
            // row coming out of Add as an exception.
            table.DefaultSource.EndEdit(true);
            return row;
        }

        private static DataRow AddDetail(MDTable table, DataRow master, params object[] namesAndValues)
        {
            // NewRow with the master ties the detail row to its master row before its values are
            // set. Unlike Add, this helper puts the row straight into Rows rather than going
            // through DefaultSource.
            DataRow row = table.NewRow(true, master);
            for (int i = 0; i < namesAndValues.Length; i += 2)
                row[(string)namesAndValues[i]] = namesAndValues[i + 1];
            table.Rows.Add(row);
            return row;
        }

        /// <summary>Runs the server side of a function of the entity with the values of the row, as its client part sends them.</summary>
        private static FunctionContext RunOnServer(MDEntityClient entity, string function, params object[] namesAndValues)
        {
            // Each pair becomes an InputOutput parameter, so a value that the server writes back
            // is read from the returned context. The form test reads the new Form_ID this way.
            FunctionContext e = new FunctionClientContext();
            for (int i = 0; i < namesAndValues.Length; i += 2)
                e.Add((string)namesAndValues[i], ParamDirection.InputOutput, namesAndValues[i + 1]);
            // The function is looked up in the entity's definition and only its server part runs;
            // no client code of the function is involved.
            MDEntityClient.ExecuteServerFunction(entity.Define.Funcs[function, true], e);
            // Any error the server collects fails the test, with the contents of all errors joined
            // by newlines as the message.
            Assert.True(e.Errors.Count == 0, string.Join("\n", e.Errors.Select(x => x.Content)));
            return e;
        }

        private static DataRow Single(MDEntityClient entity, string field, object value)
        {
            entity.Open(new TWhereInfo(field, TWhereOperator.Equal, value));
            // The entity is opened filtered on one field. Assert.Single returns the only main row
            // and fails on zero rows or on several.
            return Assert.Single(entity.MTable.Rows.Cast<DataRow>());
        }

        /// <summary>A table of the session's app with an id key, a name and a timestamp, added through the designer's add dialog (its OK
        /// on the client, with the box's socket, or its server part alone).</summary>
        private static int AddTable(string name, bool byTheBox = false)
        {
            using (MDEntityClient add = MDEntityClient.Build("mdTable_Add"))
            {
                // The three fields below have the names ID, Name and Timestamp, and the first is
                // flagged as the key. Other tests rely on these names through FieldOf and the
                // duplicate check, and on the count of three.
                DataRow table = Add(add.MTable, "Table_Name", name, "Table_Title", name, "DB_ID", 11);
                MDTable fields = add.GetTable("Field");
                AddDetail(fields, table, "Field_No", 1, "Field_Name", "ID", "Field_Title", "ID", "Atom_ID", 17, "IsKeyFlag", true);
                AddDetail(fields, table, "Field_No", 2, "Field_Name", "Name", "Field_Title", "Name", "Atom_ID", 18);
                AddDetail(fields, table, "Field_No", 3, "Field_Name", "Timestamp", "Field_Title", "Timestamp", "Atom_ID", 263);
                // The row is saved before Confirm runs, because Confirm is given the Table_ID that
                // is read back from the saved row.
                Assert.True(add.ApplyUpdate(true));
                int id = (int)add.MTable.Rows[0]["Table_ID"];
                // By default only the server part of Confirm runs. With byTheBox, the box form is
                // built over this same entity, and the whole Confirm runs while the box is shown.
                if (!byTheBox)
                    RunOnServer(add, "Confirm", "Table_ID", id);
                else
                    using (IBaseMDForm box = FormService.Build(FormDefine.GetByName("mdTable.Add", true), false, add))
                    using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
                    {
                        // the box shows modally: its OK, then it is closed
                        bool confirmed = false;
                        // The tick fires inside the modal loop of FormService.Show, which returns
                        // only after the box has closed. Stopping the timer first keeps Confirm
                        // from running a second time on a later tick.
                        timer.Tick += (s, e) =>
                        {
                            timer.Stop();
                            confirmed = add.Funcs["Confirm", true].Execute(add, new FunctionClientContext());
                            box.AsForm.Close();
                        };
                        timer.Start();
                        FormService.Show(box);
                        // confirmed is set in the tick before Close, so it is read here only after
                        // Show has returned.
                        Assert.True(confirmed);
                    }
                return id;
            }
        }

        private static void Stale(params string[] tables)
        {
            // Marks the named model tables stale in the cache, so the next read of a definition
            // fetches them again.
            DBCacheService.SetStale(tables);
        }

        [Fact]
        public void TheTableListShowsTheTablesOfTheSessionsAppWithTheirFieldsAndEntities()
        {
            using (MDEntityClient list = MDEntityClient.Build("mdTable_List"))
            {
                // Table 10000271 is expected with 4 fields and 1 entity, counts that the list
                // computes. Convert.ToInt32 reads the count columns whatever numeric type they
                // arrive in.
                DataRow bills = Single(list, "Table_ID", 10000271);
                Assert.Equal(4, Convert.ToInt32(bills["Fields"]));
                Assert.Equal(1, Convert.ToInt32(bills["Entitys"]));
                // The Path table must carry the client tree plugin, which the tree tests drive
                // through the PathTree editor.
                Assert.NotNull(list.GetTable("Path").AsType(typeof(ClientTreePlugin), false));
                // Opening on 149064 must give no rows, so the list leaves that table out.
                list.Open(new TWhereInfo("Table_ID", TWhereOperator.Equal, 149064));
                Assert.Empty(list.MTable.Rows);
            }
        }

        private static int AddPath(string name)
        {
            using (MDEntityClient edit = MDEntityClient.Build("mdPath_Edit"))
            {
                // Short_Name takes the name as well. Path_ID is read from the row after the save.
                DataRow row = Add(edit.MTable, "Path_Name", name, "Path_Title", name, "Short_Name", name);
                Assert.True(edit.ApplyUpdate(true));
                return (int)row["Path_ID"];
            }
        }

        /// <summary>Runs a step with the workbench of the client (logged in: run time) open, as the launcher opens it.</summary>
        private void InWorkbench(Action step)
        {
            // As the launcher does, automatic installation of the synchronization context is
            // switched off before the workbench is created. The step runs with the main form
            // shown, and the using block disposes the form even when the step throws.
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
            using (System.Windows.Forms.Form main = MDA.Startup.Program.CreateWorkbench(client).MainForm)
            {
                main.Show();
                step();
            }
        }

        [Fact]
        public void TheTablesGridOfTheTableListFollowsThePathChosenInItsTree()
        {
            string name = NewName("DsgTpt");
            // Two paths and a table are created, and the table is then moved under the first path,
            // so only the first path's node should show it.
            int first = AddPath(name + "A"), second = AddPath(name + "B"), table = AddTable(name);
            using (MDEntityClient edit = MDEntityClient.Build("mdTable_Edit"))
            {
                Single(edit, "Table_ID", table)["Path_ID"] = first;
                Assert.True(edit.ApplyUpdate(true));
            }
            InWorkbench(() =>
            {
                IBaseMDForm list = FormService.Create(FormDefine.GetByName("mdTable.List", true));
                using (list.AsForm)
                {
                    Assert.True(list.Entity.Open());
                    list.AsForm.Show();
                    // Maximizing and then calling DoEvents lets the message loop process the
                    // showing and resizing before the tree is used.
                    list.AsForm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                    System.Windows.Forms.Application.DoEvents();
                    MDTreeList paths = (MDTreeList)list.EditWrappers["PathTree", true].EditItem;
                    TBindSource tables = list.Entity.GetTable("Table").DefaultSource;
                    // The tables' source is read right after the focused node changes, with no
                    // DoEvents in between, so the grid must refilter as soon as the focus changes.
                    paths.FocusedNode = paths.FindNodeByKeyID(first);
                    Assert.Contains(tables.Cast<DataRowView>(), r => (int)r["Table_ID"] == table);
                    paths.FocusedNode = paths.FindNodeByKeyID(second);
                    Assert.DoesNotContain(tables.Cast<DataRowView>(), r => (int)r["Table_ID"] == table);
                }
            });
        }

        [Theory]
        [InlineData("mdTable.List", "Table_Edit")]
        [InlineData("mdTable.List", "Duplicate")]
        [InlineData("mdTable.Edit", "Field_Controls")]
        [InlineData("mdEntity.List", "Table_Edit")]
        [InlineData("mdForm.List", "Form_Edit")]
        public void AFunctionOfTheCurrentRecordDoesNothingOnAnEmptyList(string form, string function)
        {
            InWorkbench(() =>
            {
                // MenuForms.Show opens the form by name from the menu, the way a user opens it,
                // inside the shown workbench.
                IBaseMDForm list = MenuForms.Show(form);
                // an empty list: no row of the form's main table (so none of its details either)
                list.Entity.Open(new TWhereInfo(list.Entity.MTable.TDefine.IDField.Field_Name, TWhereOperator.Equal, -1));
                // The number of open forms before the click is the baseline: a function that
                // opened an editor or a box would raise it.
                int forms = System.Windows.Forms.Application.OpenForms.Count;
                ((MDBarManager)list.BarManager).Items[function].PerformClick();
                Assert.Equal(forms, System.Windows.Forms.Application.OpenForms.Count);
            });
        }

        [Fact]
        public void ANewTableWithoutItsNameIsRefused()
        {
            // Without Table_Name, Add must throw. The test compares the exact text of the message,
            // so a changed message in the model fails it.
            using (MDEntityClient add = MDEntityClient.Build("mdTable_Add"))
                Assert.Equal("Table Name不能为空", Record.Exception(() => Add(add.MTable, "Table_Title", "No name", "DB_ID", 11)).Message);
        }

        [Fact]
        public void TheNewTableBoxSavedWithNothingTypedIsRefused()
        {
            InWorkbench(() =>
            {
                // The table list's Insert opens the add box modally, and the box's row is left
                // untouched.
                IBaseMDForm list = MenuForms.Show("mdTable.List");
                Exception refused = null;
                using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    // the box opens modally with the row its opener added: saved as its OK's Yes does, then closed
                    timer.Tick += (s, e) =>
                    {
                        IBaseMDForm box = System.Windows.Forms.Application.OpenForms.OfType<IBaseMDForm>().LastOrDefault(f => f.Define != null && f.Define.Form_Name == "mdTable.Add");
                        if (box == null) return;
                        timer.Stop();
                        // The save of the empty row is recorded rather than thrown, so the tick
                        // can still close the box and let Insert return.
                        refused = Record.Exception(() => box.Entity.ApplyUpdate(true));
                        // Rejecting the refused row leaves the box's entity with no pending change
                        // when Cancel closes it.
                        box.Entity.RejectChanges();
                        box.AsForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    };
                    timer.Start();
                    list.Entity.ExecuteFunction("Insert", new FunctionClientContext());
                }
                // The null-conditional read lets a box that never opened fail as a message
                // mismatch against null.
                Assert.Equal("Table Name不能为空", refused?.Message);
            });
        }

        [Fact]
        public void ATableAddedInTheDesignerIsCreatedInItsDatabaseAndItsEntityFetchesRows()
        {
            string name = NewName("DsgAdd");
            // Only the server part of Confirm runs, so the test itself makes mdTable and mdField
            // stale before BuildByTable reads the new table's definition.
            AddTable(name);
            Stale("mdTable", "mdField");
            using (MDEntityClient entity = MDEntityClient.BuildByTable(name, false))
            {
                // The entity is opened before Add so the row is added to an open table of the new
                // entity.
                entity.Open();
                Add(entity.MTable, "ID", 1, "Name", "one");
                Assert.True(entity.ApplyUpdate(true));
            }
            // A second entity built from scratch reads the row back, which shows that the row
            // reached the new table in its database.
            using (MDEntityClient entity = MDEntityClient.BuildByTable(name, false))
                Assert.Equal("one", Single(entity, "ID", 1)["Name"]);
        }

        [Fact]
        public void ATableAddedInTheDesignerHasItsFieldsInTheSameLogin()
        {
            // the New table box's OK makes the cached model tables stale, so the new table's definition is read with its fields
            int added = 0;
            // No Stale call comes before this read, so the count of three depends only on what the
            // box's Confirm did on the client.
            InWorkbench(() => added = AddTable(NewName("DsgNew"), true));
            Assert.Equal(3, TableDefine.GetByID(added, true).Fields.Count);
            // a table's definition read before its fields reached the cache is read again when they do (Table caches: Refresh of mdField)
            int table = AddTable(NewName("DsgRfa"));
            // Only mdTable is made stale, so this read caches the table's definition before its
            // fields are refreshed. After DBCacheService.Refresh("mdField"), the next read must
            // list all three fields.
            Stale("mdTable");
            TableDefine.GetByID(table, true);
            DBCacheService.Refresh("mdField");
            Assert.Equal(3, TableDefine.GetByID(table, true).Fields.Count);
        }

        [Fact]
        public void AnEditedTableKeepsItsNewFieldAndItsStructureFollowsTheDatabase()
        {
            int id = AddTable(NewName("DsgEdit"));
            using (MDEntityClient edit = MDEntityClient.Build("mdTable_Edit"))
            {
                DataRow table = Single(edit, "Table_ID", id);
                table["Table_Title"] = "Edited";
                // The new Price field is added to the table's Field details, numbered after the
                // three fields that AddTable created.
                AddDetail(edit.GetTable("Field"), table, "Field_No", 4, "Field_Name", "Price", "Field_Title", "Price", "Atom_ID", 10900021);
                Assert.True(edit.ApplyUpdate(true));
                // Table_DiffStruct compares the definition with the database after the save. A
                // fresh entity then reads the result when it opens the record.
                RunOnServer(edit, "Table_DiffStruct", "Table_ID", id);
            }
            using (MDEntityClient edit = MDEntityClient.Build("mdTable_Edit"))
            {
                Assert.Equal("Edited", Single(edit, "Table_ID", id)["Table_Title"]);
                MDTable diff = edit.GetTable("MDTableDiffStruct");
                // Price, which is in the definition only, is expected with Diff_Code 1, and Name,
                // which is unchanged, with 0.
                Assert.Equal(1, diff.Select("Field_Name = 'Price'").Single()["Diff_Code"]);
                Assert.Equal(0, diff.Select("Field_Name = 'Name'").Single()["Diff_Code"]);
                // Table_UpdateStruct applies the difference to the database. The third entity then
                // expects 0 for every field.
                RunOnServer(edit, "Table_UpdateStruct", "Table_ID", id);
            }
            using (MDEntityClient edit = MDEntityClient.Build("mdTable_Edit"))
            {
                Single(edit, "Table_ID", id);
                Assert.All(edit.GetTable("MDTableDiffStruct").Rows.Cast<DataRow>(), r => Assert.Equal(0, r["Diff_Code"]));
            }
        }

        [Fact]
        public void ADuplicatedTableTakesTheFieldsOfItsOriginal()
        {
            string name = NewName("DsgDup");
            int id = AddTable(name);
            using (MDEntityClient dup = MDEntityClient.Build("mdTable_Dup"))
            {
                DataRow copy = Add(dup.MTable, "Table_Name", name + "_Copy", "Table_Title", "Copy", "FromTable_ID", id);
                Assert.True(dup.ApplyUpdate(true));
                // Confirm is given both the source table and the copy's saved ID. The copy is read
                // only after the model tables are made stale.
                RunOnServer(dup, "Confirm", "FromTable_ID", id, "Table_ID", copy["Table_ID"]);
            }
            Stale("mdTable", "mdField");
            TableDefine define = TableDefine.GetByName(name + "_Copy", true);
            // Assert.Equal compares the sequences in order, so the copy must list the fields in
            // the original's order, and must also take the original's DB_ID.
            Assert.Equal(new[] { "ID", "Name", "Timestamp" }, define.Fields.Cast<FieldDefine>().Select(f => f.Field_Name));
            Assert.Equal(11, define.DB_ID);
        }

        [Fact]
        public void ADuplicatedFormTakesTheControlsOfItsOriginal()
        {
            string name = NewName("DsgFdp");
            using (MDEntityClient dup = MDEntityClient.Build("mdForm_Dup"))
            {
                // The copy's row gets its Form_ID on Add and is never saved here; only the server
                // part of Confirm, which is given that ID, stores the copy.
                DataRow copy = Add(dup.MTable, "Form_Name", name, "FromForm_ID", 9908064, "Path_ID", 0);
                // Form_Title is passed as null, and the remaining parameters match the row.
                RunOnServer(dup, "Confirm", "FromForm_ID", 9908064, "Form_Name", name, "Form_Title", null, "Path_ID", 0, "Form_ID", copy["Form_ID"]);
            }
            Stale("mdForm", "mdControl");
            ControlDefine pick = FormDefine.GetByName(name, true).SelfControls.Cast<ControlDefine>().Single(c => c.Name == "Pick_ID");
            // The copied Pick_ID control must not keep the ID 9908065, so the copy gets a control
            // of its own.
            Assert.NotEqual(9908065, pick.ID);
        }

        [Fact]
        public void EnterInACellOfThePathsTreeEndsTheEditWithTheValueTyped()
        {
            string name = NewName("DsgPte");
            int path = AddPath(name);
            InWorkbench(() =>
            {
                IBaseMDForm form = FormService.Create(FormDefine.GetByName("mdPath.Edit", true));
                using (form.AsForm)
                {
                    Assert.True(form.Entity.Open());
                    form.AsForm.Show();
                    System.Windows.Forms.Application.DoEvents();
                    // The tree is the editor of the PathTree wrapper. Its node for the new path is
                    // focused, and then its Short_Name cell is opened for editing.
                    MDTreeList paths = (MDTreeList)form.EditWrappers["PathTree", true].EditItem;
                    paths.FocusedNode = paths.FindNodeByKeyID(path);
                    paths.FocusedColumn = paths.Columns["Short_Name"];
                    paths.ShowEditor();
                    // ShowEditor opens the cell editor that is read here. The text is typed into
                    // its inner MaskBox, and the key is sent to that same box.
                    System.Windows.Forms.TextBox box = ((DevExpress.XtraEditors.TextEdit)paths.ActiveEditor).MaskBox;
                    box.Text = name + "X";
                    // the key as the message loop hands it on: the dialog keys of the box and its containers first, then the box's KeyDown
                    System.Windows.Forms.Message key = System.Windows.Forms.Message.Create(box.Handle, 0x100, (IntPtr)System.Windows.Forms.Keys.Enter, IntPtr.Zero);
                    // PreProcessMessage returns true when a dialog-key handler of the box or of
                    // its containers takes Enter. Only otherwise is the message passed to the
                    // protected WndProc through reflection, as the loop would deliver it.
                    if (!box.PreProcessMessage(ref key))
                        typeof(System.Windows.Forms.Control).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(box, new object[] { key });
                    System.Windows.Forms.Application.DoEvents();
                    // The edit has ended when the tree has no active editor, and the typed text
                    // must then be in the row's Short_Name.
                    Assert.Null(paths.ActiveEditor);
                    Assert.Equal(name + "X", form.Entity.MTable.DefaultSource.Row["Short_Name"]);
                }
            });
            // the path goes again: a tree of the paths that the other tests choose in shows theirs only
            using (MDEntityClient edit = MDEntityClient.Build("mdPath_Edit"))
            {
                // The test path is deleted afterwards.
                Single(edit, "Path_ID", path).Delete();
                Assert.True(edit.ApplyUpdate(true));
            }
        }

        private static int FieldOf(int table, string name)
        {
            // Every lookup first makes mdTable and mdField stale, so a table added moments earlier
            // is read with its fields.
            Stale("mdTable", "mdField");
            return TableDefine.GetByID(table, true).Fields[name, true].Field_ID;
        }

        [Fact]
        public void ATableImplementsAnInterfaceTableThroughItsFieldsOfTheSameName()
        {
            int table = AddTable(NewName("DsgIfc")), face = AddTable(NewName("DsgFace"));
            using (MDEntityClient add = MDEntityClient.Build("mdTableInterface_Add"))
            {
                // as the table's form opens the dialog: a new interface of the table, whose table to implement the user then picks
                DataRow row = add.MTable.NewRow(true);
                row["Table_ID"] = table;
                add.MTable.OpenEmpty();
                add.MTable.Rows.Add(row);
                // FromTable_ID is set only once the row is in the table. Setting it must load 3
                // detail rows, as many as AddTable gives each table.
                row["FromTable_ID"] = face;
                Assert.Equal(3, add.DTable.Rows.Count);
                Assert.True(add.Funcs["Confirm", true].Execute(add, new FunctionClientContext()));
                // the box's editor writes its table back when the box closes: the same table is no change to save
                row["FromTable_ID"] = face;
                Assert.False(add.NeedApplyUpdate());
            }
            Stale("mdTable", "mdField", "mdTableInterface", "mdTableInterfaceField");
            TableDefine define = TableDefine.GetByID(table, true);
            // Name, asked for through the interface table face, must resolve to the implementing
            // table's own Name field.
            Assert.Equal(FieldOf(table, "Name"), define.GetFieldByInterface(TableDefine.GetByID(face, true), "Name", true).Field_ID);
        }

        [Fact]
        public void TheCacheSettingOfAModelTableIsKept()
        {
            using (MDEntityClient cache = MDEntityClient.Build("mdTableCache_Edit"))
            {
                // The keep time of table 41 is set to 60 and read back through a new entity, which
                // shows that it was saved.
                Single(cache, "Table_ID", 41)["KeepSeconds"] = 60;
                Assert.True(cache.ApplyUpdate(true));
            }
            using (MDEntityClient cache = MDEntityClient.Build("mdTableCache_Edit"))
                Assert.Equal(60, Single(cache, "Table_ID", 41)["KeepSeconds"]);
        }

        [Fact]
        public void AFieldEditedInTheFieldListKeepsItsTitle()
        {
            int table = AddTable(NewName("DsgFld")), field = FieldOf(table, "Name");
            using (MDEntityClient list = MDEntityClient.Build("mdField_List"))
            {
                Single(list, "Field_ID", field)["Field_Title"] = "Full name";
                Assert.True(list.ApplyUpdate(true));
            }
            // The fields are made stale and the table's definition is refreshed before the new
            // title is read from it.
            Stale("mdField");
            TableDefine.Provider.Refresh(table);
            Assert.Equal("Full name", TableDefine.GetByID(table, true).Fields["Name", true].Field_Title);
        }

        [Fact]
        public void TheFieldFormOpenedFromATableFormShowsTheFieldChosenThere()
        {
            int table = AddTable(NewName("DsgFed"));
            // the table form's entity, its second field chosen; the field form is built over it, as Field_Edit opens it
            MDEntityClient entity = MDEntityClient.Build("mdTable_Edit");
            entity.Open(new TWhereInfo("Table_ID", TWhereOperator.Equal, table));
            // Position 1 is the second Field row, which is Name in AddTable's order.
            // FormService.Build is handed the existing entity.
            entity.GetTable("Field").DefaultSource.Position = 1;
            InWorkbench(() =>
            {
                IBaseMDForm form = FormService.Build(FormDefine.GetByName("mdTable.Edit_Field", true), false, entity);
                using (form.AsForm)
                {
                    // The form must use the entity it was given, not build one of its own, and its
                    // Field source must still be on Name.
                    Assert.Same(entity, form.Entity);
                    Assert.Equal("Name", form.Entity.GetTable("Field").DefaultSource.Row["Field_Name"]);
                }
            });
        }

        [Fact]
        public void TheTableFormOpensTheControlsOfItsFieldAndTheFieldsReferringToIt()
        {
            InWorkbench(() =>
            {
                // the table form on MyApp's Sample1, its ID chosen
                MDEntityClient entity = MDEntityClient.Build("mdTable_Edit");
                entity.Open(new TWhereInfo("Table_ID", TWhereOperator.Equal, 3000022));
                IBaseMDForm form = FormService.Build(FormDefine.GetByName("mdTable.Edit", true), false, entity);
                using (form.AsForm)
                {
                    FormService.Show(form);
                    // Field_Controls opens a form that becomes the active workbench form. Its rows
                    // must be exactly control 10900321.
                    Assert.True(entity.Funcs["Field_Controls", true].Execute(entity));
                    using (System.Windows.Forms.Form controls = WorkbenchService.ActiveMDForm.AsForm)
                        Assert.Equal(new object[] { 10900321 }, ((IBaseMDForm)controls).Entity.MTable.Rows.Cast<DataRow>().Select(r => r["Control_ID"]));
                    // the fields that refer to the products' table
                    entity.Open(new TWhereInfo("Table_ID", TWhereOperator.Equal, 10000062));
                    Assert.True(entity.Funcs["FieldRef_Box", true].Execute(entity));
                    using (System.Windows.Forms.Form references = WorkbenchService.ActiveMDForm.AsForm)
                        Assert.Equal(new object[] { 10900113 }, ((IBaseMDForm)references).Entity.MTable.Rows.Cast<DataRow>().Select(r => r["Field_ID"]));
                }
            });
        }

        [Fact]
        public void ALookupSavedInTheBoxOfTheTableFormShowsOnTheFieldThere()
        {
            int table = AddTable(NewName("DsgLkb"));
            InWorkbench(() =>
            {
                MDEntityClient entity = MDEntityClient.Build("mdTable_Edit");
                entity.Open(new TWhereInfo("Table_ID", TWhereOperator.Equal, table));
                IBaseMDForm form = FormService.Build(FormDefine.GetByName("mdTable.Edit", true), false, entity);
                using (form.AsForm)
                {
                    FormService.Show(form);
                    // From the table form, Field_AddLookup opens the box and returns without
                    // waiting, so the box is read at once as the active form.
                    Assert.True(entity.Funcs["Field_AddLookup", true].Execute(entity));
                    object field;
                    using (System.Windows.Forms.Form box = WorkbenchService.ActiveMDForm.AsForm)
                    {
                        MDEntityClient lookup = ((IBaseMDForm)box).Entity;
                        // The box's row carries the Field_ID of the field that was current in the
                        // table form, and this ID later finds that field again.
                        field = lookup.MTable.Rows[0]["Field_ID"];
                        // The referred table is set through the field object rather than the raw
                        // row, the way an editor would set it, before Confirm runs.
                        lookup.MTable.GetField("RefTable_ID").Value = 10000062;
                        Assert.True(lookup.Funcs["Confirm", true].Execute(lookup, new FunctionClientContext()));
                    }
                    // the box opened again on the field starts from the row of the table form: the saved lookup, not the one before
                    Assert.Equal(10000062, entity.GetTable("Field").Rows.Cast<DataRow>().Single(r => r["Field_ID"].Equals(field))["RefTable_ID"]);
                }
            });
        }

        [Fact]
        public void ALookupSavedInTheBoxOfTheFieldsListShowsOnTheFieldThere()
        {
            int field = FieldOf(AddTable(NewName("DsgLkl")), "Name");
            InWorkbench(() =>
            {
                MDEntityClient entity = MDEntityClient.Build("mdField_List");
                entity.Open(new TWhereInfo("Field_ID", TWhereOperator.Equal, field));
                IBaseMDForm list = FormService.Build(FormDefine.GetByName("mdField.List", true), false, entity);
                using (list.AsForm)
                using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    FormService.Show(list);
                    // the box shows modally: its referred table typed, its OK, then it is closed
                    timer.Tick += (s, e) =>
                    {
                        IBaseMDForm box = System.Windows.Forms.Application.OpenForms.OfType<IBaseMDForm>().LastOrDefault(f => f.Define != null && f.Define.Form_Name == "mdField.LookupSet");
                        // The tick waits until the box is visible, not merely present among the
                        // open forms. In the field list the box is modal, so Execute returns only
                        // after the tick has closed it.
                        if (box == null || !box.AsForm.Visible) return;
                        timer.Stop();
                        box.Entity.MTable.GetField("RefTable_ID").Value = 10000062;
                        Assert.True(box.Entity.Funcs["Confirm", true].Execute(box.Entity, new FunctionClientContext()));
                        box.AsForm.Close();
                    };
                    timer.Start();
                    entity.Funcs["Field_AddLookup", true].Execute(entity);
                    // The list's own row must show the referred table once Execute has returned.
                    Assert.Equal(10000062, entity.MTable.Rows[0]["RefTable_ID"]);
                }
            });
        }

        [Fact]
        public void TheParentFieldOfAReferenceIsTheKeyOfTheReferredTableAndItShowsItsTitle()
        {
            using (MDEntityClient lookup = MDEntityClient.Build("mdField_LookupSet"))
            {
                // The IDs 1 and 2 only give the row its keys; nothing is saved.
                DataRow field = Add(lookup.MTable, "Field_ID", 1, "Table_ID", 2);
                MDField refTable = lookup.MTable.GetField("RefTable_ID");
                // RefTable_ID must be editable, and its referred table must be picked in the
                // mdTable.Help form.
                Assert.True(refTable.Updatable);
                Assert.Equal("mdTable.Help", refTable.TDefine.RefTable.GetSelectForm().Form_Name);
                // Setting the referred table through the field must fill in the row's RefField_ID
                // and ShowField_ID.
                refTable.Value = 10000062;
                Assert.Equal(10900131, field["RefField_ID"]);
                // ShowField_ID must be the first identifying field of the referred table.
                Assert.Equal(TableDefine.GetByID(10000062, true).GetFields(FieldSelectType.Identifying)[0].ID, field["ShowField_ID"]);
            }
        }

        [Fact]
        public void ALookupSetOnAFieldRefersItToATableAndAddsItsLookupFields()
        {
            int table = AddTable(NewName("DsgLkp"));
            int field = FieldOf(table, "Name");
            using (MDEntityClient lookup = MDEntityClient.Build("mdField_LookupSet"))
            {
                DataRow master = Add(lookup.MTable, "Field_ID", field, "Table_ID", table);
                lookup.MTable.GetField("RefTable_ID").Value = 10000062;
                // LoadDTable fills the detail table for the chosen reference. Price is then added
                // by hand as a lookup field that shows 10900134.
                Assert.True(lookup.Funcs["LoadDTable", true].Execute(lookup, new FunctionClientContext()));
                // the field of the referred table that a lookup field shows is picked in the fields' seek form
                Assert.Equal("mdField.Help", lookup.DTable.GetField("LookupField_ID").TDefine.RefTable.GetSelectForm().Form_Name);
                AddDetail(lookup.DTable, master, "Field_No", 9, "Field_Name", "Price", "Field_Title", "Price", "Atom_ID", 10900021,
                    "LookupField_ID", 10900134, "SelectFieldName", "Price");
                // Confirm saves the lookup. The table's definition is then made stale and
                // refreshed before the checks.
                Assert.True(lookup.Funcs["Confirm", true].Execute(lookup, new FunctionClientContext()));
            }
            Stale("mdTable", "mdField");
            TableDefine.Provider.Refresh(table);
            TableDefine define = TableDefine.GetByID(table, true);
            Assert.Equal(10000062, define.Fields["Name", true].RefTable_ID);
            // Name must now refer to 10000062, and the lookup field Price must be a child of Name
            // through Parent_ID.
            Assert.Equal(field, define.Fields["Price", true].Parent_ID);
        }

        /// <summary>An entity of the session's app over a new table, added through the designer's add dialog as a table's form opens it.</summary>
        private static int AddEntity(string name, int table)
        {
            using (MDEntityClient add = MDEntityClient.Build("mdEntity_Add"))
            {
                // The row is created before OpenEmpty and added after it, and only then is
                // Table_ID set.
                DataRow row = add.MTable.NewRow(true);
                add.MTable.OpenEmpty();
                add.MTable.Rows.Add(row);
                row["Table_ID"] = table;
                Assert.True(add.ApplyUpdate(true));
                // The saved Entity_ID and the table are then given to the server part of Confirm,
                // which works on the saved row.
                int id = (int)add.MTable.Rows[0]["Entity_ID"];
                RunOnServer(add, "Confirm", "Entity_ID", id, "Table_ID", table);
                return id;
            }
        }

        [Fact]
        public void ATableAddedInTheDesignerOpensAsAFormOfItsEntityWhoseRowsAreSaved()
        {
            string name = NewName("DsgFrm");
            int table = AddTable(name), entity = AddEntity(name, table);
            // the entity's Create form: the new-form box's OK adds a child form of the entity
            int form;
            using (MDEntityClient add = MDEntityClient.Build("mdForm_Add"))
            {
                DataRow box = Add(add.MTable, "Entity_ID", entity, "Form_Name", name);
                // Form_ID comes back through the context as an InputOutput parameter and is read
                // with AsInt.
                form = RunOnServer(add, "Confirm", "Entity_ID", entity, "Form_Name", name, "Form_Title", name, "Path_ID", 0, "Ancestor_ID", 51, "OpenStyle_Code", 1, "Form_ID", box["Form_ID"])["Form_ID"].AsInt;
                // the form editor opens after OK on the box's Form_ID (mdForm_Add's Confirm: <Form_ID> = @Form_ID of the box's row)
                Assert.Equal(form, box["Form_ID"]);
            }
            // The entity and table caches are made stale so that MainETable is read from the
            // entity's confirmed definition.
            Stale("mdEntity", "mdETable", "mdTable", "mdField");
            int etable = EntityDefine.GetByID(entity, true).MainETable.ID;
            // its grid in the form's controls, then a column for each field (as the fields' help adds them under the grid)
            int grid;
            using (MDEntityClient edit = MDEntityClient.Build("mdForm_Edit"))
            {
                // The grid control is saved first so it has an ID. The columns under it are then
                // added through a second entity.
                AddDetail(edit.GetTable("Control"), Single(edit, "Form_ID", form), "Parent_ID", 2910101, "Control_No", 1, "Control_Name", "Grid", "ControlType_ID", 14701, "ETable_ID", etable);
                Assert.True(edit.ApplyUpdate(true));
            }
            using (MDEntityClient edit = MDEntityClient.Build("mdForm_Edit"))
            {
                DataRow row = Single(edit, "Form_ID", form);
                MDTable controls = edit.GetTable("Control");
                // The grid is taken as the first Control row of the new form.
                grid = (int)controls.Rows[0]["Control_ID"];
                // Each column is a control under the grid, tied to the main ETable and to one
                // field, with its ID read through FieldOf.
                AddDetail(controls, row, "Parent_ID", grid, "Control_No", 1, "ControlType_ID", 2910022, "ETable_ID", etable, "Field_ID", FieldOf(table, "ID"));
                AddDetail(controls, row, "Parent_ID", grid, "Control_No", 2, "ControlType_ID", 2910022, "ETable_ID", etable, "Field_ID", FieldOf(table, "Name"));
                Assert.True(edit.ApplyUpdate(true));
            }
            // The form and control caches are made stale and the form's definition is refreshed,
            // so the opened form has its grid and columns.
            Stale("mdForm", "mdControl");
            FormDefine.Provider.Refresh(form);
            InWorkbench(() =>
            {
                IBaseMDForm opened = FormService.Create(FormDefine.GetByName(name, true));
                using (opened.AsForm)
                {
                    opened.AsForm.Show();
                    // The grid must show exactly the two columns that were added, one for ID and
                    // one for Name.
                    Assert.Equal(2, ((MDGridControl)opened.EditWrappers["Grid", true].EditItem).MainView.Columns.Count);
                    Add(opened.Entity.MTable, "ID", 1, "Name", "typed");
                    Assert.True(opened.Entity.ApplyUpdate(true));
                }
            });
            // An entity built by the same name reads the row back, which shows that the form's
            // save reached the table.
            using (MDEntityClient built = MDEntityClient.Build(name))
                Assert.Equal("typed", Single(built, "ID", 1)["Name"]);
        }

        [Fact]
        public void TheEntityListShowsTheEntitiesOfTheSessionsAppWithTheirForms()
        {
            using (MDEntityClient list = MDEntityClient.Build("mdEntity_List"))
            {
                DataRow bills = Single(list, "Entity_ID", 10000274);
                // Entity 10000274 must be named OrderBills_Edit, and its list must carry the
                // client tree plugin on Path.
                Assert.Equal("OrderBills_Edit", bills["Entity_Name"]);
                Assert.NotNull(list.GetTable("Path").AsType(typeof(ClientTreePlugin), false));
            }
        }

        [Fact]
        public void AnEntityAddedFromATableFetchesTheRowsOfItsTable()
        {
            string name = NewName("DsgEnt");
            int entity = AddEntity(name, AddTable(name));
            using (MDEntityClient add = MDEntityClient.Build("mdEntity_Add"))
                Assert.Equal(name, Single(add, "Entity_ID", entity)["Entity_Title"]);
            Stale("mdEntity", "mdETable", "mdTable", "mdField");
            // After the caches are made stale, the entity built by that name saves a row and reads
            // it back.
            using (MDEntityClient built = MDEntityClient.Build(name))
            {
                Add(built.MTable, "ID", 7, "Name", "seven");
                Assert.True(built.ApplyUpdate(true));
                Assert.Equal("seven", Single(built, "ID", 7)["Name"]);
            }
        }

        [Fact]
        public void AnEditedEntityKeepsItsTitleAndItsNewFunction()
        {
            string name = NewName("DsgEed");
            int entity = AddEntity(name, AddTable(name));
            using (MDEntityClient edit = MDEntityClient.Build("mdEntity_Edit"))
            {
                DataRow row = Single(edit, "Entity_ID", entity);
                row["Entity_Title"] = "Edited";
                // The function is added as a detail of the entity row, tied to its first ETable.
                AddDetail(edit.GetTable("Function"), row, "Function_No", 1, "Function_Name", "Check", "Function_Title", "Check",
                    "ETable_ID", edit.GetTable("ETable").Rows[0]["ETable_ID"]);
                Assert.True(edit.ApplyUpdate(true));
            }
            // The entity's caches are made stale and its definition is refreshed before the title
            // and the function are read.
            Stale("mdEntity", "mdETable", "mdFunction", "mdTable", "mdField");
            EntityDefine.Provider.Refresh(entity);
            EntityDefine define = EntityDefine.GetByID(entity, true);
            Assert.Equal("Edited", define.Title);
            Assert.Contains(define.Funcs.Cast<FunctionDefine>(), f => f.Name == "Check");
        }

        [Fact]
        public void ADuplicatedEntityTakesTheTablesAndFunctionsOfItsOriginal()
        {
            string name = NewName("DsgEdp");
            int original = AddEntity(name, AddTable(name));
            using (MDEntityClient dup = MDEntityClient.Build("mdEntity_Dup"))
            {
                // The copy is made of entity 278850, not of the entity added above. Its new ID is
                // compared with the added entity.
                DataRow copy = Add(dup.MTable, "Entity_Name", name + "_Copy", "Entity_Title", "Copy", "FromEntity_ID", 278850);
                Assert.True(dup.ApplyUpdate(true));
                RunOnServer(dup, "Confirm", "FromEntity_ID", 278850, "Entity_ID", copy["Entity_ID"]);
            }
            Stale("mdEntity", "mdETable", "mdFunction", "mdEntityInterface");
            EntityDefine define = EntityDefine.GetByName(name + "_Copy", true);
            Assert.Equal("mymda_Session", define.MainTable.Name);
            // The copy must list the original's four functions in this order.
            Assert.Equal(new[] { "Login", "Logout", "DeleteLog", "HistoryLog" }, define.Funcs.Cast<FunctionDefine>().Select(f => f.Name));
            Assert.NotEqual(original, define.Entity_ID);
        }

        [Fact]
        public void TheTablesOfAnEntityAreListedAndEditedWithTheirTableNames()
        {
            using (MDEntityClient list = MDEntityClient.Build("mdETable_List"))
            {
                Single(list, "Entity_ID", 10000274);
                MDTable tables = list.GetTable("ETable");
                // Names are sorted before the comparison, so the order in which rows load does not
                // matter.
                Assert.Equal(new[] { "OrderBills_Edit", "OrderDetails_Edit" }, tables.Rows.Cast<DataRow>().Select(r => (string)r["Table_Name"]).OrderBy(n => n));
                // The new title of OrderDetails_Edit is saved and then read back through a fresh
                // entity.
                tables.Select("ETable_Name = 'OrderDetails_Edit'").Single()["ETable_Title"] = "Bill lines";
                Assert.True(list.ApplyUpdate(true));
            }
            using (MDEntityClient list = MDEntityClient.Build("mdETable_List"))
            {
                Single(list, "Entity_ID", 10000274);
                Assert.Equal("Bill lines", list.GetTable("ETable").Select("ETable_Name = 'OrderDetails_Edit'").Single()["ETable_Title"]);
            }
        }

        [Fact]
        public void AnEntityImplementsAnInterfaceEntityThroughItsTablesAndFunctionsOfTheSameName()
        {
            string name = NewName("DsgEif");
            int entity = AddEntity(name, AddTable(name));
            using (MDEntityClient add = MDEntityClient.Build("mdEntityInterface_Add"))
            {
                Add(add.MTable, "Entity_ID", entity, "FromEntity_ID", 278850);
                // LoadDTable must fill 1 table row and 4 function rows from entity 278850 before
                // Confirm saves the interface.
                Assert.True(add.Funcs["LoadDTable", true].Execute(add, new FunctionClientContext()));
                Assert.Equal(1, add.DTable.Rows.Count);
                Assert.Equal(4, add.GetTable("Func").Rows.Count);
                Assert.True(add.Funcs["Confirm", true].Execute(add, new FunctionClientContext()));
            }
            Stale("mdEntity", "mdEntityInterface");
            EntityDefine.Provider.Refresh(entity);
            // After the caches are made stale and the entity is refreshed, its interfaces must
            // include 278850.
            Assert.Contains(EntityDefine.GetByID(entity, true).Interfaces.Cast<EntityInterfaceDefine>(), i => i.FromEntity_ID == 278850);
        }

        private static int AddFunction(int entity, string name)
        {
            using (MDEntityClient edit = MDEntityClient.Build("mdFunction_Edit"))
            {
                // Every function added here gets Function_No 1. Its ID is read from the row after
                // the save.
                DataRow row = Add(edit.MTable, "Entity_ID", entity, "Function_No", 1, "Function_Name", name, "Function_Title", name);
                Assert.True(edit.ApplyUpdate(true));
                return (int)row["Function_ID"];
            }
        }

        [Fact]
        public void TheFunctionListShowsTheFunctionsOfAnEntity()
        {
            using (MDEntityClient list = MDEntityClient.Build("mdFunction_List"))
            {
                list.Open(new TWhereInfo("Entity_ID", TWhereOperator.Equal, 278850));
                // The function names are sorted before the comparison. Every row must carry the
                // same Entity_Name.
                Assert.Equal(new[] { "DeleteLog", "HistoryLog", "Login", "Logout" }, list.MTable.Rows.Cast<DataRow>().Select(r => (string)r["Function_Name"]).OrderBy(n => n));
                Assert.All(list.MTable.Rows.Cast<DataRow>(), r => Assert.Equal("mymda_Session_Manager", r["Entity_Name"]));
            }
        }

        [Fact]
        public void AFunctionEditedInTheDesignerIsAFunctionOfItsEntity()
        {
            string name = NewName("DsgFun");
            int entity = AddEntity(name, AddTable(name));
            AddFunction(entity, "Approve");
            Stale("mdEntity", "mdETable", "mdFunction", "mdTable", "mdField");
            EntityDefine.Provider.Refresh(entity);
            Assert.Contains(EntityDefine.GetByID(entity, true).Funcs.Cast<FunctionDefine>(), f => f.Name == "Approve");
        }

        [Fact]
        public void TheFunctionTreeShowsAFunctionUnderTheFunctionOfTheAncestorEntity()
        {
            string name = NewName("DsgTre");
            int table = AddTable(name);
            int ancestor = AddEntity(name, table), heir = AddEntity(name + "_Heir", table);
            using (MDEntityClient edit = MDEntityClient.Build("mdEntity_Edit"))
            {
                // The heir's ancestor is set and saved before either function exists. Both
                // functions are named Approve, so the tree can pair them.
                Single(edit, "Entity_ID", heir)["Ancestor_ID"] = ancestor;
                Assert.True(edit.ApplyUpdate(true));
            }
            int top = AddFunction(ancestor, "Approve"), inherited = AddFunction(heir, "Approve");
            using (MDEntityClient tree = MDEntityClient.Build("mdFunction_Tree"))
            {
                // In the tree, the heir's Approve must have the ancestor's Approve as its
                // Parent_ID, and must carry the ancestor entity.
                Assert.Equal(top, Single(tree, "Function_ID", inherited)["Parent_ID"]);
                Assert.Equal(ancestor, tree.MTable.Rows[0]["EntityAncestor_ID"]);
            }
        }

        [Fact]
        public void AFunctionTypeAddedInTheDesignerBelongsToTheSessionsApp()
        {
            string name = NewName("DsgTyp");
            using (MDEntityClient types = MDEntityClient.Build("mdFuncType_Edit"))
            {
                Add(types.MTable, "FuncType_Name", name, "FuncType_Title", name, "IsServerSide", true, "Ancestor_ID", 16);
                Assert.True(types.ApplyUpdate(true));
            }
            using (MDEntityClient types = MDEntityClient.Build("mdFuncType_Edit"))
                Assert.Equal(10, Single(types, "FuncType_Name", name)["App_ID"]);
        }

        [Fact]
        public void TheFunctionSearchShowsTheFunctionsOfTheChosenEntity()
        {
            using (MDEntityClient search = MDEntityClient.Build("mdFunction_SearchHelps"))
            {
                search.Open();
                MDTable entities = search.GetTable("mdFunction_SearchEntity");
                // LocateKey finds the position of 278850 in the entities source, and setting
                // Position selects it before FunctionSearch runs.
                entities.DefaultSource.Position = entities.DefaultSource.LocateKey(278850);
                Assert.True(search.Funcs["FunctionSearch", true].Execute(search, new FunctionClientContext()));
                // The search must fill the main table with that entity's 4 functions and none from
                // other entities.
                Assert.Equal(4, search.MTable.Rows.Count);
                Assert.All(search.MTable.Rows.Cast<DataRow>(), r => Assert.Equal(278850, r["Entity_ID"]));
            }
        }

        [Fact]
        public void AnExpressionIsAClassOfItsAssembly()
        {
            string name = NewName("DsgExp");
            using (MDEntityClient express = MDEntityClient.Build("mdExpress_Edit"))
            {
                Add(express.MTable, "Assembly_ID", 3, "ClassName", name, "ClassTitle", "Expression");
                Assert.True(express.ApplyUpdate(true));
            }
            using (MDEntityClient express = MDEntityClient.Build("mdExpress_Edit"))
            {
                DataRow row = Single(express, "ClassName", name);
                // Only Assembly_ID was given. The assembly's name and the class type are expected
                // once the row is read back.
                Assert.Equal("MDA.Base", row["Assembly_Name"]);
                Assert.Equal(22, row["ClassType_ID"]);
            }
        }

        [Fact]
        public void AnAtomIsAddedInItsGroup()
        {
            string name = NewName("DsgAtm");
            int group, atom;
            using (MDEntityClient atoms = MDEntityClient.Build("mdAtom_Edit"))
            {
                // Opening on Atom_ID 0 gives an empty set of atoms, so the group and the atom are
                // both added as new rows.
                atoms.Open(new TWhereInfo("Atom_ID", TWhereOperator.Equal, 0));
                Add(atoms.GetTable("Group"), "AtomGroup_Name", name, "AtomGroup_Title", "Amounts");
                Assert.True(atoms.ApplyUpdate(true));
                // The group is saved before the atom is added, so the group has an ID. The ID is
                // read from the group source's current row.
                group = (int)atoms.GetTable("Group").DefaultSource.Row["AtomGroup_ID"];
                // a new atom takes the group in which it is added
                Add(atoms.MTable, "Atom_Name", name, "Atom_Title", "Amount", "FieldType_Code", 20, "StoreLen", 18, "DecLen", 2);
                Assert.True(atoms.ApplyUpdate(true));
                atom = (int)atoms.MTable.DefaultSource.Row["Atom_ID"];
            }
            using (MDEntityClient atoms = MDEntityClient.Build("mdAtom_Edit"))
                Assert.Equal(group, Single(atoms, "Atom_ID", atom)["AtomGroup_ID"]);
            Stale("mdAtom");
            // After mdAtom is made stale, the atom's definition must have DecLen 2.
            Assert.Equal(2, AtomDefine.GetByID(atom, true).DecLen);
        }

        [Fact]
        public void AnEnumerationIsAddedWithItsItems()
        {
            string name = NewName("DsgEnm");
            int id;
            using (MDEntityClient edit = MDEntityClient.Build("mdEnum_Edit"))
            {
                // Enum_No takes the name string, and the two items are details of the enum row.
                DataRow row = Add(edit.MTable, "Enum_No", name, "Enum_Title", "Colours");
                AddDetail(edit.GetTable("EnumItem"), row, "EnumItem_Code", 1, "EnumItem_Name", "Red", "EnumItem_Title", "Red");
                AddDetail(edit.GetTable("EnumItem"), row, "EnumItem_Code", 2, "EnumItem_Name", "Green", "EnumItem_Title", "Green");
                Assert.True(edit.ApplyUpdate(true));
                id = (int)row["Enum_ID"];
            }
            using (MDEntityClient list = MDEntityClient.Build("mdEnum_List"))
            {
                Single(list, "Enum_ID", id);
                // The item names are sorted before the comparison. The definition read after the
                // caches are made stale must also hold two items.
                Assert.Equal(new[] { "Green", "Red" }, list.GetTable("mdEnumItem").Rows.Cast<DataRow>().Select(r => (string)r["EnumItem_Name"]).OrderBy(n => n));
            }
            Stale("mdEnum", "mdEnumItem");
            Assert.Equal(2, EnumDefine.GetByID(id, true).Items.Count);
        }

        [Fact]
        public void APathIsEditedAndListedWithItsTablesAndEntities()
        {
            string name = NewName("DsgPth");
            int path;
            using (MDEntityClient edit = MDEntityClient.Build("mdPath_Edit"))
            {
                DataRow row = Add(edit.MTable, "Path_Name", name, "Path_Title", "Sales", "Short_Name", "S");
                Assert.True(edit.ApplyUpdate(true));
                path = (int)row["Path_ID"];
            }
            using (MDEntityClient list = MDEntityClient.Build("mdTable_Edit"))
            {
                // A new table is created and moved under the path, so the path's Tables count
                // becomes 1.
                Single(list, "Table_ID", AddTable(name))["Path_ID"] = path;
                Assert.True(list.ApplyUpdate(true));
            }
            using (MDEntityClient edit = MDEntityClient.Build("mdPath_Edit"))
                Assert.Equal(1, Convert.ToInt32(Single(edit, "Path_ID", path)["Tables"]));
            // the title and the short name of a path follow its name
            using (MDEntityClient help = MDEntityClient.Build("mdPath_Help"))
                Assert.Equal(name, Single(help, "Path_ID", path)["Path_Title"]);
            using (MDEntityClient tree = MDEntityClient.Build("mdPath_TreeHelps"))
                Assert.Equal(name, Single(tree, "Path_ID", path)["Path_Name"]);
        }

        [Fact]
        public void AProviderOfTheModelObjectsIsEdited()
        {
            using (MDEntityClient providers = MDEntityClient.Build("mdProvider"))
            {
                // Provider 10 must be the provider of mdTable. ServerCaches is set to 2 and read
                // back through a fresh entity.
                DataRow tables = Single(providers, "Provider_ID", 10);
                Assert.Equal("mdTable", tables["Table_Name"]);
                tables["ServerCaches"] = 2;
                Assert.True(providers.ApplyUpdate(true));
            }
            using (MDEntityClient providers = MDEntityClient.Build("mdProvider"))
                Assert.Equal(2, Convert.ToInt32(Single(providers, "Provider_ID", 10)["ServerCaches"]));
        }

        [Fact]
        public void AnAdditionalDatabaseGetsTheViewsItsUsersAndRolesNeed()
        {
            using (MDEntityClient databases = MDEntityClient.Build("mdAdditionalDatabase"))
            {
                DataRow row = Add(databases.MTable, "DB_Name", "MDA_Extra", "SectionType_Code", 1);
                // The view script is already filled when the row is added, before the save. The
                // test checks only its start.
                Assert.StartsWith("create view cmuser", (string)row["DBCreateUser_View"]);
                Assert.True(databases.ApplyUpdate(true));
                // After the save, the same entity is reopened on the new DB_ID to read the name
                // back.
                Assert.Equal("MDA_Extra", Single(databases, "DB_ID", row["DB_ID"])["DB_Name"]);
            }
        }

        [Fact]
        public void ALockedSoftwareVersionCannotBeChanged()
        {
            Guid id;
            using (MDEntityClient software = MDEntityClient.Build("mdSoftware_Edit"))
            {
                // a new version takes a new Guid as its key
                id = (Guid)Add(software.MTable, "Software_Name", "MyApp 1.0", "FromRevision", 1, "ToRevision", 1, "IsLocked", true)["Software_UID"];
                // The version is saved locked with its new Guid, then reopened by that Guid
                // through a fresh entity.
                Assert.True(software.ApplyUpdate(true));
            }
            using (MDEntityClient software = MDEntityClient.Build("mdSoftware_Edit"))
            {
                DataRow row = Single(software, "Software_UID", id);
                // as an editor asks before it lets the user type in a field of the record
                Assert.False(software.MTable.GetField("Software_Name").CheckEditing(software.MTable.DefaultSource, row, false));
            }
        }
    }
}
