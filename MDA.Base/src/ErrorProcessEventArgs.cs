/*
 * Event data and handler type for locating one data error; the ErrorInfo is set once by the
 * constructor and is read-only afterwards.
 */
namespace Welroren.MDA.Core
{
    public delegate void ErrorProcessEventHandler(object sender, ErrorProcessEventArgs e);

    /// <summary>
    /// 处理（定位）一条数据错误
    /// </summary>
    public class ErrorProcessEventArgs : System.EventArgs
    {
        public ErrorProcessEventArgs(ErrorInfo errorInfo)
        {
            ErrorInfo = errorInfo;
        }
        public ErrorInfo ErrorInfo { get; private set; }
    }
}
