/*
 * Builds an MDTabbedControlGroup for an edit wrapper, names it after the wrapper's EditName and
 * records it as the wrapper's EditItem.
 */
namespace Welroren.MDA.Forms
{
    using Welroren.MDA.Base;
    using Welroren.MDA.Utils;

    /// <summary>
    /// MD分页建筑器 [层次:表示层,访问层,公开类,服务器,设计器编辑器]
    /// </summary>
    public class MDTabbedGroupBuilder : BaseEditBuilder
    {

        #region 重写方法
        /// <summary>
        /// 建筑分页容器
        /// </summary>
        /// <param name="editWrapper"></param>
        /// <returns></returns>
        public override object Build(Base.IEditWrapper editWrapper)
        {
            // Without a definition or an owner nothing is built and null is returned.
            if ((editWrapper.Define == null) || (editWrapper.Owner == null))
            {
                return null;
            }
            object wrapper = null;
            MDTabbedControlGroup group = new MDTabbedControlGroup(editWrapper);
            group.Name = editWrapper.EditName;
            if (editWrapper.ParentEdit != null)
            {
                // A parent edit wraps the group through CreateEdit, and that result is stored as
                // the wrapper's Wrapper; with no parent, Wrapper is left as it is. Either way the
                // group itself is returned.
                wrapper = editWrapper.ParentEdit.CreateEdit(group);
                editWrapper.Wrapper = wrapper;
                editWrapper.EditItem = group;
            }
            else
            {
                editWrapper.EditItem = group;
                return group;
            }
            return group;
        }
        #endregion
    }
}
