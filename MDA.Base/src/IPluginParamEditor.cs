/*
 * Declares text callbacks for plugin parameter editing, where TextChanging and Relating return
 * bool and the other two return nothing.
 */
using System;

namespace Welroren.MDA.Base
{
    public interface IPluginParamEditor
    {
        void TextSeeking(Object sender, PluginParamEditorContext e);
        void TextChanged(Object sender, PluginParamEditorContext e);
        bool TextChanging(Object sender, PluginParamEditorContext e);
        bool Relating(Object sender, PluginParamEditorContext e);
    }
}
