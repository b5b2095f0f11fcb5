/*
 * Filters on the context table's ID, so table 12 gives "<Table_ID> =12"; when the context has no
 * table, FalseRefWhere is returned instead.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 更具当前表 找出对应所有视图的条件改写查询类, 生成参数的查询条件，条件为 根据当前表ID显示所有视图中设置字段
    /// </summary>
    public class FieldName_CurrentTable_RefWhere : BasePluginParamRefWhere
    {
        /// <summary>
        /// 根据当前参数，写出需要的 查询条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public override string GetValue(object sender, PluginParamEditorContext e)
        {
            TableDefine table = e.GetTable();

            if (table == null) return FalseRefWhere;

            return string.Format("<Table_ID> ={0}", table.Table_ID);
        }
    }
}
