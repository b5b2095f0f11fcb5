/*
 * Builds an MDGridControl for a grid definition. It reuses the owner's native grid when the
 * definition is native, and otherwise creates a new one. It then binds the grid to the owner's
 * entity through the upper-cased table name. Sub-controls are built into the grid inside
 * BeginUpdate/EndUpdate. The grid is wrapped by the parent edit only for non-native definitions
 * with a parent, and that wrapper, possibly null, is returned.
 */
using System;
using DevExpress.XtraGrid;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 通过控件对象生成DevExpress的EditWrapper
    /// </summary>
    public class MDGridViewBuilder : BaseEditBuilder
    {
        public override object Build(IEditWrapper editWrapper)
        {
            if (editWrapper.Define == null || editWrapper.Owner == null) return null;
            MDGridControl gridControl = null;
            if (editWrapper.Define.IsNative)
            {
                gridControl = editWrapper.Owner.GetNativeUnit(editWrapper.EditName) as MDGridControl;
                if (gridControl == null) return null;
                gridControl.EditWrapper = editWrapper;
            }
            else gridControl = new MDGridControl(editWrapper);
            // Reached only after the grid object exists, so a definition without a table throws
            // rather than returning null.
            if (editWrapper.Define.Table == null) throw new MDAException("Table of grid {0} does not assigned.", editWrapper.Define);
            gridControl.Name = editWrapper.EditName;
            gridControl.MainView = new MDGridView();
            gridControl.DataBind.Entity = editWrapper.Owner.Entity;
            gridControl.DataBind.BindString = editWrapper.Define.Table.Name.ToUpper();
            gridControl.BeginUpdate();
            try
            {
                // Each sub-definition is built with the grid as parent, which is how CreateColumn
                // on the view gets called.
                foreach (ControlDefine define in editWrapper.Define.SubControls)
                    EditWrapperService.Build(define, editWrapper.Owner, gridControl);
            }
            finally { gridControl.EndUpdate(); }
            object wrapper = null;
            if (editWrapper.ParentEdit != null && !editWrapper.Define.IsNative) wrapper = editWrapper.ParentEdit.CreateEdit(gridControl);
            editWrapper.Wrapper = wrapper;
            editWrapper.EditItem = gridControl;
            return wrapper;
        }

    }
    
}
