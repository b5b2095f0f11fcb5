/*
 * Describes the wrapper that binds a native edit control to model metadata. It carries the
 * ControlDefine, owning form, parent edit unit and data bind source.
 */
using System;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 控件MD化的包装接口
    /// </summary>
    public interface IEditWrapper : ISupportPlugin<IEditWrapper>, IExtendAsType, IDisposable
    {
        /// <summary>
        /// Wrapper and EditItem are typed as Object and are settable, so callers have to cast them
        /// to the concrete control type.
        /// </summary>
        Object Wrapper
        {
            get;
            set;
        }

        Object EditItem
        {
            get;
            set;
        }

        Int32 EditID
        {
            get;
        }

        String EditName
        {
            get;
            set;
        }

        String EditTitle
        {
            get;
        }

        IEditBuild ParentEdit
        {
            get;
        }

        ControlDefine Define
        {
            get;
        }

        IBaseMDForm Owner
        {
            get;
        }

        TBindSource BindSource
        {
            get;
        }
    }
}
