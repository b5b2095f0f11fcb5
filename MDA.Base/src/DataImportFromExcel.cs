/*
 * Copies rows from an Excel sheet into an in-memory table shaped like a temporary import table. It
 * then writes per-row import results back into a new sheet of the same workbook. InsertDataTable
 * maps target fields to sheet columns through MatchDefine. UpdateExcel expects one status string
 * per sheet row, in the order Import.Query returns them. DataExcelImportArgs carries the file,
 * sheet, target table, mapping and host ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 从Excel数据导入
    /// </summary>
    public class DataImportFromExcel
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataImportFromExcel()
        {
        }

        /// <summary>
        /// 将Excel数据内容插入DataTable中
        /// </summary>
        /// <param name="args">参数</param>
        /// <returns></returns>
        public DataTable InsertDataTable(DataExcelImportArgs args)
        {
            // The sheet supplies the data and the named table definition supplies the target
            // columns.
            DataTable dtSheetData = Import.Query(args.Excel, args.Sheet);
            TableDefine define = TableDefine.GetByName(args.ImportTmpTable, true);
            MDTable table = new MDTable(EntityDefine.Build(define));
            // RowNo is 1-based and counts data rows as returned by the query, and the same number
            // appears in error messages.
            int nRow = 1;
            foreach (DataRow dataRow in dtSheetData.Rows)
            {
                DataRow row = table.NewRow(true);
                row["Host_ID"] = args.HostID;
                row["RowNo"] = nRow;
                foreach (FieldDefine field in define.Fields)
                {
                    // MatchDefine maps a target field name to a sheet column name. Unmapped
                    // fields, or fields mapped to an empty name, keep the value NewRow gave them.
                    if (!args.MatchDefine.ContainsKey(field.Field_Name))
                        continue;
                    if (string.IsNullOrEmpty(args.MatchDefine[field.Field_Name]))
                        continue;
                    try
                    {
                        object value = dataRow[args.MatchDefine[field.Field_Name]];
                        // Null sheet cells are skipped, so the new row's value for that field is
                        // kept.
                        if (!TConvert.IsNull(value))
                            row[field.Field_Name] = value;
                    }
                    catch (Exception Ex)
                    {
                        // Any read or assignment failure is passed to TUtility.TrigFalse with its
                        // row number and field name.
                        TUtility.TrigFalse("第" + nRow + "行字段[" + field.Field_Name + "]导入数据错误!", Ex);
                    }
                }
                table.Rows.Add(row);
                nRow++;
            }
            return table;
        }

        /// <summary>
        /// 更新临时表中的导入状态数据
        /// </summary>
        /// <param name="args">转入参数</param>
        /// <param name="data">更新数据</param>
        public void UpdateExcel(DataExcelImportArgs args, string[] data)
        {
            try
            {
                DataTable dtSheetData = Import.Query(args.Excel, args.Sheet);
                IList<string> columns = new List<string>();
                // The status column goes first; a sheet column with the same name is not added
                // again, so its values come from data instead of the sheet.
                columns.Add("导入状态");
                foreach (DataColumn col in dtSheetData.Columns)
                {
                    if (!columns.Contains(col.ColumnName))
                        columns.Add(col.ColumnName);
                }
                // Rows × columns, filled column by column. E.g. 3 rows with sheet columns A and B
                // give columns [status, A, B] and a 3×3 array with os[i,0] = data[i]. If data has
                // fewer entries than rows, the exception is caught below.
                object[,] os = new object[dtSheetData.Rows.Count, columns.Count];
                int colIndex = 0;
                foreach (string col in columns)
                {
                    for (int i = 0; i < dtSheetData.Rows.Count; i++)
                    {
                        if (TStringHelper.Equal(col, "导入状态"))
                            os[i, colIndex] = data[i];
                        else
                            os[i, colIndex] = dtSheetData.Rows[i][col];
                    }
                    colIndex++;
                }
                OleDBManageExcel dm = new OleDBManageExcel(args.Excel, false);
                // The result sheet is named with the current date; if that name exists, a random
                // number from 0 to 99 is appended.
                string sheet = "转入结果" + DateTimeHelper.DateToStdStr(System.DateTime.Now, false);
                if (dm.GetSheetInfos().ContainsKey(sheet))
                    sheet = sheet + new Random().Next(100);
                dm.AddSheet(sheet, columns);
                dm.BatchInsertData(sheet, columns.ToArray(), os);
            }
            catch(Exception Ex)
            {
                TUtility.TrigFalse("导入结果写入Excel错误!", Ex);
            }
        }
    }

    /// <summary>
    /// excel导入参数
    /// </summary>
    [Serializable]
    public struct DataExcelImportArgs
    {
        private string excel;
        private string sheet;
        private string importTmpTable;
        private bool isOverrideData;
        private Dictionary<string, string> matchDefine;
        private int hostID;
        
        /// <summary>
        /// excel路径名
        /// </summary>
        public string Excel
        {
            get { return excel; }
        }
        /// <summary>
        /// 页名
        /// </summary>
        public string Sheet
        {
            get { return sheet; }
        }

        /// <summary>
        /// 要转入的实体名称
        /// </summary>
        public string ImportTmpTable
        {
            get { return importTmpTable; }
        }

        /// <summary>
        /// 是否覆盖数据
        /// </summary>
        public bool IsOverrideData
        {
            get { return isOverrideData; }
        }

        /// <summary>
        /// 匹配定义
        /// </summary>
        public Dictionary<string, string> MatchDefine
        {
            get { return matchDefine; }
        }

        /// <summary>
        /// 主机ID
        /// </summary>
        public int HostID
        {
            get { return hostID; }
            // HostID is the only settable member; because this is a struct, setting it on a copy
            // leaves the caller's value unchanged.
            set { hostID = value; }
        }

        /// <summary>
        /// 初始化构造函数
        /// </summary>
        /// <param name="excel">excel路径名</param>
        /// <param name="sheet">页名</param>
         /// <param name="importTmpTable">要转入的实体名称</param>
        /// <param name="isOverrideData">是否覆盖数据</param>
        /// <param name="matchDefine">匹配定义</param>
        public DataExcelImportArgs(string excel, string sheet, string importTmpTable, bool isOverrideData,
            Dictionary<string, string> matchDefine)
        {
            this.excel = excel;
            this.sheet = sheet;
            this.importTmpTable = importTmpTable;
            this.isOverrideData = isOverrideData;
            this.matchDefine = matchDefine;
            // HostID is -1 until set. A default-constructed struct instead has 0 and a null
            // MatchDefine, which InsertDataTable would dereference.
            this.hostID = -1;
        }
    }
}
