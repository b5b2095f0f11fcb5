/*
 * Declares units that create child edit controls, and builders that produce an edit control from
 * an IEditWrapper.
 */
using System;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 可创建子编辑控件的界面单元
    /// </summary>
    public interface IEditBuild : IUnit
    {
        Object CreateEdit(IUnit unit);
    }

    /// <summary>
    /// 编辑控件构造器
    /// </summary>
    public interface IEditBuilder
    {
        Object Build(IEditWrapper editwrapper);
    }
}
