/*
 * Row copy arguments with the source row held through TRowArgs, a destination row fixed at
 * construction, and Skip to leave this row uncopied.
 */
using System.Data;

namespace Welroren.MDA.Base
{
    public class TFieldRowCopyArgs : TRowArgs
    {
        #region 构造函数
        /// <summary>
        /// The base receives src, so the inherited row is the source; dst is kept only in DstRow.
        /// </summary>
        public TFieldRowCopyArgs(DataRow dst,DataRow src) : base(src)
        {
            FDstRow = dst;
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
        private DataRow FDstRow;
        /// <summary>
        /// 目标Row
        /// </summary>
        public DataRow DstRow
        {
            get { return FDstRow; }
        }
        public void Init(bool skip)
        {
            FSkip = skip;
        }
        #endregion

    }
}
