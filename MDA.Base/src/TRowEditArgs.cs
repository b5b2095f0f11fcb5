/*
 * Row edit arguments that let handlers veto an edit with Cancel and give the reason with Error.
 */
using System.Data;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 行编辑事件参数
    /// </summary>
    public class TRowEditArgs : TRowArgs
    {
        #region 构造函数
        public TRowEditArgs(DataRow row) : base(row)
        {
        }
        #endregion

        #region 属性
        /// <summary>
        /// 错误提示
        /// </summary>
        protected string FError;
        /// <summary>
        /// 是否取消
        /// </summary>
        protected bool FCancel;
        /// <summary>
        /// 是否取消
        /// </summary>
        public bool Cancel
        {
            get { return FCancel; }
            set { FCancel = value; }
        }
        /// <summary>
        /// 错误
        /// </summary>
        public string Error
        {
            get { return FError; }
            // Any non-empty error also sets Cancel to true. Clearing Error to null or "" leaves
            // Cancel as it was, so Cancel must be reset on its own to undo the veto.
            set
            {
                FError = value;
                if (!string.IsNullOrEmpty(value))
                    FCancel = true;
            }
        }
        #endregion
    }
}
