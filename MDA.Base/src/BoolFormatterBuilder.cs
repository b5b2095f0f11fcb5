/*
 * Creates BoolFormatter instances and prepares their definition by splitting DisplayFormat into
 * the texts shown for true and false.
 */
using System;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 布尔值格式生成器
    /// </summary>
    public class BoolFormatterBuilder : FieldFormatterBuilderBase
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="define">格式化定义</param>
        /// <returns></returns>
        public override IFieldFormatter Build(MDField sender,FieldFormatterDefine define)
        {
            return new BoolFormatter(sender,define);
        }

        /// <summary>
        /// 从String中初始化定义
        /// </summary>
        /// <param name="define">字段格式定义</param>
        public override void Init(FieldFormatterDefine define)
        {
            define.DisplayStyle = GetDisplayItem(define.DisplayFormat);
            define.EditStyle = string.Empty;
        }

        /// <summary>
        /// Splits on '/', space and comma and drops empty pieces. "Yes/No" gives {"Yes","No"} and
        /// "" gives {"true","false"}. "On" gives {"On",""}, so false shows blank. "A,B,C" keeps all
        /// three, though only the first two are displayed.
        /// </summary>
        static object GetDisplayItem(string DisplayFormat)
        {
            string[] arr = DisplayFormat.Split(new char[] { '/',' ',','}
                                , StringSplitOptions.RemoveEmptyEntries);
            switch (arr.Length)
            {
                case 0:
                    return new string[] { "true", "false" };
                case 1:
                    {
                        return new string[] { arr[0], "" };
                    }
                default:
                    return arr;                 
            }
        }
    }
}
