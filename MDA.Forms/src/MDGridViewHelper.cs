/*
 * Wraps one DevExpress column view (grid, banded grid or layout view) and connects it to the
 * MDGridControl that owns it. ViewInit applies fixed behaviour options and subscribes to view
 * events. OnUpdateEditor and OnHiddenEditor attach and detach handlers on the in-place editor each
 * time it is shown or hidden. Most handlers look up the MDField for the focused column in the
 * grid's table and let it decide editability (CheckEditing), display text (FormatValue), seeking
 * and relations. Other handlers forward keys, double clicks and wheel events to the grid. The
 * helper also converts between the view's SortInfo and a comma-separated sort string on the bind
 * source, preserves row selection across list changes, and reports which navigator buttons are
 * enabled.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Resources;
using System.Design;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Data;
using DevExpress.Skins;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Registrator.Info;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Registrator.Info.Printing;
using DevExpress.XtraGrid.Views.BandedGrid;
using Welroren.MDA.Core;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraEditors.Repository;
using Welroren.MDA.Utils.Print;
using DevExpress.XtraEditors;
using Welroren.MDA.Core.MDForms.MasterDetail;
using Welroren.MDA.Core.MDForms.MRUTopTen;
using Welroren.MDA.Core.MDForms;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraEditors.Mask;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// Holds no state besides the wrapped view and the user multi-select flag, so several helpers
    /// can exist at once, one per view.
    /// </summary>
    public class MDGridViewHelper : IDisposable
    {
        /// <summary>
        /// Each constructor accepts one of the three supported view types and stores it in the
        /// shared View field; nothing else is set up until ViewInit is called.
        /// </summary>
        public MDGridViewHelper(MDBandedGridView View)
        {
            this.View = View;
        }
        public MDGridViewHelper(MDGridView View)
        {
            this.View = View;
        }
        public MDGridViewHelper(MDLayoutView view)
        {
            this.View = view;
        }

        /// <summary>
        /// Resolves the owning grid control through the IGridView interface on every read. A view
        /// that does not implement it yields null, and most handlers below then return early or do
        /// nothing.
        /// </summary>
        public MDGridControl DataGrid
        {
            get {
                if (View is IGridView)
                    return (View as IGridView).MDGridControl;
                else
                    return null;
            }
        }

        /// <summary>
        /// Prefers the grid's own Table. When that is null and the view is bound straight to a
        /// DataView, it falls back to that DataView's table, but only when it is an MDTable;
        /// otherwise the result is null. A null DataGrid short-circuits to null before either
        /// lookup.
        /// </summary>
        public MDTable GridDataTable
        {
            get
            {
                if (DataGrid == null) return null;
                MDTable Result = null;
                if (View is IGridView)
				    Result = ((View as IGridView).MDGridControl == null) ? null : (View as IGridView).MDGridControl.Table;
                if (Result == null && View.DataSource is DataView)//不存在
                    Result = (View.DataSource as DataView).Table as MDTable;
                return Result;
            }
        }

        /// <summary>
        /// The wrapped view, typed as the common ColumnView base so one code path serves GridView,
        /// BandedGridView and LayoutView. GridView-only options are applied after runtime type
        /// checks.
        /// </summary>
        private DevExpress.XtraGrid.Views.Base.ColumnView View;
        private string FDefSort = string.Empty;

        /// <summary>
        /// Decides whether the focused cell may be edited. There is no focused row, no DataRow, or
        /// no grid table: false. The column has no matching MDField: true. Otherwise the field's
        /// CheckEditing result is used, and an exception from it counts as a denial carrying its
        /// message. On denial the active editor is made read-only, reset and redrawn, and any
        /// message is shown through HintService. This method is called from EditorOnGetAllowEdit
        /// and Editor_EditValueChanging.
        /// </summary>
        public bool CanEditorModify()
        {
            if (View.FocusedRowHandle == GridControl.InvalidRowHandle) return false;
            DataRow Row = View.GetDataRow(View.FocusedRowHandle);
            if (Row == null || DataGrid == null || DataGrid.Table == null) return false;
            MDField Field = DataGrid.Table.Fields[View.FocusedColumn.FieldName];
            if (Field == null) return true;
            string ErrorInfo = null;
            bool Result = true;
            try
            {
                Result = Field.CheckEditing(DataGrid.BindSource, Row, false, out ErrorInfo);
            }
            catch (Exception E)
            {
                ErrorInfo = E.Message;
                Result = false;
            }
            finally
            {
                // This runs in finally so the editor is locked even when CheckEditing threw.
                if (!Result)
                {
                    View.ActiveEditor.Properties.ReadOnly = true;
                    View.ActiveEditor.Reset();
                    View.RefreshEditor(true);
                    if (!string.IsNullOrEmpty(ErrorInfo)) HintService.HintInfo(ErrorInfo);
                }
            }
            return Result;
        }

        /// <summary>
        /// Backing flag for the user-driven multi-select mode; it only takes effect together with
        /// the view's own MultiSelect option.
        /// </summary>
        private bool FIsUMultiSelected = false;

        /// <summary>
        /// The getter is true only when the flag is set and the view has MultiSelect on, and, for a
        /// GridView, when the mode is RowSelect. Turning the view's MultiSelect off elsewhere
        /// (ViewEndDeserializing, Ctrl+B) therefore makes this read false without touching the
        /// flag.
        /// </summary>
        public bool IsUMultiSelected
        {
            get {
                bool Result = FIsUMultiSelected && View.OptionsSelection.MultiSelect;
                if (View is GridView)
                    Result = Result && (View as GridView).OptionsSelection.MultiSelectMode == GridMultiSelectMode.RowSelect
                        ;
                return Result;
            }
            // Setting true forces MultiSelect on, and RowSelect mode for GridViews. Setting false
            // only clears the flag and leaves the view's selection options as they are.
            set {
                FIsUMultiSelected = value;
                if (FIsUMultiSelected)
                {
                    View.OptionsSelection.MultiSelect = true;
                    if (View is GridView)
                        (View as GridView).OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect
                            ;
                }
            }
        }

        /// <summary>
        /// Reuses the post-restore routine so a fresh view and a view whose layout was just
        /// restored end up with the same behaviour options.
        /// </summary>
        public void SetViewDefaultOptions()
        {
            ViewEndDeserializing("0");
        }

        /// <summary>
        /// Applies fixed behaviour options over whatever a restored layout contained. It turns
        /// MultiSelect off, which also makes IsUMultiSelected read false until it is set again.
        /// </summary>
        public void ViewEndDeserializing(string restoredVersion)
        {
            View.OptionsBehavior.EditorShowMode = EditorShowMode.Default;
            View.OptionsBehavior.AutoPopulateColumns = false;
            View.OptionsBehavior.KeepFocusedRowOnUpdate = true;//保持焦点
            View.OptionsBehavior.ImmediateUpdateRowPosition = false;
            View.OptionsSelection.MultiSelect = false;
            // Layout persistence options are only switched on at runtime. RemoveOldColumns is
            // false, so restoring a layout keeps columns that are absent from the saved layout.
            if (TUtility.IsRuntime)//不是运行态不存储布局
            {
                View.OptionsLayout.StoreVisualOptions = true;
                View.OptionsLayout.StoreDataSettings = true;
                View.OptionsLayout.StoreAppearance = true;
                View.OptionsLayout.StoreAllOptions = true;
                View.OptionsLayout.Columns.StoreAllOptions = true;
                View.OptionsLayout.Columns.StoreLayout = true;
                View.OptionsLayout.Columns.StoreAppearance = true;
                View.OptionsLayout.Columns.RemoveOldColumns = false;
            }
            // GridView-specific options: group footers and auto-expanded groups, row-select
            // multi-select, Enter moving to the next column, no group panel or detail buttons, and
            // no new-item row. The Down-key append logic in GridView_KeyDown checks that new-item
            // row setting.
            if (View is GridView)
            {
                GridView gv = View as GridView;
                gv.GroupFooterShowMode = GroupFooterShowMode.VisibleIfExpanded;
                gv.OptionsBehavior.AutoExpandAllGroups = true;
                gv.OptionsBehavior.AllowIncrementalSearch = true;
                gv.OptionsDetail.EnableMasterViewMode = false;
                gv.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect
                    ;
                gv.OptionsSelection.InvertSelection = true;
                gv.OptionsNavigation.AutoMoveRowFocus = true;
                gv.OptionsNavigation.AutoFocusNewRow = true;
                gv.OptionsNavigation.EnterMoveNextColumn = true;
                gv.OptionsView.ShowGroupPanel = false;
                gv.OptionsView.ColumnAutoWidth = false;
                gv.OptionsView.ShowDetailButtons = false;//不显示+号
                gv.OptionsView.ShowGroupedColumns = true;
                gv.OptionsMenu.EnableFooterMenu = true;///右键显示菜单
                gv.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
            }
            View.OptionsFilter.UseNewCustomFilterDialog = true;
            // BandedGridView derives from GridView, so banded views receive the GridView options
            // above and these band options as well.
            if (View is BandedGridView)
            {
                BandedGridView gv = View as BandedGridView;
                gv.OptionsCustomization.AllowChangeBandParent = true;
                gv.OptionsCustomization.AllowChangeColumnParent = true;
            }              
            View.ShowButtonMode = ShowButtonModeEnum.ShowForFocusedCell;//显示编辑按钮         
        }

        /// <summary>
        /// Replaces the text in the active text editor with the field's formatted value, and
        /// selects all of that text. It does nothing for non-text editors, when there is no focused
        /// row, or when the column has no MDField. It is called after F4 writes a value in
        /// Editor_KeyDown.
        /// </summary>
        public void SetActiveEditorDisplayText()
        {
            if (View.ActiveEditor == null || !(View.ActiveEditor is DevExpress.XtraEditors.TextEdit)) return;
            DataRow Row = View.GetDataRow(View.FocusedRowHandle);
            if (Row == null) return;
            if (GridDataTable != null) {
                MDField Field = GridDataTable.Fields[View.FocusedColumn.FieldName];
                if (Field != null) {
                    object Text = string.Empty;
                    if (Field.FormatValue(View.ActiveEditor, Row, ref Text, Field.Value))
                    {
                        if (!TUtility.Equal(View.ActiveEditor.Text, Text))
                        {
                            bool OldRowModified = View.FocusedRowModified;
                            bool IsModified = View.ActiveEditor.IsModified;
                            // Events are locked while EditValue is assigned, so the change does
                            // not go through Editor_EditValueChanging and its CheckEditing call.
                            // IsModified is restored in finally, so this reformatting is not seen
                            // as a user edit.
                            View.ActiveEditor.Properties.LockEvents();
                            try
                            {
                                View.ActiveEditor.EditValue = Text;
                                if (Text != null)
                                {
                                    (View.ActiveEditor as DevExpress.XtraEditors.TextEdit).SelectionStart = 0;
                                    (View.ActiveEditor as DevExpress.XtraEditors.TextEdit).SelectionLength = Text.ToString().Length;
                                }
                            }
                            finally { View.ActiveEditor.Properties.UnLockEvents(); View.ActiveEditor.IsModified = IsModified; }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Call this when the view shows an in-place editor; it attaches the editor handlers, but
        /// only while the view, the editor and the owning grid all exist.
        /// </summary>
        public void OnUpdateEditor()
        { 
            if ((View != null) && (View.ActiveEditor != null) && (DataGrid != null)) EditorMountEvent(View.ActiveEditor, true); 
        }
        /// <summary>
        /// Call this when the editor is hidden, so handlers are not left on an editor instance that
        /// the view reuses for later cells.
        /// </summary>
        public void OnHiddenEditor()
        { 
            if ((View != null) && (View.ActiveEditor != null) && (DataGrid != null)) EditorMountEvent(View.ActiveEditor, false); 
        }
        /// <summary>
        /// Every handler is removed first and then re-added only when mounting. Mounting the same
        /// editor twice therefore still leaves exactly one subscription per event.
        /// </summary>
        private void EditorMountEvent(DevExpress.XtraEditors.BaseEdit Editor, bool IsMount)
        {
            if (Editor == null) return;
            RepositoryItem Item = Editor.Properties;
            Editor.DoubleClick -= Editor_DoubleClick;
            Editor.KeyDown -= Editor_KeyDown;//Editor编辑时的Key
            Editor.KeyUp -= Editor_KeyUp;
            Editor.MouseWheel -= Editor_MouseWheel;
            Editor.EditValueChanging -= Editor_EditValueChanging;
            if (Editor is DevExpress.XtraEditors.TextEdit && (Editor as DevExpress.XtraEditors.TextEdit).MaskBox != null) (((Editor as DevExpress.XtraEditors.TextEdit).MaskBox)).EditTextChanged -= MaskBox_EditTextChanged;
            Editor.Leave -= Editor_Leave;
            if (IsMount)
            {
                Editor.DoubleClick += Editor_DoubleClick;
                Editor.KeyDown += Editor_KeyDown;//Editor编辑时的Key
                Editor.KeyUp += Editor_KeyUp;
                Editor.MouseWheel += Editor_MouseWheel;
                Editor.EditValueChanging += Editor_EditValueChanging;
                if (Editor is DevExpress.XtraEditors.TextEdit) (((Editor as DevExpress.XtraEditors.TextEdit).MaskBox)).EditTextChanged += MaskBox_EditTextChanged;
                Editor.Leave += Editor_Leave;
            }
            // Editors implementing IEditableEditor ask CanEditorModify through OnEditorEditable
            // whether they may enter edit mode.
            if (Editor is IEditableEditor)
            {
                IEditableEditor EditableEditor = Editor as IEditableEditor;
                EditableEditor.OnEditorEditable -= EditorOnGetAllowEdit;
                if (IsMount) EditableEditor.OnEditorEditable += EditorOnGetAllowEdit;
            }
        }

        private void EditorOnGetAllowEdit(object sender, EditorEditableEventArgs e)
        {
            e.AllowEdit = CanEditorModify();
        }

        /// <summary>
        /// Double-clicking inside the active editor runs Seek with no modifier keys or Relation
        /// with Ctrl held. If the field declined, or no field is found, it is passed on as a grid
        /// double click.
        /// </summary>
        private void Editor_DoubleClick(object Sender, EventArgs e)
        {
            if (View.GridControl == null) return;
            if (View.FocusedColumn == null) return;
            // Ignores double clicks raised by an editor other than the view's current one.
            if (View.ActiveEditor != Sender) return;          
            bool Handled = false;
            MDField Field = DataGrid.GetCurrentField(false);
            if (Field != null)
            {
                if (Control.ModifierKeys == Keys.None)
                    Handled = DataGrid.DoSeek(Field);
                else if (Control.ModifierKeys == Keys.Control)
                    Handled = DataGrid.DoRelation(Field);
            }
            // IsViewEvent is true while DoDoubleClick runs and is reset in finally even when it
            // throws.
            if (!Handled)
                try 
                {
                    DataGrid.IsViewEvent = true;
                    // A double click inside an open popup is not forwarded.
                    bool IsPopupOpen = View.ActiveEditor is PopupBaseEdit && (View.ActiveEditor as PopupBaseEdit).IsPopupOpen;
                    if (!IsPopupOpen)
                    {
                        // When the event carries no mouse data, a left-button double click with
                        // zero wheel delta is assumed. In every case the location is the cursor
                        // position converted to grid client coordinates.
                        MouseButtons Button = MouseButtons.Left;//默认
                        int Clicks = 2;
                        int Delta = 0;
                        Point Loc = DataGrid.PointToClient(Cursor.Position);
                        if (e is MouseEventArgs)
                        {
                            Button = (e as MouseEventArgs).Button;
                            Clicks = (e as MouseEventArgs).Clicks;
                            Delta = (e as MouseEventArgs).Delta;    
                        }
                        MouseEventArgs ME = new MouseEventArgs(Button, Clicks, Loc.X, Loc.Y, Delta);
                        DataGrid.DoDoubleClick(ME);
                    }
                }
                finally { DataGrid.IsViewEvent = false; }
        }

        /// <summary>
        /// Forwards key-up events from the editor to the grid unless an earlier handler already
        /// handled them.
        /// </summary>
        private void Editor_KeyUp(object Sender, KeyEventArgs e)
        {
            if (View.GridControl == null) return;
            if (View.FocusedColumn == null) return;
            if (!e.Handled) DataGrid.DoKeyUp(e);
        }

        /// <summary>
        /// F3 seeks, Ctrl+F3 opens the relation, and F4 commits the editor value to the cell and
        /// reformats it. These only apply when the focused column maps to an MDField. Ctrl+S is
        /// handled for every column.
        /// </summary>
        private void Editor_KeyDown(object Sender, KeyEventArgs e)
        {
            if (View.GridControl == null) return;
            if (View.FocusedColumn == null) return;
            MDField CurField = DataGrid.GetCurrentField();
            if (CurField != null)
            {
                if ((e.Modifiers == Keys.None) && (e.KeyCode == Keys.F3))
                    DataGrid.DoSeek(DataGrid.GetCurrentField(false));
                else
                    if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.F3))
                        DataGrid.DoRelation(DataGrid.GetCurrentField(false));
                    else
                        if ((e.Modifiers == Keys.None) && (e.KeyCode == Keys.F4)) 
                        {
                            // The cell is written only when the editor value differs from the
                            // field's current text for the row, so pressing F4 on an unchanged
                            // value causes no row modification.
                            if (!object.Equals(DataGrid.GetCurRowFieldText(CurField), View.ActiveEditor.EditValue))
                                View.SetRowCellValue(View.FocusedRowHandle, View.FocusedColumn, View.ActiveEditor.EditValue);
                            SetActiveEditorDisplayText();
                        }
            }
            if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.S))
            {
                // The editor value is posted to the row before Ctrl+S reaches the grid's key-down
                // handling, so the typed value is part of the data.
                View.PostEditor();
                DataGrid.DoKeyDown(e);//为了传出去
            }
        }

        /// <summary>
        /// The editor is closed before the wheel event is passed to the grid.
        /// </summary>
        private void Editor_MouseWheel(object sender, MouseEventArgs e)
        {
            if ((View.GridControl == null) || (View.FocusedColumn == null)) return;
            View.CloseEditor();
            DataGrid.DoMouseWheel(e);
        }

        /// <summary>
        /// Re-checks editability on every attempted value change. A denied change is cancelled and
        /// the editor's read-only state is updated to match, so it also becomes editable again once
        /// the check passes.
        /// </summary>
        private void Editor_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            if (View.ActiveEditor != null)
            {
                bool CanModify = CanEditorModify();
                View.ActiveEditor.Properties.ReadOnly = !CanModify;
                e.Cancel = !CanModify;
            }
        }

        /// <summary>
        /// Runs the field's incremental seek on each text change in a masked text box, using the
        /// current editor text, bind source and row. It only runs when the grid's DataSource is a
        /// TBindSource and the grid has a table.
        /// </summary>
        private void QuickSeek()
        {
            if (View.FocusedRowHandle == GridControl.InvalidRowHandle) return;
            DataRow Row = View.GetDataRow(View.FocusedRowHandle);
            if (DataGrid == null || !(DataGrid.DataSource is TBindSource) || DataGrid.Table == null) return;
            MDField Field = DataGrid.Table.Fields[View.FocusedColumn.FieldName];
            if (Field != null) Field.QuickSeek(View.ActiveEditor, DataGrid.BindSource, Row);
        }

        private void MaskBox_EditTextChanged(object sender, EventArgs e)
        {
            QuickSeek();
        }

        /// <summary>
        /// Leaving the editor closes any quick-seek state the focused column's field opened.
        /// </summary>
        private void Editor_Leave(object sender, EventArgs e)
        {
            if (DataGrid == null || DataGrid.Table == null) return;
            MDField Field = DataGrid.Table.Fields[this.View.FocusedColumn.FieldName];
            if (Field != null) Field.CloseQuickSeek();
        }

        /// <summary>
        /// Entry point after construction: applies default options first, then subscribes to view
        /// events.
        /// </summary>
        public void ViewInit()
        {
            SetViewDefaultOptions();
            MountEvent(true);
        }

        /// <summary>
        /// Same detach-then-attach pattern as EditorMountEvent, so calling ViewInit repeatedly does
        /// not duplicate handlers. Passing false only detaches.
        /// </summary>
        private void MountEvent(bool IsMount)
        {
            View.CustomColumnDisplayText -= CustomColumnDisplayText;
            View.DoubleClick -= GridView_DoubleClick;
            View.KeyDown -= GridView_KeyDown;
            if (View is GridView)
            {
                GridView gv = View as GridView;
                gv.CustomDrawRowIndicator -= View_CustomDrawRowIndicator;
                gv.CellMerge -= CellMerge;
            }
            View.KeyDown -= View_KeyDown;
            View.KeyUp -= GridView_KeyUp;
            View.DataController.ListChanged -= DataController_ListChanged;
            if (IsMount)
            {
                View.CustomColumnDisplayText += CustomColumnDisplayText;
                View.DoubleClick += GridView_DoubleClick;
                View.KeyDown += GridView_KeyDown;
                View.KeyUp += GridView_KeyUp;
                if (View is GridView)
                {
                    GridView gv = View as GridView;
                    gv.CellMerge += CellMerge;
                    gv.CustomDrawRowIndicator += View_CustomDrawRowIndicator;
                }
                View.KeyDown += View_KeyDown;
                View.DataController.ListChanged += DataController_ListChanged;
            }
        }

        /// <summary>
        /// Lets the MDField format each cell's display text at runtime. The row comes from the row
        /// handle, or from the bind source's current row when the handle is invalid.
        /// </summary>
        private void CustomColumnDisplayText(object Sender, CustomColumnDisplayTextEventArgs e)
        {
            if ((View.GridControl == null) || DataGrid == null || DataGrid.BindSource == null) return;
            DataRow Row = null;
            if (e.RowHandle == GridControl.InvalidRowHandle) Row = DataGrid.BindSource.Row;
            else
                Row = View.GetDataRow(e.RowHandle);
            if (Row == null) return;
            if (TUtility.IsRuntime && DataGrid != null && DataGrid.Table != null)
            {
                MDField Field = DataGrid.Table.Fields[e.Column.FieldName];
                if (Field != null) 
                {
                    object OutText = "";
                    try
                    {
                        // When the field does not format the value, DateTime fields still map the
                        // DateTimeHelper minimum and maximum sentinel dates to their display
                        // strings; other values keep DevExpress's default text.
                        if (Field.FormatValue(DataGrid, Row, ref OutText, e.Value))
                        {
                            e.DisplayText = (string)OutText;
                        }
                        else
                            if (Field.DataType == typeof(DateTime))
                            {
                                if (e.Value.Equals(DateTimeHelper.MinDate)) e.DisplayText = DateTimeHelper.SYSMINDATE;
                                else
                                    if (e.Value.Equals(DateTimeHelper.MaxDate)) e.DisplayText = DateTimeHelper.SYSMAXDATE;
                            }
                    }
                    catch (Exception E) { Console.WriteLine(E.Message); }
                }                    
            }
         }

        /// <summary>
        /// Double clicks on the view, as opposed to the editor, follow the same Seek/Relation rule
        /// as Editor_DoubleClick. For GridViews they only count when the cursor is over a row cell,
        /// so header or empty-area clicks are ignored.
        /// </summary>
        private void GridView_DoubleClick(object sender, EventArgs e)
        {
            if (View.GridControl == null) return;
            if (sender != View) return;
            if (View is GridView)
            {
                GridHitInfo HitInfo = (View as GridView).CalcHitInfo(View.GridControl.PointToClient(Cursor.Position));
                if (!HitInfo.InRowCell) return;
            }
            MDField Field = DataGrid.GetCurrentField(false);
            if (Field != null)
            {
                if (Control.ModifierKeys == Keys.None)
                    DataGrid.DoSeek(Field);
                else
                    if (Control.ModifierKeys == Keys.Control)
                        DataGrid.DoRelation(Field);
            }
        }


        private void GridView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Handled)
            {
            }
        }

        /// <summary>
        /// Handles Up and Down on the last visible row to remove or append rows; any other key only
        /// acts for read-only columns.
        /// </summary>
        private void GridView_KeyDown(object Sender, KeyEventArgs e)
        {
            if (e.Handled) return;
            if (View.GridControl == null) return;
            if (Sender != View) return;
            // Up from an untouched new row cancels the bind source's edit, which removes the
            // detached row. The row must be detached, and neither the row nor the editor may hold
            // changes.
            if (e.KeyCode == Keys.Up && View.IsLastVisibleRow)
            {
                DataRow Row = View.GetDataRow(View.FocusedRowHandle);
                bool NewEmpty = Row != null && Row.RowState == DataRowState.Detached;
                bool Editing = View.EditingValueModified;
                bool IsModified = Row != null && Row.RowState == DataRowState.Modified;
                if ((Row != null && NewEmpty != false && !View.FocusedRowModified && !Editing) && !IsModified)
                {
                    DataGrid.BindSource.CancelEdit();
                    e.Handled = true;
                    return;
                }
            }
            // Down on the last visible row appends a row when appending is allowed.
            if ((DataGrid == null || (DataGrid as IGrid).IsAllowAppendWhenPressKeyDown == true) && e.KeyCode == Keys.Down && View.IsLastVisibleRow)
            {
                DataRow Row = View.GetDataRow(View.FocusedRowHandle);
                bool NewEmpty = Row != null && Row.RowState == DataRowState.Detached;
                bool Editing = View.EditingValueModified;
                bool IsModified = Row != null && Row.RowState == DataRowState.Modified;
                bool NewRowPosition = View is GridView && (View as GridView).OptionsView.NewItemRowPosition == NewItemRowPosition.None;
                // The key is swallowed without appending when the focused row is an untouched
                // detached row, because one blank row is already there. It is also swallowed when
                // there is no focused row while the view has a new-item row. Example: on a
                // detached row where FocusedRowModified, Editing and IsModified are all false, the
                // inner test is false, so e.Handled is set and no second blank row is created.
                if (!((NewRowPosition || Row != null) && (Row == null || (NewEmpty == false || (View.FocusedRowModified || Editing || IsModified)))))
                {
                    e.Handled = true;
                }
                else
                {
                    // Otherwise the editor is closed and, when the table allows new rows and
                    // CheckAdding passes, the current edit is ended, the selection is cleared and
                    // a new row is added. Setting e.Handled keeps the grid from also moving focus.
                    if (Editing) View.CloseEditor();
                    if (DataGrid.BindSource != null && DataGrid.Table != null && DataGrid.Table.AllowNew)
                    {
                        if (DataGrid.Table.CheckAdding(true))
                        {
                            e.Handled = true;
                            DataGrid.BindSource.EndEdit(true);
                            View.ClearSelection();
                            DataGrid.BindSource.AddNew(true);
                        }
                    }
                }
            }
            else
            {
                // For other keys, F3 and Ctrl+F3 are handled here only for read-only columns;
                // editable columns get them through Editor_KeyDown.
                if (View.FocusedColumn == null || !View.FocusedColumn.ReadOnly) return;
                MDField CurField = DataGrid.GetCurrentField(false);
                if (CurField != null)
                {
                    if ((e.Modifiers == Keys.None) && (e.KeyCode == Keys.F3))
                        DataGrid.DoSeek(CurField);
                    else
                        if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.F3))
                            DataGrid.DoRelation(CurField);
                }
            }
        }

        private static Font SortMarkerFont = new Font("Arial", 6);

        private void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (!TUtility.IsRuntime || DataGrid == null || e.Column.FieldName.Length == 0) return;
            MDTable Table = DataGrid.Table;
            if (Table == null || !Table.Fields.Contains(e.Column.FieldName)) return;
            DataRow Row = View.GetDataRow(e.RowHandle);
            object NewValue = null;
            if (Row != null && e.Column.ColumnEdit is RepositoryItemTextEdit)
            {
                if (Table.Fields[e.Column.FieldName].IsNumeric() && Table.Fields[e.Column.FieldName].FormatValue(DataGrid, Row, ref NewValue, e.CellValue))
                    if (NewValue != null && e.DisplayText != NewValue.ToString()) e.DisplayText = NewValue.ToString();
            }
	    }

	    /// <summary>
	    /// Merges two vertically adjacent cells only when every visible column from the first one
	    /// up to this column allows merging and has equal formatted values in both rows. This makes
	    /// a merge in a column depend on the merges to its left.
	    /// </summary>
	    private void CellMerge(object sender, CellMergeEventArgs e)
	    {
		    ColumnView View = e.Column.View;
		    object Row1 = View.GetRow(e.RowHandle1);
		    object Row2 = View.GetRow(e.RowHandle2);
		    DataRow DR1 = Row1 as DataRow;
		    DataRow DR2 = Row2 as DataRow;
		    // Rows may come as DataRow or DataRowView; in the second case both are unwrapped to
		    // their DataRow.
		    if (DR1 == null && Row1 is DataRowView) { DR1 = (Row1 as DataRowView).Row; DR2 = (Row2 as DataRowView).Row; }
		    if (DR1 == null || DR2 == null) return;
		    DataTable Table = DR1.Table;
		    for (int I = 0; I <= e.Column.VisibleIndex; I++)
		    {
			    string FieldName = View.VisibleColumns[I].FieldName;
			    MDField MField = null;
			    if (Table != null) MField = Table.Columns[FieldName] as MDField;
			    object V1 = DR1[FieldName];
			    object V2 = DR2[FieldName];
			    object FV1 = string.Empty;
			    object FV2 = string.Empty;
			    // Values are compared by their formatted text, using the field's FormatValue when
			    // available and TConvert.ToString otherwise. Two raw values that display the same
			    // therefore merge.
			    if (MField == null || !MField.FormatValue(DataGrid, DR1, ref FV1, V1)) FV1 = TConvert.ToString(V1);
			    if (MField == null || !MField.FormatValue(DataGrid, DR2, ref FV2, V2)) FV2 = TConvert.ToString(V2);
			    bool AllowMerge = false;
			    if (View.GridControl != null && View.GridControl is MDGridControl) 
			    {
				    GridColumn gc = (View.GridControl as MDGridControl).ColumnByName(FieldName);
				    AllowMerge = gc.OptionsColumn.AllowMerge == DevExpress.Utils.DefaultBoolean.True;
			    }
			    // e.Handled is always set, so the default DevExpress comparison never runs. The
			    // first column that fails stops the loop with Merge false.
			    if (AllowMerge && FV1.Equals(FV2)) { e.Merge = true; e.Handled = true; }
			    else { e.Merge = false; e.Handled = true; break; }
		    }
	    }

        /// <summary>
        /// Builds a comma-separated sort string from the view's SortInfo in priority order.
        /// Example: A ascending, then B descending, gives "A,B DESC".
        /// </summary>
        public string GetViewSortFields()
        {
            string Sort = string.Empty;
            foreach (GridColumnSortInfo Info in View.SortInfo)
            {
                if (Sort != string.Empty) Sort += ",";
                Sort += string.Format("{0}", Info.Column.FieldName);
                if (Info.SortOrder == ColumnSortOrder.Descending) Sort += " DESC";
            }
            return Sort;
        }

        /// <summary>
        /// Pushes the view's current sort to the bind source's UsrSort, assigning it only when the
        /// text differs so an unchanged sort does not reassign the property.
        /// </summary>
        public void OnBeforeSorting()
        {
            if (View.GridControl == null) return;
            TBindSource BindSource = DataGrid == null ? null : DataGrid.BindSource;
            if (BindSource != null)
            {
                string Sort = GetViewSortFields();
                if (!TStringHelper.Equal(BindSource.UsrSort, Sort)) BindSource.UsrSort = Sort;
            }
        }

        /// <summary>
        /// 设置排序的值
        /// </summary>
        public void SetSort(string SortFields)
        {
            SetSort(SortFields, ',');
        }

        /// <summary>
        /// Parses entries such as "A, B desc": each entry is trimmed, and a case-insensitive "
        /// Desc" marks descending and is cut off along with everything after it. So "B desc"
        /// becomes column B, descending. Names the grid cannot resolve are skipped.
        /// </summary>
        public void SetSort(string SortFields, char Split)
        {
            string[] Sorts = SortFields.Split(new char[] { Split });
            // BeginSort/EndSort group the clear and all the additions into one re-sort.
            // OnBeforeSorting runs before EndSort, so the bind source receives the sort string
            // rebuilt from the columns that were actually found.
            View.BeginSort();
            try
            {
                View.ClearSorting();
                foreach (string Sort in Sorts)
                {
                    string FieldName = Sort.Trim();
                    ColumnSortOrder SortOrder = ColumnSortOrder.Ascending;
                    int Index = FieldName.IndexOf(" Desc", StringComparison.CurrentCultureIgnoreCase);
                    if (Index != -1)
                    {
                        SortOrder = ColumnSortOrder.Descending;
                        FieldName = FieldName.Substring(0, Index);
                    }
                    GridColumn gColumn = DataGrid.ColumnByName(FieldName);
                    if (gColumn != null)
                    {
                        gColumn.SortOrder = SortOrder;
                        View.SortInfo.Add(gColumn, SortOrder);
                    }
                }
                OnBeforeSorting();
            }
            finally 
            {
                View.EndSort();
            }
        }

        /// <summary>
        /// Reports navigator button enablement from the bind source's position and count and the
        /// table's flags. With no grid or bind source every button is disabled. Example: Count 5
        /// and Position 4 disable Next and Last and enable First and Prev.
        /// </summary>
        public bool IsNavigatorActionEnabled(NavigatorButtonType type)
        {
            if (DataGrid == null || DataGrid.BindSource == null) return false; else
                switch (type)
                {
                    case NavigatorButtonType.Append: return DataGrid.BindSource.AllowNew && (DataGrid.Table == null || DataGrid.Table.AllowNew);
                    case NavigatorButtonType.First: return DataGrid.BindSource.Position > 0;
                    case NavigatorButtonType.Last: return DataGrid.BindSource.Position < DataGrid.BindSource.Count - 1;
                    case NavigatorButtonType.Next: return DataGrid.BindSource.Position < DataGrid.BindSource.Count - 1;
                    case NavigatorButtonType.Prev: return DataGrid.BindSource.Position > 0;
                    // Next page requires a paged table that is not at its last page, with no
                    // pending changes and no row in edit.
                    case NavigatorButtonType.NextPage: return DataGrid.Table != null && DataGrid.Table.IsPage() && !DataGrid.Table.PageEof && !DataGrid.Table.HasChanges() && !DataGrid.BindSource.IsEdit();
                    case NavigatorButtonType.Remove: return DataGrid.BindSource.AllowRemove && (DataGrid.Table == null || DataGrid.Table.AllowDelete) && DataGrid.BindSource.Count > 0;
                    // Cancel is enabled when the current row has a proposed version, meaning an
                    // edit is in progress, or is in the Modified or Added state.
                    case NavigatorButtonType.CancelEdit:
                        bool Valid = DataGrid != null && DataGrid.Table != null && DataGrid.BindSource != null && DataGrid.BindSource.Row != null;
                        if (Valid)
                        {
                            if (DataGrid.BindSource.Row.HasVersion(DataRowVersion.Proposed)) return true;
                            if (DataGrid.BindSource.Row.RowState == DataRowState.Modified) return true;
                            if (DataGrid.BindSource.Row.RowState == DataRowState.Added) return true;
                        }
                        return false;
                    default: return false;
                }
        }

        /// <summary>
        /// Draws an image centred in Rect, scaled down to fit when it is larger but never enlarged,
        /// keeping its aspect ratio; it returns false only for a null image.
        /// </summary>
        public static bool DrawImageUnstretched(System.Drawing.Graphics Graphics, Image img, Rectangle Rect)
        {
            if (img == null)
            {
                return false;
            }
            else
            {
                // Each dimension is first clamped to the rectangle, then the other dimension is
                // recomputed from the aspect ratio. Example: 200x100 in 100x100 clamps to 100x100;
                // the height was not clamped, so it becomes 100*100/200 = 50, giving 100x50 drawn
                // 25 pixels from the top.
                float NewHeight = Math.Min(img.Height, Rect.Height);
                float NewWidth = Math.Min(img.Width, Rect.Width);
                if (NewWidth == img.Width) NewWidth = img.Width * NewHeight * 1.0F / (img.Height * 1.0F);
                else
                    if (NewHeight == img.Height) NewHeight = img.Height * NewWidth * 1.0F / (img.Width * 1.0F);
                    else
                        if (img.Width != NewWidth && img.Height != NewHeight)
                        {
                            float Temp = img.Height * 1.0F / (img.Width * 1.0F);
                            float NewTemp = NewHeight / NewWidth;
                            if (Temp > NewTemp) NewWidth = img.Width * NewHeight * 1.0F / (img.Height * 1.0F);
                            else NewHeight = img.Height * NewWidth * 1.0F / (img.Width * 1.0F);
                        }
                float X = Rect.X + (Rect.Width - NewWidth) / 2;
                float Y = Rect.Y + (Rect.Height - NewHeight) / 2;
                RectangleF Rect1 = new RectangleF(X, Y, NewWidth, NewHeight);
                Graphics.DrawImage(img, Rect1);
                return true;
            }
        }

        /// <summary>
        /// Selection shortcuts: Ctrl+A selects all, Ctrl+N clears, Ctrl+R inverts, Ctrl+B toggles
        /// the view's MultiSelect, and Ctrl+Shift+Home/End select up to the first or last row. Only
        /// the Control and Shift flags are tested, so extra modifiers such as Alt do not prevent a
        /// match.
        /// </summary>
        private void View_KeyDown(object sender, KeyEventArgs e)
        {
            if (View.GridControl == null) return;
            if ((e.Control == true) && (e.KeyCode == Keys.A)) SelectRAll();
            else
                if ((e.Control == true) && (e.KeyCode == Keys.N)) SelectRNo();
                else
                    if ((e.Control == true) && (e.KeyCode == Keys.R)) SelectRReverse();
                    else
                        if ((e.Control == true) && (e.KeyCode == Keys.B)) OnMultiSelectChange();
                        else
                            if ((e.Shift == true) && (e.Control == true) && (e.KeyCode == Keys.Home)) SelectRToHome();
                            else
                                if ((e.Shift == true) && (e.Control == true) && (e.KeyCode == Keys.End)) SelectRToEnd();
        }

        /// <summary>
        /// Shows the multi-select indicator image in the indicator's header cell, not in row
        /// indicators, while user multi-select is active. A value of -1 for IndicatorUMultiSelected
        /// means no image is set, and nothing is drawn.
        /// </summary>
        private void View_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            if (View.GridControl == null) return;

            if (MDGridControl.IndicatorUMultiSelected == -1 || e.Info.IsRowIndicator || e.Info.Kind != DevExpress.Utils.Drawing.IndicatorKind.Header || !IsUMultiSelected) return;
            e.Info.ImageIndex = MDGridControl.IndicatorUMultiSelected;
        }

        /// <summary>
        /// Keeps the selection attached to the same DataRows when the list changes. It records the
        /// selected rows, clears the selection, then walks every row handle and reselects handles
        /// whose row was recorded. Example: a row selected at handle 2 that moves to handle 0 after
        /// a re-sort is selected again at handle 0.
        /// </summary>
        private void DataController_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (View.GridControl == null) return;
            List<DataRow> SelectRows = new List<DataRow>();
            // Rows are only collected while MultiSelect is on; otherwise the list stays empty and
            // the loop below just unselects.
            foreach (int H in View.OptionsSelection.MultiSelect ? View.GetSelectedRows() : new int[0])
            {
                DataRow SRow = View.GetDataRow(H);
                if (SRow != null && !SelectRows.Contains(SRow)) SelectRows.Add(SRow);
            }
            if (View.OptionsSelection.MultiSelect && (!(View is DevExpress.XtraGrid.Views.Grid.GridView) || (View as DevExpress.XtraGrid.Views.Grid.GridView).OptionsSelection.MultiSelectMode == GridMultiSelectMode.RowSelect))
                SelectRNo();
            SelectRNo();
            for (int I = 0; I <= View.RowCount - 1; I++)
            {
                DataRow DRow = View.GetDataRow(I);
                if (DRow != null && SelectRows.Contains(DRow)) View.SelectRow(I); else if (View.IsRowSelected(I)) View.UnselectRow(I);
            }
        }

        /// <summary>
        /// Flips the view's MultiSelect. Because IsUMultiSelected also reads this option, the user
        /// multi-select mode turns off and on with it.
        /// </summary>
        private void OnMultiSelectChange()
        {
            View.OptionsSelection.MultiSelect = !View.OptionsSelection.MultiSelect;
        }
        /// <summary>
        /// 全选
        /// </summary>
        public void SelectRAll()
        {
            if (View.GridControl == null) return;
            // Switches on user multi-select first, which also enables the view's MultiSelect, then
            // selects every row handle from 0 to RowCount - 1.
            if (!IsUMultiSelected) IsUMultiSelected = true;
            View.SelectRange(0, View.RowCount - 1);
        }
        /// <summary>
        /// 全不选
        /// </summary>
        public void SelectRNo()
        {
            if (View.GridControl == null) return;
            View.ClearSelection();
        }
        /// <summary>
        ///反选
        /// </summary>
        public void SelectRReverse()
        {
            if (View.GridControl == null) return;
            // The current selection is captured before SelectRAll changes it; every row is then
            // selected and the captured handles are removed.
            int[] SelectRowsInt = View.GetSelectedRows();
            SelectRAll();
            foreach (int i in SelectRowsInt) View.UnselectRow(i);
        }
        /// <summary>
        /// 选择当前行之前的所有行
        /// </summary>
        public void SelectRToHome()
        {
            if (View.GridControl == null) return;
            if (!IsUMultiSelected) IsUMultiSelected = true;
            // Both ends are inclusive, so the focused row itself is part of the selection.
            View.SelectRange(0, View.FocusedRowHandle);
        }
        /// <summary>
        /// 选择当前行之后的所有行
        /// </summary>
        public void SelectRToEnd()
        {
            if (View.GridControl == null) return;
            if (!IsUMultiSelected) IsUMultiSelected = true;
            // The range runs from the focused row through the last row, inclusive.
            View.SelectRange(View.FocusedRowHandle, View.RowCount - 1);
        }

        /// <summary>
        /// Only drops the view reference. It does not call MountEvent(false) or EditorMountEvent,
        /// so handlers attached earlier stay subscribed to the view and editor.
        /// </summary>
        public void Dispose()
        {
            View = null;
        }
    }
}
