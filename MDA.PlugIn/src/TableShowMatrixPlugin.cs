/*
 * After the owner function executes, reshapes its result into a matrix. Rows of the returned main
 * table that share the key field values collapse into one row. Each row's value fields are spread
 * into columns named after the value field, the title field and the title value, and only columns
 * already in the owner main table's schema are filled. The owner main table is then cleared and
 * refilled from the built table, while Value2Value keeps a plain list of integer pairs with a
 * linear lookup.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Base;
using System.Data;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 做成矩阵显示
    /// </summary>
    public class TableShowMatrixPlugin : BasePlugin_FunctionClient
    {
        /// <summary>
        /// 键值（用于关联其他表的字段）
        /// </summary>
        private string[] _keyFields;
        public string[] KeyFields
        {
            get { return _keyFields; }
            set { _keyFields = value; }
        }
        /// <summary>
        /// 行列字段（引起每行变化的字段）
        /// </summary>
        private string[] _titleFields;
        public string[] TitleFields
        {
            get { return _titleFields; }
            set { _titleFields = value; }
        }
        /// <summary>
        /// 值字段（即需要显示的、分类统计的值）
        /// </summary>
        private string[] _valueFields;
        public string[] ValueFields
        {
            get { return _valueFields; }
            set { _valueFields = value; }
        }

        public TableShowMatrixPlugin(MDFunctionClient Owner): base(Owner)
        {
            
        }

        protected override void Activate()
        {
            base.Activate();
            Owner.Executed += new EventHandler<FunctionContext>(Owner_Executed);
        }

        void Owner_Executed(object sender, FunctionContext e)
        {
            DataTable entityOriginal = e.EntityClient.MTable;
            DataTable entityNew = new DataTable();
            // The work table copies the owner main table's structure, so only its columns can
            // receive data.
            entityNew = TTableHelper.CopyDataStru(Owner.Entity.MTable as DataTable, "");
            foreach (DataRow row in entityOriginal.Rows)
            {
                object[] keyValue = new object[ KeyFields.Length ];
                int iKey = 0;
                DataColumn[] columns = new DataColumn[KeyFields.Length];
                foreach (string keyField in KeyFields)
                {
                    // Key fields missing from the owner main table are skipped, and both arrays
                    // are shrunk to the count actually found. At least one must remain, since
                    // Rows.Find needs a primary key.
                    if (!Owner.Entity.MTable.Columns.Contains(keyField))
                        continue;
                    keyValue[iKey] = row[keyField];
                    columns[iKey] = entityNew.Columns[keyField];
                    iKey++;
                }
                Array.Resize(ref keyValue, iKey);
                Array.Resize(ref columns, iKey);
                // The key set is the same on every pass; it lets Rows.Find locate the row already
                // built for the same key values.
                entityNew.PrimaryKey = columns;
                DataRow newRow = entityNew.Rows.Find(keyValue);
                // For the first source row with a key, every column both tables share is copied,
                // so non-matrix fields come from that first row.
                if (newRow == null)
                {
                    newRow = entityNew.NewRow();
                    foreach (DataColumn col in entityOriginal.Columns)
                    {
                        if (!entityNew.Columns.Contains(col.ColumnName))
                            continue;
                        newRow[col.ColumnName] = row[col.ColumnName];
                    }
                    entityNew.Rows.Add(newRow);
                }
                newRow.BeginEdit();
                foreach (string titleField in TitleFields)
                {
                    foreach (string valueField in ValueFields)
                    {
                        string valueStr = row[titleField].ToString();
                        // For example, ValueFields {"Qty"}, TitleFields {"Month"} and a row with
                        // Month = 3 and Qty = 10 write 10 into column Qty_Month_3. When two source
                        // rows share the key and the month, the later one wins.
                        string newColumnName = string.Format("{0}_{1}_{2}", valueField, titleField, valueStr);
                        if (entityNew.Columns.Contains(newColumnName))
                            newRow[newColumnName] = row[valueField];
                    }
                }
                newRow.EndEdit();
                // Accepting each row keeps the work table free of pending changes before its data
                // is copied back.
                newRow.AcceptChanges();
            }
            entityNew.AcceptChanges();
            Owner.Entity.MTable.Clear();
            // The owner table is cleared first and then refilled from the work table's default
            // view.
            TTableHelper.CopyTableData(entityNew.DefaultView, Owner.Entity.MTable as DataTable, null);
        }
        protected override void Deactivate()
        {
            base.Deactivate();
            Owner.Executed -= new EventHandler<FunctionContext>(Owner_Executed);
        }
    }

    /// <summary>
    /// 值与值的对应
    /// </summary>
    public class Value2ValueData
    {
        /// <summary>
        /// 值1
        /// </summary>
        public int Value1;
        /// <summary>
        /// 值2
        /// </summary>
        public int Value2;
    }
    /// <summary>
    /// 值与值的对应
    /// </summary>
    public class Value2Value
    {
        /// <summary>
        /// 值集合
        /// </summary>
        public List<Value2ValueData> _list;
        public Value2Value()
        {
            // _list is still null when the constructor runs, so a fresh empty list is always
            // created here.
            if (_list == null)
                _list = new List<Value2ValueData>();
        }
        /// <summary>
        /// 添加值
        /// </summary>
        public void Add(int v1, int v2)
        {
            // Appends without looking for an existing pair, so duplicates are kept.
            Value2ValueData vv = new Value2ValueData();
            vv.Value1 = v1;
            vv.Value2 = v2;
            _list.Add(vv);
        }
        /// <summary>
        /// 是否含有指定的值
        /// </summary>
        public bool ContainsValue(int v1, int v2)
        {
            // A linear scan in which a pair matches only when both values are equal in the same
            // order, so (1, 2) does not match (2, 1).
            foreach (Value2ValueData vv in _list)
            {
                if (vv.Value1 == v1 && vv.Value2 == v2)
                    return true;
            }
            return false;
        }
    }
}
