/*
 * Normalizes text typed into a string field and shows stored strings back as text.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    internal class StringFormatter : FieldFormatterBase//处理string类型格式化转换
    {
        public StringFormatter(MDField sender, FieldFormatterDefine define)
        {
            Owner = sender;
            Define = define;
        }

        /// <summary>
        /// EditStyle is the option set made by StringFormatterBuilder.Init. Trim runs unless NoTrim
        /// is set, then ToUpper, then ToLower, so ToLower wins if both are set. Example: "  "
        /// becomes "" and then DBNull. A display value that is not a string also gives DBNull.
        /// Applied is always set, with no check of an earlier result.
        /// </summary>
        public override void ParseValue(MDField field, FieldParseValueEventArgs e)
        {
            string strDisplayValue = e.DisplayValue as string;

            if (strDisplayValue != null)
            {
                StringFormatOption options = (StringFormatOption)Define.EditStyle;

                if ((options & StringFormatOption.NoTrim) != StringFormatOption.NoTrim)
                    strDisplayValue = strDisplayValue.Trim();

                if ((options & StringFormatOption.ToUpper) == StringFormatOption.ToUpper)
                    strDisplayValue = strDisplayValue.ToUpper();

                if ((options & StringFormatOption.ToLower) == StringFormatOption.ToLower)
                    strDisplayValue = strDisplayValue.ToLower();
            }

            if (string.IsNullOrEmpty(strDisplayValue))
            {
                e.Value = DBNull.Value;
                e.Applied = true;
            }
            else
            {
                e.Value = strDisplayValue;
                e.Applied = true;
            }
        }

        /// <summary>
        /// The stored value is passed through as it is, without applying DisplayStyle.
        /// </summary>
        public override void FormatValue(MDField field, FieldFormatValueEventArgs e)
        {
            if(e.Value == null || e.Value == DBNull.Value)
                e.DisplayValue = "";
            else
                e.DisplayValue = e.Value;
            e.Applied = true;
        }
    }
}
