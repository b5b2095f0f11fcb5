/*
 * Runs a data query for a function client. When the entity loads, it seeds the condition table
 * with one empty row and opens the main table empty. When the function's default action executes,
 * it builds a TWhereInfo into the main table's QryInfo and reopens the table. Conditions come from
 * the queriable fields of the condition table's current record or, when that table is absent, from
 * the SQL text of QueryExpression.
 */
using System;


using System.Data;


using Welroren.MDA.Base;

using Welroren.MDA.Forms;

using System.Windows.Forms;

using Welroren.MDA.Core;

using Welroren.MDA.Utils;

using Welroren.MDA.Base.WorkFlow;



/*数据查询*/



namespace Welroren.MDA.PlugIn

{
    public class QueryPlugIn : BasePlugin_FunctionClient

    {

        private string m_ConditionTableName;

        /// <summary>

        /// 条件表的名称

        /// </summary>

        public string ConditionTableName

        {

            get { return m_ConditionTableName; }

            set { m_ConditionTableName = value; }

        }



        private IExpr<string, RecEventContext> m_QueryExpression;

        /// <summary>

        /// 查询条件表达式 

        /// if pConditionTable is null then expression is used

        /// </summary>

        public IExpr<string, RecEventContext> QueryExpression

        {

            get { return m_QueryExpression; }

            set { m_QueryExpression = value; }

        }



        public QueryPlugIn(MDFunctionClient Owner)

            : base(Owner)

        { }







        protected override void Deactivate()

        {

            base.Deactivate();

            // Removal works with new delegate objects because delegates compare by target and
            // method.
            Owner.DftExecute -= new EventHandler<FunctionContext>(DoQuery);

            Owner.Entity.Loaded -= new EventHandler(Owner_Loaded);

            

        }



        protected override void Activate()

        {

            base.Activate();

            Owner.DftExecute += new EventHandler<FunctionContext>(DoQuery);



            Owner.Entity.Loaded += new EventHandler(Owner_Loaded);

        }



        public void Owner_Loaded(object sender,EventArgs e)

        {

            MDTable table = Owner.Entity.GetTable(ConditionTableName);

            // If GetTable returns null, nothing is seeded and the main table is not opened here.
            if (table != null)

            {

                DataRow row = table.NewRow(true);

                table.Rows.Add(row);

                table.AcceptChanges();

                Owner.Entity.MTable.OpenEmpty();

            }

        

        }



        public void DoQuery(object sender, FunctionContext e)
        {
            //获取查询信息
            MDTable table = SetQueryInfo();

            // Closing and reopening reloads the main table with the QryInfo just set.
            table.Close();

            table.Open();

        }



        private MDTable SetQueryInfo()

        {

            TWhereInfo w = new TWhereInfo();

            MDTable m_MTable = Owner.Entity.MTable;



            MDTable table = Owner.Entity.GetTable(ConditionTableName);

            // With neither source, QryInfo keeps its earlier value and the table reloads with it.
            if (table == null && QueryExpression == null)

                return m_MTable;


            //获取一行
            RecEventContext rec = table != null ? table.CurrentRecord(true) : null;

            if (table != null)

            {
                //查询
                foreach (MDField field in table.Fields)
                {
                    // Only queriable fields that also exist as main-table columns add conditions,
                    // all into the same TWhereInfo.
                    if (field.TDefine.IsQueriable && m_MTable.Columns[field.ColumnName] != null)

                    {
                        // DateRange and ValueRange fields use their own helpers, which return the
                        // updated where-info; other fields add a Like condition only when
                        // non-empty, so a blank field adds nothing.
                        if (field.TDefine.Atom.Atom_Name.Equals("DateRange"))



                            w = DateRange.AddQuery(w, TWhereItemOperator.And, field.ColumnName, rec[field.ColumnName].AsString);

                        else if (field.TDefine.Atom.Atom_Name.Equals("ValueRange"))

                            w = RangeControl.AddQuery(w, field.ColumnName,rec[field.ColumnName].AsString);

                        else if (rec[field.ColumnName].AsString != string.Empty)

                            w.AddField(field.ColumnName, TWhereOperator.Like, rec[field.ColumnName].AsString);
                    }
                }

            }

            else if (QueryExpression != null)

            {
                //当条件表为空时表达式为字符
                string condition = QueryExpression.GetValue(Owner, rec);
                // Reached only without a condition table, so rec is null here; the expression's
                // text is appended as raw SQL.
                w.AddSql(condition);


            }

            // Accepts the entity's pending changes, including edits to the condition row, before
            // the query runs.
            Owner.Entity.AcceptChanges();
            //查询信息
            m_MTable.QryInfo = w;
            //返回表（查询信息）
            return m_MTable;



        }

    }

}
