using System;
using System.Collections.Generic;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 参数列表, by position or by name (null when no parameter has that name).
    /// </summary>
    [Serializable]
    public class TParamList : List<TParam>
    {
        public TParam this[string paramName]
        {
            get { return Find(p => String.Equals(p.ParamName, paramName, StringComparison.OrdinalIgnoreCase)); }
        }
    }
}
