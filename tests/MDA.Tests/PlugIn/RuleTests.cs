/*
 * Tests the rule plugins against an in-memory order table and its line table. Each test attaches
 * one plugin with AddPlugin and ActivatePlugins, drives rows through a table's DefaultSource, and
 * then checks the values, column errors, row state or edit permission the rule produced. xUnit
 * builds a fresh instance for every test, so the constructor gives each test newly built, empty
 * tables. Every test that adds line rows first posts an order row with NewRow.
 */
using System.Data;
using System.Reflection;
using MDA.Tests.Base;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Xunit;

namespace MDA.Tests.PlugIn
{
    /// <summary>The rules that the plugins of MDA.PlugIn carry, attached to an order entity's tables and fields
    /// (AddPlugin, ActivatePlugins) as the generated sockets attach them.</summary>
    public class RuleTests
    {
        /// <summary>
        /// The one entity that owns both tables, so entity.AcceptChanges commits order and line
        /// rows together.
        /// </summary>
        readonly MDEntityClient entity = new MDEntityClient();
        readonly MDTable order, line;

        public RuleTests()
        {
            // Table takes the entity, a name, the parent table (null for order, order for line)
            // and then pairs of column name and type.
            order = InMemoryModel.Table(entity, "Order", null, "Order_ID", typeof(int), "No", typeof(string), "Locked", typeof(bool), "Total", typeof(decimal));
            line = InMemoryModel.Table(entity, "Line", order, "Line_ID", typeof(int), "Order_ID", typeof(int), "LineNo", typeof(int),
                "Qty", typeof(decimal), "Price", typeof(decimal), "Amount", typeof(decimal));
            // Both tables are opened empty here, because every test adds rows through
            // DefaultSource.
            order.OpenEmpty();
            line.OpenEmpty();
        }

        /// <summary>
        /// Adds and posts one row, setting alternating name and value arguments through
        /// MDField.Value so field plugins see each change; an odd argument count indexes past the
        /// end and throws. For example, NewRow(line, "Qty", 3m, "Price", 2.5m) sets Qty and then
        /// Price before EndEdit, and returns the source's current row, which is the posted one.
        /// </summary>
        DataRow NewRow(MDTable table, params object[] namesAndValues)
        {
            table.DefaultSource.AddNew(true);
            for (int i = 0; i < namesAndValues.Length; i += 2)
                table.GetField((string)namesAndValues[i]).Value = namesAndValues[i + 1];
            table.DefaultSource.EndEdit(true);
            return table.DefaultSource.Row;
        }

        /// <summary>An assignor of the line's Amount as Qty * Price, run when one of the fields given changes; the test plugs it in.</summary>
        ClientAssignor2_ForField AmountAssignor(params string[] triggerFields)
        {
            ClientAssignor2_ForField assignor = new ClientAssignor2_ForField(line.GetField("Amount"));
            // The second argument lists the fields the expression reads; with Qty 3 and Price 2.5
            // it yields 7.5.
            assignor.Expr = new EventExpr<object, IRecContext>((s, e) => e["Qty"].AsDecimal * e["Price"].AsDecimal, "Qty,Price");
            assignor.TrigPoint = ClientTableHookerPoint.FieldChanged;
            // Only changes to these fields rerun the assignment; one test also passes "No", a
            // column of the order table.
            assignor.TriggerFields = triggerFields;
            return assignor;
        }

