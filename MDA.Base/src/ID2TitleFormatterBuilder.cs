/*
 * Creates an ID2TitleFormatter for a field and prepares its definition by reusing the format
 * strings as display and edit styles.
 */
namespace Welroren.MDA.Base
{
    public class ID2TitleFormatterBuilder : FieldFormatterBuilderBase
    {

        public override IFieldFormatter Build(MDField sender, FieldFormatterDefine define)
        {
            return new ID2TitleFormatter(sender,define);
        }


        public override void Init(FieldFormatterDefine define)
        {
            // The formatter definition's DisplayFormat and EditFormat are copied into DisplayStyle
            // and EditStyle, so both styles mirror those format strings.
            define.DisplayStyle = define.DisplayFormat;
            define.EditStyle = define.EditFormat;

        }
    }
}
