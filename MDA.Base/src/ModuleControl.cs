using System;
using System.Windows.Forms;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 参数设置控件: 编辑 ModuleInfo 所持有的参数对象
    /// </summary>
    public class ModuleControl : UserControl
    {
        public object ModuleInfo { get; set; }
    }
}