        [Fact]
        public void EditCheckerRefusesToEditOrDeleteALockedRecord()
        {
            DataEditChecker_ForTable checker = new DataEditChecker_ForTable(order);
            checker.CheckExpr = new EventExpr<bool, IRecContext>((s, e) => e["Locked"].AsBool, "Locked");
            checker.Msg = new ConstExpr<string, IRecContext>("locked");
            // Locked is excluded so that field stays editable on a locked row, as asserted below,
            // while every other field is refused.
            checker.ExceptFields = new[] { "Locked" };
            checker.Options = BeforeEditCheckerOption.Modify | BeforeEditCheckerOption.Delete;
            order.AddPlugin(1, checker);
            order.ActivatePlugins();
            DataRow open = NewRow(order, "No", "A1"), locked = NewRow(order, "No", "A2", "Locked", true);
            // After this both rows are Unchanged, so the last assertion shows the refused delete
            // left the locked row untouched.
            order.AcceptChanges();

            string error;
            Assert.False(order.GetField("No").CheckEditing(order.DefaultSource, locked, false, out error));
            Assert.Equal("locked", error);
            Assert.True(order.GetField("Locked").CheckEditing(order.DefaultSource, locked, false));
            Assert.True(order.GetField("No").CheckEditing(order.DefaultSource, open, false));
            // Position 1 is the second row added, the locked one; position 0 is the open row,
            // whose delete is allowed.
            order.DefaultSource.Position = 1;
            Assert.False(order.DefaultSource.Delete(false));
            order.DefaultSource.Position = 0;
            Assert.True(order.DefaultSource.Delete(false));
            Assert.Equal(DataRowState.Unchanged, locked.RowState);
        }

        [Fact]
        public void ValidatorRefusesANumberNotGreaterThanZeroOnChangeAndOnPost()
        {
            FieldsGreaterThanZero validator = new FieldsGreaterThanZero(line);
            // With both points set, the error appears as soon as the field changes and the post is
            // also refused.
            validator.TrigPoint = ClientTableHookerPoint.FieldChanged | ClientTableHookerPoint.TablePosting;
            validator.TrigFields = new[] { "Qty", "Price" };
            line.AddPlugin(1, validator);
            line.ActivatePlugins();
            NewRow(order, "No", "A1");
            DataRow good = NewRow(line, "Qty", 2m, "Price", 3m);
            Assert.False(good.HasErrors);

            line.DefaultSource.AddNew(true);
            line.GetField("Qty").Value = 0m;
            // The column error is set while the new row is still being edited, and EndEdit then
            // throws with the same text; once Qty and Price are both 1 the post succeeds.
            Assert.Equal("Qty必须大于零", line.DefaultSource.Row.GetColumnError("Qty"));
            Assert.Contains("Qty必须大于零", Assert.ThrowsAny<System.Exception>(() => line.DefaultSource.EndEdit(true)).Message);
            line.GetField("Qty").Value = 1m;
            line.GetField("Price").Value = 1m;
            line.DefaultSource.EndEdit(true);

            // AssignNoTrig writes -1 into the already posted row without raising a field change,
            // so only the post after Edit can catch it.
            line.GetField("Price").AssignNoTrig(good, -1m);
            line.DefaultSource.Position = 0;
            line.DefaultSource.Edit();
            Assert.Contains("Price必须大于零", Assert.ThrowsAny<System.Exception>(() => line.DefaultSource.EndEdit(true)).Message);
        }

        [Fact]
        public void NewRowTakesTheValueOfTheRowBeforeIt()
        {
            MDField price = line.GetField("Price");
            price.AddPlugin(1, new DefaultValuePlugin(price));
            price.ActivatePlugins();
            NewRow(order, "No", "A1");

            // The first line has no row before it, so Price stays null.
            DataRow first = NewRow(line, "Qty", 1m);
            Assert.True(price.IsNull(first));
            // Value writes to the current row, which is still the first line, so the second line
            // copies 7.
            price.Value = 7m;
            DataRow second = NewRow(line, "Qty", 2m);
            Assert.Equal(7m, second["Price"]);
        }

        [Fact]
        public void LineNumberFollowsTheLastAndClosesUpAfterADelete()
        {
            MDField lineNo = line.GetField("LineNo");
            lineNo.AddPlugin(1, new ClientLineNoPlugin(lineNo));
            lineNo.ActivatePlugins();
            NewRow(order, "No", "A1");

            // The three lines number 1, 2 and 3 in order, and the rule makes the field not
            // updatable by hand.
            DataRow a = NewRow(line), b = NewRow(line), c = NewRow(line);
            Assert.Equal(new object[] { 1, 2, 3 }, new[] { a["LineNo"], b["LineNo"], c["LineNo"] });
            Assert.False(lineNo.Updatable);
            line.AcceptChanges();
            // Deleting b at position 1 moves c from 3 to 2, so the next new line gets 3 again.
            line.DefaultSource.Position = 1;
            line.DefaultSource.Delete(false);
            Assert.Equal(new object[] { 1, 2 }, new[] { a["LineNo"], c["LineNo"] });
            Assert.Equal(3, NewRow(line)["LineNo"]);
        }

