/*
 * Builds an IN filter on <Table_ID> from every table ID the parameter context reports; for
 * example, IDs 3, 7 and 9 give "<Table_ID> in (3,7,9)". When the context returns no ID array, the
 * result is FalseRefWhere.
 */
using Welroren.MDA.Base;
using System.Text;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 更具当前表 找出对应所有视图的条件改写查询类, 生成参数的查询条件，条件为 根据当前表ID显示所有视图中设置字段
    /// </summary>
    public class FieldName_CurrentTables_RefWhere : BasePluginParamRefWhere
    {
        /// <summary>
        /// 根据当前参数，写出需要的 查询条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public override string GetValue(object sender, PluginParamEditorContext e)
        {
            int[] table_ids = e.GetTableIDs();

            if (table_ids == null) return FalseRefWhere;

            StringBuilder sb = new StringBuilder();
            sb.Append("<Table_ID> in (");
            // first suppresses the comma before the first ID; an empty array yields "<Table_ID> in
            // ()".
            bool first = true;
            foreach (int table_id in table_ids)
            {
                if (!first)
                    sb.Append(',');
                sb.Append(table_id);
                first = false;
            }
            sb.Append(')');

            return sb.ToString();
        }
    }
}
