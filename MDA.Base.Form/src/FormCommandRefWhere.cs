/*
 * Limits rows to the context form's commands: form 8 gives "<Form_ID> = 8 and Command_Name is not
 * null", which drops rows without a command name, and no form yields FalseRefWhere.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 前一个参数取得窗体内某一命令的条件
    /// </summary>
    public class FormCommandRefWhere : BasePluginParamRefWhere
    {
        /// <summary>
        /// 根据当前编辑器的参数得到所有的窗体命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public override string GetValue(object sender, PluginParamEditorContext e)
        {
            //得到当前的窗体定义
            FormDefine fd = e.GetForm();

            if (fd == null) return FalseRefWhere;

            return string.Format("<Form_ID> = {0} and Command_Name is not null", fd.ID);
        }
    }
}
