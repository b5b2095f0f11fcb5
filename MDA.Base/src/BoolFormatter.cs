/*
 * Converts between text and booleans for an MDField, using the pair of display texts prepared in
 * the formatter definition. Each conversion it performs is marked as Applied.
 */
using System;

namespace Welroren.MDA.Base
{
    using TConvert = Welroren.MDA.Utils.TConvert;
    /// <summary>
    /// 布尔值格式化程序
    /// </summary>
    class BoolFormatter : FieldFormatterBase
    {
        //构造函数
        public BoolFormatter(MDField sender,FieldFormatterDefine  define)
        {
            Owner = sender;
            Define = define;
        }        

        public override void ParseValue(MDField field,FieldParseValueEventArgs e)
        {
            // Acts only when the incoming value is a string, and then parses the boolean from
            // e.Text; any other value leaves the arguments untouched.
            if (e.Value as string != null)
            {
                e.Value = TConvert.StrToBoolean(e.Text);
                e.Applied = true;
            }
        }

        public override void FormatValue(MDField field, FieldFormatValueEventArgs e)
        {
            // Only string output is handled; for any other desired type, Applied is left as it
            // was.
            if(e.DesiredType==typeof(string))
            {
                if (e.Value == null || (e.Value== System.DBNull.Value))
                {
                    e.DisplayValue = "";
                    e.Applied = true;
                }
                else
                {
                    // DisplayStyle must be a string array of at least two entries with the true
                    // text first, as BoolFormatterBuilder.Init builds it; with {"Yes","No"}, false
                    // shows as "No".
                    string[] arr = Define.DisplayStyle as string[];
                    bool b = TConvert.ToBoolean(e.Value);
                    if (b)                        
                        e.DisplayValue = arr[0];
                    else                        
                        e.DisplayValue = arr[1];
                    e.Applied = true;
                }
                return;
            }
        }

    }
}