        [Fact]
        public void ALineMovedToAnotherOrderIsNumberedAfterItsLinesThereAndNoLongerOnceTheRuleIsOff()
        {
            MDField lineNo = line.GetField("LineNo");
            ClientLineNoPlugin rule = new ClientLineNoPlugin(lineNo);
            lineNo.AddPlugin(1, rule);
            lineNo.ActivatePlugins();
            DataRow a1 = NewRow(order, "No", "A1");
            NewRow(line);
            NewRow(line);
            DataRow moved = NewRow(line);
            DataRow a2 = NewRow(order, "No", "A2");
            DataRow other = NewRow(line);
            entity.AcceptChanges();

            moved["Order_ID"] = a2["Order_ID"];
            Assert.Equal(2, moved["LineNo"]);
            other["Order_ID"] = System.DBNull.Value;
            Assert.Equal(1, other["LineNo"]);
            // With the rule inactive, moving the line back to A1 leaves its number at 2.
            rule.Active = false;
            moved["Order_ID"] = a1["Order_ID"];
            Assert.Equal(2, moved["LineNo"]);
        }

        [Fact]
        public void SumPluginKeepsTheMasterTotalOfItsDetails()
        {
            TableAmtSumPlugin sum = new TableAmtSumPlugin(line);
            // The child's Amount is summed into the master row's Total: 10 plus 15.5 gives 25.5,
            // and deleting the first line (10) leaves 15.5.
            sum.childFieldName = "Amount";
            sum.masterFieldName = "Total";
            line.AddPlugin(1, sum);
            line.ActivatePlugins();
            DataRow bill = NewRow(order, "No", "A1");

            NewRow(line, "Amount", 10m);
            NewRow(line, "Amount", 15.5m);
            Assert.Equal(25.5m, bill["Total"]);
            line.DefaultSource.Position = 0;
            line.DefaultSource.Delete(false);
            Assert.Equal(15.5m, bill["Total"]);
        }

        [Fact]
        public void AssignorComputesAFieldFromTheFieldsItNames()
        {
            MDField amount = line.GetField("Amount");
            amount.AddPlugin(1, AmountAssignor("Qty", "Price"), PluginSocketReplaceCode.Inherited);
            amount.ActivatePlugins();
            NewRow(order, "No", "A1");

            // Qty 3 times Price 2.5 gives 7.5; setting Qty to 4 on the current row recomputes 4 ×
            // 2.5 = 10.
            DataRow row = NewRow(line, "Qty", 3m, "Price", 2.5m);
            Assert.Equal(7.5m, row["Amount"]);
            line.GetField("Qty").Value = 4m;
            Assert.Equal(10m, row["Amount"]);
        }

        [Fact]
        public void AssignorLeavesADetailUnchangedWhenItsValueComesOutTheSame()
        {
            MDField amount = line.GetField("Amount");
            amount.AddPlugin(1, AmountAssignor("Qty", "Price", "No"), PluginSocketReplaceCode.Inherited);
            amount.ActivatePlugins();
            NewRow(order, "No", "A1");
            DataRow row = NewRow(line, "Qty", 3m, "Price", 2.5m);
            entity.AcceptChanges();

            // Changing the order's No leaves Amount at 7.5, and the test expects the line row to
            // stay Unchanged rather than be marked modified.
            order.GetField("No").Value = "A2";
            Assert.Equal(7.5m, row["Amount"]);
            Assert.Equal(DataRowState.Unchanged, row.RowState);
        }

