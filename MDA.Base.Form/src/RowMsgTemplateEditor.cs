/*
 * Edits a row message template parameter. Seeking opens the template help form for the context's
 * table and saves the chosen text. Typed text is accepted and saved as both display text and
 * value.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    class RowMsgTemplateEditor : PluginParamEditorBase
    {
        /// <summary>
        /// The dialog is built from the context table's name; cancelling it leaves the parameter
        /// unchanged.
        /// </summary>
        public override void TextSeeking(object sender, PluginParamEditorContext e)
        {
            TableDefine td = e.GetTable();
            if (td == null)
                return;
            using (TemplateHelpForm tp = new TemplateHelpForm(td.TableName))
            if (tp.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                String temp = tp.GetContext;
                e.SaveParam(temp, temp);
            }
        }

        public override void TextChanged(object sender, PluginParamEditorContext e)
        {
            e.SaveParam(e.ParamText, e.ParamText);
        }

        public override bool TextChanging(object sender, PluginParamEditorContext e)
        {
            return true;
        }
    }
}
