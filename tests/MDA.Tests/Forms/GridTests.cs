/*
 * Checks MDGridControl and MDGridView over an in-memory MDTable, with no server involved. The
 * tests cover column alignment taken from field types, a saved layout restored by
 * LoadFormatToStream and its AfterLoadFormat event, and multi-row selection kept when a row is
 * added. Each test builds its own table and grid.
 */
using System.IO;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Xunit;

namespace MDA.Tests.Forms
{
    public class GridTests
    {
        [Fact]
        public void ColumnsAlignAsTheirFieldsAndKeepTheirLayoutInTheFormat()
        {
            MDTable table = new MDTable { TableName = "Item", IsMemoryTable = true };
            table.Fields.Add("Name", typeof(string));
            table.Fields.Add("Qty", typeof(int));
            using (MDGridControl grid = new MDGridControl())
            {
                MDGridView view = new MDGridView();
                grid.MainView = view;
                grid.DataSource = table;
                view.PopulateColumns();
                GridColumn name = grid.ColumnByName("Name"), qty = grid.ColumnByName("Qty");
                // SyncFieldAlign gives the string column Near alignment and the int column Far
                // alignment, as asserted below.
                grid.SyncFieldAlign(name, table.GetField("Name"));
                grid.SyncFieldAlign(qty, table.GetField("Qty"));
                Assert.Equal(HorzAlignment.Near, name.AppearanceCell.TextOptions.HAlignment);
                Assert.Equal(HorzAlignment.Far, qty.AppearanceCell.TextOptions.HAlignment);

                qty.Width = 120;
                name.Visible = false;
                // The layout is saved with Qty at 120 wide and Name hidden; both are then changed,
                // so the load has something to restore.
                MemoryStream format = new MemoryStream();
                grid.SaveFormatToStream(format);
                qty.Width = 50;
                name.Visible = true;
                int loaded = 0;
                grid.AfterLoadFormat += unit => loaded++;
                // A copy of the saved bytes is loaded from a fresh stream positioned at 0, and the
                // handler must run exactly once.
                grid.LoadFormatToStream(new MemoryStream(format.ToArray()));
                Assert.Equal(120, qty.Width);
                Assert.False(name.Visible);
                Assert.Equal(1, loaded);
            }
        }

        [Fact]
        public void RowsSelectedStaySelectedWhenARowIsAdded()
        {
            MDTable table = new MDTable { TableName = "Item", IsMemoryTable = true };
            table.Fields.Add("Name", typeof(string));
            table.Rows.Add("a"); table.Rows.Add("b"); table.Rows.Add("c");
            using (MDGridControl grid = new MDGridControl())
            {
                MDGridView view = new MDGridView();
                grid.MainView = view;
                grid.DataSource = table;
                view.OptionsSelection.MultiSelect = true;
                // Rows 0 and 2 ("a" and "c") are selected; "d" is appended after them, so their
                // handles are expected to stay 0 and 2.
                view.SelectRow(0); view.SelectRow(2);
                table.Rows.Add("d");
                Assert.Equal(new[] { 0, 2 }, view.GetSelectedRows());
            }
        }
    }
}
