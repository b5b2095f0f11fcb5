/*
 * Declares one check of whether a runtime Type matches a ClassTypeDefine.
 */
using System;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 类类型判断接口
    /// </summary>
    public interface IClassTypeHandler
    {
        bool IsType(ClassTypeDefine define, Type type);
    }
}
