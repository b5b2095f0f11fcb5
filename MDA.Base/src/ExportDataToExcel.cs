/*
 * Writes export data to an Excel workbook through OleDBManageExcel. Export creates one sheet per
 * exported table, titled with the table's Title and headed by its field Titles, and fills rows
 * from the matching DataView unless only the structure is requested. CreateTemplate builds a
 * one-sheet workbook with the given column headers. Private helpers build two-dimensional object
 * arrays that are laid out as rows by columns.
 */
namespace Welroren.MDA.Base
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Reflection;
    using System.IO;
    using System.Linq;
    using Welroren.MDA.Utils;

    public class ExportDataToExcel : IExportData
    {
        public bool Export(DataExportArgs ExportArgs)
        {
            // An existing file is deleted first. If it cannot be deleted, the failure is reported
            // through TUtility.TrigFalse and the export returns false.
            if (File.Exists(ExportArgs.FilePath))
            {
                try
                {
                    File.Delete(ExportArgs.FilePath);
                }
                catch (Exception e)
                {
                    TUtility.TrigFalse("该文件被其他进程使用,不能继续!", e);
                    return false;
                }
            }

            OleDBManageExcel excel = new OleDBManageExcel(ExportArgs.FilePath, false);
            foreach (ExportTableDefine tableDefine in ExportArgs.TableDefines)
            {
                IList<string> sheetName = new List<string>();
                foreach (EntityFieldDefine fieldDefine in tableDefine.Fields)
                {
                    sheetName.Add(fieldDefine.Define.Title);
                }

                excel.AddSheet(tableDefine.ETableDefine.Title, sheetName);
                // With the ExportStructure option, sheets keep only their header row.
                if (ExportArgs.Option != DataExportOption.ExportStructure)
                {
                    object[,] data = GetTableFieldData(tableDefine, ExportArgs);
                    excel.BatchInsertData(tableDefine.ETableDefine.Title, sheetName.ToArray(), data);
                }
            }

            // Returns true once every table has been processed.
            return true;
        }

        public bool CreateTemplate(string FileName, List<string> Data)
        {
            bool b = false;
            if (File.Exists(FileName))
            {
                try
                {
                    File.Delete(FileName);
                }
                catch (Exception e)
                {
                    // A failed delete is reported, but unlike Export this method still goes on to
                    // create the workbook.
                    TUtility.TrigFalse("该文件被其他进程使用,不能继续!", e);
                }
            }

            OleDBManageExcel excel = new OleDBManageExcel(FileName, false);
            excel.AddSheet("导入模板", Data);
            b = true;
            return b;
        }

        /// <summary>
        /// Builds a two-column description grid: for each table, one title row, then one row per
        /// field holding its Name and Title, then one blank separator row. The separator after the
        /// last table is dropped.
        /// </summary>
        private object[,] GetTableDescrData(DataExportArgs args)
        {
            int rowCount = 0;
            foreach (ExportTableDefine tableDef in args.TableDefines)
            {
                rowCount += 1;
                rowCount += tableDef.Fields.Count;
                rowCount += 1;
            }

            int index = 0;
            // Example: tables with 2 and 3 fields give 4 + 5 - 1 = 8 rows. The first title is at
            // row 0, its fields at rows 1-2, and row 3 is blank; the second title is at row 4,
            // with its fields at rows 5-7.
            rowCount--;
            object[,] data = new object[rowCount, 2];
            foreach (ExportTableDefine tableDef in args.TableDefines)
            {
                data[index, 0] = string.Format("表:{0}[{1}]", tableDef.ETableDefine.Title, tableDef.ETableDefine.Name);
                foreach (EntityFieldDefine fieldDef in tableDef.Fields)
                {
                    index++;
                    data[index, 0] = fieldDef.Define.Name;
                    data[index, 1] = fieldDef.Define.Title;
                }

                // Skips past the last field row and the blank separator to reach the next table's
                // title row.
                index += 2;
            }

            return data;
        }

        /// <summary>
        /// Fills the grid column by column: each field walks every row of the view that is keyed by
        /// the table Name. The array is sized from that view's row count and the table's field
        /// count.
        /// </summary>
        private object[,] GetTableFieldData(ExportTableDefine tableDef, DataExportArgs ExportArgs)
        {
            int rowCount = ExportArgs.DataViews[tableDef.ETableDefine.Name].Count;
            int colCount = tableDef.Fields.Count;
            object[,] data = new object[rowCount, colCount];
            int rowIndex = 0;
            int colIndex = 0;
            foreach (EntityFieldDefine fieldDef in tableDef.Fields)
            {
                foreach (DataRowView row in ExportArgs.DataViews[tableDef.ETableDefine.Name])
                {
                    // Resolves the MDField by name on the view's underlying MDTable, so the value
                    // can be formatted according to its data type.
                    MDField MdField = (row.DataView.Table as MDTable).GetField(fieldDef.Define.Name);
                    if (MdField.TDefine.Atom.DataType == TDataType.DateTime)
                        data[rowIndex, colIndex] = DateTimeHelper.DateTimeToStdStr(TConvert.ToDateTime(row.Row[fieldDef.Define.Name]));
                    else
                        data[rowIndex, colIndex] = MdField.AsText(row.Row);
                    rowIndex++;
                    // Stops filling a column after 65536 rows; any array rows past that point stay
                    // null.
                    if (rowIndex >= 65536)
                    {
                        break;
                    }
                }

                colIndex++;
                // The row index is reset so that the next field's column starts at the top.
                rowIndex = 0;
            }

            return data;
        }

        /// <summary>
        /// Returns "@" for string fields and the general format for any other type.
        /// </summary>
        private string GetFormatLocal(FieldDefine field)
        {
            if (field.Atom.DataType == TDataType.String)
                return "@";
            else
                return "G/通用格式";
        }
    }
}
