/*
 * A DevExpress GridView subclass that ties grid editing, sorting and menus to the application's
 * field definitions and workbench. Init creates a helper and a custom visible-column collection,
 * and later overrides route work to both. CreateColumn builds each column from an IUnit's control
 * definition and registers the unit's repository item with the owning MDGridControl, so
 * GetColumnDefaultRepositoryItem can hand that item back for plain text columns. ShowEditor
 * registers the active editor with the workbench and records its value in editValue. CloseEditor
 * then uses that value to decide whether to parse the edit through the current field before
 * committing.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Repository;
using Welroren.MDA.Base;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    public class MDGridView : GridView, IGridView, ICreateColumn
    {
        /// <summary>
        /// Created in Init and released and set to null in Dispose, which is why HideEditor checks
        /// it for null.
        /// </summary>
        private MDGridViewHelper viewHelper;
        private MDGridColumnReadOnlyCollection visibleColumns;
        /// <summary>
        /// Set to the editor's value in ShowEditor, then to the old value on every
        /// EditValueChanging. It therefore holds the value just before the latest change, which
        /// CloseEditor compares against.
        /// </summary>
        private object editValue = null;

        public MDGridView()
        {
            Init();
        }

        public MDGridView(GridControl grid)
            : base(grid)
        {
            Init();
        }

        /// <summary>
        /// Called from both constructors so the helper and visible-column collection exist before
        /// any override uses them. The collection comes from the virtual CreateVisibleColumns, so
        /// subclasses can supply their own.
        /// </summary>
        private void Init()
        {
            viewHelper = new MDGridViewHelper(this);
            viewHelper.ViewInit();
            visibleColumns = CreateVisibleColumns();
        }

        protected override GridColumnCollection CreateColumnCollection()
        {
            return new MDGridColumnCollection(this);
        }

        protected virtual MDGridColumnReadOnlyCollection CreateVisibleColumns()
        {
            return new MDGridColumnReadOnlyCollection(this);
        }

        /// <summary>
        /// Returns the collection built in Init rather than the base one; it is null after Dispose.
        /// </summary>
        public override GridColumnReadOnlyCollection VisibleColumns
        {
            get
            {
                return (GridColumnReadOnlyCollection)visibleColumns;
            }
        }

        public override bool CanSortColumn(GridColumn column)
        {
            return base.CanSortColumn(column);
        }

        protected override void OnBeforeSorting()
        {
            viewHelper.OnBeforeSorting();
        }

        /// <summary>
        /// A plain click cycles the column None→Ascending→Descending→None and clears other sorts
        /// unless the column is grouped. Shift runs the same cycle but keeps other sorts. Control
        /// leaves baseOrder at None, which removes this column's sort only. For example, a plain
        /// click on an Ascending column makes it Descending and drops the others.
        /// </summary>
        protected override void DoMouseSortColumn(GridColumn column, Keys key)
        {
            if (!this.CanSortColumn(column)) return;
            DevExpress.Data.ColumnSortOrder baseOrder = DevExpress.Data.ColumnSortOrder.None;
            this.BeginSynchronization();
            try
            {
                this.BeginDataUpdate();
                try
                {
                    if (key != Keys.Control)
                    {
                        switch (column.SortOrder)
                        {
                            case DevExpress.Data.ColumnSortOrder.None:
                                baseOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                                break;
                            case DevExpress.Data.ColumnSortOrder.Descending:
                                baseOrder = DevExpress.Data.ColumnSortOrder.None;
                                break;
                            case DevExpress.Data.ColumnSortOrder.Ascending:
                                baseOrder = DevExpress.Data.ColumnSortOrder.Descending;
                                break;
                        }
                    }
                    if (key != Keys.Shift && key != Keys.Control)
                    {
                        if (column.GroupIndex == -1) this.ClearSorting();
                    }
                    column.SortOrder = baseOrder;
                }
                finally
                {
                    // These run in finally, so the data is refreshed and the helper's
                    // OnBeforeSorting sees the result even if setting SortOrder throws.
                    this.EndDataUpdateCore(true);
                    GetData();
                    this.OnBeforeSorting();
                }
            }
            finally { this.EndSynchronization(); }
            // Runs only after synchronization ends. Linked views are notified when allowed, then
            // CustomColumnSort is raised with the chosen order and null values.
            if (this.CanSynchronized) this.OnViewPropertiesChanged(SynchronizationMode.Sorting);
            CustomColumnSortEventArgs e = new CustomColumnSortEventArgs(column, null, null, baseOrder);
            this.RaiseCustomColumnSort(e);
        }

        protected override string ViewName
        {
            get
            {
                return "MDGridView";
            }
        }

        public bool CanShowDataSummaryColumn(GridColumn column)
        {
            return CanDataSummaryColumn(column);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public MDGridControl MDGridControl
        {
            get
            {
                return GridControl as MDGridControl;
            }
        }

        /// <summary>
        /// When the base allows merging, merging stays on only if the column's AllowMerge is not
        /// Default. Otherwise the base answer, false, is returned.
        /// </summary>
        protected override bool GetColumnAllowMerge(GridColumn column)
        {
            bool result = base.GetColumnAllowMerge(column);
            if (result) return column.OptionsColumn.AllowMerge != DevExpress.Utils.DefaultBoolean.Default;
            else return base.GetColumnAllowMerge(column);
        }

        /// <summary>
        /// Public entry to the protected merge check, used by code outside the view.
        /// </summary>
        public bool GetColumnCanMerge(GridColumn Column)
        {
            return GetColumnAllowMerge(Column);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MDGridViewHelper GridViewHelper
        {
            get
            {
                return viewHelper;
            }
        }

        /// <summary>
        /// 直接调用已重载的DoShowGridMenu
        /// </summary>
        /// <param name="e"></param>
        public void ShowMDGridMenu(GridMenuEventArgs e)
        {
            this.DoShowGridMenu(e);
        }

        /// <summary>列头与合计栏显示本项目的菜单, 数据行显示主框架的弹出菜单</summary>
        protected override void DoShowGridMenu(GridMenuEventArgs e)
        {
            // A footer menu is replaced by null, so no menu shows, only when the column is an
            // MDGridColumn with CanShowFooterMenu false; other columns get the project menu. For
            // data rows the workbench popup opens at the screen point, and base handling still
            // runs afterwards with the original menu.
            if (e.Menu is DevExpress.XtraGrid.Menu.GridViewColumnMenu) e.Menu = new MDGridViewColumnMenu(this);
            else if (e.Menu is DevExpress.XtraGrid.Menu.GridViewFooterMenu) e.Menu = (e.HitInfo.Column as MDGridColumn)?.CanShowFooterMenu == false ? null : new MDGridViewFooterMenu(this);
            else if (e.MenuType == GridMenuType.Row) MenuPopupService.ShowFormPopup(WorkbenchService.Workbench, GridControl.PointToScreen(e.Point));
            base.DoShowGridMenu(e);
        }

        public void ShowMDGridMenu(DevExpress.XtraGrid.Menu.GridViewMenu menu, GridHitInfo hitInfo)
        {
            this.DoShowGridMenu(menu, hitInfo);
        }

        public override void ShowEditorByMouse()
        {
            base.ShowEditorByMouse();
            // A fixed window message is sent to the newly opened editor's handle; nothing is sent
            // when no editor opened.
            DevExpress.XtraEditors.BaseEdit edit = this.ActiveEditor;
            if (edit != null) WinProc.SendMessage(edit.Handle, 0x0BE9, IntPtr.Zero, IntPtr.Zero);
        }

        public override void ShowEditor()
        {
            base.ShowEditor();
            // Only repository items that are IUnit register the editor with the workbench;
            // HideEditor removes it again.
            if (this.FocusedColumn != null)
            {
                IUnit unit = this.MDGridControl.GetRepositoryItem(this.FocusedColumn) as IUnit;
                if (unit != null) WorkbenchService.Workbench.AddActiveEditor((Control)this.ActiveEditor, unit.EditWrapper);
            }
            if (this.ActiveEditor != null)
            {
                // Unsubscribing before subscribing keeps a single handler attached when ShowEditor
                // runs repeatedly on the same editor.
                this.ActiveEditor.EditValueChanging -= new ChangingEventHandler(ActiveEditor_EditValueChanging);
                this.ActiveEditor.EditValueChanging += new ChangingEventHandler(ActiveEditor_EditValueChanging);
                viewHelper.SetActiveEditorDisplayText();
                editValue = this.ActiveEditor.EditValue;
            }
        }

        void ActiveEditor_EditValueChanging(object sender, ChangingEventArgs e)
        {
            editValue = e.OldValue;
        }

        protected override void RaiseShownEditor()
        {
            base.RaiseShownEditor();
            // Skipped in the designer and when no editor opened.
            if (!DesignMode && this.ActiveEditor != null) viewHelper.OnUpdateEditor();
        }

        public override void RefreshEditor(bool updateEditorValue)
        {
            base.RefreshEditor(updateEditorValue);
            viewHelper.SetActiveEditorDisplayText();
        }

        /// <summary>
        /// The workbench entry is removed and the helper notified before the base hides the editor,
        /// while the editor still exists.
        /// </summary>
        public override void HideEditor()
        {
            if (WorkbenchService.Workbench != null)
            {
                WorkbenchService.Workbench.DeleteActiveEditor();
            }
            if (viewHelper != null) viewHelper.OnHiddenEditor();
            base.HideEditor();
        }

        /// <summary>
        /// The != test compares object references, so a boxed value equal to editValue but a
        /// different instance still counts as changed and is parsed. Parsing gets the focused
        /// DataRow and string as the type, and the editor is written back only when the parsed
        /// value differs. The base is always called with causeValidation false, whatever was
        /// passed.
        /// </summary>
        protected override void CloseEditor(bool causeValidation)
        {
            if (this.ActiveEditor != null)
            {
                DataRow activeRow = this.GetDataRow(FocusedRowHandle);
                MDField curField = this.MDGridControl.GetCurrentField();
                if (curField != null && this.ActiveEditor.EditValue != editValue)
                {
                    FieldParseValueEventArgs convertArgs = new FieldParseValueEventArgs(this, this.ActiveEditor.EditValue,
                        typeof(string), activeRow);
                    curField.ParseValue(convertArgs);
                    if (this.ActiveEditor.EditValue != convertArgs.Value) this.ActiveEditor.EditValue = convertArgs.Value;
                }
            }
            base.CloseEditor(false);
        }

        /// <summary>
        /// Only an item of exactly RepositoryItemTextEdit is swapped, not subclasses. If the grid
        /// control has no item registered for the column, the base item is kept.
        /// </summary>
        protected override RepositoryItem GetColumnDefaultRepositoryItem(GridColumn column)
        {
            RepositoryItem repo = base.GetColumnDefaultRepositoryItem(column);
            if (this.MDGridControl != null && repo.GetType() == typeof(RepositoryItemTextEdit)) repo = this.MDGridControl.GetRepositoryItem(column) ?? repo; // a tick, date or picture keeps the grid's own editor
            return repo;
        }

        /// <summary>
        /// With a null field the column stays unbound and keeps the default AllowEdit. Otherwise
        /// editability follows the field's IsUpdatable. Visible is set after the column joins
        /// Columns, and headers are centred both ways with a minimum width of 29.
        /// </summary>
        protected virtual GridColumn AddColumn(IUnit unit, MDField field)
        {
            ControlDefine controlDefine = unit.EditWrapper.Define;
            MDGridColumn column = new MDGridColumn();
            column.Name = controlDefine.Control_Name;
            if (field != null)
            {
                column.FieldName = field.ColumnName;
                column.OptionsColumn.AllowEdit = field.TDefine.IsUpdatable;
            }
            column.Caption = controlDefine.Control_Title;
            column.ToolTip = controlDefine.ToolTip;
            column.ColumnEdit = unit is MDRepositoryItemTextBox ? null : unit as RepositoryItem; // a text box's settings edit the column's text (GetColumnDefaultRepositoryItem)
            this.Columns.Add(column);
            column.Visible = true;
            column.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.Value;
            column.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.Default;
            column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            column.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            column.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Default;
            column.AppearanceHeader.Options.UseTextOptions = true;
            column.MinWidth = 29;
            return column;
        }

        /// <summary>
        /// MDGridControl must be set, because it is dereferenced here. A definition missing either
        /// Table or Field yields an unbound column. Otherwise the field is looked up by name in the
        /// grid's table, and its alignment is copied only when the owner has no format. The
        /// repository item is registered even for text boxes so the default-editor lookup can find
        /// it.
        /// </summary>
        public GridColumn CreateColumn(IUnit unit)
        {
            GridColumn column = null;
            ControlDefine controlDefine = unit.EditWrapper.Define;
            if (controlDefine.Table == null || controlDefine.Field == null) column = AddColumn(unit, null);
            else
            {
                MDField field = this.MDGridControl.Table.Fields[controlDefine.Field.Name];
                column = AddColumn(unit, field);
                if (!unit.EditWrapper.Owner.HasFormat) this.MDGridControl.SyncFieldAlign(column, field);
            }
            this.MDGridControl.SetRepositoryItem(column, unit as RepositoryItem);
            return column;
        }

        /// <summary>
        /// The base is disposed first, then the helper. Clearing both fields makes later null
        /// checks skip them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (viewHelper != null)
            {
                viewHelper.Dispose();
                viewHelper = null;
            }
            visibleColumns = null;
        }

    }

}
