/*
 * Row-change event arguments extended with one message that is either an error or a warning.
 */
using System.Data;

namespace Welroren.MDA.Base
{
    public class TDataRowChangeArgs : DataRowChangeEventArgs
    {
        #region 构造函数
        public TDataRowChangeArgs(DataRow row,DataRowAction action) : base(row,action)
        {
        }
        #endregion
        #region 属性
        /// <summary>
        /// 错误提示
        /// </summary>
        private string FError;
        /// <summary>
        /// Error and Warn share one field, so the setter used last decides IsWarn. Setting Warn to
        /// "low" and then Error to "bad" leaves both returning "bad", with IsWarn false.
        /// </summary>
        public string Error
        {
            get { return FError; }
            set
            {
                FError = value;
                FIsWarn = false;
            }
        }
        /// <summary>
        ///警告 提示
        /// </summary>
        private bool FIsWarn;
        public string Warn
        {
            get { return FError; }
            set
            {
                FError = value;
                FIsWarn = true;
            }
        }
        /// <summary>
        /// 是否为警告
        /// </summary>
        public bool IsWarn { get { return FIsWarn; } }
        #endregion

    }
}
