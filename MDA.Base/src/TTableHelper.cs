/*
 * Static helpers for ADO.NET DataTable, DataRow, DataView and DataRelation objects in a
 * master-detail data layer. They look up columns by name, read primary keys and build filter
 * strings from them, and find or create relations. They also test and open row edits, copy field
 * values between rows, copy table structure and data, group and sum rows, merge one table into
 * another by key, and build insert, update and delete commands for saving a table through a data
 * adapter. The class has no fields. GetColumns feeds SetKeyFields and SetRelation, CopyDataStru
 * feeds the copy, grouping and distinct routines, and the AssignSameFields overloads all end in
 * the six-argument version that does the copying.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Data;
using System.Data.Common;
using Welroren.MDA.Utils;
namespace Welroren.MDA.Base
{
    /// <summary>
    /// Declared static so that AssignSameFields and CopyDataTable can be extension methods, called
    /// as row.AssignSameFields(...) or view.CopyDataTable(...).
    /// </summary>
    public static class TTableHelper
    {
     
        #region 得到DataColumn对象

        /// <summary>
        /// 由字段名取得在列集合中的索引位置
        /// </summary>
        /// <param name="dt">表</param>
        /// <param name="fields">字段名集合，为空则返回空</param>
        /// <returns>字段索引数组</returns>
        public static DataColumn[] GetColumns(DataTable dt, string[] fields)
        {
            // A null table or a null name array returns null, not an empty array. SetKeyFields
            // relies on this to leave the existing primary key untouched.
            if (dt == null || fields == null)
                return null;
            // The output keeps the order of the input names, so it can be used directly as a
            // primary key or as relation columns. An empty name array gives an empty array.
            DataColumn[] columns = new DataColumn[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                // The collection indexer returns null for an unknown name instead of throwing. The
                // null check turns that into an MDAException that names the table and the field.
                DataColumn column = dt.Columns[fields[i]];
                if (column == null)
                    throw new MDAException("表 {0} 中不存在字段 {1}", dt.TableName, fields[i]);
                else
                    columns[i] = column;
            }
            return columns;
        }

        /// <summary>
        /// 由DataColumn[]组成表达式
        /// </summary>
        /// <param name="columns">DataColumn集合</param>
        /// <returns>表达式</returns>
        public static string DataColumnsToStr(DataColumn[] columns)
        {
            // Joins the column names with commas, e.g. columns ID and Name give "ID,Name".
            StringBuilder sb = new StringBuilder();
            foreach (DataColumn dc in columns)
                sb.Append(dc.ColumnName + ',');
            // Removes the comma added after the last name. With no columns the builder stays empty
            // and an empty string is returned.
            if (sb.Length > 0)
                sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        /// <summary>
        /// 将DataColumn[]转成字符串数组
        /// </summary>
        /// <param name="columns">DataColumn集合</param>
        /// <returns>字符串数组</returns>
        public static string[] DataColumnsToStrs(DataColumn[] columns)
        {
            // Copies the names into a new array of the same length, in array order.
            string[] strs = new string[columns.Length];
            int i = 0;
            foreach (DataColumn dc in columns)
                strs[i++] = dc.ColumnName;
            return strs;
        }
        #endregion

        /// <summary>
        /// 设置关键字
        /// </summary>
        /// <param name="dt">数据表对像</param>
        /// <param name="keyFields">作为关键字的字段名集合</param>
        public static void SetKeyFields(DataTable dt, string[] keyFields)
        {
            // If either argument is null, GetColumns returns null and the key is left as it was.
            // An unknown field name throws before the key is changed.
            DataColumn[] columns = GetColumns(dt, keyFields);
            if (columns != null)
                dt.PrimaryKey = columns;
        }

        /// <summary>
        /// 根据源表的关键字取出目表的DataColumn集合
        /// </summary>
        /// <param name="src">源表对象</param>
        /// <param name="dst">目表对象</param>
        /// <returns>DataColumn数组</returns>
        public static DataColumn[] GetKeyCols(DataTable src, DataTable dst)
        {
            // Pairs each primary-key column of src, in key order, with the dst column of the same
            // name. A name missing from dst leaves a null entry, because the collection indexer
            // returns null.
            DataColumn[] cols = new DataColumn[src.PrimaryKey.Length];
            for (int i = 0; i < cols.Length; i++)
                cols[i] = dst.Columns[src.PrimaryKey[i].ColumnName];
            return cols;
        }

        /// <summary>
        /// 返回数据行所构成的关键字数组
        /// </summary>
        /// <param name="row">数据行</param>
        public static object GetKeyValues(DataRow row)
        {
            // The result is an object[] returned as object. A table without a primary key gives an
            // empty array. For a row keyed on (OrderID, LineNo) with values 7 and 2 the result is
            // {7, 2}.
            if (row == null)
                return null;
            DataColumn[] keys = row.Table.PrimaryKey;
            object[] values = new object[keys.Length];
            for (int i = 0; i < keys.Length; i++)
                values[i] = row[keys[i]];
            return values;
        }

        /// <summary>
        /// 拼接关键字段为相等条件
        /// </summary>
        public static string GetKeyFilter(DataRow row)
        {
            // A null row gives an empty filter, not null.
            if (row == null)
                return "";
            StringBuilder sb = new StringBuilder();
            DataColumn[] keys = row.Table.PrimaryKey;
            // Writes one "column=value" term per primary-key column, in key order, joined by " and
            // ". The value text comes from TConvert.ValueToFilterStr. With key columns ID and Code
            // the result has the form ID=<v1> and Code=<v2>.
            for (int i = 0; i < keys.Length; i++)
            {
                if (i > 0)
                    sb.Append(" and ");
                sb.Append(keys[i].ColumnName + "=" + TConvert.ValueToFilterStr(row[keys[i]]));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 拼接主表关键字为相等条件
        /// </summary>
        public static string GetFilterByMaster(DataRow masterRow, DataRelation rela)
        {
            // A null row or a null relation gives an empty filter.
            if (masterRow == null || rela == null)
                return "";
            StringBuilder sb = new StringBuilder();
            // Child and parent columns are paired by position, so the i-th child column name is
            // matched against the master row's value in the i-th parent column. A relation
            // Orders.ID to Lines.OrderID gives OrderID=<master ID value>, which selects that
            // master's detail rows.
            for (int i = 0; i < rela.ChildColumns.Length; i++)
            {
                if (i > 0)
                    sb.Append(" and ");
                sb.Append(rela.ChildColumns[i].ColumnName + "=" + TConvert.ValueToFilterStr(masterRow[rela.ParentColumns[i]]));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 两个字段名集合是否相等
        /// </summary>
        public static bool ColumnsEqual(string[] fields, DataColumn[] cols)
        {
            // Checks only that each column name occurs in fields, not the reverse. Extra names in
            // fields still give true, and an empty cols gives true. The match itself is done by
            // TStringHelper.Exist.
            foreach (DataColumn col in cols)
                if (!TStringHelper.Exist(fields, col.ColumnName))
                    return false;
            return true;
        }

        /// <summary>
        /// 关联两个数据表
        /// </summary>
        /// <param name="mData">主表</param>
        /// <param name="dData">从表</param>
        /// <param name="mFields">主表关联字段</param>
        /// <param name="dFields">从表关联字段</param>
        /// <returns>建好的新关联对象</returns>
        public static DataRelation SetRelation(DataTable mData, DataTable dData, string[] mFields, string[] dFields)
        {
            // Each lookup throws on a missing field, so in that case no relation is added.
            DataColumn[] mKeys = GetColumns(mData, mFields);
            DataColumn[] dKeys = GetColumns(dData, dFields);
            // Adds to the master table's DataSet with a null name and createConstraints true. That
            // adds a unique constraint on the parent columns and a foreign key on the child
            // columns, so existing data that breaks either makes the add throw. The master table
            // must belong to a DataSet.
            return mData.DataSet.Relations.Add(null, mKeys, dKeys, true);
        }

        /// <summary>
        /// 得到匹配的关联（主明细数据集可能存了两个相同的关联对象）
        /// </summary>
        /// <param name="mTable">主表对象</param>
        /// <param name="cTable">明细表对象</param>
        /// <param name="mFields">主表的关联字段</param>
        /// <param name="dFields">明细表的关联字段</param>
        /// <returns>已有的关联</returns>
        public static DataRelation GetRelation(DataTable mTable, DataTable cTable, string[] mFields, string[] dFields)
        {
            // Scans every relation in the master's DataSet, not only its ChildRelations. Returns
            // the first whose parent and child tables are these two and whose column names match
            // the given fields, or null if none match.
            foreach (DataRelation rela in mTable.DataSet.Relations)
            {
                // Only the parent side has its column count compared with mFields. The child side
                // relies on ColumnsEqual alone, which ignores extra names in dFields.
                if (rela.ParentTable == mTable && rela.ChildTable == cTable)
                    if (mFields.Length == rela.ParentColumns.Length && ColumnsEqual(mFields, rela.ParentColumns)
                        && ColumnsEqual(dFields, rela.ChildColumns))
                        return rela;
            }
            return null;
        }

        /// <summary>
        /// 得到主表下明细表匹配的关联对象
        /// </summary>
        /// <param name="mTable">主表对象（对主机那个）</param>
        /// <param name="cTable">明细表对象（明细集那个）</param>
        /// <returns>已有的关联对像</returns>
        public static DataRelation GetRelation(DataTable mTable, DataTable cTable)
        {
            // Returns the first child relation of mTable whose child is cTable, whatever its
            // columns. If more than one relation joins the two tables, the collection's order
            // decides which is returned.
            foreach (DataRelation rela in mTable.ChildRelations)
            {
                if (rela.ChildTable == cTable)
                    return rela;
            }
            return null;
        }

        /// <summary>
        /// 是否为新插入状态
        /// </summary>
        /// <param name="row">数据行对象</param>
        public static bool IsNewRow(DataRow row)
        {
            // Detached covers a row made by NewRow but not yet added. Added covers a row added
            // since the last AcceptChanges. Both count as new. The bitwise test works because each
            // DataRowState value is a single bit.
            return row != null && (row.RowState & (DataRowState.Detached | DataRowState.Added)) != 0;
        }

        /// <summary>
        /// 是否正在编辑
        /// </summary>
        /// <param name="row">数据行</param>
        public static bool IsEditRow(DataRow row)
        {
            // A Proposed version exists only between BeginEdit and EndEdit or CancelEdit. So this
            // detects an open edit, not a saved change.
            return row != null && row.HasVersion(DataRowVersion.Proposed);
        }

        /// <summary>
        /// 是否已被更改
        /// </summary>
        /// <param name="row">数据行</param>
        public static bool IsModifyRow(DataRow row)
        {
            // Any state other than Unchanged counts as changed: Added, Modified, Deleted or
            // Detached. An open edit also counts, so a row being edited reports true before
            // EndEdit commits it.
            return row != null && (row.RowState != DataRowState.Unchanged || row.HasVersion(DataRowVersion.Proposed));
        }

        /// <summary>
        /// 置为编辑状态，如已被置为编辑则不执行直接返回
        /// </summary>
        /// <param name="row">数据行</param>
        public static void EditRow(DataRow row)
        {
            // Skipping BeginEdit when an edit is already open makes repeated calls harmless. The
            // caller must still end the edit with EndEdit or CancelEdit.
            if (row != null && !row.HasVersion(DataRowVersion.Proposed))
                row.BeginEdit();
        }

        /// <summary>
        /// 返回父表的行
        /// </summary>
        /// <param name="row">子表数据行</param>
        /// <returns>返回第一个相关的父表行</returns>
        public static DataRow GetParentRow(DataRow row)
        {
            //用于明细表在删除时
            if (row.RowState == DataRowState.Deleted)
                return row.Table.ParentRelations.Count > 0 ? row.GetParentRow(row.Table.ParentRelations[0], DataRowVersion.Original) : null;
            else
                return row.Table.ParentRelations.Count > 0 ? row.GetParentRow(row.Table.ParentRelations[0]) : null;
        }

        /// <summary>
        /// 用于返回父表对象
        /// </summary>
        public static DataTable GetParentTable(DataTable Table)
        {
            // Uses only the first parent relation, the same one GetParentRow uses. A table without
            // parents gives null.
            return Table.ParentRelations.Count > 0 ? Table.ParentRelations[0].ParentTable : null;
        }

        /// <summary>
        /// 返回指定行的指定字段值
        /// </summary>
        /// <param name="row">行对象</param>
        /// <param name="columnName">字段名</param>
        public static object GetRowValue(DataRow row, string columnName)
        {
            // A deleted row has no Current version and reading it that way throws, so its Original
            // value is returned instead.
            if (row.RowState == DataRowState.Deleted)
                return row[columnName, DataRowVersion.Original];
            else
                return row[columnName];
        }

        /// <summary>
        /// Same as the name-based overload, but indexed by the column object, which skips the name
        /// lookup.
        /// </summary>
        public static object GetRowValue(DataRow row, DataColumn column)
        {
            if (row.RowState == DataRowState.Deleted)
                return row[column, DataRowVersion.Original];
            else
                return row[column];
        }

        /// <summary>
        /// 新增一个字段
        /// </summary>
        /// <param name="dt">新增字段的表</param>
        /// <param name="fd">新增字段的类型，如不包括约束关系和默认值等不会加入</param>
        public static void NewField(DataTable dt, DataColumn fd)
        {
            // A new column is built because the source column already belongs to its own table,
            // and a DataColumn can sit in only one table's collection.
            DataColumn column = new DataColumn();
            // Only the type, name and MaxLength are carried over. AllowDBNull, default value,
            // expression, caption, uniqueness and auto-increment keep their defaults.
            column.DataType = fd.DataType;
            column.ColumnName = fd.ColumnName;
            column.MaxLength = fd.MaxLength;
            // Throws if dt already has a column with this name. A null fd throws on the first
            // property read above, which is how CopyDataStru fails on an unknown field name.
            dt.Columns.Add(column);
        }

        /// <summary>
        /// 获取错误行
        /// </summary>
        /// <param name="data">数据集对象</param>
        /// <returns>返回数据集状态异常的数据行</returns>
        public static DataRow GetErrorRow(DataSet data)
        {
            // Searches tables in DataSet order and rows in table order, and returns the first row
            // with HasErrors set, or null. Deleted rows are included, since Rows keeps them until
            // AcceptChanges.
            foreach (DataTable dt in data.Tables)
                foreach (DataRow row in dt.Rows)
                    if (row.HasErrors)
                        return row;
            return null;
        }

        /// <summary>
        /// 将fromRow内与toRow相同名称的字段赋值给toRow，忽略值为DBNull和表ToTable内没有的字段。
        /// </summary>
        /// <param name="toRow">目标行对象</param>
        /// <param name="fromRow">待复制行对象</param>
        public static void AssignSameFields(this DataRow toRow, DataRow fromRow, bool isTrig)
        {
            // Extension form that copies null values too and excludes no fields, going through the
            // four- and five-argument overloads.
            AssignSameFields(toRow, fromRow, isTrig, true); //复制空值
        }

        /// <summary>
        /// Passes no exclusion list.
        /// </summary>
        public static void AssignSameFields(DataRow toRow, DataRow fromRow, bool isTrig, bool assignNull)
        {
            AssignSameFields(toRow, fromRow, null, isTrig, assignNull);
        }
        

        /// <summary>
        /// 将fromRow内与toRow相同名称的字段赋值给toRow，忽略值为DBNull和表ToTable内没有的字段。
        /// </summary>
        /// <param name="toRow">目标行对象</param>
        /// <param name="fromRow">待复制行对象</param>
        public static void AssignSameFields(DataRow toRow, DataRow fromRow, List<DataColumn> excludeFields, bool isTrig, bool assignNull)
        {
            // Fixes isLookup to true, so with isTrig true the copy writes straight through the row
            // indexer instead of using AssignNoLookup.
            AssignSameFields(toRow, fromRow, excludeFields, isTrig, true, assignNull);
        }
        

        /// <summary>
        /// 将fromRow内与toRow相同名称的字段赋值给toRow，忽略值为DBNull和表ToTable内没有的字段。
        /// </summary>
        /// <param name="toRow">目标行对象</param>
        /// <param name="fromRow">待复制行对象</param>
        public static void AssignSameFields(DataRow toRow, DataRow fromRow, List<DataColumn> excludeFields, bool isTrig, bool isLookup, bool assignNull)
        {
            // Null when the target is a plain DataTable. Then every value is written through the
            // row indexer, and isTrig only decides whether the second pass runs.
            MDTable mdTable = toRow.Table as MDTable;
            // If the caller already has an edit open, this method joins it and leaves it open.
            // Otherwise it opens one, so all assignments are committed together by the EndEdit at
            // the end.
            bool lastEdit = false;
            if (IsEditRow(toRow))
                lastEdit = true;
            else
                toRow.BeginEdit();
            // Walks the target's columns by index and uses mdTable.Fields[i] with the same index.
            // So the MDTable's Fields must be in the same order as its Columns.
            for (int i = 0; i < toRow.Table.Columns.Count; i++)
            {
                // The source column is found by the target column's name. A name absent from the
                // source gives null, and that column is skipped below.
                DataColumn fromColumn = fromRow.Table.Columns[toRow.Table.Columns[i].ColumnName];
                // The same column as toRow.Table.Columns[i], fetched by name so excludeFields can
                // be tested against both tables' column objects.
                DataColumn toColumn = toRow.Table.Columns[toRow.Table.Columns[i].ColumnName];
                // An excluded column can be listed as either table's column object, since both are
                // tested.
                if (excludeFields != null && (excludeFields.Contains(fromColumn) || excludeFields.Contains(toColumn)))
                    continue;
                // With assignNull false, a DBNull in the source leaves the target value as it was.
                if (fromColumn != null)
                    if (assignNull || fromRow[fromColumn] != DBNull.Value)
                    {
                        // Three write paths. On an MDTable with isTrig false, the value goes
                        // through the field's AssignNoTrig. With isTrig true and isLookup false it
                        // goes through AssignNoLookup. Otherwise it is a plain indexer write.
                        if (mdTable != null && !isTrig)
                            mdTable.Fields[i].AssignNoTrig(toRow, fromRow[fromColumn]);
                        else if (mdTable != null && !isLookup)
                            mdTable.Fields[i].AssignNoLookup(toRow, fromRow[fromColumn]);
                        else
                            toRow[i] = fromRow[fromColumn];
                    }
            }
            //会有先后次序的关联问题
            if (isTrig)
            {
                // Second pass, run only when isTrig is true. Each column whose target value,
                // compared with TUtility.Equal, differs from a non-null source value is assigned
                // again. This covers a case where assigning a later column changed an earlier one.
                // DBNull sources are skipped here whatever assignNull says.
                for (int i = 0; i < toRow.Table.Columns.Count; i++)
                {
                    DataColumn fromColumn = fromRow.Table.Columns[toRow.Table.Columns[i].ColumnName];
                    DataColumn toColumn = toRow.Table.Columns[toRow.Table.Columns[i].ColumnName];
                    if (excludeFields != null && (excludeFields.Contains(fromColumn) || excludeFields.Contains(toColumn)))
                        continue;
                    if (fromColumn != null)
                        if (!TUtility.Equal(toRow[toColumn], fromRow[fromColumn]))
                            if (fromRow[fromColumn] != DBNull.Value)
                            {
                                if (mdTable != null && !isTrig)
                                    mdTable.Fields[i].AssignNoTrig(toRow, fromRow[fromColumn]);
                                else if (mdTable != null && !isLookup)
                                    mdTable.Fields[i].AssignNoLookup(toRow, fromRow[fromColumn]);
                                else
                                    toRow[i] = fromRow[fromColumn];
                            }
                }
            }
            // Ends only an edit that this method began. An edit opened by the caller stays open.
            if (!lastEdit)
                toRow.EndEdit();
        }




        /// <summary>
        /// 创建与原始数据表结构相同的空表
        /// </summary>
        /// <param name="dt">原始数据表</param>
        /// <param name="ffields">原始数据表的字段名用豆号分开,空表示全部</param>
        public static DataTable CopyDataStru(DataTable dt, string ffields)
        {
            // A new, detached table with only the chosen columns. No rows, keys or constraints are
            // copied.
            DataTable dst = new DataTable();

            // Binary remoting format makes the table serialize in binary form instead of XML.
            dst.RemotingFormat = System.Data.SerializationFormat.Binary;

            try
            {
                // A non-empty list picks columns in the listed order, e.g. "Code,Qty" gives a
                // two-column table Code, Qty. An unknown name reaches NewField as null and throws.
                if (!string.IsNullOrEmpty(ffields))
                {
                    TStringList fieldnames = new TStringList();
                    fieldnames = TStringHelper.CommaTextToList(ffields);
                    for (int i = 0; i < fieldnames.Count; i++)
                    {
                        NewField(dst, dt.Columns[fieldnames[i]]);
                    }

                    return dst;
                }

                // A null or empty list copies every column, in source order.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    NewField(dst, dt.Columns[i]);
                }

                return dst;
            }
            catch
            {
                // On any failure the half-built table is disposed, and the exception is rethrown
                // with its original stack trace.
                dst.Dispose();
                throw;
            }
        }
               

        /// <summary>
        /// 将指定DataView中的数据拷贝到
        /// </summary>
        /// <param name="fromDataView">原始数据表</param>
        /// <param name="toTable">目标表</param>
        /// <param name="selectFieldfilter">选择要返回的记录所要使用的筛选条件。这个条件是根据DataColumn ColumnName属性建立的</param>
        public static void CopyTableData(DataView fromDataView, DataTable toTable, string selectFieldfilter)
        {
            // With no extra filter the rows come from enumerating the view itself, so its
            // RowFilter, RowStateFilter and Sort all apply.
            if (string.IsNullOrEmpty(selectFieldfilter))
            {
                foreach (DataRowView drv in fromDataView)
                {
                    // Each row is created from toTable and filled by the extension
                    // AssignSameFields with isTrig true, which copies nulls and, for an MDTable
                    // target, runs the second pass. It is then added.
                    DataRow dr = toTable.NewRow();
                    AssignSameFields(dr, drv.Row, true);
                    toTable.Rows.Add(dr);
                }
                return;
            }
            string fFilter = string.Empty;
            // The view's own RowFilter, if any, is ANDed with the extra filter, each wrapped in
            // parentheses so an "or" inside either keeps its meaning. "Qty>0" and "Code='A' or
            // Code='B'" give "(Qty>0) and (Code='A' or Code='B')".
            if (fromDataView.RowFilter != "")
            {
                fFilter = string.Format("({0}) and ({1})", fromDataView.RowFilter, selectFieldfilter);
            }
            else
            {
                fFilter = selectFieldfilter;
            }
            // Table.Select with a filter and a sort returns current rows in that order, so the
            // view's RowStateFilter plays no part on this path.
            foreach (DataRow row in fromDataView.Table.Select(fFilter, fromDataView.Sort)) 
            {
                DataRow dr = toTable.NewRow();
                AssignSameFields(dr, row, true);
                toTable.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Copies the given rows in enumeration order, each into a new row of toTable matched by
        /// column name.
        /// </summary>
        public static void CopyTableData(ICollection<DataRow> rows, DataTable toTable)
        {
            foreach (DataRow row in rows)
            {
                DataRow dr = toTable.NewRow();
                AssignSameFields(dr, row, true);
                toTable.Rows.Add(dr);
            }
        }

        public static DataTable CopyDataTable(this DataView dv, string selectFields, string selectFieldfilter)
        {
            // Builds the column subset first, then fills it. selectFields follows CopyDataStru's
            // comma-list rules, where empty means all columns.
            DataTable toTable = CopyDataStru(dv.Table, selectFields);
            // The view's RowFilter is saved and, unless selectFieldfilter is the empty string,
            // written back in the finally block even when copying throws.
            string oldFilter = dv.RowFilter;
            try
            {
                CopyTableData(dv, toTable, selectFieldfilter);
                return toTable;
            }
            finally
            {
                if (selectFieldfilter != "")
                {
                    dv.RowFilter = oldFilter;
                }
            }
        }

        /// <summary>
        /// 指定表的以逗号分隔的字段值列表
        /// </summary>
        /// <param name="fromDataView">原始数据表</param>
        /// <param name="IDfieldName">字段名</param>
        /// <param name="isDistinct">是否要将重复的值去掉</param>
        /// <param name="selectFieldfilter">选择要返回的记录所要使用的筛选条件。这个条件是根据DataColumn ColumnName属性建立的</param>
        public static string GetFieldValueString(DataView fromDataView, string IDfieldName, bool isDistinct, string selectFieldfilter)
        {
            // Holds the view's own filter while the combined one is in force. The finally block
            // puts it back, so the view is unchanged after the call, even after an exception.
            string savedViewFilter = null;
            try
            {
                if (!string.IsNullOrEmpty(selectFieldfilter))
                {
                    savedViewFilter = fromDataView.RowFilter;
                    if (fromDataView.RowFilter != "")
                    {
                        // Same parenthesized AND as CopyTableData, but set on the view itself so
                        // that the loop below sees only the matching rows.
                        fromDataView.RowFilter = string.Format("({0}) and ({1})", fromDataView.RowFilter, selectFieldfilter);
                    }
                    else
                    {
                        fromDataView.RowFilter = selectFieldfilter;
                    }
                }
                // Values are kept as ints in first-seen order. Contains is a linear scan, so
                // distinct mode grows with the square of the row count.
                List<int> distinctValueList = new List<int>();
                DataColumn column = fromDataView.Table.Columns[IDfieldName];
                foreach (DataRowView rowView in fromDataView)
                {
                    // Each value is converted with TConvert.ToInt, and a result of 0 is skipped,
                    // so such rows add nothing. Values 3, 0, 5, 3 give a comma-separated "3,5,3",
                    // or "3,5" with isDistinct.
                    int intKey = TConvert.ToInt(rowView.Row[column]);
                    if (intKey == 0)
                        continue;
                    if (isDistinct && distinctValueList.Contains(intKey))
                        continue;
                    distinctValueList.Add(intKey);
                }
                return distinctValueList.Merge(',');
            }
            finally
            {
                if (!string.IsNullOrEmpty(selectFieldfilter))
                {
                    fromDataView.RowFilter = savedViewFilter;
                }
            }
        }

        /// <summary>
        /// 根据一个DataRow和一个字段名，返回该Row的该字段的值
        /// </summary>
        public static object GetFieldValue(DataRow row, string fieldname, bool conParent)
        {
            // DataRowVersion.Default reads the Proposed value while an edit is open and the
            // Current value otherwise.
            return GetFieldValue(row, fieldname, conParent, DataRowVersion.Default);
        }

        public static object GetFieldValue(DataRow row, string fieldName, bool conParent, DataRowVersion rowVersion)
        {
            // The row's own column wins. The parent is consulted only when the row's table lacks
            // the field.
            if (row.Table.Columns.Contains(fieldName))
                return row[fieldName, rowVersion];
            if (conParent)
            {
                // Goes one level up through the first parent relation. A deleted child uses its
                // Original key values to find the parent.
                DataRow parentrow = GetParentRow(row);
                if (parentrow != null && parentrow.Table.Columns.Contains(fieldName))
                {
                    // An Added parent has no Original version, so asking for Original would throw.
                    // Such a parent is always read at its default version.
                    if (parentrow.RowState == DataRowState.Added)
                        return parentrow[fieldName];
                    else
                        return parentrow[fieldName, rowVersion];
                }
            }
            // DBNull, not null, means neither the row nor its parent has the field.
            return System.DBNull.Value;
        }

        
        /// <summary>
        /// 返回指定数据行是否存在任何一个关联的子表（主表明细表中当前行仍有明细记录即返回true）
        /// </summary>
        /// <param name="row">指定数据行</param>
        /// <returns>返回是否有子行</returns>
        public static bool DataRowHasChild(DataRow row)
        {
            // 如果是从表为空则直接返回False
            if (row.Table != null && row.Table.ChildRelations != null)
            {
                // Returns true at the first child relation that yields any child rows for this
                // row. A table with no child relations gives false.
                foreach (DataRelation rightRelation in row.Table.ChildRelations)
                {
                    if (row.GetChildRows(rightRelation).Length > 0)
                        return true;
                }
            }
            return false;

        }

        /// <summary>
        /// 获取与当前行同级的其它行。通过关联主表获取
        /// </summary>
        /// <param name="aRow">当前数据行</param>
        /// <returns>与当前行同级的数据行，如主表为NULL则直接返回当前行</returns>
        public static DataRow[] GetSiblingRows(DataRow aRow)
        {
            // Siblings are the children of this row's parent through the relation between the two
            // tables, so the result includes aRow itself.
            DataRow parentRow = GetParentRow(aRow);
            // No parent row, whether for an orphan detail or a table without parent relations,
            // gives a one-element array holding aRow.
            if (parentRow == null)
                return new DataRow[] { aRow };
            DataSet data = aRow.Table.DataSet;
            DataRelation rela = null;
            // Takes the first relation in the whole DataSet that runs from the parent's table to
            // this row's table.
            foreach (DataRelation ds in data.Relations)
            {
                if (ds.ChildTable == aRow.Table && ds.ParentTable == parentRow.Table)
                {
                    rela = ds;
                    break;
                }
            }
            // Falls back to aRow alone if no such relation is found.
            return rela == null ? new DataRow[] { aRow } : parentRow.GetChildRows(rela);
        }

        /// <summary>
        /// DataTable的数据行集合
        /// </summary>
        /// <param name="table">数据表</param>
        /// <param name="dataviewrowstate">用该表数据行集合的类型检索行集合</param>
        /// <returns>返回数据行集合</returns>
        public static ICollection TableRows(DataTable table, DataViewRowState dataviewrowstate)
        {
            // A List<DataRow> returned as the non-generic ICollection.
            List<DataRow> rows = new List<DataRow>();
            foreach (DataRow row in table.Rows)
            {
                // Keeps rows whose state bit lies inside the mask, treating DataRowState and
                // DataViewRowState bits as aligned. The row states are Detached 1, Unchanged 2,
                // Added 4, Deleted 8, Modified 16. CurrentRows is 2|4|16 = 22. A Modified row
                // gives 16 & 22 = 16 and is kept. A Deleted row gives 8 & 22 = 0 and is dropped.
                if (((int)row.RowState & (int)dataviewrowstate) == (int)row.RowState)
                    rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// 根据字段名集合对对应的字段赋值
        /// </summary>
        public static void AssignFields(DataRow FromRow, DataRow ToRow, ICollection<string> FieldNames, bool IsTrig, bool IsLookup)
        {
            // Any null argument or an empty name list makes the call do nothing.
            if (FromRow == null || ToRow == null || FieldNames == null || FieldNames.Count == 0)
                return;
            MDTable table = ToRow.Table as MDTable;
            // Only an MDTable target is written. A plain DataTable target is left unchanged, even
            // on the direct-write path.
            if (table == null)
                return;
            foreach (string name in FieldNames)
            {
                // Names missing from either table are skipped without error.
                if (FromRow.Table.Columns.Contains(name) && ToRow.Table.Columns.Contains(name))
                {
                    // The same three write paths as AssignSameFields, except the field is found by
                    // name in table.Fields instead of by column index.
                    if (!IsTrig)
                    {
                        table.Fields[name].AssignNoTrig(ToRow, FromRow[name]);
                    }
                    else if (!IsLookup)
                    {
                        table.Fields[name].AssignNoLookup(ToRow, FromRow[name]);
                    }
                    else
                    {
                        ToRow[name] = FromRow[name];
                    }
                }
            }
        }
        /// <summary>
        /// 数据汇总处理
        /// </summary>
        /// <param name="fromTable">原始数据表</param>
        /// <param name="depField">分组字段</param>
        /// <param name="sumField">汇总字段</param>
        public static DataTable SumTableData(DataTable fromTable, string[] depField, string[] sumField)
        {
            // No extra fields and no key-list column.
            return SumTableData(fromTable, depField, sumField,null,null);
        }
        /// <summary>
        /// 数据汇总处理
        /// </summary>
        /// <param name="fromTable">原始数据表</param>
        /// <param name="depField">分组字段</param>
        /// <param name="sumField">汇总字段</param>
        /// <param name="NormalField">非汇总字段(用逗号分割)</param>
        public static DataTable SumTableData(DataTable fromTable, string[] depField, string[] sumField, string[] NormalField)
        {
            return SumTableData(fromTable, depField, sumField, NormalField, null); 
        }

        /// <summary>
        /// 数据汇总处理
        /// </summary>
        /// <param name="fromTable">原始数据表</param>
        /// <param name="depField">分组字段</param>
        /// <param name="sumField">汇总字段</param>
        /// <param name="NormalField">非汇总字段(用逗号分割)</param>
        /// <param name="keyField">"IDS"字段用来记录所有主键值的逗号分割形式。null时不参与计算</param>
        public static DataTable SumTableData(DataTable fromTable, string[] depField, string[] sumField, string[] NormalField,string keyField) {
            
            string ffields=string.Empty;

            // Returns null for a null table or when the group or sum fields are null or empty.
            if (depField == null || depField.Length == 0 || sumField == null || sumField.Length == 0 || fromTable== null)
                return null;

            // The result's column list is the group fields, then the sum fields, then any extra
            // fields and the key field, comma-joined for CopyDataStru. depField {Dept}, sumField
            // {Qty} and keyField ID give "Dept,Qty,ID".
            ffields = string.Format("{0},{1}",depField.ToCommaText(),sumField.ToCommaText());

            if (NormalField != null && NormalField.Length >= 0)
                ffields = string.Format("{0},{1}", ffields, NormalField.ToCommaText());
            if (keyField != null && keyField.Length >= 0)
                ffields = string.Format("{0},{1}", ffields, keyField);

            DataTable toTable = CopyDataStru(fromTable, ffields);

            if (toTable == null)
                return null;

            // AutoRecID numbers the groups from 1, in the order each group's first row appears in
            // fromTable.
            toTable.Columns.Add("AutoRecID", typeof(int));

            // IDS collects the key values of all rows in a group, comma-separated.
            if (keyField != null && keyField.Length >= 0)
                toTable.Columns.Add("IDS", typeof(string));

            int ArecID=1;

            // One pass over the source. Each row is matched to an existing group row by a filter
            // on the group fields, then either starts a new group row or is added into the one
            // found.
            foreach (DataRow drfrom in fromTable.Rows) {

                StringBuilder tsbwhere = new StringBuilder();
                // The filter starts with an always-true term so each group condition can be
                // appended with a leading "and".
                tsbwhere.Append(" 1=1 ");
                DataColumn dc = null;
                TypeCode dctc = TypeCode.Empty;
                
                foreach(string this_field in depField){ 
                    string df=this_field;
                    dc = toTable.Columns[df];
                    if(dc==null)continue;
                    // Group values go into the filter by column type. Integers and booleans use
                    // the matching TConvert conversion; strings and dates use ValueToFilterStr.
                    // Any other type appends "0 = 1", which matches nothing, so each source row
                    // with such a group field starts a group of its own.
                    dctc=Type.GetTypeCode(dc.DataType);
                    switch (dctc) { 
                        case TypeCode.Int16:
                            tsbwhere.Append(string.Format(" and {0} = {1} ",df , TConvert.ToInt16(drfrom[df])));
                            break;
                        case TypeCode.Int32:
                            tsbwhere.Append(string.Format(" and {0} = {1} ", df, TConvert.ToInt(drfrom[df])))   ;
                            break;
                        case TypeCode.Int64:
                            tsbwhere.Append(string.Format(" and {0} = {1} ", df, TConvert.ToInt64(drfrom[df])));
                            break;
                        case TypeCode.Boolean:
                            tsbwhere.Append(string.Format(" and {0} = {1} ", df, TConvert.ToBoolean(drfrom[df])));
                            break;
                        case TypeCode.String:
                        case TypeCode.DateTime:
                            tsbwhere.Append(string.Format(" and {0} = {1} ", df, TConvert.ValueToFilterStr(drfrom[df])));
                            break;
                        default:
                            tsbwhere.Append( " and 0 = 1 " );
                            break;
                    }
                }

                // Takes the first group row the filter matches, or null when there is none.
                DataRow drto = toTable.Select(tsbwhere.ToString()).Length == 0?null:toTable.Select(tsbwhere.ToString())[0];

                if (drto == null)
                {//增加新纪录
                    // A new group row starts with the source row's group, sum and extra field
                    // values as they are.
                    drto = toTable.NewRow();

                    foreach (string this_field in depField)
                    {
                        string df = this_field;
                        drto[df] = drfrom[df];
                    }
                    foreach (string this_field in sumField)
                    {
                        string sf = this_field;
                        drto[sf] = drfrom[sf];
                    }
                    if (NormalField != null)
                    {
                        foreach (string this_field in NormalField)
                        {
                            string nf = this_field;
                            drto[nf] = drfrom[nf];
                        }
                    }

                    drto["AutoRecID"] = ArecID++;
                    // The first row's key value starts the group's IDS list.
                    if (toTable.Columns.Contains("IDS"))
                        drto["IDS"] = drfrom[keyField] ;
    

                    toTable.Rows.Add(drto);

                }
                else {//合计 更新旧记录
                    DataColumn scol = null;
                    TypeCode tc = TypeCode.Empty;

                    // Later rows in the group append their key value, e.g. keys 4 then 9 give
                    // "4,9".
                    if (toTable.Columns.Contains("IDS"))
                        drto["IDS"] =string.Format("{0},{1}", TConvert.ToString(drto["IDS"]),TConvert.ToString(drfrom[keyField]));

                    // Numeric sum fields are added in their own type after TConvert conversion.
                    // String fields are joined with commas, skipping empty values. Other types,
                    // such as dates, keep the first row's value. Two rows in group Dept=1 with Qty
                    // 3 and 5 give one row Dept=1, Qty 8.
                    foreach (string this_field in sumField)
                    {
                        string sf = this_field;
                        scol = toTable.Columns[sf];
                        if (scol == null) continue;
                        tc = Type.GetTypeCode(scol.DataType);
                        switch (tc)
                        {
                            case TypeCode.Int16: drto[sf] = TConvert.ToInt16(drto[sf]) + TConvert.ToInt16(drfrom[sf]); break;
                            case TypeCode.Int32: drto[sf] = TConvert.ToInt(drto[sf]) + TConvert.ToInt(drfrom[sf]); break;
                            case TypeCode.Int64: drto[sf] = TConvert.ToInt64(drto[sf]) + TConvert.ToInt64(drfrom[sf]); break;
                            case TypeCode.Decimal: drto[sf] = TConvert.ToDecimal(drto[sf]) + TConvert.ToDecimal(drfrom[sf]); break;
                            case TypeCode.Double: drto[sf] = TConvert.ToDouble(drto[sf]) + TConvert.ToDouble(drfrom[sf]); break;
                            case TypeCode.Single: drto[sf] = TConvert.ToSingle(drto[sf]) + TConvert.ToSingle(drfrom[sf]); break;
                            case TypeCode.String:
                                if (TConvert.ToString(drfrom[sf]) != "") {
                                    if (TConvert.ToString(drto[sf]) != "")
                                        drto[sf] = string.Format("{0},{1}", TConvert.ToString(drto[sf]), TConvert.ToString(drfrom[sf]));
                                    else
                                        drto[sf] = TConvert.ToString(drfrom[sf]);
                                }
                                break;
                            default: break;
                        }
                    }

                }
            }

            return toTable;
        }

        
        /// <summary>
        /// 将原表中存在但目表中不存在的数据追加到目表中。根据主键比较
        /// </summary>
        /// <param name="toTable">目表 </param>
        /// <param name="fromTable">原始数据表</param>
        /// <param name="DeleteIfNotExists">删除原表中不存在的行</param>
        public static void UpdateTable(DataTable toTable, DataTable fromTable, bool DeleteIfNotExists)
        {

            // Maps each target column to the source column of the same name. Names missing from
            // the source are left out, as is any column named timestamp in any letter case. Only
            // mapped columns are compared and copied.
            Dictionary<DataColumn, DataColumn> columnset = new Dictionary<DataColumn, DataColumn>();
            foreach (DataColumn col in toTable.Columns)
            {
                DataColumn c2 = fromTable.Columns[col.ColumnName];
                if (c2 != null && !c2.ColumnName.Equals("timestamp", StringComparison.OrdinalIgnoreCase))
                    columnset.Add(col, c2);
            }
            // Select() returns an array of current rows, so deleting rows inside the loop does not
            // disturb the enumeration.
            foreach (DataRow rowTo in toTable.Select())
            {
                if (rowTo.RowState == DataRowState.Deleted)
                    continue;
                // Builds the row's key values in key order for Rows.Find. Find throws unless
                // fromTable has a primary key with the same number of columns, and the values must
                // follow its column order.
                Object[] keys = new object[toTable.PrimaryKey.Length];
                for (int i = 0; i < toTable.PrimaryKey.Length; i++)
                {
                    keys[i] = rowTo[toTable.PrimaryKey[i]];
                }
                DataRow rowFrom = fromTable.Rows.Find(keys);
                // A target row with no match in the source is deleted only when DeleteIfNotExists
                // is set. Otherwise it is kept unchanged.
                if (rowFrom == null)
                {
                    if (DeleteIfNotExists)
                        rowTo.Delete();
                    continue;
                }
                // Writes only values that TConvert.CompareValue reports as different, so a row
                // whose mapped values all compare equal keeps its current state.
                foreach (KeyValuePair<DataColumn, DataColumn> item in columnset)
                {
                    Object val1 = rowTo[item.Key];
                    Object val2 = rowFrom[item.Value];
                    if (TConvert.CompareValue(val1, val2) != 0)
                    {
                        rowTo[item.Key] = val2;
                    }
                }
            }
            // Second pass: adds source rows whose key is not yet in the target, copying only the
            // mapped columns. The other target columns get their defaults.
            foreach (DataRow rowFrom in fromTable.Rows)
            {
                if (rowFrom.RowState == DataRowState.Deleted)
                    continue;
                Object[] keys = new object[fromTable.PrimaryKey.Length];
                for (int i = 0; i < fromTable.PrimaryKey.Length; i++)
                {
                    keys[i] = rowFrom[fromTable.PrimaryKey[i]];
                }
                DataRow rowTo = toTable.Rows.Find(keys);
                if (rowTo == null)
                {
                    rowTo = toTable.NewRow();
                    foreach (KeyValuePair<DataColumn, DataColumn> item in columnset)
                    {
                        rowTo[item.Key] = rowFrom[item.Value];
                    }
                    toTable.Rows.Add(rowTo);
                }
            }
        }

        /// <summary>
        /// Returns a new table with one row per distinct combination of the depField values among
        /// the rows that Select picks, in first-seen order. Returns null when the table or the
        /// field list is missing.
        /// </summary>
        public static DataTable SelectDistinct(DataTable fromTable, string[] depField, string filterExpression, DataViewRowState recordStates)
        {
            string ffields = string.Empty;

            if (depField == null || depField.Length == 0 || fromTable == null)
                return null;

            ffields = string.Format("{0}", depField.ToCommaText());

            DataTable toTable = CopyDataStru(fromTable, ffields);

            if (toTable == null)
                return null;
            // Every column of the result becomes part of its primary key, so Rows.Find spots a
            // repeated combination. Key columns reject nulls, which is why null values are
            // replaced below.
            List<DataColumn> keyColumnList = new List<DataColumn>(1);
            foreach (string colname in depField)
            {
                DataColumn col = toTable.Columns[colname];
                if (col != null)
                    keyColumnList.Add(col);
            }
            toTable.PrimaryKey = keyColumnList.ToArray();
            // The filter and row states are applied by Select, so Deleted rows are included when
            // recordStates asks for them.
            DataRow[] rows = fromTable.Select(filterExpression, null, recordStates);
            foreach (DataRow drfrom in rows)
            {
                object[] keyValues = new object[toTable.Columns.Count];
                for (int j = 0; j < toTable.Columns.Count; j++)
                {
                    // A deleted row has only an Original version, so its values are read from
                    // that.
                    if (drfrom.RowState == DataRowState.Deleted)
                        keyValues[j] = drfrom[toTable.Columns[j].ColumnName, DataRowVersion.Original];
                    else
                        keyValues[j] = drfrom[toTable.Columns[j].ColumnName, DataRowVersion.Current];
                    // A null becomes TConvert.GetDefaultValue for the column type, so a null and
                    // that default value land in the same group.
                    if (TConvert.IsNull(keyValues[j]))
                        keyValues[j] = TConvert.GetDefaultValue(toTable.Columns[j].DataType);
                }
                DataRow drto = toTable.Rows.Find(keyValues);
                if (drto == null)
                {//增加新纪录
                    drto = toTable.NewRow();
                    for (int j = 0; j < toTable.Columns.Count; j++)
                    {
                        drto[j] = keyValues[j];
                    }
                    toTable.Rows.Add(drto);
                }
            }

            return toTable;
        }




        /// <summary>
        /// Builds delete, update and insert commands from the table's columns and primary key. The
        /// adapter then applies each Deleted, Modified and Added row to TableName. The update and
        /// delete commands filter on atable.PrimaryKey.
        /// </summary>
        public static void SaveTable(DataTable atable, TConnection aDB, string TableName)
        {
            DbDataAdapter Adapter = aDB.CreateDataAdapter();

            //DeleteCommand
            Adapter.DeleteCommand = (DbCommand)CreateDeleteCommand(atable, aDB, TableName);

            //UpdateCommand
            Adapter.UpdateCommand = (DbCommand)CreateUpdateCommand(atable, aDB, TableName);

            //InsertCommand
            Adapter.InsertCommand = (DbCommand)CreateInsertCommand(atable, aDB, TableName);

            // DbDataAdapter.Update runs the matching command for each changed row and, by default,
            // accepts that row's changes when it succeeds.
            Adapter.Update(atable);
        }

        public static DbCommand CreateInsertCommand(DataTable atable, TConnection aDB, string TableName)
        {
            StringBuilder s1 = new StringBuilder();
            StringBuilder s2 = new StringBuilder();
            bool bFirst = true;
            List<string> paramNames = new List<string>();
            List<DbType> paramTypes = new List<DbType>();
            foreach (DataColumn Column in atable.Columns)
            {
                if (Column.ColumnName.ToLower() == "timestamp")
                    continue;
                if (!bFirst)
                {
                    s1.Append(",");
                    s2.Append(",");
                }
                s1.Append(string.Format("{0}", Column.ColumnName));
                s2.Append(string.Format("@{0}", Column.ColumnName));
                if (bFirst)
                    bFirst = false;
                paramNames.Add("@" + Column.ColumnName);
                paramTypes.Add(TConvert.ToDbType(Column.DataType));
            }

            string sqltext = string.Format(
                "insert into {0} ({1}) values ({2})"
                , TableName
                ,s1.ToString()
                ,s2.ToString());
            // Parameter names and DbTypes are passed as parallel arrays, with each column's .NET
            // type mapped by TConvert.ToDbType.
            return aDB.CreateCommand(sqltext, paramNames.ToArray(), paramTypes.ToArray());
        }

        public static DbCommand CreateUpdateCommand(DataTable atable, TConnection aDB, string TableName)
        {
            StringBuilder s1 = new StringBuilder();
            StringBuilder s2 = new StringBuilder();
            List<string> paramNames = new List<string>();
            List<DbType> paramTypes = new List<DbType>();
            bool bFirst = true;

            // The SET list covers every non-timestamp column, joined by a comma and a line break.
            // ID and Name give ID = @ID, Name = @Name.
            foreach (DataColumn Column in atable.Columns)
            {
                if (Column.ColumnName.ToLower() == "timestamp")
                    continue;
                if (!bFirst)
                {
                    s1.AppendLine(",");
                }
                s1.Append(string.Format("{0} = @{0}", Column.ColumnName));
                if (bFirst)
                    bFirst = false;
                paramNames.Add("@" + Column.ColumnName);
                paramTypes.Add(TConvert.ToDbType(Column.DataType));
            }
            bFirst = true;
            // The WHERE clause pairs each primary-key column with the parameter of the same name.
            // No separate parameters are made for it; the key columns' names are already in
            // paramNames from the SET list.
            foreach (DataColumn Column in atable.PrimaryKey)
            {
                if (!bFirst)
                {
                    s2.AppendLine(" and ");
                }
                s2.Append(string.Format("{0} = @{0}", Column.ColumnName));
                if (bFirst)
                    bFirst = false;
            }
            string sqltext = string.Format(
                "update {0} set {1} where {2}"
                , TableName
                , s1.ToString()
                , s2.ToString());
            return aDB.CreateCommand(sqltext, paramNames.ToArray(), paramTypes.ToArray());
        }


        public static DbCommand CreateDeleteCommand(DataTable atable, TConnection aDB, string TableName)
        {
            StringBuilder s1 = new StringBuilder();
            bool bFirst = true;
            List<string> paramNames = new List<string>();
            List<DbType> paramTypes = new List<DbType>();
            // The delete filters on the primary-key columns only, with one parameter each. A key
            // ID gives delete from T where ID = @ID.
            foreach (DataColumn Column in atable.PrimaryKey)
            {
                if (!bFirst)
                    s1.Append(" and ");
                s1.Append(string.Format("{0} = @{0}", Column.ColumnName));
                if (bFirst)
                    bFirst = false;
                paramNames.Add("@" + Column.ColumnName);
                paramTypes.Add(TConvert.ToDbType(Column.DataType));
            }
            string sqltext = string.Format(
                  "delete from {0} where {1}"
                  , TableName
                  , s1.ToString());
            return aDB.CreateCommand(sqltext, paramNames.ToArray(), paramTypes.ToArray());
        }
    }
}
