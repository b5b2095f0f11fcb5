/*
 * Creates EnumFormatter instances and copies the display and edit format strings unchanged into
 * the styles.
 */
namespace Welroren.MDA.Base
{
  public class EnumFormatterBuilder : FieldFormatterBuilderBase
  {
     public override IFieldFormatter Build(MDField sender, FieldFormatterDefine define)
     {
        return new EnumFormatter(sender, define);
     }

     public override void Init(FieldFormatterDefine define)
     {
        define.DisplayStyle = define.DisplayFormat;
        define.EditStyle = define.EditFormat;
     }
  }
}
