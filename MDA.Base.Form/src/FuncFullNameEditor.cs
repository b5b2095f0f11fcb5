/*
 * Picks a function from the mdFuncHelp table through its select form, saving the full title as
 * display text and the full name as value. Typed text is accepted but not saved.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    public class FuncFullNameEditor : PluginParamEditorBase
    {
        public override void TextSeeking(object sender, PluginParamEditorContext e)
        {
            TableDefine td = TableDefine.GetByName("mdFuncHelp", true);
            FormDefine def = td.GetSelectForm();
            ISeekForm frm = FormService.BuildSeekForm(def);
            frm.Entity.Open();
            if (frm.ShowForm())
            {
                // Only the first selected row is used; the title is shown and the full name is
                // stored.
                IRecContext context = new RecEventContext(frm.SelectedRows[0]);
                e.SaveParam(context["Func_FullTitle"].AsString, context["Func_FullName"].AsString);
            }
        }

        public override void TextChanged(object sender, PluginParamEditorContext e)
        {

        }

        public override bool TextChanging(object sender, PluginParamEditorContext e)
        {
            return true;
        }
    }
}
