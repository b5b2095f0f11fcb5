/*
 * Parameter editor for enum-typed parameters that acts only when the parameter definition names an
 * enum. Lookups read the mdEnumItem table. Seeking opens an enum picker limited by the parameter's
 * RefWhere, preselects the current integer value and, on confirmation, saves the chosen title as
 * text and its code string as value. Typed text is converted to the enum value through EnumHelper,
 * and empty text clears both the text and the value.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.Forms;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 枚举值帮助插件
    /// </summary>
    class EnumParamEditor : PluginParamEditorBase
    {
        protected override TableDefine GetRefTable(PluginParamEditorContext e)
        {
            return TableDefine.GetByName("mdEnumItem", true);
        }
        /// <summary>
        /// 编辑文本时，句柄
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void TextSeeking(object sender, PluginParamEditorContext e)
        {
            // Parameters without an enum get no dialog; otherwise the picker allows multiple
            // choices exactly when the enum is marked IsFlags.
            if (e.ParamDefine.Enum == null) return;
            TWhereInfo where = new TWhereInfo();
            where.AddSql(e.ParamDefine.RefWhere);//添加查询枚举时的条件
            //根据indexdefine枚举提供的信息得到枚举窗体
            MDEnumSeekForm form = MDEnumSeekForm.GetEnumSeekForm(e.ParamDefine.Enum, where, e.ParamDefine.Enum.IsFlags);
            //根据当前参数值的整数得到选择的枚举项
            form.SetSelect(TConvert.ToInt(e.ParamValue));//让当前窗体定位到当前的选择项
            // A cancelled dialog leaves the parameter unchanged.
            if (form.ShowModal())
            {
                e.SaveParam(form.GetEnumTitle(), form.GetEnumCodeString());
            }
        }

        /// <summary>
        /// 参数改变时调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void TextChanged(object sender, PluginParamEditorContext e)
        {
            if (e.ParamDefine.Enum == null) return;
            if (!string.IsNullOrEmpty(e.ParamText))
                e.SaveParam(e.ParamText,
                    EnumHelper.Current.StringToValue(e.ParamDefine.Enum,
                    e.ParamText).ToString());
            else
                e.SaveParam(string.Empty, string.Empty);
        }
    }
}
