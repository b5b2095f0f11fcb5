/*
 * Drives a check-box column named FieldName in a grid or tree list so that clicking toggles the
 * focused row directly in the bound data, in multi-select mode or, with IsRadioCheck,
 * single-select mode. Activate detects which control the owner wraps, takes its binding source and
 * hooks the control's editor shown and hidden events. When the check editor opens on FieldName,
 * OnShownEditor applies the first toggle and stores the new state in editValue. Later
 * EditValueChanged events toggle again from that stored state, except the first one raised after
 * the editor opens. Deactivate unhooks the control events.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
using System.Data;
using System.Windows.Forms;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 用于实现网格、树上的CheckEdit来进行单选、多选的插件
    /// </summary>
    public class SimpleCheckedPlugin : BasePlugin_IPresentItem
    {

        public string FieldName { get; set; }

        public bool IsRadioCheck { get; set; }

        MDGridControl grid = null;
        MDTreeList tree = null;

        bool isGrid = false;
        bool isTree = false;

        TBindSource bindSource = null;

        /// <summary>
        /// Per-session state: the open check editor, the row it edits, the value last written to
        /// that row, and whether the next EditValueChanged is the first since the editor opened.
        /// </summary>
        CheckEdit activeEditor = null;
        DataRow focusedRow = null;
        bool editValue;
        bool isFirstClick = true;

        public SimpleCheckedPlugin(IEditWrapper owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();

            // A grid supplies rows from its table's default source and a tree list from its own
            // binding source; if the owner is neither, no events are hooked.
            if (Owner.EditItem as MDGridControl != null)
            {
                isGrid = true;
                grid = Owner.EditItem as MDGridControl;
                bindSource = grid.Table.DefaultSource;

            }
            else if (Owner.EditItem as MDTreeList != null)
            {
                isTree = true;
                tree = Owner.EditItem as MDTreeList;
                bindSource = tree.TBindSource;

            }

            if (isGrid && grid != null && grid.MainView != null)
            {
                grid.MainView.ShownEditor += new EventHandler(OnShownEditor);
                grid.MainView.HiddenEditor += new EventHandler(OnHiddenEditor);
            }
            else if (isTree && tree != null)
            {
                tree.ShownEditor += new EventHandler(OnShownEditor);
                tree.HiddenEditor += new EventHandler(OnHiddenEditor);
            }
        }

        private void OnHiddenEditor(object sender, EventArgs e)
        {
            if (activeEditor != null)
                activeEditor.EditValueChanged -= new EventHandler(activeEditor_EditValueChanged);
            activeEditor = null;
        }

        private void OnShownEditor(object sender, EventArgs e)
        {
            isFirstClick = true;
            if (isGrid)
            {
                // Editors opened on other columns are left alone.
                if (grid.MainView.FocusedColumn.FieldName != FieldName) return;

                activeEditor = grid.MainView.ActiveEditor as CheckEdit;
                if (activeEditor == null) return;
                activeEditor.EditValueChanged += new EventHandler(activeEditor_EditValueChanged);

                focusedRow = grid.FocusedRow;
            }
            else if (isTree)
            {
                if (tree.FocusedColumn.FieldName != FieldName) return;

                activeEditor = tree.ActiveEditor as CheckEdit;
                if (activeEditor == null) return;
                activeEditor.EditValueChanged += new EventHandler(activeEditor_EditValueChanged);

                focusedRow = tree.FocusedDataRow;
            }

            // The editor still shows the value from before the click, so the row gets the
            // opposite: unchecked becomes 1 and checked becomes 0.
            bool value = TConvert.ToBoolean(activeEditor.EditValue);
            if (!IsRadioCheck)
            {
                if (!value)
                {
                    // Rows are matched by reference against the focused DataRow, so only that row
                    // changes.
                    for (int i = 0; i < bindSource.Count; i++)
                    {
                        DataRowView drv = (DataRowView)bindSource[i];
                        DataRow r = drv.Row;

                        if (r == focusedRow)
                            r[FieldName] = 1;

                    }
                }
                else
                {
                    for (int i = 0; i < bindSource.Count; i++)
                    {
                        DataRowView drv = (DataRowView)bindSource[i];
                        DataRow r = drv.Row;

                        if (r == focusedRow)
                            r[FieldName] = 0;

                    }
                }
            }
            else//单选模式的处理方式
            {
                // Single-select mode: checking the focused row writes 0 to every other row in the
                // source, so only one row stays checked; unchecking clears only the focused row.
                if (!value)
                {
                    for (int i = 0; i < bindSource.Count; i++)
                    {
                        DataRowView drv = (DataRowView)bindSource[i];
                        DataRow r = drv.Row;

                        if (r == focusedRow)
                            r[FieldName] = 1;
                        else
                            r[FieldName] = 0;

                    }
                }
                else
                {
                    for (int i = 0; i < bindSource.Count; i++)
                    {
                        DataRowView drv = (DataRowView)bindSource[i];
                        DataRow r = drv.Row;

                        if (r == focusedRow)
                            r[FieldName] = 0;

                    }
                }
            }

            // editValue holds what was just written; for example, false before the click leaves
            // editValue true.
            editValue = !value;

            if (isGrid)
                (this.activeEditor as MDBaseCheckBox).EndAcceptEditValue();//如果提交后值会改，因此这里要立即提交
        }

        void activeEditor_EditValueChanged(object sender, EventArgs e)
        {
            // The first change after the editor opened is skipped, because OnShownEditor has
            // already written the toggled value for that click.
            if (isFirstClick)
            {
                isFirstClick = false;
            }
            else
            {
                // The row is read again from the control's current focus rather than from the
                // field set in OnShownEditor.
                DataRow focusedRow = null;
                if (isGrid)
                    focusedRow = grid.FocusedRow;
                else
                    focusedRow = tree.FocusedDataRow;

                // Toggles from the stored state: when editValue is true the row becomes 0,
                // otherwise 1, and editValue is then inverted to match.
                if (editValue)
                {
                    for (int i = 0; i < bindSource.Count; i++)
                    {
                        DataRowView drv = (DataRowView)bindSource[i];
                        DataRow r = drv.Row;

                        if (r == focusedRow)

                            r[FieldName] = 0;
                    }
                }
                else
                {
                    for (int i = 0; i < bindSource.Count; i++)
                    {
                        DataRowView drv = (DataRowView)bindSource[i];
                        DataRow r = drv.Row;

                        if (r == focusedRow)
                            r[FieldName] = 1;
                    }
                }
                editValue = !editValue;


                if (isGrid)
                    (this.activeEditor as MDBaseCheckBox).EndAcceptEditValue();//如果提交后值会改，因此这里要立即提交
            }
        }

        protected override void Deactivate()
        {
            // Each flag is cleared after unhooking, so a second Deactivate skips that control.
            if (isGrid)
            {
                grid.MainView.ShownEditor -= new System.EventHandler(OnShownEditor);
                grid.MainView.HiddenEditor -= new System.EventHandler(OnHiddenEditor);
                isGrid = false;
            }
            if (isTree)
            {
                tree.ShownEditor -= new System.EventHandler(OnShownEditor);
                tree.HiddenEditor -= new System.EventHandler(OnHiddenEditor);
                isTree = false;
            }
            base.Deactivate();
        }
    }
}
