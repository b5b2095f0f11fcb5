/*
 * Runs MyApp end to end against the test server. The constructor logs in through the launcher's
 * Program.Login with command-line style parameters. Each test either builds entities directly with
 * MDEntityClient, or works inside InTheWorkbench, opening forms the way the main menu does and
 * driving their bars, grids and dialogs. A modal dialog holds the test inside the call that showed
 * it, so Answering and the inline timers find the topmost visible modal form from the message loop
 * and answer it. Saved bill numbers and product names carry a GUID part and are read back through
 * DataService or a fresh entity.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MDA.Startup;
using MDA.Tests.Server;
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace MDA.Tests.MyApp
{
    /// <summary>
    /// MyApp (app 10, the default app of a login) over the test server: its forms open from the workbench's main menu, and
    /// its entities, built through the model with MyApp's sockets, keep its rules and save to MDA_Data.
    /// </summary>
    [Collection("Server")]
    public class MyAppTests : IDisposable
    {
        private readonly AppEnvClient client;

        public MyAppTests(ServerFixture server)
        {
            // The parameters follow the launcher's command line: the fixture's server URL, -s=Main
            // and the admin account, with -t=3 passed as given. Each test instance gets its own
            // client, disposed in Dispose.
            client = Program.Login(new LoginInfo(new CommandLineParams(new[] { "-r=" + server.Url, "-t=3", "-s=Main", "-u=admin", "-p=admin" })));
        }

        public void Dispose()
        {
            client.Dispose();
        }

        /// <summary>
        /// Adds a detail to the bill's OrderDetails_Edit table. The row is added through the
        /// binding source, Price and Quatity are set through the current record, and EndEdit
        /// commits it. The tests then read SubTotal and Seq_No from the returned row.
        /// </summary>
        private static DataRow AddDetail(MDEntityClient bill, decimal price, decimal quatity)
        {
            MDTable details = bill.GetTable("OrderDetails_Edit");
            details.DefaultSource.AddNew(true);
            RecEventContext detail = details.CurrentRecord(true);
            detail["Price"].Value = price;
            detail["Quatity"].Value = quatity;
            details.DefaultSource.EndEdit(true);
            return details.DefaultSource.Row;
        }

        [Fact]
        public void AnEntryOfTheMainMenuOpensItsFormInTheWorkbench()
        {
            TUtility.IsRuntime = true; // as the launcher's Main
            try
            {
                // CreateWorkbench builds the main window for the client; the using disposes it
                // when the test ends.
                using (Form main = Program.CreateWorkbench(client).MainForm)
                {
                    main.Show();
                    Program.OpenMainMenu();
                    // DoEvents lets the main menu's opening run before the MDI children are
                    // searched.
                    Application.DoEvents();
                    // Single finds the main menu form by the app's MainMenuForm_ID and also checks
                    // that only one is open.
                    IBaseMDForm menu = main.MdiChildren.OfType<IBaseMDForm>().Single(f => f.Define.ID == AppDefine.Current.MainMenuForm_ID);
                    // Menu_ID 10900393 must be among the entries; setting it as Pick_ID below
                    // opens its form.
                    Assert.Contains(menu.Entity.GetTable("mdMenu").Rows.Cast<DataRow>(), r => (int)r["Menu_ID"] == 10900393);
                    MDTable cond = menu.Entity.GetTable("mdMenu_Cond");
                    // Setting Pick_ID on mdMenu_Cond's current record stands for typing the entry
                    // into the main menu; its form opens during the DoEvents that follows.
                    cond.CurrentRecord(true)["Pick_ID"].Value = 10900393;
                    Application.DoEvents();
                    Assert.Contains(main.MdiChildren.OfType<IBaseMDForm>(), f => f.Define.Form_Name == "OrderBills_Edit");
                    menu.AsForm.Activate(); // as a click on the main menu
                    cond.CurrentRecord(true)["Pick_ID"].Value = 10900394;
                    Application.DoEvents();
                    Assert.Contains(main.MdiChildren.OfType<IBaseMDForm>(), f => f.Define.Form_Name == "Products_Edit");
                    // The form opened last must be the workbench's active MD form.
                    Assert.Equal("Products_Edit", WorkbenchService.ActiveMDForm.Define.Form_Name);
                }
            }
            finally
            {
                // Reset in finally, so that a failing test does not leave runtime mode on for
                // later tests.
                TUtility.IsRuntime = false;
            }
        }

        /// <summary>Runs the job in the workbench, where it opens its forms as the main menu does.</summary>
        private void InTheWorkbench(Action job)
        {
            TUtility.IsRuntime = true; // as the launcher's Main
            // With AutoInstall off, creating controls does not install the WinForms
            // synchronization context on this thread, so the runner's context stays in place.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            try
            {
                using (Form main = Program.CreateWorkbench(client).MainForm)
                {
                    main.Show();
                    // The job runs while the main window is shown; the window is disposed right
                    // after, even if the job throws, and runtime mode is reset in finally.
                    job();
                }
            }
            finally
            {
                TUtility.IsRuntime = false;
            }
        }

        /// <summary>Sample1 opened empty, with a new row of ID 1, an ID that its table already holds: its save fails.</summary>
        private static MDEntityClient SampleWithATakenID()
        {
            MDEntityClient sample = MDEntityClient.Build("Sample1");
            // The filter ID = -1 is expected to match no row, so the new row added next is the
            // only one in the table.
            sample.Open(new TWhereInfo("ID", TWhereOperator.Equal, -1));
            sample.MTable.DefaultSource.AddNew(true);
            sample.MTable.CurrentRecord(true)["ID"].Value = 1;
            sample.MTable.DefaultSource.EndEdit(true);
            return sample;
        }

        /// <summary>Runs the step while a timer does the answer in each modal window it opens, then closes it with OK.</summary>
        private static void Answering(Action<Form> answer, Action step)
        {
            // The timer fires through this thread's message loop, which keeps running while the
            // step shows a modal window, so a tick can find and answer it.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (dialog == null)
                        return;
                    // The timer stops at the first window it finds, so only that window gets the
                    // answer; an Answering nested in the answer uses its own timer for the next
                    // one.
                    timer.Stop();
                    answer(dialog);
                    // Setting DialogResult on a modal form closes it, and its ShowDialog inside
                    // the step returns.
                    dialog.DialogResult = DialogResult.OK;
                };
                timer.Start();
                step();
            }
        }

        [Fact]
        public void TheQueryWindowFiltersTheRowsOfTheForm()
        {
            InTheWorkbench(() =>
            {
                IBaseMDForm bills = MenuForms.Show("OrderBills_Edit");
                Answering(query =>
                {
                    ((DataTable)((IBaseMDForm)query).Entity.DTable).Select("Field_Name = 'BillNo'").Single()["QueryValue"] = "B0001";
                    // The query window's condition table gets the value B0001 on its BillNo row,
                    // and its OK function must succeed.
                    Assert.True(((IBaseMDForm)query).Entity.Funcs["OK", true].Execute(null));
                }, () => ((MDBarManager)bills.BarManager).Items["Queries"].PerformClick());
                // Only bill B0001 is left after the query, and its details are expected to be two
                // rows.
                Assert.Equal(new object[] { "B0001" }, bills.Entity.MTable.Rows.Cast<DataRow>().Select(r => r["BillNo"]));
                Assert.Equal(2, bills.Entity.GetTable("OrderDetails_Edit").Rows.Count);
            });
        }

        [Fact]
        public void Sample1sGridTakesTheFocusedCellColoursOfItsFormBesideTheRowColoursOfTheGridType()
        {
            InTheWorkbench(() =>
            {
                // Both plugins must sit on the same grid wrapper: one from MyApp's sockets, the
                // other for the grid type's row colours.
                IEditWrapper grid = MenuForms.Show("Sample1").EditWrappers["C__2DC7A1", true];
                Assert.NotNull(grid.AsType(typeof(global::MyApp.SetGridFocusedCellBackColorPlugin), false));
                Assert.NotNull(grid.AsType(typeof(Welroren.MDA.PlugIn.RowBackColorPlugin), false));
            });
        }

        [Fact]
        public void AGridColumnHeaderShowsTheGridsOwnColumnMenu()
        {
            InTheWorkbench(() =>
            {
                MDGridView view;
                Assert.IsType<MDGridViewColumnMenu>(ShowColumnMenu(out view).Menu);
            });
        }

        /// <summary>Shows the menu of a column header of Sample1's grid, as a right click on it does.</summary>
        private static GridMenuEventArgs ShowColumnMenu(out MDGridView view)
        {
            view = (MDGridView)((MDGridControl)MenuForms.Show("Sample1").EditWrappers["C__2DC7A1", true].EditItem).MainView;
            // The point (40, 5), near the top left, is taken to be on a column header. The menu
            // passed in is a plain GridViewColumnMenu, so the MDGridViewColumnMenu that callers
            // find in header.Menu was put there by ShowMDGridMenu.
            GridMenuEventArgs header = new GridMenuEventArgs(GridMenuType.Column, new DevExpress.XtraGrid.Menu.GridViewColumnMenu(view), view.CalcHitInfo(40, 5), new System.Drawing.Point(40, 5));
            view.ShowMDGridMenu(header);
            return header;
        }

        [Fact]
        public void TheContextMenuOfAGridRowEditsTheRowsTogether()
        {
            InTheWorkbench(() =>
            {
                MDGridControl grid = (MDGridControl)MenuForms.Show("Sample1").EditWrappers["C__2DC7A1", true].EditItem;
                grid.Focus();
                MDGridView view = (MDGridView)grid.MainView;
                Form dialog = null;
                using (Timer timer = new Timer { Interval = 100 })
                {
                    timer.Tick += (s, e) =>
                    {
                        // dialog keeps the form that was found, so its type can be checked after
                        // the timer is gone; Cancel closes it without editing.
                        dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                        if (dialog != null) { timer.Stop(); dialog.DialogResult = DialogResult.Cancel; }
                    };
                    timer.Start();
                    // A row menu is shown at (40, 30), below the header, and then the workbench
                    // bar's batch-update item is clicked.
                    view.ShowMDGridMenu(new GridMenuEventArgs(GridMenuType.Row, null, view.CalcHitInfo(40, 30), new System.Drawing.Point(40, 30)));
                    ((MDBarManager)WorkbenchService.Workbench.BarManager).Items["ContextMenu_Grid_Update"].PerformClick();
                }
                Assert.IsType<DataGridBatchEditForm>(dialog);
            });
        }

        [Fact]
        public void TheOptionsOfTheColumnMenuSetTheGridInTheMenuSettingDialog()
        {
            InTheWorkbench(() =>
            {
                MDGridView view;
                // The options submenu and its items are found by their Tag IDs, not by caption.
                DevExpress.Utils.Menu.DXSubMenuItem options = ShowColumnMenu(out view).Menu.Items.OfType<DevExpress.Utils.Menu.DXSubMenuItem>().Single(i => GridMenuID.SampleOption.Equals(i.Tag));
                // The dialog's answer checks radNewRowTop before Answering closes it with OK.
                Answering(dialog => ((RadioButton)dialog.Controls.Find("radNewRowTop", true)[0]).Checked = true,
                    () => options.Items.Cast<DevExpress.Utils.Menu.DXMenuItem>().Single(i => GridMenuID.NewRowPosition.Equals(i.Tag)).OnClick());
                Assert.Equal(NewItemRowPosition.Top, view.OptionsView.NewItemRowPosition);
            });
        }

        [Fact]
        public void TheResetOfTheColumnMenuShowsAColumnAgainWithItsTitleFromTheModel()
        {
            InTheWorkbench(() =>
            {
                MDGridView view;
                DevExpress.Utils.Menu.DXPopupMenu menu = ShowColumnMenu(out view).Menu;
                // The first column is renamed and hidden. The menu item found by its caption
                // should then make it visible again, with the caption it had before.
                DevExpress.XtraGrid.Columns.GridColumn column = view.Columns[0];
                string title = column.Caption;
                column.Caption = "Changed";
                column.Visible = false;
                menu.Items.Cast<DevExpress.Utils.Menu.DXMenuItem>().Single(i => i.Caption == "重置列").OnClick();
                Assert.True(column.Visible);
                Assert.Equal(title, column.Caption);
            });
        }

        [Fact]
        public void TheFooterAndTheAutoWidthTickedInTheColumnMenuShowAtOnce()
        {
            InTheWorkbench(() =>
            {
                MDGridView view;
                DevExpress.Utils.Menu.DXSubMenuItem options = ShowColumnMenu(out view).Menu.Items.OfType<DevExpress.Utils.Menu.DXSubMenuItem>().Single(i => GridMenuID.SampleOption.Equals(i.Tag));
                // Both options are toggled through their items. The hit tests then check that a
                // point 5 pixels above the bottom falls in the footer, and that a point 30 pixels
                // from the right edge lies on a column.
                options.Items.Cast<DevExpress.Utils.Menu.DXMenuItem>().Single(i => GridMenuID.ShowFooter.Equals(i.Tag)).OnClick();
                options.Items.Cast<DevExpress.Utils.Menu.DXMenuItem>().Single(i => GridMenuID.GridViewOptionsColumnAutoWidth.Equals(i.Tag)).OnClick();
                System.Drawing.Size size = view.GridControl.ClientSize;
                Assert.True(view.CalcHitInfo(40, size.Height - 5).InFooter);
                Assert.NotNull(view.CalcHitInfo(size.Width - 30, 5).Column); // the last column reaches the right edge
            });
        }

        [Fact]
        public void ADetailMovedUpInTheMoveDialogKeepsItsNewPlaceWhenSaved()
        {
            InTheWorkbench(() =>
            {
                // The GUID part makes the bill number unique, so the later lookups by BillNo find
                // only this bill.
                string no = "M-" + Guid.NewGuid().ToString("N").Substring(0, 8);
                IBaseMDForm bills = MenuForms.Show("OrderBills_Edit");
                bills.Entity.MTable.DefaultSource.AddNew(true);
                bills.Entity.MTable.CurrentRecord(true)["BillNo"].Value = no;
                bills.Entity.MTable.DefaultSource.EndEdit(true);
                AddDetail(bills.Entity, 1, 1);
                DataRow second = AddDetail(bills.Entity, 2, 1);
                // Seq_No follows the order the details were added in, so the second detail has 2.
                Assert.Equal(2, TConvert.ToInt(second["Seq_No"]));
                Assert.True(bills.Entity.ApplyUpdate(true)); // as the Save button, before the move
                MDGridControl grid = (MDGridControl)bills.EditWrappers["DetailsGrid", true].EditItem;
                // Row handle 1 is the second detail (price 2), which the move dialog moves up to
                // the first place.
                grid.MainView.FocusedRowHandle = 1;
                Assert.True(grid.CanRecMove());
                Answering(dialog => ((IButtonControl)dialog.Controls.Find("btnMoveUp", true)[0]).PerformClick(), grid.ExecuteRecMove);
                Assert.True(bills.Entity.ApplyUpdate());
                // The bill's ID is looked up by its unique number, and its details are then read
                // from the server.
                object bill = DataService.GetTable("OrderBills_Edit", "ID", new TWhereInfo("BillNo", TWhereOperator.Equal, no)).Rows[0][0];
                DataTable saved = DataService.GetTable("OrderDetails_Edit", "Price,Seq_No", new TWhereInfo("OrderBillID", TWhereOperator.Equal, bill));
                // After the move, the detail priced 2 must be stored with Seq_No 1.
                Assert.Equal(2m, TConvert.ToDecimal(saved.Select("Seq_No = 1").Single()["Price"]));
                using (MDEntityClient reopened = MDEntityClient.Build("OrderBills_Edit"))
                {
                    reopened.Open(new TWhereInfo("BillNo", TWhereOperator.Equal, no));
                    TBindSource details = reopened.GetTable("OrderDetails_Edit").DefaultSource;
                    // A fresh entity must list the details in their new order: prices 2 then 1.
                    Assert.Equal(new[] { 2m, 1m }, details.Cast<DataRowView>().Select(r => TConvert.ToDecimal(r["Price"])));
                }
            });
        }

        [Fact]
        public void TwoDetailsAtTheTopMovedUpTogetherKeepTheirOrder()
        {
            InTheWorkbench(() =>
            {
                IBaseMDForm bills = MenuForms.Show("OrderBills_Edit");
                bills.Entity.MTable.DefaultSource.AddNew(true);
                bills.Entity.MTable.CurrentRecord(true)["BillNo"].Value = "M-" + Guid.NewGuid().ToString("N").Substring(0, 8);
                bills.Entity.MTable.DefaultSource.EndEdit(true);
                DataRow first = AddDetail(bills.Entity, 1, 1), second = AddDetail(bills.Entity, 2, 1);
                Assert.True(bills.Entity.ApplyUpdate(true));
                MDGridControl grid = (MDGridControl)bills.EditWrappers["DetailsGrid", true].EditItem;
                // Rows 0 and 1 are already at the top, so moving them up leaves their Seq_No at 1
                // and 2.
                grid.MainView.SelectRow(0);
                grid.MainView.SelectRow(1);
                Answering(dialog => ((IButtonControl)dialog.Controls.Find("btnMoveUp", true)[0]).PerformClick(), grid.ExecuteRecMove);
                Assert.Equal(new[] { 1, 2 }, new[] { first, second }.Select(r => TConvert.ToInt(r["Seq_No"])));
                // CancelUpdate drops the move; the bill itself was already saved above.
                bills.Entity.CancelUpdate();
            });
        }

        [Fact]
        public void TheProductsGridFollowsItsRowsWhenTheLastIsDeletedInItsEditorOrTheQueryFindsNoGroup()
        {
            InTheWorkbench(() =>
            {
                IBaseMDForm products = MenuForms.Show("Products_Edit");
                TBindSource items = products.Entity.GetTable("Products_Edit").DefaultSource;
                var view = ((MDGridControl)products.EditWrappers["ProductsGrid", true].EditItem).MainView;
                // The last row is focused and its editor opened, so the delete happens while a
                // cell is being edited.
                view.FocusedRowHandle = view.RowCount - 1;
                view.ShowEditor();
                Assert.True(items.Delete(false)); // Record > Delete, Yes
                // After the delete, the view's RowCount must match the source's Count.
                Assert.Equal(items.Count, view.RowCount);
                // The delete is undone before the query step.
                products.Entity.CancelUpdate();
                MDTable groups = products.Entity.MTable; // Query, Name like zzz%
                // The table is closed and reopened so that the new QryInfo is applied; when no
                // group matches, the products grid must show no rows.
                groups.QryInfo = new TWhereInfo("Name", TWhereOperator.Like, "zzz%");
                groups.Close();
                groups.Open();
                Assert.Equal(0, groups.DefaultSource.Count);
                Assert.Equal(0, view.RowCount);
            });
        }

        [Fact]
        public void ABillNoTypedIntoTheCellOfANewBillIsSavedWithoutLeavingTheCell()
        {
            InTheWorkbench(() =>
            {
                string no = "G-" + Guid.NewGuid().ToString("N").Substring(0, 8);
                IBaseMDForm bills = MenuForms.Show("OrderBills_Edit");
                var view = ((MDGridControl)bills.EditWrappers["BillsGrid", true].EditItem).MainView;
                var bar = (MDBarManager)bills.BarManager;
                bar.Items["RecordInsert"].PerformClick(); // Add on the bar, the bill no typed into its cell, then Save on the bar
                view.FocusedColumn = view.Columns.ColumnByFieldName("BillNo");
                view.ShowEditor();
                ((TextEdit)view.ActiveEditor).MaskBox.Text = no;
                // The text goes into the open editor's MaskBox as typing would, and Save is
                // clicked with the editor still open; the number must still reach the server.
                bar.Items["RecordSave"].PerformClick();
                Assert.Equal(1, DataService.GetTable("OrderBills_Edit", "ID", new TWhereInfo("BillNo", TWhereOperator.Equal, no)).Rows.Count);
            });
        }

        [Fact]
        public void TheErrorsOfAFailedSaveAreListedInTheErrorWindow()
        {
            InTheWorkbench(() =>
            {
                using (MDEntityClient sample = SampleWithATakenID())
                {
                    Form dialog = null;
                    using (Timer timer = new Timer { Interval = 100 })
                    {
                        timer.Tick += (s, e) =>
                        {
                            dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                            if (dialog != null) { timer.Stop(); dialog.Close(); }
                        };
                        timer.Start();
                        // The save fails on an ID already in the table. The failure shows in a
                        // modal window before ApplyUpdate returns false.
                        Assert.False(sample.ApplyUpdate());
                    }
                    // The window the timer closed must have been the error window.
                    Assert.IsType<ErrorPublisherForm>(dialog);
                }
            });
        }

        [Fact]
        public void ASaveAskedBeforeTheNextStepThatFailsStopsThatStep()
        {
            InTheWorkbench(() =>
            {
                using (MDEntityClient sample = SampleWithATakenID())
                {
                    using (Timer timer = new Timer { Interval = 100 })
                    {
                        // Unlike Answering, this timer keeps running, so it answers both the save
                        // question and the error window that follows.
                        timer.Tick += (s, e) =>
                        {
                            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                            if (dialog != null)
                                dialog.DialogResult = dialog is ErrorPublisherForm ? DialogResult.OK : DialogResult.Yes; // save: yes
                        };
                        timer.Start();
                        // CheckApplyUpdate asks whether to save; answered Yes, the save fails, and
                        // it must return false so the caller's next step does not go ahead.
                        Assert.False(sample.CheckApplyUpdate());
                    }
                }
            });
        }

        [Fact]
        public void AFormOpenedByAnEntryTypedInTheMainMenuStaysClosedWhenClosed()
        {
            InTheWorkbench(() =>
            {
                Program.OpenMainMenu();
                Application.DoEvents();
                IBaseMDForm menu = Application.OpenForms.OfType<IBaseMDForm>().Single(f => f.Define != null && f.Define.ID == AppDefine.Current.MainMenuForm_ID);
                menu.Entity.GetTable("mdMenu_Cond").CurrentRecord(true)["Pick_ID"].Value = 10900393; // the entry typed, then Tab
                Application.DoEvents();
                IBaseMDForm bills = Application.OpenForms.OfType<IBaseMDForm>().Single(f => f.Define != null && f.Define.Form_Name == "OrderBills_Edit");
                ((MDBarManager)bills.BarManager).Items["FormClose"].PerformClick();
                menu.AsForm.ValidateChildren(); // as Mono validates the main menu form that the workbench activates then
                Application.DoEvents();
                // The bills form must not be open again after the main menu is validated, even
                // though Pick_ID still holds its entry.
                Assert.DoesNotContain(Application.OpenForms.OfType<IBaseMDForm>(), f => f.Define != null && f.Define.Form_Name == "OrderBills_Edit");
            });
        }

        [Fact]
        public void AFormLeftUnchangedClosesWithoutAskingToSave()
        {
            InTheWorkbench(() =>
            {
                IBaseMDForm sample = MenuForms.Show("Sample1");
                // asked records whether any modal question appeared.
                bool asked = false;
                using (Timer timer = new Timer { Interval = 100 })
                {
                    timer.Tick += (s, e) =>
                    {
                        Form question = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                        if (question != null)
                        {
                            asked = true;
                            question.DialogResult = DialogResult.Cancel;
                        }
                    };
                    timer.Start();
                    ((MDBarManager)sample.BarManager).Items["FormClose"].PerformClick();
                }
                // An unedited form must close with no question and end up disposed.
                Assert.False(asked);
                Assert.True(sample.AsForm.IsDisposed);
            });
        }

        [Fact]
        public void AnEnumerationFieldTakesTheItemPickedInItsSeekForm()
        {
            InTheWorkbench(() =>
            {
                IBaseMDForm products = MenuForms.Show("Products_Edit");
                MDTable items = products.Entity.GetTable("Products_Edit");
                // Seek opens the enumeration's seek form modally over the products form; the
                // answer selects item 3, and the OK from Answering takes it.
                Answering(seek => ((MDEnumSeekForm)seek).SetSelect(3), () => items.GetField("Unit").Seek(products.AsForm, items.DefaultSource));
                Assert.Equal(3, TConvert.ToInt(items.DefaultSource.Row["Unit"]));
                // CancelUpdate drops the change, so the product is not saved.
                products.Entity.CancelUpdate();
            });
        }

        [Fact]
        public void ABillSavesWithTheSubTotalsOfItsDetailsAndTheirSumAsAmountAndShowsItsSavedRowsForTheNextSave()
        {
            string no = "B-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (MDEntityClient bill = MDEntityClient.Build("OrderBills_Edit"))
            {
                // ID -1 is expected to match no bill, giving an empty table for the new row.
                bill.Open(new TWhereInfo("ID", TWhereOperator.Equal, -1));
                bill.MTable.DefaultSource.AddNew(true);
                bill.MTable.CurrentRecord(true)["BillNo"].Value = no;
                bill.MTable.DefaultSource.EndEdit(true);
                DataRow first = AddDetail(bill, 2.5m, 4);
                AddDetail(bill, 3, 2);
                // The details give 2.5 × 4 = 10 and 3 × 2 = 6, so the first SubTotal is 10 and the
                // bill's Amount is 16.
                Assert.Equal(10m, first["SubTotal"]);
                Assert.Equal(16m, bill.MTable.DefaultSource.Row["Amount"]);
                Assert.True(bill.ApplyUpdate(true)); // as the Save button
                Assert.NotEqual(DBNull.Value, bill.MTable.DefaultSource.Row["Timestamp"]); // the saved rows as the server keeps them
                bill.GetTable("OrderDetails_Edit").DefaultSource.Position = 0;
                // Changing the first detail's Quatity from 4 to 2 makes its SubTotal 5 and the
                // Amount 5 + 6 = 11; the second save must store that.
                bill.GetTable("OrderDetails_Edit").CurrentRecord(true)["Quatity"].Value = 2m;
                Assert.True(bill.ApplyUpdate(true));
            }
            using (MDEntityClient bill = MDEntityClient.Build("OrderBills_Edit"))
            {
                bill.Open(new TWhereInfo("BillNo", TWhereOperator.Equal, no));
                // A fresh entity reads the bill back by its number, so the amount and details come
                // from the server.
                Assert.Equal(11m, TConvert.ToDecimal(bill.MTable.DefaultSource.Row["Amount"]));
                Assert.Equal(2, bill.GetTable("OrderDetails_Edit").DefaultSource.Count);
            }
        }

        /// <summary>The tables of the entity to export, each with all its fields (as the export box ticks them).</summary>
        private static System.Collections.Generic.List<ExportTableDefine> AllTablesAndFields(MDEntityClient entity)
        {
            // Every MDTable of the entity becomes an ExportTableDefine, and each one gets all the
            // fields of its ETableDefine.
            var tables = entity.Tables.Cast<MDTable>().Select(t => new ExportTableDefine(t.Define)).ToList();
            tables.ForEach(t => t.ETableDefine.Fields.ForEach(t.Fields.Add));
            return tables;
        }

        [Fact]
        public void TheExportToExcelWritesASheetPerTableWithTheFieldsTitlesAndTheRows()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xls");
            using (MDEntityClient bill = MDEntityClient.Build("OrderBills_Edit"))
            {
                bill.Open(new TWhereInfo("BillNo", TWhereOperator.Equal, "B0001"));
                // as the exporter's Confirm with "only the data" (the grids' Export to Excel too): each table with all its fields, all the rows
                var tables = AllTablesAndFields(bill);
                // Only the data of the data source's rows is written, as Excel, to the temporary
                // file; Export must report success.
                Assert.True(new DataExportManager(new DataExportArgs(DataExportOption.ExportDataOnly, ExportRecordRange.DataSource, file, tables),
                    ExportStyle.Excel, bill).Export());
                using (FileStream stream = File.OpenRead(file))
                {
                    var workbook = new NPOI.HSSF.UserModel.HSSFWorkbook(stream);
                    foreach (MDTable table in bill.Tables)
                    {
                        // Each table's sheet is found by the table's title.
                        NPOI.SS.UserModel.ISheet sheet = workbook.GetSheet(table.Define.Title);
                        Assert.Equal(table.Define.Fields.Select(f => f.Define.Title), sheet.GetRow(0).Cells.Select(c => c.StringCellValue));
                        // Row 0 holds the field titles in field order. Rows 1 to LastRowNum hold
                        // each row's fields as AsText shows them; LastRowNum is the last row's
                        // index, so with a title row it equals the number of data rows.
                        Assert.Equal(table.Rows.Cast<DataRow>().Select(r => table.Define.Fields.Select(f => table.GetField(f.Define.Name).AsText(r))),
                            Enumerable.Range(1, sheet.LastRowNum).Select(i => sheet.GetRow(i).Cells.Select(c => c.StringCellValue)));
                    }
                    // Two detail rows put the details sheet's LastRowNum at 2.
                    Assert.Equal(2, workbook.GetSheet(bill.GetTable("OrderDetails_Edit").Define.Title).LastRowNum);
                }
            }
            File.Delete(file);
        }

        [Fact]
        public void TheGridsExportToExcelWritesItsVisibleColumnsAndRows()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xls");
            // shown and rows are captured inside the workbench before the export, so they can be
            // compared with the file afterwards.
            string[] shown = null;
            int rows = 0;
            InTheWorkbench(() =>
            {
                MDGridControl grid = (MDGridControl)MenuForms.Show("OrderBills_Edit").EditWrappers["BillsGrid", true].EditItem;
                shown = grid.MainView.VisibleColumns.Select(c => c.Caption).ToArray();
                rows = grid.MainView.RowCount;
                Answering(save => // the file's name typed into the save box, then its Save
                {
                    // The save box's file-name box is found by its default text, the form's name.
                    Control name = Descendants(save).OfType<ComboBox>().First(c => c.Text == "OrderBills_Edit");
                    name.Text = file;
                    // Ampersands are stripped so that a caption with an access key still matches
                    // "Save".
                    Descendants(save).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
                }, grid.SaveViewLayoutToExcel);
            });
            using (FileStream stream = File.OpenRead(file))
            {
                NPOI.SS.UserModel.ISheet sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(stream).GetSheetAt(0);
                Assert.Equal(shown, sheet.GetRow(0).Cells.Select(c => c.StringCellValue));
                // LastRowNum equals the number of data rows, because row 0 holds the captions.
                Assert.Equal(rows, sheet.LastRowNum);
                Assert.Equal(shown.Length, sheet.GetRow(1).Cells.Count);
            }
            File.Delete(file);
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            // Walks the control tree depth first, giving each control before its own children.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        [Fact]
        public void AnExportedWorkbookIsReadBackByTheImportWhichAddsItsResultSheet()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xls");
            using (MDEntityClient bill = MDEntityClient.Build("OrderBills_Edit"))
            {
                bill.Open(new TWhereInfo("BillNo", TWhereOperator.Equal, "B0001"));
                MDTable details = bill.GetTable("OrderDetails_Edit");
                var tables = AllTablesAndFields(bill);
                // Unlike the export above, this one writes the structure as well as the data.
                new DataExportManager(new DataExportArgs(DataExportOption.ExportStructureAndData, ExportRecordRange.DataSource, file, tables),
                    ExportStyle.Excel, bill).Export();
                // Import.Query reads the details sheet, named by its title, back into a DataTable
                // whose column names are compared with the field titles.
                DataTable read = Import.Query(file, details.Define.Title);
                Assert.Equal(details.Define.Fields.Select(f => f.Define.Title), read.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                // Values read back are compared as text through TConvert.ToString, against each
                // field's AsText.
                Assert.Equal(details.Rows.Cast<DataRow>().Select(r => details.Define.Fields.Select(f => details.GetField(f.Define.Name).AsText(r))),
                    read.Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(v => TConvert.ToString(v))));
                // UpdateExcel is given two statuses, one for each of the two detail rows.
                new DataImportFromExcel().UpdateExcel(new DataExcelImportArgs(file, details.Define.Title, null, false, null), new[] { "OK", "Failed" });
                // The result sheet is found by the start of its name among the workbook's sheets;
                // Single requires exactly one such sheet.
                DataTable result = Import.Query(file, new OleDBManageExcel(file, true).GetSheetInfos().Keys.Single(s => s.StartsWith("转入结果")));
                Assert.Equal(new[] { "OK", "Failed" }, result.Rows.Cast<DataRow>().Select(r => r["导入状态"]));
                // Apart from its first column, each result row must match the row read back
                // before.
                Assert.Equal(read.Rows.Cast<DataRow>().Select(r => r.ItemArray), result.Rows.Cast<DataRow>().Select(r => r.ItemArray.Skip(1)));
            }
            File.Delete(file);
        }

        [Fact]
        public void AFieldUntickedInTheExportBoxAndExportedAtOnceIsLeftOut()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xls");
            InTheWorkbench(() =>
            {
                IBaseMDForm bills = MenuForms.Show("OrderBills_Edit");
                Answering(box =>
                {
                    IBaseMDForm exporter = (IBaseMDForm)box;
                    // The export file name is set in the export box's condition row.
                    exporter.Entity.GetTable("Cond").DefaultSource.Row["ExportFileName"] = file;
                    var view = ((MDGridControl)exporter.EditWrappers["FieldGrid", true].EditItem).MainView;
                    view.GridControl.Focus(); // BillNo's tick cleared in its cell's editor, then the button clicked at once
                    // The BillNo row is found by Field_Name, and Single requires it to be listed
                    // once.
                    view.FocusedRowHandle = Enumerable.Range(0, view.RowCount).Single(h => (string)view.GetRowCellValue(h, "Field_Name") == "BillNo");
                    view.FocusedColumn = view.Columns.ColumnByFieldName("Sele_Flag");
                    view.ShowEditor();
                    typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(view.ActiveEditor.Controls[0], new object[] { EventArgs.Empty }); // a click on its check box
                    MDButton export = (MDButton)exporter.EditWrappers["btnConfirm", true].EditItem;
                    export.Focus(); // as its mouse down
                    Answering(question => { }, export.PerformClick); // not opening the file
                }, () => ((MDBarManager)bills.BarManager).Items["Export"].PerformClick());
            });
            using (FileStream stream = File.OpenRead(file))
            {
                NPOI.SS.UserModel.IRow titles = new NPOI.HSSF.UserModel.HSSFWorkbook(stream).GetSheetAt(0).GetRow(0);
                // Amount stays in the title row, while BillNo's title, "Bill no", must be missing.
                Assert.Contains("Amount", titles.Cells.Select(c => c.StringCellValue));
                Assert.DoesNotContain("Bill no", titles.Cells.Select(c => c.StringCellValue));
            }
            File.Delete(file);
        }

        [Fact]
        public void ABillWithoutItsNumberIsRefusedWithItsMessage()
        {
            using (MDEntityClient bill = MDEntityClient.Build("OrderBills_Edit"))
            {
                bill.Open(new TWhereInfo("ID", TWhereOperator.Equal, -1));
                bill.MTable.DefaultSource.AddNew(true);
                // Record.Exception catches what EndEdit throws for the empty BillNo, and its
                // message is compared exactly as given.
                Exception refused = Record.Exception(() => bill.MTable.DefaultSource.EndEdit(true));
                Assert.Equal("Bill no不能为空", refused.Message);
            }
        }

        [Fact]
        public void AProductPickedForADetailBringsItsPrice()
        {
            using (MDEntityClient bill = MDEntityClient.Build("OrderBills_Edit"))
            {
                // Bill ID 1 is opened, so the new detail has a bill above it.
                bill.Open(new TWhereInfo("ID", TWhereOperator.Equal, 1));
                MDTable details = bill.GetTable("OrderDetails_Edit");
                details.DefaultSource.AddNew(true);
                details.CurrentRecord(true)["ProductID"].Value = 3;
                // Product 3 is expected to bring the price 12 into the new detail.
                Assert.Equal(12m, TConvert.ToDecimal(details.DefaultSource.Row["Price"]));
            }
        }

        [Fact]
        public void AFormFinalizedLeavesItsEntityAndEditorsAlone()
        {
            InTheWorkbench(() =>
            {
                IBaseMDForm form = MenuForms.Show("Sample1");
                MDEntityClient entity = form.Entity;
                int editors = form.EditWrappers.Count;
                // as the finalizer calls it (those objects may be finalized before it, on another thread)
                typeof(Form).GetMethod("Dispose", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new[] { typeof(bool) }, null)
                    .Invoke(form, new object[] { false });
                // With disposing false, the entity and the editor wrappers must be left as they
                // were; the Close below then shuts the form.
                Assert.Same(entity, form.Entity);
                Assert.Equal(editors, form.EditWrappers.Count);
                form.AsForm.Close();
            });
        }

        [Fact]
        public void AHintOfTheWorkbenchShowsInTheHintWindowUntilClosedOrForAFewSeconds()
        {
            // the runner may go on with the tests on another thread than the one that made the process's hint window, which then
            // shows nothing: the workbench makes one on this thread
            typeof(HintForm).GetField("current", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            InTheWorkbench(() =>
            {
                // HintInfo shows the hint, Hinting reports it, and CloseHint ends it at once.
                HintService.HintInfo("3记录");
                Assert.True(HintForm.Hinting);
                HintService.CloseHint();
                Assert.False(HintForm.Hinting);
                HintService.HintInfo("3记录");
                // The second hint is left to expire. The loop pumps messages every 100 ms for up
                // to 10 seconds until Hinting turns false, and the assertion fails if it never
                // does.
                for (DateTime end = DateTime.Now.AddSeconds(10); HintForm.Hinting && DateTime.Now < end; System.Threading.Thread.Sleep(100))
                    Application.DoEvents();
                Assert.False(HintForm.Hinting);
            });
        }

        [Fact]
        public void AProductAddedUnderAGroupIsOfThatGroupAndADeletedOneIsGone()
        {
            string name = "P-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (MDEntityClient products = MDEntityClient.Build("Products_Edit"))
            {
                products.Open();
                MDTable groups = products.GetTable("ProductGroups_Edit");
                // LocateKey(2) finds the group whose key is 2; moving the position there makes
                // Products_Edit show that group's products.
                groups.DefaultSource.Position = groups.DefaultSource.LocateKey(2);
                MDTable items = products.GetTable("Products_Edit");
                string[] names = items.DefaultSource.List.Cast<DataRowView>().Select(r => (string)r["Name"]).ToArray();
                // Tea is listed and Apple is not, which shows the products are filtered by the
                // current group.
                Assert.Contains("Tea", names);
                Assert.DoesNotContain("Apple", names);
                items.DefaultSource.AddNew(true);
                items.CurrentRecord(true)["Name"].Value = name;
                items.DefaultSource.EndEdit(true);
                // The new product takes ProductGroupID 2 from the current group.
                Assert.Equal(2, items.DefaultSource.Row["ProductGroupID"]);
                Assert.True(products.ApplyUpdate());
            }
            Assert.Equal(2, TConvert.ToInt(DataService.GetTable("Products_Edit", "ProductGroupID", new TWhereInfo("Name", TWhereOperator.Equal, name)).Rows[0][0]));
            using (MDEntityClient products = MDEntityClient.Build("Products_Edit"))
            {
                products.Open();
                MDTable groups = products.GetTable("ProductGroups_Edit");
                groups.DefaultSource.Position = groups.DefaultSource.LocateKey(2);
                MDTable items = products.GetTable("Products_Edit");
                // Locate gives a negative number when the name is missing, so a non-negative
                // position means the saved product was found.
                int position = items.DefaultSource.Locate("Name", name);
                Assert.True(position >= 0);
                items.DefaultSource.Position = position;
                Assert.True(items.DefaultSource.Delete(false));
                Assert.True(products.ApplyUpdate());
            }
            // After the delete is saved, no product of that name is left on the server.
            Assert.Equal(0, DataService.GetTable("Products_Edit", "ID", new TWhereInfo("Name", TWhereOperator.Equal, name)).Rows.Count);
        }
    }
}
