/*
 * Parameter editor for integers that offers no help lookup, accepts every keystroke and saves the
 * typed text unchanged, without parsing it, as both the display text and the value.
 */
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 整数插件编辑器
    /// </summary>
    public class IntegerEditor : PluginParamEditorBase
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
