/*
 * Converts between an enum field's stored value and its display text through EnumHelper. Both
 * directions return at once if an earlier formatter has already set e.Applied. Otherwise each sets
 * Applied only for the cases it handles, so other cases stay open for later formatters.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    internal class EnumFormatter : FieldFormatterBase
    {
        public EnumFormatter(MDField sender, FieldFormatterDefine define)
        {
            Owner = sender;
            Define = define;
        }

        /// <summary>
        /// Null-like input becomes DBNull. A numeric field is converted only when it has an Enum
        /// defined; without one, Applied stays false. A String field maps display text to stored
        /// text.
        /// </summary>
        public override void ParseValue(MDField field, FieldParseValueEventArgs e)
        {
            if (e.Applied)
                return;


            if (TConvert.IsAsNull(e.DisplayValue))
            {
                e.Value = DBNull.Value;
                e.Applied = true;
            }
            else
            {
                if (field.IsNumeric())
                {
                    if (field.TDefine.Enum != null)
                    {
                        e.Value = EnumHelper.Current.StringToValue(field.TDefine.Enum, TConvert.ToString(e.DisplayValue));
                        e.Applied = true;
                    }
                }
                else if (field.DataType == typeof(String))
                {
                    e.Value = EnumHelper.Current.StringToString(field.TDefine.Enum, TConvert.ToString(e.DisplayValue));
                    e.Applied = true;
                }
            }
        }

        /// <summary>
        /// Only a string DesiredType is handled. A null value shows as empty text, and any other
        /// value is converted to int before lookup.
        /// </summary>
        public override void FormatValue(MDField field, FieldFormatValueEventArgs e)
        {
            if (e.Applied)
                return;

            if (e.DesiredType == typeof(String))
            {
                if (TConvert.IsNull(e.Value))
                    e.DisplayValue = string.Empty;
                else
                    e.DisplayValue = EnumHelper.Current.ValueToString(field.TDefine.Enum, TConvert.ToInt(e.Value));

                e.Applied = true;
            }
        }
    }
}
