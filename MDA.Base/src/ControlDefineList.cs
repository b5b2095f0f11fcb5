/*
 * Typed child list of a form's ControlDefine entries, passing the owning FormDefine to
 * NamedChildList.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 定义表单上控件定义列表。
    /// </summary>
    [Serializable]
    public class ControlDefineList : NamedChildList<FormDefine, ControlDefine, int>
    {
        public ControlDefineList(FormDefine Owner) :
            base(Owner)
        {
        }
    }
}
