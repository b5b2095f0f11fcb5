using System;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 编辑控件构造器的基类: a control type's builder creates the editor for an IEditWrapper.
    /// </summary>
    public abstract class BaseEditBuilder : IEditBuilder
    {
        public abstract object Build(IEditWrapper editWrapper);
    }
}
