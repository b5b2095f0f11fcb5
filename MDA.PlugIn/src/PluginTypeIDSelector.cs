/*
 * Gives a reference-field selector a constant where-expression that compares the candidates'
 * MDClass_Code with the current record's MDClass_Code parameter.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 插件类型选择: 插件记录只能选用适用于其宿主类别 (MDClass_Code) 的插件类型
    /// </summary>
    public class PluginTypeIDSelector : FieldSetRefWherePlugin
    {
        public PluginTypeIDSelector(MDField owner) : base(owner)
        {
            Where = new ConstExpr<string, IRecContext>("<MDClass_Code> = @MDClass_Code");
        }
    }
}
