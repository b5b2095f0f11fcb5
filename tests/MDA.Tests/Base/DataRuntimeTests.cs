/*
 * Exercises the client data runtime on an in-memory Order master with a Line detail. xUnit builds
 * a new instance for each test, so the constructor's tables and the log start fresh every time.
 * Event handlers append to log, and tests compare its sequence. The tests cover field
 * Changing/Changed, the bind source's add, post and delete, required-field errors, master-detail
 * linking, edit detection, merging server keys, and a field plugin loaded through a socket
 * factory. They also cover named filters, row contexts, a summing TableSQL and session
 * serialisation. AtomHost, F__900001, Qty__Field and AmountPlugin give the socket provider a host,
 * a factory, a socket and the plugin it loads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Base
{
    /// <summary>Stands for a field atom (the socket host) whose generated socket class the plug-in assembly registered.</summary>
    class AtomHost : ISocketDefine
    {
        public int ID { get { return 900001; } }
        public string Name { get { return "Qty"; } }
        public int App_ID { get { return 2; } }
        public MDClassCode ClassCode { get { return default(MDClassCode); } }
        public long Timestamp { get { return 41; } }
    }

    /// <summary>A field plugin: while active, a change of its field sets Amount = Qty * Price on the row.</summary>
    class AmountPlugin : BasePlugin_Field
    {
        public AmountPlugin(MDField owner) : base(owner) { }
        /// <summary>
        /// The handler is attached after base activation and detached before base deactivation, so
        /// it runs only between ActivatePlugins and DeactivatePlugins.
        /// </summary>
        protected override void Activate() { base.Activate(); Owner.Changed += OnChanged; }
        protected override void Deactivate() { Owner.Changed -= OnChanged; base.Deactivate(); }
        void OnChanged(object sender, TFieldChangeArgs e)
        {
            MDTable t = Owner.Table;
            // Worked: Qty 3 and Price 5 give Amount 15. AssignNoTrig writes Amount without raising
            // Amount's own change events.
            t.GetField("Amount").AssignNoTrig(e.Row, TConvert.ToInt(e.Row["Qty"]) * TConvert.ToInt(e.Row["Price"]));
        }
    }

    /// <summary>Shaped like the generated sockets (Welroren.MDA.Tools *.Client.Plugin.cs): HostName, OnLoadPlugins adding the plugin, factory F__id.</summary>
    class Qty__Field : PluginSocket_MDField
    {
        public override string HostName { get { return "Qty"; } }
        /// <summary>
        /// AddPlugin uses key 100 with Replace, so loading the socket twice still leaves one plugin
        /// on the field.
        /// </summary>
        protected override void OnLoadPlugins(MDField sender)
        {
            if (sender != null)
                sender.AddPlugin(100, new AmountPlugin(sender), PluginSocketReplaceCode.Replace);
        }
        /// <summary>What PluginSocket&lt;T&gt;.Build does with the socket it got from the provider.</summary>
        public void Load(MDField owner) { Owner = owner; OnLoadPlugins(owner); }
    }

    class F__900001 : BaseSocketFactory
    {
        /// <summary>
        /// Ignores the host and returns a new socket on each call.
        /// </summary>
        public override object Create(ISocketDefine host) { return new Qty__Field(); }
    }

    /// <summary>The client data runtime: an order entity with a detail table wired as MDEntityClient.AddTable wires its
    /// tables (MDTable of MDFields, a TBindSource per table, the detail bound through the master's relation).</summary>
    public class DataRuntimeTests
    {
        readonly MDEntityClient entity = new MDEntityClient();
        readonly MDTable order, line;
        /// <summary>
        /// Event handlers append entries here, and tests assert the exact order.
        /// </summary>
        readonly List<string> log = new List<string>();

        /// <summary>
        /// Line's second field, Order_ID, is joined to Order's key by the relation that
        /// InMemoryModel.Table creates. No is required, and its caption is the text the
        /// required-field error message carries.
        /// </summary>
        public DataRuntimeTests()
        {
            order = InMemoryModel.Table(entity, "Order", null, "Order_ID", typeof(int), "No", typeof(string), "Qty", typeof(int), "Price", typeof(int), "Amount", typeof(int));
            line = InMemoryModel.Table(entity, "Line", order, "Line_ID", typeof(int), "Order_ID", typeof(int), "Item", typeof(string));
            order.GetField("No").Nullable = false;
            order.GetField("No").Caption = "单号";
            order.OpenEmpty();
            line.OpenEmpty();
        }

        /// <summary>
        /// The key comes from the BindNewRow handler added in InMemoryModel.Table. Price is always
        /// 5, so products in later tests are Qty times 5.
        /// </summary>
        DataRow NewOrder(string no)
        {
            order.DefaultSource.AddNew(true);
            order.GetField("No").Value = no;
            order.GetField("Price").Value = 5;
            order.DefaultSource.EndEdit(true);
            return order.DefaultSource.Row;
        }

        [Fact]
        public void ValueChangesRaiseChangingAndChangedButAssignNoTrigDoesNot()
        {
            MDField qty = order.GetField("Qty");
            // The Changing handler clamps proposals above 100, so writing 500 logs the proposal
            // 500 but Changed sees 100.
            qty.Changing += (s, e) => { log.Add("changing " + e.ProposedValue); if (TConvert.ToInt(e.ProposedValue) > 100) e.ProposedValue = 100; };
            qty.Changed += (s, e) => log.Add("changed " + qty[e.Row]);
            DataRow row = NewOrder("A1");
            log.Clear();
            qty.Value = 7;
            qty.Value = 500;
            // AssignNoTrig stores 3 but adds nothing to the log, which is why the log ends at
            // "changed 100".
            qty.AssignNoTrig(row, 3);
            Assert.Equal(new[] { "changing 7", "changed 7", "changing 500", "changed 100" }, log);
            Assert.Equal(3, qty[row]);
        }

        [Fact]
        public void AddNewRaisesTheBindEventsAndEndEditPostsTheRow()
        {
            order.BindAdding += (s, e) => log.Add("adding");
            order.BindNewRow += (s, e) => log.Add("new");
            order.Posting += (s, e) => log.Add("posting " + e.Row["No"]);
            DataRow a = NewOrder("A1"), b = NewOrder("B2");
            // For each row the order is BindAdding, then BindNewRow, then Posting when EndEdit
            // runs.
            Assert.Equal(new[] { "adding", "new", "posting A1", "adding", "new", "posting B2" }, log);
            Assert.Equal(2, order.Rows.Count);
            Assert.Equal(DataRowState.Added, b.RowState);
            // Position is zero-based, while RecordInfo shows the one-based position over the
            // count.
            Assert.Equal(1, order.DefaultSource.Position);
            Assert.Equal("2/2", order.DefaultSource.RecordInfo);
        }

        [Fact]
        public void RequiredFieldLeftEmptyBlocksThePost()
        {
            order.DefaultSource.AddNew(true);
            // The new row has an empty No, which is required, so posting it throws.
            Exception ex = Assert.ThrowsAny<Exception>(() => order.DefaultSource.EndEdit(true));
            Assert.Contains("单号不能为空", ex.Message);
            // With BlockOnError off, EndEdit(false) leaves the message as a column error on the
            // row instead of throwing.
            order.BlockOnError = false;
            order.DefaultSource.EndEdit(false);
            Assert.Equal("单号不能为空", order.Rows[0].GetColumnError("No"));
            order.GetField("Price").Value = 1;
            // Setting another field does not clear the error, and EndEdit(true) still throws while
            // No is empty.
            Exception again = Assert.ThrowsAny<Exception>(() => order.DefaultSource.EndEdit(true));
            Assert.Contains("单号不能为空", again.Message);
            order.GetField("No").Value = "A1";
            // Filling No lets the post succeed and clears the row's errors.
            order.DefaultSource.EndEdit(true);
            Assert.False(order.Rows[0].HasErrors);
        }

        [Fact]
        public void CancelledDeleteKeepsTheRowAndDeleteRemovesIt()
        {
            NewOrder("A1");
            order.AcceptChanges();
            // The handler refuses only the first delete, while the log is still empty.
            order.BindDeleting += (s, e) => { if (log.Count == 0) { log.Add("refused"); e.Cancel = true; } };
            Assert.False(order.DefaultSource.Delete(false));
            Assert.Equal(DataRowState.Unchanged, order.Rows[0].RowState);
            // The second delete goes through: the row stays in Rows as Deleted but drops out of
            // the source's view.
            Assert.True(order.DefaultSource.Delete(false));
            Assert.Equal(DataRowState.Deleted, order.Rows[0].RowState);
            Assert.Equal(0, order.DefaultSource.Count);
        }

        [Fact]
        public void DetailFollowsItsMasterAndMarksItModified()
        {
            DataRow a = NewOrder("A1");
            order.AcceptChanges();
            line.DefaultSource.AddNew(true);
            line.GetField("Item").Value = "bolt";
            line.DefaultSource.EndEdit(true);
            DataRow l = line.DefaultSource.Row;
            // The detail row takes its master's key through the relation. Because AutoMasterEdit
            // is on, the accepted master turns Modified.
            Assert.Equal(a["Order_ID"], l["Order_ID"]);
            Assert.Equal(DataRowState.Modified, a.RowState);
            Assert.Same(order, line.Parent);
            NewOrder("B2");
            // The new order B2 becomes current, so the detail view, which follows the current
            // master, is empty until the position returns to A1.
            Assert.Equal(0, line.DefaultSource.Count);
            order.DefaultSource.Position = 0;
            Assert.Equal(1, line.DefaultSource.Count);
        }

        [Fact]
        public void ARowGivenBackTheValuesItShowsIsNotInEditButOneGivenANewValueIs()
        {
            NewOrder("A1");
            line.DefaultSource.AddNew(true);
            line.DefaultSource.EndEdit(true);
            order.AcceptChanges();
            line.AcceptChanges();
            // as Mono's bindings do when an editor is left: the value it shows written back, an empty text for a null
            DataRowView no = order.DefaultSource.RowView, item = line.DefaultSource.RowView;
            // Writing back the same No, or an empty text where Item is null, does not count as an
            // edit. A genuinely new value does.
            no.BeginEdit();
            no["No"] = "A1";
            item.BeginEdit();
            item["Item"] = "";
            Assert.False(entity.IsEdit());
            item["Item"] = "bolt";
            Assert.True(entity.IsEdit());
        }

        [Fact]
        public void MergeDeltaSwapsTemporaryKeysForServerKeysInMasterAndDetail()
        {
            DataRow a = NewOrder("A1");
            line.DefaultSource.AddNew(true);
            line.GetField("Item").Value = "bolt";
            line.DefaultSource.EndEdit(true);
            // The delta table is named like the entity table and carries the server key 501 for
            // the row the client posted with a temporary key.
            DataSet delta = new DataSet();
            DataTable o = delta.Tables.Add("Order");
            o.Columns.Add("Order_ID", typeof(int)); o.Columns.Add("No", typeof(string)); o.Columns.Add("Price", typeof(int));
            o.Rows.Add(501, "A1", 5);
            o.AcceptChanges();
            order.MergeDelta(delta);
            // The count stays 1, so the server row is merged into the local row rather than added.
            // The relation was created with constraints, which in ADO.NET cascade the key update
            // to the detail row.
            Assert.Equal(1, order.Rows.Count);
            Assert.Equal(501, a["Order_ID"]);
            Assert.Equal(501, line.Rows[0]["Order_ID"]);
        }

        [Fact]
        public void PluginFromARegisteredSocketRunsWhileActive()
        {
            BaseSocketProvider provider = new BaseSocketProvider();
            AtomHost host = new AtomHost();
            // The host counts as stale until a factory type is registered for it.
            Assert.True(provider.IsSocketClassStale(host));
            provider.Register(host, typeof(F__900001));
            Assert.False(provider.IsSocketClassStale(host));
            // GetObject is non-public and is reached by reflection. It returns what the registered
            // factory creates, here a Qty__Field.
            object socket = typeof(BaseSocketProvider).GetMethod("GetObject", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(provider, new object[] { host });
            MDField qty = order.GetField("Qty");
            ((Qty__Field)socket).Load(qty);
            ((Qty__Field)socket).Load(qty);
            // The second Load replaces the plugin under the same key instead of adding another.
            Assert.Equal(1, qty.Plugins.Count);
            Assert.Same(qty.Plugins.Find(typeof(AmountPlugin)), qty.AsType(typeof(AmountPlugin), true));
            qty.ActivatePlugins();
            DataRow row = NewOrder("A1");
            // Worked while active: Qty 3 times Price 5 writes Amount 15.
            qty.Value = 3;
            Assert.Equal(15, row["Amount"]);
            qty.DeactivatePlugins();
            // After deactivation, changing Qty to 4 leaves Amount at 15.
            qty.Value = 4;
            Assert.Equal(15, row["Amount"]);
            Assert.Null(qty.AsType(typeof(AmountPlugin), false));
        }

        [Fact]
        public void NamedFiltersCombineOnTheBindSource()
        {
            foreach (string no in new[] { "A1", "A2", "B1" })
                NewOrder(no);
            // The named filter and FilterInfo apply together: of A1, A2 and B1, only A2 both
            // starts with A and differs from A1.
            order.DefaultSource.SetFilter("prefix", "No like 'A%'");
            order.DefaultSource.FilterInfo = new TWhereInfo("No", TWhereOperator.NoEqual, "A1");
            Assert.Equal(1, order.DefaultSource.Count);
            Assert.Equal("A2", order.DefaultSource.Row["No"]);
            // Clearing the named filter leaves A2 and B1. Locate returns B1's zero-based index in
            // that view, which is 1.
            order.DefaultSource.SetFilter("prefix", null);
            Assert.Equal(2, order.DefaultSource.Count);
            Assert.Equal(2, order.DefaultSource.Locate("No", "B1") + 1);
        }

        [Fact]
        public void TheTextOfANumberThatNoFormatterShowsIsItsDigits()
        {
            DataRow row = NewOrder("A1");
            // Price holds 5 and has no formatter, so AsText is the plain digits.
            Assert.Equal("5", new RecEventContext(row)["Price"].AsText);
        }

        [Fact]
        public void ASumMarkedToParentAddsEachSourceRowIntoTheParentRowAndACountCountsTheRows()
        {
            DataSet ds = new DataSet();
            DataTable head = ds.Tables.Add("Head"), lines = ds.Tables.Add("Lines"), source = new DataTable("Source");
            head.Columns.Add("ID", typeof(int)); head.Columns.Add("Qty", typeof(double));
            lines.Columns.Add("ID", typeof(int)); lines.Columns.Add("Qty", typeof(double));
            source.Columns.Add("ID", typeof(int)); source.Columns.Add("Qty", typeof(double));
            lines.PrimaryKey = new[] { lines.Columns["ID"] };
            ds.Relations.Add(head.Columns["ID"], lines.Columns["ID"]);
            DataRow parent = head.Rows.Add(1, 0.0);
            lines.Rows.Add(1, 0.0);
            source.Rows.Add(1, 2.0);
            source.Rows.Add(1, 3.0);
            // Rows are grouped by the key ID. Worked: source Qty values 2 and 3 for ID 1 add up to
            // 5, which lands in head's row 1, the parent of lines' row 1 through the relation.
            new TableSQL("ID/key,Qty/sum/toparent", source).SelectInto(source.Select(), UpdateFilter.All, lines, null, null);
            Assert.Equal(5.0, parent["Qty"]);
            // A null Qty is added so that count has a value to skip.
            source.Rows.Add(1, null);
            // With no target table, SelectInto returns a new result table.
            DataTable counted = new TableSQL("ID/key,Qty/count", source).SelectInto(source.Select(), UpdateFilter.All, null, null, null);
            Assert.Equal(2, TConvert.ToInt(counted.Rows[0]["Qty"])); // the rows with a value
        }

        /// <summary>A rule reads and writes a row through its context (e["Qty"].Value = ...), on a plain table too.</summary>
        [Fact]
        public void ARowContextWritesItsFieldsAndReadsThemByPosition()
        {
            DataRow row = NewOrder("A1");
            // A context over a row of an MDTable writes straight into that row.
            new DataRowContext(null, row)["Qty"].Value = 4;
            Assert.Equal(4, row["Qty"]);
            // InMemoryModel.Row builds a one-row table, so position 0 is the No column.
            DataRowContext plain = InMemoryModel.Row("No", "B1");
            Assert.Equal("B1", plain[0].AsString);
        }

        [Fact]
        public void ASessionKeepsItsSettingsWhenSerialized()
        {
            ClientSessionInfo session = new ClientSessionInfo();
            session.Props.Add("Theme", ParamDirection.InputOutput, "Blue");
            // The binary round trip keeps Props with their values.
            ClientSessionInfo copy = (ClientSessionInfo)TUtility.DeserializeBin(TUtility.SerializeBin(session));
            Assert.Equal("Blue", copy.Props["Theme"].AsString);
        }
    }
}
