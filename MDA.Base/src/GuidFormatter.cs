/*
 * Converts field values between Guid and text. When parsing, it turns string input into a Guid and
 * any non-string value into DBNull. When formatting, it writes the Guid with the format string
 * from the formatter definition.
 */
using System;
using Welroren.MDA.Utils;


namespace Welroren.MDA.Base
{
	class GuidFormatter : FieldFormatterBase
	{

        public GuidFormatter(MDField sender, FieldFormatterDefine define)
		{
            Owner = sender;
            Define = define;
        }

        public override void ParseValue(MDField field, FieldParseValueEventArgs e)
        {
            string aStr = e.Value as string;
            // The type check is done on e.Value, but the conversion reads e.Text. Any non-string
            // value stores DBNull, and the result is marked as applied either way.
            if (aStr != null)
                e.Value = TConvert.ToGuid(e.Text);
            else
                e.Value = DBNull.Value;
            e.Applied = true;

        }

        public override void FormatValue(MDField field, FieldFormatValueEventArgs e)
        {

            // Only string display is handled. For any other desired type, Applied stays false and
            // the caller keeps its own value.
            if (e.DesiredType ==typeof(string))
			{
				if (e.Value == null || e.Value == DBNull.Value)
				{
					e.DisplayValue = "";
					e.Applied = true;
					return; 
				}

                Guid aGuid = TConvert.ToGuid(e.Value);
                // Uses the standard Guid format specifiers ("N", "D", "B", "P", "X"). A null or
                // empty DisplayFormat gives the default hyphenated form.
                e.DisplayValue = aGuid.ToString(Define.DisplayFormat);

                e.Applied = true;
            }

		}

	}// End Class 

}
