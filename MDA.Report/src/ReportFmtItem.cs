/*
 * Holds one stored report layout for a form, with the layout bytes in ReportFmt, and Load turns
 * the rows of a format table into a list of these items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;

namespace Welroren.MDA.Report
{
    /// <summary>
    /// 单一报表定义项
    /// </summary>
    public class ReportFmtItem
    {
        /// <summary>
        /// Zero marks an item not yet stored; the designer's save adds it in that case and updates
        /// it otherwise.
        /// </summary>
        public int ReportFmtID;
        public int FormID;
        /// <summary>
        /// Serialized layout; when null, LoadItem leaves the report as it is.
        /// </summary>
        public Byte[] ReportFmt;
        public int ReportKindCode;
        public string ReportFmtTitle;
        public string PrintFilter;
        public int RowPerPage;
        public string ModifiedUser;
        public DateTime ModifiedTime;
        public string CreateUser;
        /// <summary>
        /// 当前行打印
        /// </summary>
        public bool PrintCurrentRow;
        public DateTime CreateTime;
        internal static System.Collections.Generic.List<ReportFmtItem> Load(DataTable aTable)
        {
            // One item per row, in row order, and an empty list for an empty table. The modified
            // and created fields are not read and keep their defaults.
            System.Collections.Generic.List<ReportFmtItem> Result = new System.Collections.Generic.List<ReportFmtItem>();
            ReportFmtItem item;
            foreach (DataRow row in aTable.Rows)
            {
                item = new ReportFmtItem();
                item.ReportFmtID = TConvert.ToInt(row["ReportFmt_ID"]);
                item.FormID = TConvert.ToInt(row["Form_ID"]);
                item.FormID = TConvert.ToInt(row["form_iD"]);
                item.ReportFmt = TConvert.ToBinary(row["ReportFmt"]);
                item.ReportKindCode = TConvert.ToInt(row["ReportKind_Code"]);
                item.ReportFmtTitle = TConvert.ToString(row["ReportFmt_Title"]);
                item.PrintFilter = TConvert.ToString(row["PrintFilter"]);
                item.RowPerPage = TConvert.ToInt(row["RowPerPage"]);
                item.PrintCurrentRow = TConvert.ToBoolean(row["PrintCurrentRow"]);
                Result.Add(item);
            }
            return Result;
        }
    }
}
