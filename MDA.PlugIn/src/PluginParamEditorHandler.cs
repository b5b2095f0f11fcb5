/*
 * Field plugin that forwards the field's Seeking, BindEditing, Changed and Relationing events to
 * an editor. The editor comes from a PluginParamEditorContext built on the event's row, and a new
 * context is built for every event. Clearing the field also clears the row's ParamText and
 * ParamValue. Deactivate removes the same four handlers.
 */
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using System;
namespace Welroren.MDA.PlugIn
{
    ///<summary>
    /// 客户端表字段插件编辑插件   
    ///</summary>
    public class PluginParamEditorHandler : BasePlugin_Field
    {
        public PluginParamEditorHandler(MDField sender)
            : base(sender)
        {
        }

        protected override void Activate()
        {
            base.Activate();
            Owner.Seeking += new EventHandler<TFieldSeekArgs>(Owner_Seeking);
            Owner.BindEditing += new EventHandler<TFieldEditArgs>(Owner_BindEditing);
            Owner.Changed += new EventHandler<TFieldChangeArgs>(Owner_Changed);
            Owner.Relationing += new EventHandler<TFieldRelationArgs>(Owner_Relationing);
        }

        protected override void Deactivate()
        {
            base.Deactivate();
            Owner.Seeking -= new EventHandler<TFieldSeekArgs>(Owner_Seeking);
            Owner.BindEditing -= new EventHandler<TFieldEditArgs>(Owner_BindEditing);
            Owner.Changed -= new EventHandler<TFieldChangeArgs>(Owner_Changed);
            Owner.Relationing-= new EventHandler<TFieldRelationArgs>(Owner_Relationing);

        }



        void Owner_Relationing(object sender, TFieldRelationArgs e)
        {
            PluginParamEditorContext context = new PluginParamEditorContext(e.Row);
            context.Editor.Relating(sender, context);
        }

        void Owner_Changed(object sender, TFieldChangeArgs e)
        {
            // A null value clears ParamText and ParamValue without triggers, so the owner table
            // must contain both columns. Any other value is passed to the editor's TextChanged.
            if (TConvert.IsNull(e.ProposedValue))
            {
                e.Field.Table.Fields["ParamText"].AssignNoTrig(e.Row, null); ;
                e.Field.Table.Fields["ParamValue"].AssignNoTrig(e.Row, null);
            }
            else
            {

                 PluginParamEditorContext context = new PluginParamEditorContext(e.Row, e.ProposedValue);
                 context.Editor.TextChanged(sender, context);
            }
        }

        void Owner_BindEditing(object sender, TFieldEditArgs e)
        {

            // Editing is cancelled when the editor's TextChanging returns false. The editor is
            // asked only when ParamText is not empty.
            PluginParamEditorContext context = new PluginParamEditorContext(e.Row,null);
            if (!TStringHelper.IsEmpty(context.ParamText))
                e.Cancel = !context.Editor.TextChanging(sender, context);

        }

        void Owner_Seeking(object sender, TFieldSeekArgs e)
        {
            PluginParamEditorContext context = new PluginParamEditorContext(e.Row);
            context.Editor.TextSeeking(sender, context);
        }

    }


}
