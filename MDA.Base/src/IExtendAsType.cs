/*
 * Declares lookup of an extension object by Type, with a NeedExists flag.
 */
using System;

namespace Welroren.MDA.Base
{
    /// <summary>接口：按指定类型取得扩展对象
    /// 
    /// </summary>
    public interface IExtendAsType
    {
        Object AsType(Type aType, bool NeedExists);
    }
}
