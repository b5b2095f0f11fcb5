/*
 * Parameter editor for a selected-value string that allows only a single selection.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 选定值字符串编辑器
    /// </summary>
    public class ValueSelectEditor : PluginParamEditorBase
    {
        protected override bool IsMultiSelect(PluginParamEditorContext e)
        {
            return false;
        }
    }
}
