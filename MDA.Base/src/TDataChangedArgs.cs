using System;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 数据字段改变事件参数
    /// </summary>
    public class TDataChangedArgs : System.EventArgs
    {
        protected MDField FField;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="field"></param>
        public TDataChangedArgs(MDField field)
        {
            FField = field;
        }

        /// <summary>
        /// 数据属性
        /// </summary>
        public MDField Field
        {
            get
            {
                return FField;
            }
        }
    }
}
