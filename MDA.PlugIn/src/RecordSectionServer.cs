/*
 * Limits the records fetched through the owner field's table to rows whose column equals a
 * computed value or lies in a list of values. Activation strips null entries from ViewValues and
 * attaches a FetchingData handler. On each fetch the handler builds a condition and merges it into
 * the fetch context. Value must be set before the first fetch, because the handler always reads
 * it.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using System.Linq;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 指定数据范围选择的插件
    /// </summary>
    public class RecordSectionServer : BasePlugin_FieldAdapter
    {
        private IExpr<Object?, FieldDefine>? m_Value;
        /// <summary>
        /// 指定值列表。
        /// </summary>
        public IExpr<Object?, FieldDefine>? Value
        {
            set { m_Value = value; }
            get { return m_Value; }
        }

        /// <summary>
        /// 要查看的范围
        /// </summary>
        private IExpr<Object?, FieldDefine>[]? m_ViewValues;
        public IExpr<Object?, FieldDefine>[]? ViewValues
        {
            set { m_ViewValues = value; }
            get { return m_ViewValues; }
        }

        /// <summary>
        /// 插件构造函数
        /// </summary>
        /// <param name="Owner"></param>
        public RecordSectionServer(MDFieldAdapter Owner) : base(Owner)
        {
        }

        protected override void Activate()
        {
            base.Activate();
            if (ViewValues != null)
            {
                // The array is copied into a list because an array cannot shrink. The loop runs
                // backwards so that RemoveAt never shifts an index that has not been visited yet.
                List<IExpr<Object?, FieldDefine>?> exprs = new List<IExpr<Object?, FieldDefine>?>(ViewValues);
                //移除列表中的空元素,因该表达式是来自于界面列表设置的，空行可能存在
                for (int i = exprs.Count - 1; i >= 0; i--)
                {
                    if (exprs[i] == null) exprs.RemoveAt(i);

                }
                ViewValues = exprs.ToArray();
            }
            Owner.Table.FetchingData += new EventHandler<EntityFetchContext>(Table_FetchingData);
        }

        private void Table_FetchingData(object? sender, EntityFetchContext e)
        {
            TWhereInfo where = new TWhereInfo();
            Object? value = this.Value.GetValue(Owner, Owner.TDefine);
            // With no extra values the filter is a plain equality test on the column.
            if (ViewValues == null || ViewValues.Length == 0)
            {
                where.AddField(Owner.ColumnName, TWhereOperator.woEqual, value);
            }
            else
            {
                // Value comes first, followed by each ViewValues entry. For example, two
                // ViewValues give three slots and the condition column IN (value, v1, v2).
                Object?[] values = new Object?[ViewValues.Length + 1];
                values[0] = value;
                for (int i = 0; i < ViewValues.Length; i++)
                {
                    values[i + 1] = ViewValues[i].GetValue(Owner, Owner.TDefine);
                }
                where.AddField(Owner.ColumnName, TWhereOperator.woIn, values);
            }
            // Merging keeps any conditions already placed on the fetch by other handlers.
            e.WhereInfo = TWhereInfo.Merge(e.WhereInfo, where);
        }

        protected override void Deactivate()
        {
            // A new delegate over the same instance and method compares equal to the attached one,
            // so this removes the handler added in Activate.
            Owner.Table.FetchingData -= new EventHandler<EntityFetchContext>(Table_FetchingData);
            base.Deactivate();
        }
    }
}
