/*
 * Declares saving and loading of a layout format through streams, a CanSaveFormat flag, and an
 * event raised after a format loads.
 */
using System;

namespace Welroren.MDA.Base
{
    //这个接口需要修改我们自己的机制使得它可以动态的更新(以前的机制是直接加载后Format静态不更新了)
    //这个是格式方面的接口
    public interface ISupportFormat
    {
        bool CanSaveFormat{get;}

        void SaveFormatToStream(System.IO.Stream stream);

        void LoadFormatToStream(System.IO.Stream stream);

        //加载完格式(Windows的布局格式)后立刻可以执行的操作
        event Action<IUnit> AfterLoadFormat;
    }
}
