using System.Windows.Forms;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;
using DevExpress.XtraEditors;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 新记录定位设置.
    /// </summary>
    public partial class MenuSetting : XtraForm
    {
    }
}
