/*
 * Builds a one-column table of integer IDs holding a single row with ID 0, and on construction
 * makes that column the primary key with auto-increment and accepts the row.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Welroren.MDA.Base
{
	#region TableAdapter
    public partial class Base__TableAdapter
    {
        partial void InitAdapter();

        // 主键表(一个 ID 列)及其当前行
        private readonly PkTable pkColumn = new PkTable();
        private System.Data.DataRow pkRow;

        public Base__TableAdapter()
        {
            // The row is added before InitAdapter, because InitAdapter accepts changes on pkRow.
            pkRow = pkColumn.Rows.Add(0);
            InitAdapter();
        }

        private class PkTable : System.Data.DataTable
        {
            public readonly System.Data.DataColumn ID;
            public PkTable() { ID = Columns.Add("ID", typeof(int)); }
        }

        /// <summary>
        /// Base Pk Add
        /// </summary>
        partial void InitAdapter()
        {
            // Runs only when no key is set yet, so a second InitAdapter call changes nothing.
            if (pkColumn.PrimaryKey.Length == 0)
            {
                pkColumn.PrimaryKey = new System.Data.DataColumn[]
                {
                    pkColumn.ID,
                };
                pkColumn.ID.AutoIncrement = true;
                ((System.Data.DataRow)pkRow).AcceptChanges();
            }
        }
    }
	#endregion
}
