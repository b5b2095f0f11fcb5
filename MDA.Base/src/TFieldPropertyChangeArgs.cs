using System;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 记录字段属性改变参数
    /// </summary>
    public class TFieldPropertyChangeArgs : System.EventArgs
    {
        private MDField FField;
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="field">所对应的字段</param>
        public TFieldPropertyChangeArgs(MDField field)
        {
            FField = field;
        }

        /// <summary>
        /// 字段属性
        /// </summary>
        public MDField Field
        {
            get { return FField; }
        }

    }
}
