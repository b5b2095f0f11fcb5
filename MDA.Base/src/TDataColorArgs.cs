/*
 * Row event arguments through which handlers pick foreground and background colours and set
 * Applied to mark that they take effect.
 */
using System.Data;
using System.Drawing;

namespace Welroren.MDA.Base
{
    using Font = System.Drawing.Font;
    /// <summary>
    /// 用来控制前景色背景色参数
    /// </summary>
    public class TDataColorArgs : TRowArgs
    {
        #region 构造函数
        public TDataColorArgs(DataRow row) : base(row)
        {
        }
        #endregion

        #region 属性
        private bool FApplied;
        /// <summary>
        /// 是否需要应用
        /// </summary>
        public bool Applied { get { return FApplied; } set { FApplied = value; } }

        /// <summary>
        /// Color.Empty means no colour has been chosen, and both colours start this way.
        /// </summary>
        private Color FForeColor=Color.Empty;
        /// <summary>
        /// 字段前景色
        /// </summary>
        public Color ForeColor { get{ return FForeColor; }
            set { FForeColor = value; } }

        private Color FBackColor = Color.Empty;
        /// <summary>
        /// 字段背景色
        /// </summary>
        public Color BackColor { get { return FBackColor; }
            set { FBackColor = value; }
        }
        
        #endregion
    }
}
