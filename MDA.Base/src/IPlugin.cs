/*
 * Declares a disposable plugin instance with a settable owner of type T and an Active flag.
 */
using System;

namespace Welroren.MDA.Base
{
    /// <summary>接口：插件实例
    /// 
    /// </summary>
    public interface IPlugin<T> : IDisposable
    {
        T Owner
        {
            get;
            set;
        }

        bool Active
        {
            get;
            set;
        }
    }
}
