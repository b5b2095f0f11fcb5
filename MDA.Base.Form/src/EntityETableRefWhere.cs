/*
 * Filters on the context entity's ID, so entity 4 gives "<Entity_ID> = 4"; when the context has no
 * entity, FalseRefWhere is returned.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 生成实体矩阵的条件查询条件,主要用于实体矩阵查询条件的引用插件
    /// </summary>
    public class EntityETableRefWhere : BasePluginParamRefWhere
    {
        public override string GetValue(object sender, PluginParamEditorContext e)
        {
            //根据插件编辑器得到当前实体定义如果不为空得到实体矩阵。
            EntityDefine ed = e.GetEntity();
            if (ed == null) return FalseRefWhere;

            return string.Format("<Entity_ID> = {0}", ed.ID);
        }
    }
}
