/*
 * Row copy arguments that hold the source row through TRowArgs, a Skip flag and a destination row
 * that starts null.
 */
using System.Data;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// Row的复制参数
    /// </summary>
    public class TRowCopyArgs : TRowArgs
    {
        #region 构造函数
        public TRowCopyArgs(DataRow row) : base(row)
        {
        }
        #endregion

        #region 属性
        private bool FSkip;
        /// <summary>
        /// 是否跳过此Row的复制
        /// </summary>
        public bool Skip
        {
            get { return FSkip; }
            set { FSkip = value; }
        }
        /// <summary>
        /// Unlike in TFieldRowCopyArgs, the destination is writable here, so a handler may set it.
        /// </summary>
        private DataRow FDstRow;
        /// <summary>
        /// 目标Row
        /// </summary>
        public DataRow DstRow
        {
            get { return FDstRow; }
            set { FDstRow = value; }
        }
        #endregion

    }
}
