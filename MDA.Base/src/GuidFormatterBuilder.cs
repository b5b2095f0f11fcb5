/*
 * Supplies a new GuidFormatter for each field that asks for one. It needs no preparation of the
 * formatter definition.
 */
namespace Welroren.MDA.Base
{
    public class GuidFormatterBuilder : FieldFormatterBuilderBase
	{
        public override IFieldFormatter Build(MDField sender, FieldFormatterDefine define)
		{
            return new GuidFormatter (sender,define);

		}


        public override void Init(FieldFormatterDefine define)
        {
        }



	}
}
