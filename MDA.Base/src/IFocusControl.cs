using System.Windows.Forms;

namespace Welroren.MDA.Base
{
    /// <summary>聚焦于指定的字段所在的编辑控件
    /// 
    /// </summary>
    public interface IFocusControl
    {
        /// <summary>Focus the control.
        ///     
        /// </summary>
        /// <param name="field">The field.The field is this form's field.
        /// 
        /// </param>
        /// <returns>True for Focused;False for not focused</returns>
        bool FocusControl(MDField field);
    }
}
