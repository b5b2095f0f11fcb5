/*
 * Event arguments carrying the DataTable being merged, fixed at construction and exposed
 * read-only.
 */
using System;

namespace Welroren.MDA.Base
{
    using DataTable = System.Data.DataTable;
    /// <summary>
    /// 参数
    /// </summary>
    public class TMergingDataArgs : System.EventArgs
    {
        private DataTable FTable;
        public TMergingDataArgs(DataTable table)
        {
            FTable = table;
        }
        public DataTable Table
        {
            get { return FTable; }
        }
    }
}
