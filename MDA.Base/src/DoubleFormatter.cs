/*
 * Converts between stored double values and their displayed text for a field. Parsing turns empty
 * input into DBNull and strings into doubles. Formatting renders numbers with group separators and
 * a fixed count of decimals. The builder creates the formatter for a field and copies the define's
 * display and edit formats into its styles.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    internal class DoubleFormatter : FieldFormatterBase
    {
        public DoubleFormatter(MDField sender, FieldFormatterDefine define)
        {
            this.Owner = sender;
            this.Define = define;
        }

        public override TFieldAlign Align
        {
            get
            {
                return TFieldAlign.Right;
            }
        }

        public override void ParseValue(MDField field, FieldParseValueEventArgs e)
        {
            //若是空，则返回空
            if (TConvert.IsAsNull(e.DisplayValue))
            {
                e.Value = DBNull.Value;
                e.Applied = true;
            }
            else if (e.DisplayValue is string)
            {
                // double.Parse reads the text with the current culture and throws FormatException
                // on text it cannot read.
                e.Value = double.Parse((string)e.DisplayValue);
                e.Applied = true;
            }
            //否则不处理
        }

        public override void FormatValue(MDField field, FieldFormatValueEventArgs e)
        {
            // Both null and DBNull count as no value and display as empty text.
            if (e.Value == null || e.Value == DBNull.Value)
            {
                e.DisplayValue = "";
                e.Applied = true;
                return;
            }
            double value = TConvert.ToDouble(e.Value);
            if (!Owner.DisplayZero && value == 0)
            {
                e.DisplayValue = "";
            }
            else
            {
                // A DecLen of -1 falls back to 4 decimals. For example, 1234.5 with DecLen -1
                // becomes "1,234.5000" under a culture that groups with commas and uses a dot for
                // decimals, and with DecLen 2 it becomes "1,234.50".
                e.DisplayValue = value.ToString(string.Format("N{0}", (Owner.TDefine.DecLen == -1 ? 4 : Owner.TDefine.DecLen)));
            }
            e.Applied = true;
        }
    }

    /// <summary>
    /// DoubleFormatter的构建器类
    /// </summary>
    public class DoubleFormatterBuilder : FieldFormatterBuilderBase
    {
        public override IFieldFormatter Build(MDField sender, FieldFormatterDefine define)
        {
            //创建扩展的Formatter
            return new DoubleFormatter(sender, define);
        }

        /// <summary>
        /// 初始化显示方式和编辑方式
        /// </summary>
        public override void Init(FieldFormatterDefine define)
        {
            {
                define.DisplayStyle = define.DisplayFormat;
                define.EditStyle = define.EditFormat;
            }
        }
    }
}
