/*
 * Declares separate hooks for updating UI state and UI text.
 */
namespace Welroren.MDA.Base
{
    /// <summary>
    /// 界面按钮状态和状态栏状态与值的匹配
    /// </summary>
    public interface IStateUpdate
    {
        void UpdateState();
        void UpdateText();
    }
}
