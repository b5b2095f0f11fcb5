/*
 * Turns the edit format text into the option set that StringFormatter reads from EditStyle.
 */
using System;

namespace Welroren.MDA.Base
{
   public class StringFormatterBuilder : FieldFormatterBuilderBase
   {
      public override IFieldFormatter Build(MDField sender, FieldFormatterDefine define)
      {
         return new StringFormatter(sender,define);
      }

      public override void Init(FieldFormatterDefine define)
      {
         // Enum.Parse accepts comma-separated names such as "ToUpper, NoTrim" and throws
         // ArgumentException for an unknown name.
         if (string.IsNullOrEmpty(define.EditFormat))
            define.EditStyle = StringFormatOption.Non;
         else
            define.EditStyle = Enum.Parse(typeof(StringFormatOption), define.EditFormat);
         define.DisplayStyle = define.DisplayFormat;
      }
   }
}
