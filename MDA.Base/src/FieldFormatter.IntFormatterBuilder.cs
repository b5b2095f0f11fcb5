/*
 * Formatter builders have two jobs. Build creates one formatter per field from a shared define,
 * and Init prepares the define itself. The integer builder returns an IntFormatter and makes the
 * define's display and edit styles equal to its formats.
 */
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public abstract class FieldFormatterBuilderBase : IFieldFormatterBuilder
    {
        public abstract IFieldFormatter Build(MDField sender, FieldFormatterDefine define);

        public abstract void Init(FieldFormatterDefine define);

    }

    public class IntFormatterBuilder : FieldFormatterBuilderBase
    {
        public override IFieldFormatter Build(MDField sender, FieldFormatterDefine define)
        {
            return new IntFormatter(sender, define);
        }

        public override void Init(FieldFormatterDefine define)
        {
            // Init overwrites both styles with the format strings, so any style set on the define
            // before this point is lost.
            define.DisplayStyle = define.DisplayFormat;
            define.EditStyle = define.EditFormat;

        }
    }
}
