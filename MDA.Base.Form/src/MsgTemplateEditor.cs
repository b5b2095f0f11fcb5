/*
 * Lets a plugin parameter be chosen from message templates, saving the template title as display
 * text and its ID as value. Seeking opens a lookup form filtered to the context's entity, while
 * typing looks up a template by exact title.
 */
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using System.Data;

namespace Welroren.MDA.PlugIn
{
    class MsgTemplateEditor : PluginParamEditorBase
    {
        public override void TextSeeking(object sender, Base.PluginParamEditorContext e)
        {
            EntityDefine entity = e.GetEntity();
            // With no entity there is nothing to filter templates by, so no form opens.
            if (entity == null) return;
            TWhereInfo MDWi = new TWhereInfo();
            MDWi.AddField("Entity_ID", TWhereOperator.woEqual, entity.ID);

            TableDefine table = TableDefine.GetByName("mdMsgTemplate", true);
            ISeekForm form = FormService.BuildSeekForm(table);

            form.Entity.Open(MDWi);
            if (form.ShowForm())
            {
                // Only the first selected row is used.
                IRecContext recContext = new RecEventContext(form.SelectedRows[0]);
                e.SaveParam(recContext["MsgTemplate_Title"].AsString, recContext["MsgTemplate_ID"].AsString);
            }
        }


        public override void TextChanged(object sender, Base.PluginParamEditorContext e)
        {

            TWhereInfo wi = new TWhereInfo();
            wi.AddField("MsgTemplate_Title", TWhereOperator.woEqual, e.ParamText);
            DataTable dt=Welroren.MDA.Base.DataService.GetTable("mdMsgTemplate", wi);
            // With no match the saved parameter is left as it was; if titles repeat, the first
            // returned row wins.
            if(dt.Rows.Count >0)
            {
                e.SaveParam(TConvert.ToString( dt.Rows[0]["MsgTemplate_Title"]), TConvert.ToString( dt.Rows[0]["MsgTemplate_ID"]));
            }
        }

        public override bool TextChanging(object sender, Base.PluginParamEditorContext e)
        {
            // Every edit is accepted.
            return true;
        }
    }
}
