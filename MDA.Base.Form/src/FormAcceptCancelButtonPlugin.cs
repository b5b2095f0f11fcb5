/*
 * On activation, makes the button this plugin is attached to the owning form's accept button
 * (Enter key) or, when IsAcceptButton is false, its cancel button (Escape key).
 */
using System.Windows.Forms;
using Welroren.MDA.Base;
using DevExpress.XtraEditors;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 设置窗体按钮Accept、Cancel事件插件
    /// </summary>
    public class FormAcceptCancelButtonPlugin : BasePlugin_IPresentItem
    {
        /// <summary>
        /// Chooses between the two roles; the default of false assigns the cancel button.
        /// </summary>
        public bool IsAcceptButton { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="owner">窗体中的按钮编辑容器</param>
        public FormAcceptCancelButtonPlugin(IEditWrapper owner)
            : base(owner)
        {

        }

        /// <summary>
        /// 激活插件方法
        /// </summary>
        protected override void Activate()
        {
            base.Activate();

            if (Owner != null)
            {
                //取得该插件的窗体中Accept的按钮
                SimpleButton button = Owner.EditItem as SimpleButton;

                IBaseMDForm form = Owner.Owner;
                Form tform = form.AsForm; //取得对应的Form类型变量
                // Nothing is set when the owner has no Windows Forms form; if the edit item is not
                // a SimpleButton, null is assigned.
                if (tform != null)
                {
                    if (IsAcceptButton)
                        tform.AcceptButton = button; //比如说IsAcceptButton的值为true，tform.AcceptButton = button;取得该窗体的按钮
                    else
                        tform.CancelButton = button;
                }
            }
        }
    }
}
