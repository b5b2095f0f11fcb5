/*
 * Provides a check editor registered under its own class info, which pairs it with
 * MDRepositoryItemCheckEdit. It can push its value into its host grid at once.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;

namespace Welroren.MDA.Forms
{
    /// <summary>复选框编辑器（MDRepositoryItemCheckEdit 在表格中的编辑器）</summary>
    [ToolboxItem(false)]
    public class MDBaseCheckBox : CheckEdit
    {
        protected override EditorClassInfo EditorClassInfo
        {
            get { return new EditorClassInfo("MDBaseCheckBox", typeof(MDBaseCheckBox), typeof(MDRepositoryItemCheckEdit), typeof(CheckEditViewInfo), new CheckEditPainter(), true, EditImageIndexes.CheckEdit); }
        }

        /// <summary>立即把编辑值提交到所在表格的当前单元格</summary>
        public void EndAcceptEditValue()
        {
            // Walks up the parent chain to the nearest GridControl and posts the editor value to
            // its main view. Outside a grid, or with no main view, nothing happens.
            for (Control c = Parent; c != null; c = c.Parent)
            {
                GridControl grid = c as GridControl;
                if (grid != null)
                {
                    if (grid.MainView != null) grid.MainView.PostEditor();
                    return;
                }
            }
        }
    }
}
