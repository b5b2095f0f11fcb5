/*
 * Converts integer field values to and from text. Parsing turns input that TConvert treats as null
 * into DBNull and parses strings with int.Parse. Formatting shows null or DBNull as blank, shows
 * zero as blank unless the owner field sets DisplayZero, and otherwise applies
 * Define.DisplayFormat. Integers are right-aligned.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    class IntFormatter : FieldFormatterBase
    {
        public IntFormatter(MDField sender, FieldFormatterDefine define)
        {
            Owner = sender;
            Define = define;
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
            // The null check runs before the string check, so blank input is stored as DBNull
            // rather than reaching int.Parse.
            if (TConvert.IsAsNull(e.DisplayValue))
            {
                e.Value = DBNull.Value;
                e.Applied = true;
                return;
            }

            string s = e.DisplayValue as string;
            // A display value that is neither null-like nor a string leaves Applied unset.
            if (s != null)
            {
                // Text such as "abc", or a value beyond the int range such as "3000000000", makes
                // int.Parse throw instead of setting Applied.
                e.Value = int.Parse(s);
                e.Applied = true;
                return;
            }

        }

        public override void FormatValue(MDField field, FieldFormatValueEventArgs e)
        {
            if (e.Value == null || e.Value == DBNull.Value)
            {
                e.DisplayValue = "";
                e.Applied = true;
                return;
            }

            int n = TConvert.ToInt(e.Value);
            // With DisplayZero off, 0 shows as "". Other values use the format, so 1234 with "N0"
            // shows as "1,234" under a culture that groups with commas.
            if (!Owner.DisplayZero && n == 0)
                e.DisplayValue = "";
            else
            {
                e.DisplayValue = n.ToString(Define.DisplayFormat);
            }
            e.Applied = true;
        }


    }
}
