/*
 * Filters on the table of the context entity table's master, so a master table with ID 5 gives
 * "<Table_ID> =5"; without an entity table or a master, FalseRefWhere is returned.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 根据实体表定义找出上级表的名字参数编辑器
    /// </summary>
    public class FieldName_ParentTable_RefWhere : BasePluginParamRefWhere
    {
        public override string GetValue(object sender, PluginParamEditorContext e)
        {
            // 取得实体表定义
            EntityTableDefine entity_table = e.GetEntityTable();

            // 如果实体表为空或者没有上级实体表返回FalseWhere
            if (entity_table == null || entity_table.Master == null) return FalseRefWhere;

            // 查询条件为当前实体表的上级表ID等于当前表的ID
            return string.Format("<Table_ID> ={0}", entity_table.Master.Table.Table_ID);
        }
    }
}
