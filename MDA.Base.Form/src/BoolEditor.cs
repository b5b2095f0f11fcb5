/*
 * Converts a typed plugin parameter into a boolean string: non-empty text is converted and saved
 * as "true" or "false", and empty text clears the saved parameter.
 */
using System;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Query;
using Welroren.MDA.UI;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 常量选择控件
    /// </summary>
    public class BoolEditor : PluginParamEditorBase
    {
        public override void TextSeeking(object sender, PluginParamEditorContext e)
        {
        }

        public override void TextChanged(object sender, PluginParamEditorContext e)
        {
            // Non-empty text goes through TConvert.StrToBoolean, and the same "true" or "false"
            // literal is passed as both SaveParam arguments.
            if (!String.IsNullOrEmpty(e.ParamText))
                e.SaveParam(TConvert.StrToBoolean(Convert.ToString(e.ParamText)) ? "true" : "false", TConvert.StrToBoolean(Convert.ToString(e.ParamText)) ? "true" : "false");
            else
                e.SaveParam(String.Empty, String.Empty);
        }
    }
}
