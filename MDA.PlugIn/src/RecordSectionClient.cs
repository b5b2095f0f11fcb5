/*
 * Pins one column of a table to a computed value. New rows get Value written into the column, and
 * every fetch is filtered to rows whose column equals Value or, when ViewValues are given, any of
 * Value and the ViewValues. With view values, rows holding another value can be shown, so edits,
 * deletes and field-context update functions on this table are refused unless the row's column
 * equals Value. Activate attaches the handlers and Deactivate detaches them under the same
 * ViewValues test, which sees the cleaned array Activate stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 存储当前字段的当前值
    /// </summary>
    public class RecordSectionClient : BasePlugin_Field
    {
        public RecordSectionClient(MDField Owner)
            : base(Owner)
        {
        }
        private IExpr<object, FieldDefine> fo;
        private IExpr<object, FieldDefine>[] fp;
        public IExpr<object, FieldDefine> Value
        {
            get { return fo; }
            set { fo = value; }
        }
        public IExpr<object, FieldDefine>[] ViewValues
        {
            get { return fp; }
            set { fp = value; }
        }

        protected override void Activate()
        {
            base.Activate();

            if (this.ViewValues != null)
            {
                // Null entries are dropped so the later length test and GetValue calls see only
                // real expressions. An array of only nulls becomes empty and then counts as having
                // no view values.
                List<IExpr<object, FieldDefine>> expr = new List<IExpr<object, FieldDefine>>(this.ViewValues);
                //清理无效的“空”表达式
                for (int i = expr.Count - 1; i >= 0; i--)
                {
                    if (expr[i] == null)
                        expr.RemoveAt(i);
                }
                this.ViewValues = expr.ToArray();
            }

            // BindNewRow and FetchingData are hooked in every case; the edit, delete and function
            // guards are hooked only when at least one view value remains.
            this.Owner.Table.BindNewRow += new EventHandler<TRowArgs>(Table_BindNewRow);
            if (ViewValues != null && ViewValues.Length > 0)
            {
                this.Owner.Table.BindEditing += new EventHandler<TRowEditArgs>(Table_BindEditing);
                this.Owner.Table.BindDeleting += new EventHandler<TRowEditArgs>(Table_BindDeleting);
                // Only update functions in field context whose entity table name matches this
                // table, ignoring case, get the check. Deactivate detaches from every function,
                // and removing a handler that was never added does nothing.
                foreach (MDFunctionClient func in this.Owner.Table.Entity.Funcs)
                {
                    if (func.Define.IsUpdateFunc && func.Define.Context_Code == FunctionContextCode.Field
                     && func.Define.ETable.Name.Equals(this.Owner.Table.TableName, StringComparison.OrdinalIgnoreCase))
                        func.Executing += new EventHandler<FunctionContext>(func_Executing);
                }
            }
            this.Owner.Table.FetchingData += new EventHandler<EntityFetchContext>(Table_FetchingData);
        }

        /// <summary>
        /// Skips runs already cancelled, and skips insert state, where there is no current record.
        /// Otherwise it compares the stored column value with Value. For example, with Value "A"
        /// and a row holding "B", it cancels the function and throws.
        /// </summary>
        private void func_Executing(object sender, FunctionContext e)
        {
            if (e.Cancel)
                return;
            object val = Value.GetValue(Owner, Owner.TDefine);
            RecEventContext rec = Owner.Table.CurrentRecord(false);
            if (rec == null)//当前处于插入状态
                return;
            object orgVal = rec.Row[Owner];
            if (!object.Equals(orgVal, val))
            {
                e.Cancel = true;
                throw new MDAException("不能修改 [{0}] = {1} 的数据", Owner.TDefine.Title, orgVal, val, Owner.Table.Define.Title);
            }
        }

        /// <summary>
        /// Deleted rows hold only the Original version, and reading Current on them would throw.
        /// Detached rows were never in the table and pass through. Other states use Current, and a
        /// value other than Value cancels the delete with a message.
        /// </summary>
        private void Table_BindDeleting(object sender, TRowEditArgs e)
        {
            object val = Value.GetValue(Owner, Owner.TDefine);

            object rowVal;
            switch (e.Row.RowState)
            {
                case DataRowState.Deleted:
                    rowVal = e.Row[Owner, DataRowVersion.Original];
                    break;
                case DataRowState.Detached:
                    return;
                default:
                    rowVal = e.Row[Owner, DataRowVersion.Current];
                    break;
            }
            if (!object.Equals(rowVal, val))
            {
                e.Error = string.Format("不能删除 [{0}] = {1} 的数据", Owner.TDefine.Title, rowVal);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Any row whose column differs from Value cannot be edited, because the change is
        /// cancelled with an error text.
        /// </summary>
        private void Table_BindEditing(object sender, TRowEditArgs e)
        {
            object val = Value.GetValue(Owner, Owner.TDefine);
            if (!object.Equals(e.Row[Owner], val))
            {
                e.Error = string.Format("不能修改 [{0}] = {1} 的数据", Owner.TDefine.Title, e.Row[Owner]);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The filter is merged into whatever WhereInfo other handlers set. For example, Value "A"
        /// with view values "B" and "C" yields InList ["A", "B", "C"]. The local variable Value
        /// shadows the property, so the expression is reached through this.Value.
        /// </summary>
        private void Table_FetchingData(object sender, EntityFetchContext e)
        {
            TWhereInfo whereInfo = new TWhereInfo();

            object Value = this.Value.GetValue(Owner, Owner.TDefine);

            if (this.ViewValues == null || this.ViewValues.Length == 0)
            {
                    whereInfo.AddField(Owner.ColumnName, TWhereOperator.Equal, Value);
            }
            else
            {
                object[] vals = new object[this.ViewValues.Length + 1];
                vals[0] = Value;
                for (int i = 0; i < this.ViewValues.Length; i++)
                {
                    vals[i + 1] = this.ViewValues[i].GetValue(Owner, Owner.TDefine);
                }
                whereInfo.AddField(Owner.ColumnName, TWhereOperator.InList, vals);
            }
            e.WhereInfo = TWhereInfo.Merge(e.WhereInfo, whereInfo);
        }

        /// <summary>
        /// Each new row starts with the pinned value.
        /// </summary>
        private void Table_BindNewRow(object sender, TRowArgs e)
        {
            e.Row[this.Owner.ColumnName] = Value.GetValue(Owner, Owner.TDefine);
        }

        protected override void Deactivate()
        {
            this.Owner.Table.BindNewRow -= new EventHandler<TRowArgs>(Table_BindNewRow);
            this.Owner.Table.FetchingData -= new EventHandler<EntityFetchContext>(Table_FetchingData);
            if (ViewValues != null && ViewValues.Length > 0)
            {
                this.Owner.Table.BindEditing -= new EventHandler<TRowEditArgs>(Table_BindEditing);
                this.Owner.Table.BindDeleting -= new EventHandler<TRowEditArgs>(Table_BindDeleting);
                foreach (MDFunctionClient func in this.Owner.Table.Entity.Funcs)
                {
                    func.Executing -= new EventHandler<FunctionContext>(func_Executing);
                }
            }
            base.Deactivate();
        }
    }
}
