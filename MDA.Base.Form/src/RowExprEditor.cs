/*
 * Parameter editor for a row condition expression. Seeking opens a template help dialog on the
 * context's table and saves the dialog's result, while typed text is saved trimmed; in both cases
 * the display text and the value are the same string.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 行复合条件表达式 参数插件编辑器，返回结果：sql表达式
    /// </summary>
    public class RowExprEditor : PluginParamEditorBase
    {
        public override void TextSeeking(object sender, PluginParamEditorContext e)
        {
            TableDefine table = e.GetTable();
            // No dialog opens when the context has no table.
            if (table != null)
            {
                using (Welroren.MDA.Forms.TemplateHelpForm form = new Welroren.MDA.Forms.TemplateHelpForm(table.TableName, e.ParamText))
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string stemp = form.GetContext;
                    e.SaveParam(stemp, stemp);
                }
            }
        }

        public override void TextChanged(object sender, PluginParamEditorContext e)
        {
            // Trimming means that, for example, " a = 1 " is stored as "a = 1" for both text and
            // value.
            string stemp = e.ParamText.Trim();
            e.SaveParam(stemp, stemp);
        }

        public override bool TextChanging(object sender, PluginParamEditorContext e)
        {

            // Every edit is accepted.
            return true;
        }
    }
}
