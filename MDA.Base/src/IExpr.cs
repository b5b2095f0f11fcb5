/*
 * Declares a typed expression evaluated against a sender and a context C. It also exposes the
 * result type, the referenced field names and whether the expression is constant.
 */
using System;
using System.Collections.Generic;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 表达式接口
    /// </summary>
    /// <typeparam name="T">表达式返回值类型</typeparam>
    /// <typeparam name="C">表达式接口类型</typeparam>
    public interface IExpr<T, C>
    {
        T GetValue(Object sender, C e);

        Type GetValueType();

        List<String> RelFields
        {
            get;
        }

        bool IsConst
        {
            get;
        }
    }
}