        [Fact]
        public void AssignedFieldCannotBeEditedByHandWithoutACondition()
        {
            // The edit check below runs on this field returned by WithDefine.
            MDField amount = InMemoryModel.WithDefine(line.GetField("Amount"), InMemoryModel.Field("Amount", "Field_Title", "Amount"));
            ClientAssignor2_ForTable assignor = new ClientAssignor2_ForTable(line);
            assignor.AssignTo = "Amount";
            assignor.Expr = new EventExpr<object, IRecContext>((s, e) => e["Qty"].AsDecimal * e["Price"].AsDecimal, "Qty,Price");
            assignor.TrigPoint = ClientTableHookerPoint.FieldChanged;
            assignor.TriggerFields = new[] { "Qty", "Price" };
            // With this flag the assigned Amount is refused for editing, while a trigger field
            // such as Qty stays editable.
            assignor.NoModifyAssignedField = true;
            line.AddPlugin(1, assignor);
            line.ActivatePlugins();
            NewRow(order, "No", "A1");

            DataRow row = NewRow(line, "Qty", 3m, "Price", 2.5m);
            Assert.Equal(7.5m, row["Amount"]);
            Assert.False(amount.CheckEditing(line.DefaultSource, row, false));
            Assert.True(line.GetField("Qty").CheckEditing(line.DefaultSource, row, false));
        }

        [Fact]
        public void AssignorOfTheResponseKindComputesItsFieldOnAnotherThread()
        {
            MDField amount = line.GetField("Amount");
            ClientAssignor2_ForField assignor = AmountAssignor("Qty", "Price");
            assignor.AJAXType = AJAXTypeCode.Response;
            amount.AddPlugin(1, assignor, PluginSocketReplaceCode.Inherited);
            amount.ActivatePlugins();
            NewRow(order, "No", "A1");

            // the field changes wait for the post, which hands them to a thread
            DataRow row = NewRow(line, "Qty", 3m, "Price", 2.5m);
            // The result arrives on another thread, so the test polls at most 50 times at 100 ms,
            // about 5 seconds, before asserting.
            for (int i = 0; i < 50 && !object.Equals(7.5m, row["Amount"]); i++)
                System.Threading.Thread.Sleep(100);
            Assert.Equal(7.5m, row["Amount"]);
        }

        [Fact]
        public void AnAssignorOfTheResponseKindRunBeforeTheSaveLetsTheSaveGoOn()
        {
            ClientAssignor2_ForTable assignor = new ClientAssignor2_ForTable(line);
            assignor.AssignTo = "Amount";
            assignor.Expr = new EventExpr<object, IRecContext>((s, e) => e["Qty"].AsDecimal * e["Price"].AsDecimal, "Qty,Price");
            assignor.TrigPoint = ClientTableHookerPoint.BeforeSubmit;
            assignor.TriggerFields = new[] { "Qty", "Price" };
            assignor.AJAXType = AJAXTypeCode.Response;
            line.AddPlugin(1, assignor);
            line.ActivatePlugins();
            NewRow(order, "No", "A1");
            DataRow row = NewRow(line, "Qty", 3m, "Price", 2.5m);

            // RaisePreApplyUpdating is non-public, so reflection invokes it with a context built
            // over the entity and a null ParamContext.
            EntityUpdateContext update = new EntityUpdateContext(entity, (ParamContext)null); // as ApplyUpdate raises it first
            typeof(MDEntityClient).GetMethod("RaisePreApplyUpdating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(entity, new object[] { update });
            // The save must not be cancelled; the Amount of 7.5 is then awaited for up to 5000 ms
            // because it is computed on another thread.
            Assert.False(update.Cancel);
            Assert.True(System.Threading.SpinWait.SpinUntil(() => object.Equals(7.5m, row["Amount"]), 5000)); // on another thread
        }

        /// <summary>A SQL check that reads its result as a reader (SQLChecker2) reports each row it returns.</summary>
        [Fact]
        public void ACheckReadingItsResultReportsEachRowItReturns()
        {
            // A two-row table with No values A1 and A2 stands in as the query result that the
            // reader returns.
            DataTable result = new DataTable();
            result.Columns.Add("No", typeof(string));
            result.Rows.Add("A1");
            result.Rows.Add("A2");
            Welroren.MDA.Core.TDataError errors = new Welroren.MDA.Core.TDataError();
            using (IDataReader reader = result.CreateDataReader())
                DataErrorHelper.AddError(errors, this, new EventExpr<string, IRecContext>((s, e) => e["No"].AsString + " is locked", "No"), reader, null);
            // One error per row, in reader order: "A1 is locked" and then "A2 is locked".
            Assert.Equal(new[] { "A1 is locked", "A2 is locked" }, errors.ConvertAll(x => x.Content));
        }
    }
}
