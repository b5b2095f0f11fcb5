/*
 * Limits rows to the context form's controls: form 8 gives "<Form_ID> = 8 and Control_Name is not
 * null", which drops rows without a control name. When the context has no form, FalseRefWhere is
 * returned.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 前一个参数取得窗体内某一Control控件的条件，如前一个参数的值为窗体ID或Form_Name，则生成条件为FormID = 值 and Control_Name is not null
    /// </summary>
    public class FormControlRefWhere : BasePluginParamRefWhere
    {
        /// <summary>
        /// 取得当前定义插件参数编辑器的控件参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public override string GetValue(object sender, PluginParamEditorContext e)
        {
            //取得当前插件参数编辑器中的Form定义
            FormDefine fd = e.GetForm();

            if (fd == null) return FalseRefWhere;

            return string.Format("<Form_ID> = {0} and Control_Name is not null", fd.ID);
        }
    }
}
