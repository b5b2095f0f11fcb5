/*
 * Formats and parses decimal field values for display. Null and DBNull values show as an empty
 * string, zero can be hidden, and other values use a grouped number format. The builder creates
 * the formatter and copies the display and edit formats into the display and edit styles.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
	internal class DecimalFormatter : FieldFormatterBase
	{
        public DecimalFormatter(MDField sender, FieldFormatterDefine define)
        {
            this.Owner = sender;
            this.Define = define;
        }

        #region 约定

        public override TFieldAlign Align
		{
            get { return TFieldAlign.Right; }
        }

        #endregion

        #region IFieldFormatter 成员

        public override void ParseValue(MDField field, FieldParseValueEventArgs e)
        {
            // Values that TConvert.IsAsNull accepts become DBNull; apart from that only string
            // input is parsed, and any other type leaves Applied unset.
            if (TConvert.IsAsNull(e.DisplayValue))
            {
                e.Value = DBNull.Value;
                e.Applied = true;
            }
            else
                if (e.DisplayValue is string)
                {
                    // decimal.Parse uses the current culture and throws FormatException on text it
                    // cannot read.
                    e.Value = decimal.Parse((string)e.DisplayValue);
                    e.Applied = true;
                }

        }

        public override void FormatValue(MDField field, FieldFormatValueEventArgs e)
        {
            if (e.Value == null || e.Value == DBNull.Value)
            {
                e.DisplayValue = "";
                e.Applied = true;
            }
            else
            {
                decimal v = TConvert.ToDecimal(e.Value);
                if (!Owner.DisplayZero && v == 0)
                    e.DisplayValue = "";
                else
                {
                    // A DecLen of -1 means four decimals: 1234.5 with DecLen 2 gives "1,234.50"
                    // under an en-US culture, and with DecLen -1 gives "1,234.5000".
                    e.DisplayValue = v.ToString(string.Format("N{0}",
                        Owner.TDefine.DecLen == -1 ? 4 : Owner.TDefine.DecLen));
                }
                e.Applied = true;
            }
        }


        #endregion
    }

    public class DecimalFormatterBuilder : FieldFormatterBuilderBase
    {
        public override IFieldFormatter Build(MDField sender, FieldFormatterDefine define)
        {
            return new DecimalFormatter(sender, define);
        }

        public override void Init(FieldFormatterDefine define)
        {
            define.DisplayStyle = define.DisplayFormat;
            define.EditStyle = define.EditFormat;
        }

    }
}
