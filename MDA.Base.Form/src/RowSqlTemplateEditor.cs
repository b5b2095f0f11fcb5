/*
 * Edits a row SQL template parameter. Seeking opens the template help form for the context's table
 * and saves the chosen text. Typed text is accepted as-is and saved as both display text and
 * value.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
namespace Welroren.MDA.PlugIn
{
    class RowSqlTemplateEditor : PluginParamEditorBase
    {
        public override void TextSeeking(object sender, PluginParamEditorContext e)
        {
            TableDefine td = e.GetTable();
            if (td == null) return;
            using (TemplateHelpForm tp = new TemplateHelpForm(td.TableName))
            if (tp.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                String temp = tp.GetContext;
                // The same string is saved as both the displayed text and the stored value.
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
