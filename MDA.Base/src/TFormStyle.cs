/*
 * Four distinct form styles, numbered 0 to 3, each with several alias names that share its value,
 * and an interface that links a menu bar manager to its owning form.
 */
namespace Welroren.MDA.Base
{
    /// <summary>
    /// 窗体的显示样式
    /// </summary>
    public enum TFormStyle
    {
        /// <summary>工作台内容区（MDI子窗体）</summary>
        Content = 0,
        Curved = Content,
        MDIChild = Content,
        MDI = Content,
        弹窗 = Content,
        Normal = Content,
        Default = Content,
        N = Content,
        TextMenu = Content,
        /// <summary>模态对话框</summary>
        Modal = 1,
        fsModal = Modal,
        对话 = Modal,
        /// <summary>
        /// Modeless is an alias of Modal (1); the non-modal, on-top style is Modaless (2).
        /// </summary>
        Modeless = Modal,
        /// <summary>非模态，置顶</summary>
        Modaless = 2,
        fsModeless = Modaless,
        OnTop = Modaless,
        Popup = Modaless,
        /// <summary>向导式对话框</summary>
        FormDialog = 3,
        向导 = FormDialog,
    }

    /// <summary>
    /// 窗体的菜单条管理器
    /// </summary>
    public interface IBarManager
    {
        IBaseMDForm Owner { get; set; }
    }
}
