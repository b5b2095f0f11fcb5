using System.Windows.Forms;

namespace Welroren.MDA.Base
{
    /// <summary>可安排的任务接口
    /// 
    /// </summary>
    public interface ITaskArrangeable
    {
        /// <summary>Execute.
        ///     true:  任务已经执行完了，可以继续...
        ///     false: 任务未执行完，需要等待......
        /// </summary>
        /// <returns>bool</returns>
        bool Execute();
    }
}
