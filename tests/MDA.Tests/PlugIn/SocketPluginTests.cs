/*
 * Each test attaches one plugin to the in-memory Order/Line entity built by the constructor, then
 * drives rows through Add as a user would. It asserts what the rule did to rows, field values or
 * the exception raised on posting. xUnit builds a new instance for every test, so the tables start
 * empty and no plugin carries over from one test to the next.
 */
using System;
using System.Data;
using MDA.Tests.Base;
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.PlugIn
{
    /// <summary>The rules that the plugins of the sockets carry, attached as the sockets attach them (AddPlugin, then the
    /// host's ActivatePlugins) to an order entity whose master Order and detail Line are wired as MDEntityClient wires them.</summary>
    public class SocketPluginTests
    {
        /// <summary>
        /// Both tables belong to this one entity, which lets the Line plugins reach the current
        /// Order row.
        /// </summary>
        readonly MDEntityClient entity = new MDEntityClient();
        readonly MDTable order, line;

        public SocketPluginTests()
        {
            // Columns follow as name/type pairs. The null master makes Order the top table.
            order = InMemoryModel.Table(entity, "Order", null, "Order_ID", typeof(int), "No", typeof(string), "Title", typeof(string), "PYShort", typeof(string),
                "Qty", typeof(int), "Amount", typeof(decimal));
            // Passing order as master makes Line its detail, joined on Order_ID. The sequence and
            // sum tests rely on that link.
            line = InMemoryModel.Table(entity, "Line", order, "Line_ID", typeof(int), "Order_ID", typeof(int), "Seq_No", typeof(int), "SubTotal", typeof(decimal));
            // The tables are opened empty, so row counts such as the 3 in the duplicate test count
            // only what the test adds.
            order.OpenEmpty();
            line.OpenEmpty();
        }

        /// <summary>
        /// Registers the plugin at slot 1 with Replace and activates it at once, so the rule is
        /// live before the first Add.
        /// </summary>
        static void Plug(MDTable table, IPlugin<MDTable> plugin)
        {
            table.AddPlugin(1, plugin, PluginSocketReplaceCode.Replace);
            table.ActivatePlugins();
        }

        /// <summary>
        /// Field-level counterpart, used by the field duplicate checker and by the default-value,
        /// sequence, lookup and short-code plugins.
        /// </summary>
        static void Plug(MDField field, IPlugin<MDField> plugin)
        {
            field.AddPlugin(1, plugin, PluginSocketReplaceCode.Replace);
            field.ActivatePlugins();
        }

        /// <summary>Adds a row as a user does (AddNew, field values, EndEdit) and gives it back.</summary>
        static DataRow Add(MDTable table, params object[] namesAndValues)
        {
            // Values go through GetField(...).Value rather than the DataRow, so field plugins see
            // each edit. EndEdit(true) posts the row, and table checks throw from there.
            table.DefaultSource.AddNew(true);
            // Names and values alternate, so the array must hold whole pairs.
            for (int i = 0; i < namesAndValues.Length; i += 2)
                table.GetField((string)namesAndValues[i]).Value = namesAndValues[i + 1];
            table.DefaultSource.EndEdit(true);
            // With no pairs given, as in Add(line), the row holds only what the plugins and the
            // master link fill in.
            return table.DefaultSource.Row;
        }

        [Fact]
        public void DuplicateKeyIsRefusedWithItsMessageAndOnlyWarnedWhenAWarning()
        {
            ClientDupChecker_ForTable dup = new ClientDupChecker_ForTable(order) { Fields = new[] { "No" }, Msg = new ConstExpr<string, IRecContext>("单号不能重复") };
            Plug(order, dup);
            Add(order, "No", "A1");
            // The second A1 fails on posting, and only part of the message is checked.
            Assert.Contains("单号不能重复", Assert.ThrowsAny<Exception>(() => Add(order, "No", "A1")).Message);
            // Drops the refused pending row, so the later count sees A1, B1 and the warned A1: 3
            // rows.
            order.DefaultSource.CancelEdit();
            Add(order, "No", "B1");
            // At warning level a duplicate no longer throws, so the next A1 is posted.
            dup.IsWarning = true;
            Add(order, "No", "A1");
            Assert.Equal(3, order.Rows.Count);
        }

        [Fact]
        public void UniqueFieldGetsAFieldDuplicateChecker()
        {
            // Title is not defined unique, so Build gives no checker.
            Assert.Null(ClientDupChecker_ForField.Build(order.GetField("Title")));
            // Wraps No in a definition whose IsUnique is true, which is what Build looks for.
            MDField no = InMemoryModel.WithDefine(order.GetField("No"), InMemoryModel.Field("No", "IsUnique", true));
            ClientDupChecker_ForField dup = ClientDupChecker_ForField.Build(no);
            Plug(no, dup);
            Add(order, "No", "A1");
            Assert.Contains("不能重复", Assert.ThrowsAny<Exception>(() => Add(order, "No", "A1")).Message);
        }

        [Fact]
        public void ValidatorRefusesABadValueWithItsMessageOnlyAtErrorLevelAndWhenItsConditionHolds()
        {
            // The rule fires only when Condition holds (No is set) and Expr is true (Qty over
            // 100). TablePosting checks it when the row is posted.
            ClientValidator2_ForTable check = new ClientValidator2_ForTable(order)
            {
                Condition = new EventExpr<bool, IRecContext>((s, e) => !e["No"].IsNull, "No"),
                Expr = new EventExpr<bool, IRecContext>((s, e) => e["Qty"].AsInt > 100, "Qty"),
                MsgExpr = new ConstExpr<string, IRecContext>("数量不能超过100"),
                Level = ErrorLevel.Error,
                TrigPoint = ClientTableHookerPoint.TablePosting,
                TriggerFields = new[] { "" },
            };
            Plug(order, check);
            // No is set and 500 > 100 at Error level, so posting throws.
            Assert.Contains("数量不能超过100", Assert.ThrowsAny<Exception>(() => Add(order, "No", "A1", "Qty", 500)).Message);
            order.DefaultSource.CancelEdit();
            // No is unset, so the condition fails and the row posts with no error despite Qty 500.
            Assert.False(Add(order, "Qty", 500).HasErrors);
            check.Level = ErrorLevel.Warning;
            // At Warning level the row is posted and the message lands in RowError instead of
            // being thrown.
            Assert.Equal("数量不能超过100", Add(order, "No", "A2", "Qty", 500).RowError);
        }

        [Fact]
        public void DefaultValueIsSetOnANewRowAndOnUpdateUnlessOnlyOnInsert()
        {
            // Counts evaluations, so each value shows which evaluation set it.
            int n = 0;
            TFieldDefaultValuePlugin title = new TFieldDefaultValuePlugin(order.GetField("Title")) { Expression = new EventExpr<object, IRecContext>((s, e) => "T" + ++n) };
            Plug(order.GetField("Title"), title);
            DataRow row = Add(order, "No", "A1");
            Assert.Equal("T1", row["Title"]);
            // Marks the row unchanged, so the next post is an update, not an insert.
            order.AcceptChanges();
            order.GetField("Qty").Value = 3;
            order.DefaultSource.EndEdit(true);
            // The update re-evaluates the expression: n = 2 gives T2.
            Assert.Equal("T2", row["Title"]);
            title.Options = AssignorOption.OnInsert;
            order.GetField("Qty").Value = 4;
            order.DefaultSource.EndEdit(true);
            // Still T2 rather than T3, so OnInsert stopped the evaluation on update.
            Assert.Equal("T2", row["Title"]);
        }

        [Fact]
        public void SequenceNumberFollowsTheLastOneOfItsMaster()
        {
            Plug(line.GetField("Seq_No"), new ClientSeqNoPlugin(line.GetField("Seq_No")));
            Add(order, "No", "A1");
            // Three lines under A1 take 1, 2 and 3.
            Add(line); Add(line); Add(line);
            line.DefaultSource.Position = 1;
            // Deletes the line at position 1 (sequence 2), leaving 1 and 3.
            line.DefaultSource.Delete(false);
            // 4 is the last number plus one, not the count plus one (3) and not the gap (2).
            Assert.Equal(4, Add(line)["Seq_No"]);
            Add(order, "No", "B1");
            // B1 has no lines yet, so its sequence restarts at 1.
            Assert.Equal(1, Add(line)["Seq_No"]);
        }

        [Fact]
        public void SumPluginSumsTheDetailsIntoTheMaster()
        {
            Plug(line, new TableAmtSumPlugin(line) { childFieldName = "SubTotal", masterFieldName = "Amount" });
            DataRow bill = Add(order, "No", "A1");
            Add(line, "SubTotal", 2.5m);
            Add(line, "SubTotal", 4m);
            // 2.5 + 4 = 6.5.
            Assert.Equal(6.5m, bill["Amount"]);
            line.DefaultSource.Position = 0;
            line.DefaultSource.Delete(false);
            // Deleting the 2.5 line leaves 4, so the sum follows deletes too.
            Assert.Equal(4m, bill["Amount"]);
        }

        [Fact]
        public void LookupConditionTakesTheWhereBoundToTheRecord()
        {
            MDField title = order.GetField("Title");
            Plug(title, new FieldSetRefWherePlugin(title) { Where = new ConstExpr<string, IRecContext>("<Owner_ID> = @Order_ID") });
            DataRow row = Add(order, "No", "A1");
            // @Order_ID is bound to the row's value: an Order_ID of 5 gives "<Owner_ID> = 5".
            // <Owner_ID> is left as written.
            Assert.Equal("<Owner_ID> = " + row["Order_ID"], ((TSqlWhereItem)title.GetRefCondition(row, true).Items[0]).Sql);
        }

        [Fact]
        public void ShortCodeTakesThePinyinInitialsOfTheTitle()
        {
            Plug(order.GetField("PYShort"), new GenPYShortPlugIn(order.GetField("PYShort")) { SourceFieldName = "Title" });
            // The expected value shows the space dropped and the Latin letter upper-cased.
            Assert.Equal("ZGRA1", Add(order, "Title", "中国人 a1")["PYShort"]);
        }

        [Fact]
        public void RowColourWithoutAConditionColoursTheRecordAndLeavesItsTableOpenWhenReleased()
        {
            // A plugin created and disposed without ever being attached must not throw.
            new TableGetRowColorPlugin_ForTable(line).Dispose();
            Plug(order, new TableGetRowColorPlugin_ForTable(order) { BackColor = new ConstExpr<object, IRecContext>(System.Drawing.Color.Red) });
            System.Drawing.Color fore = System.Drawing.Color.Empty, back = fore;
            // With no condition set, GetColor reports a colour for field No of the record and
            // fills back with the constant Red.
            Assert.True(order.GetField("No").GetColor(Add(order, "No", "A1"), ref fore, ref back));
            Assert.Equal(System.Drawing.Color.Red, back);
            bool disposed = false;
            order.Disposed += (s, e) => disposed = true;
            // Releasing the plugins must not dispose the table they served.
            order.DeactivatePlugins();
            Assert.False(disposed);
        }
    }
}
