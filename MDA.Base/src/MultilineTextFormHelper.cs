/*
 * Gives a static entry point to a multiline text editor that another layer supplies by assigning
 * MultilineTextForm. EditField forwards to that editor, so the editor must be assigned first.
 */
namespace Welroren.MDA.Base
{
    public static class MultilineTextFormHelper
    {
        public static IMultilineTextForm MultilineTextForm;

        public static bool EditField(TBindSource source, MDField field)
        {
            return MultilineTextForm.EditField(source, field);
        }
    }
}
