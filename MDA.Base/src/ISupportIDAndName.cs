/*
 * Combines record loading with ID and name support, and adds a No string and an AfterLoad hook.
 */
using System;
using System.Windows.Forms;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>接口ISupportIDAndName<T> of T
    /// 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface ISupportIDAndName<T> : ILoadByRecord, ISupportID<T>, ISupportName
    {
        String No { get; }

        //针对数据库读取要求加工的函数
        void AfterLoad();
    }
}
