namespace Welroren.MDA.Base
{
    /// <summary>
    /// 主菜单窗口接口
    /// </summary>
    public interface IMainMenuForm
    {
        /// <summary>
        /// 是否可以刷新状态栏和活动标签页标题
        /// </summary>
        bool CanRefreshStatus
        {
            get;
        }
    }
}
