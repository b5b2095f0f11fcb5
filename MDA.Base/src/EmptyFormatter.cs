/*
 * A formatter that leaves field values untouched on both parse and format, and a builder that
 * creates it and sets a definition's display and edit styles to its display and edit formats.
 */
namespace Welroren.MDA.Base
{
    public class EmptyFormatter : FieldFormatterBase
    { 
        internal EmptyFormatter(MDField sender, FieldFormatterDefine define)
        {
            this.Owner = sender;
            this.Define = define;
        }
        public override void ParseValue(MDField field, FieldParseValueEventArgs e) 
        {
        }

        public override void FormatValue(MDField field, FieldFormatValueEventArgs e) 
        { 
        }

        /// <summary>
        /// Shared instance with no owning field and no definition, for places that need a formatter
        /// without either.
        /// </summary>
        public static EmptyFormatter Value = new EmptyFormatter(null, null);
    }

    public class EmptyFormatterBuilder : FieldFormatterBuilderBase
    {
        public override IFieldFormatter Build(MDField sender, FieldFormatterDefine define)
        {
            return new EmptyFormatter(sender, define);
        }

        public override void Init(FieldFormatterDefine define)
        {
            define.DisplayStyle = define.DisplayFormat;
            define.EditStyle = define.EditFormat;
        }

    }
}
