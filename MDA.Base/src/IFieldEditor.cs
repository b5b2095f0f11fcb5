/*
 * Declares a field help hook that receives the sender, a ProcValueCall callback, a DateTime and a
 * tag object.
 */
using System;
using System.Windows.Forms;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>MD化控件扩展的可扩展帮助方法
    /// </summary>
    public interface  IFieldEditor
    {
        void Help(Object sender
                , ProcValueCall setValue
                , System.DateTime dateTime
                , object tag);
    }
}
