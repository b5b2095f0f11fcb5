/*
 * Builds a check-box column by turning a repository item made from the wrapper into a column of
 * the parent editor. Both objects are stored back on the wrapper.
 */
namespace Welroren.MDA.Forms
{
    using Welroren.MDA.Base;

    /// <summary>表格、树的复选框列 (its cells are edited by MDBaseCheckBox)</summary>
    public class MDCheckBoxBuilder : BaseEditBuilder
    {
        public override object Build(IEditWrapper editWrapper)
        {
            // Nothing is built without a control definition or an owner form.
            if (editWrapper.Define == null || editWrapper.Owner == null)
                return null;
            MDRepositoryItemCheckEdit checkEdit = new MDRepositoryItemCheckEdit(editWrapper);
            checkEdit.Name = editWrapper.Define.Control_Name;
            object column = editWrapper.ParentEdit.CreateEdit(checkEdit);
            editWrapper.Wrapper = checkEdit;
            editWrapper.EditItem = column;
            return column;
        }
    }
}
