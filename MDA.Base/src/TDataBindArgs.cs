/*
 * Event argument classes for binding and navigation. One carries a bound Control and, optionally,
 * its MDField. One lets handlers cancel adding a record and report an error. One lets handlers
 * cancel a move and shows the position being left.
 */
using System;
using System.Windows.Forms;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 数据里绑定的控件参数 
    /// </summary>
    public class TDataBindArgs : System.EventArgs
    {
        private Control FControl;
        private MDField FField;
        /// <summary>
        /// Field stays null when this constructor is used.
        /// </summary>
        public TDataBindArgs(Control control)
        {
            FControl = control;
        }
        /// <summary>
        /// Chains to the one-argument constructor, so Control is set before Field.
        /// </summary>
        public TDataBindArgs(Control control,MDField field) : this(control)
        {
            FField = field;
        }
        
        public Control Control
        {
            get { return FControl; }
        }

        public MDField Field
        {
            get { return FField; }
        }
    }
    /// <summary>
    /// 增加数据 参数
    /// </summary>
    public class TAddNewArgs : System.EventArgs
    {
        #region 属性
        /// <summary>
        /// 是否取消
        /// </summary>
        private bool FCancel;
        private string FError;
        /// <summary>
        /// Cancel and Error are independent here: setting Error does not set Cancel.
        /// </summary>
        public bool Cancel
        {
            get { return FCancel; }
            set { FCancel = value; }
        }
        public string Error
        {
            get { return FError; }
            set { FError = value; }
        }
        #endregion
    }
    /// <summary>
    /// 记录移动参数
    /// </summary>
    public class TPositionChangeArgs : System.EventArgs
    {
        #region  构造函数
        private bool FCancel;
        /// <summary>
        /// 是否允许变更
        /// </summary>
        public bool Cancel
        {
            get { return FCancel; }
            set { FCancel = value; }
        }
        private int FOldPosition;
        /// <summary>
        /// Read-only; fixed at construction to the position before the move.
        /// </summary>
        public int OldPosition
        {
            get { return FOldPosition; }
        }
        public TPositionChangeArgs(int oldPos)
        {
            FOldPosition = oldPos;
        }
        #endregion


    }
}
