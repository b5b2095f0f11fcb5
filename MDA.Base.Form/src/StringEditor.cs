/*
 * Plain text parameter editor that has no seek dialog and saves whatever text is typed as both
 * display text and value.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    class StringEditor : PluginParamEditorBase
    {
        public override void TextSeeking(object sender, PluginParamEditorContext e)
        {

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
