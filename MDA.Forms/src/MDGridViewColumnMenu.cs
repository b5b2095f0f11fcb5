/*
 * Builds the column header context menu for a GridView and carries out the commands in it.
 * CreateItems adds the standard menu items first. Outside runtime the menu ends there; at runtime
 * it adds a caption reset, a designer launcher, save and export entries, an options submenu and,
 * for grouped views, a group summary submenu. Each handler changes the view, the column under the
 * menu (this.Column) or the owning MDGridControl directly. Three handlers share one MenuSetting
 * dialog and select its tab page before showing it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Menu;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using Welroren.MDA.Utils;

using DevExpress.Data;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 视图列菜单
    /// </summary>
    public class MDGridViewColumnMenu : GridViewColumnMenu
    {
        /// <summary>
        /// Resolves the view's grid control as IGrid on each read; the as-cast gives null when the
        /// control does not implement IGrid.
        /// </summary>
        private IGrid IMDGridControl
        {
            get { return View.GridControl as IGrid; }
        }

        /// <summary>
        /// A single settings dialog is created with the menu and reused by the new-row-position,
        /// view-type and select-mode commands, each of which switches to its own tab first.
        /// </summary>
        MenuSetting _SettingForm = null;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="view"></param>
        public MDGridViewColumnMenu(GridView view)
            :
            base(view)
        {            
            _SettingForm = new MenuSetting();
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void CreateItems()
        {
            // Standard items come first so the custom entries are appended after them.
            base.CreateItems();
            // When TUtility.IsRuntime is false, the menu keeps only the standard items.
            if (!TUtility.IsRuntime) return;
            this.Items.Add(new DXMenuItem("重置列",  ResetColumnCaption));
            this.Items.Add(MDCreateGridMenuItem.CreateMenuItem(GridMenuID.ShowGridViewDesigner, new EventHandler(OnShowGridViewDesigner)));
            this.Items.Add((DXMenuItem)MDCreateGridMenuItem.CreateSubMenuItem(GridMenuID.SaveSubMenu, false, GetSaveSubItems()));
            this.Items.Add((DXMenuItem)MDCreateGridMenuItem.CreateSubMenuItem(GridMenuID.SampleOption, false, GetSampleOptionSubItems()));
            // The group summary submenu appears only when the view has at least one grouped column
            // and the menu was opened over a column, because its handlers read
            // this.Column.FieldName.
            if (View.GroupCount > 0 && this.Column != null)
            {
                this.Items.Add((DXMenuItem)MDCreateGridMenuItem.CreateSubMenuItem(GridMenuID.ViewColumnGroupType, false, GetSubGroupType()));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private bool IsSumAvgAvailable
        {
            // Sum and Average are offered only for value-type columns other than DateTime. A
            // decimal or int column qualifies, a DateTime column does not, and a string column
            // does not because string is a reference type.
            get
            {
                if (this.Column == null) return false;

                Type col = this.Column.ColumnType;
                if (col.Equals(typeof(DateTime))) return false;
                return col.IsValueType;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        private DXMenuItemCollection GetSubGroupType()
        {
            // The first group summary whose field name matches the column, compared
            // case-insensitively, decides which item is checked. With no match the type stays
            // None, so the None item is checked.
            DXMenuItemCollection items = new DXMenuItemCollection();
            SummaryItemType stype = SummaryItemType.None;            

            foreach (GridGroupSummaryItem item in View.GroupSummary)
            {
                if (item.FieldName.Equals(this.Column.FieldName, StringComparison.CurrentCultureIgnoreCase))
                {
                    stype = item.SummaryType;
                    break;
                }
            }
            // When the matching summary is Custom, every item in this submenu is disabled, so the
            // menu cannot replace a custom summary.
            bool enabled = !(stype == SummaryItemType.Custom);
            
            // Check state, enabled state and footer image index follow the same pattern for each
            // summary type. Sum and Average also require IsSumAvgAvailable.
            items.Add(MDCreateGridMenuItem.CreateMenuCheckItem(GridMenuID.ViewColumnGroupSum, new EventHandler(this.OnViewColumnGroupSum),                
                                                               (stype == SummaryItemType.Sum), false, IsSumAvgAvailable && enabled, GridMenuImages.Footer.Images[0]));
                                                                           
            items.Add(MDCreateGridMenuItem.CreateMenuCheckItem(GridMenuID.ViewColumnGroupMin, new EventHandler(this.OnViewColumnGroupMin),                
                                                               (stype == SummaryItemType.Min), false, enabled, GridMenuImages.Footer.Images[1]));
            
            items.Add(MDCreateGridMenuItem.CreateMenuCheckItem(GridMenuID.ViewColumnGroupMax, new EventHandler(this.OnViewColumnGroupMax),               
                                                               (stype == SummaryItemType.Max), false, enabled, GridMenuImages.Footer.Images[2]));
            
            items.Add(MDCreateGridMenuItem.CreateMenuCheckItem(GridMenuID.ViewColumnGroupCount, new EventHandler(this.OnViewColumnGroupCount),                
                                                               (stype == SummaryItemType.Count), false, enabled, GridMenuImages.Footer.Images[3]));
            
            items.Add(MDCreateGridMenuItem.CreateMenuCheckItem(GridMenuID.ViewColumnGroupAverage, new EventHandler(this.OnViewColumnGroupAverage),                
                                                               (stype == SummaryItemType.Average), false, IsSumAvgAvailable && enabled, GridMenuImages.Footer.Images[4]));
            
            // The None item is the only one passed true in this position, and it has no image.
            items.Add(MDCreateGridMenuItem.CreateMenuCheckItem(GridMenuID.ViewColumnGroupNone, new EventHandler(this.OnViewColumnGroupNone),                
                                                              (stype == SummaryItemType.None), true, enabled,null));
            
            return items;
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        private DXMenuItemCollection GetSampleOptionSubItems()
        {
            // Tracks whether anything has been added yet, so later items can be told to start a
            // new group.
            bool addSeparator = false;

            DXMenuItemCollection items = new DXMenuItemCollection();

            // The two column-freezing items reflect the column's current Fixed value and are
            // offered only for MDGridView views.
            if (View is MDGridView && this.Column != null)
            {
                bool leftfrize = (this.Column.Fixed == FixedStyle.Left);
                bool rightfrize = (this.Column.Fixed == FixedStyle.Right);

                items.Add(MDCreateGridMenuItem.CreateMenuCheckItem(GridMenuID.LeftFrizeColumn, new EventHandler(this.OnLeftFrizeColumn),
                                                                   leftfrize, false));
                items.Add(MDCreateGridMenuItem.CreateMenuCheckItem(GridMenuID.RightFrizeColumn, new EventHandler(this.OnRightFrizeColumn),
                                                                   rightfrize, false));
                addSeparator = true;
            }
           
            // Cell merging is not offered for AdvBandedGridView views.
            if (!(View is DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView) && this.Column != null)
            {
                int index = this.View.VisibleColumns.IndexOf(this.Column);
                bool canMerge = true;
                for (int i = 0; i < index; i++)
                {
                    if (!canMerge)
                    {
                        break;
                    }
                }
                if (canMerge)
                {
                    // The item is checked only when AllowMerge is explicitly DefaultBoolean.True;
                    // Default and False both show it unchecked.
                    bool isMergeCell = (this.Column.OptionsColumn.AllowMerge == DefaultBoolean.True);
                    items.Add(MDCreateGridMenuItem.CreateMenuCheckItem(GridMenuID.IsAllowCellMerge, new EventHandler(this.OnCellMerge), isMergeCell,
                                                                       addSeparator));
                    addSeparator = true;
                }
            }
            
            // The footer toggle appears only for views that implement IGridView, and its check
            // state mirrors OptionsView.ShowFooter.
            if (View is IGridView)
            {
                items.Add(MDCreateGridMenuItem.CreateMenuCheckItem(GridMenuID.ShowFooter, new EventHandler(OnShowFooter), View.OptionsView.ShowFooter,
                                                                   addSeparator));
                addSeparator = true;
            }

            // Row auto-height is offered when it is already on, or when the column is edited with
            // a memo or picture editor, whose content can need taller rows.
            if (this.Column != null && (View.OptionsView.RowAutoHeight || 
                                        this.Column.RealColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit ||
                                        this.Column.RealColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit))
            {
                items.Add(MDCreateGridMenuItem.CreateMenuCheckItem(GridMenuID.IsRowAutoHeight, new EventHandler(OnRowAotoHeight), 
                View.OptionsView.RowAutoHeight, false));
            }

            // The column auto-width toggle mirrors OptionsView.ColumnAutoWidth.
            if (View != null)
            {          
                 items.Add(MDCreateGridMenuItem.CreateMenuCheckItem(GridMenuID.GridViewOptionsColumnAutoWidth, new EventHandler(OnViewColumnAutoWidth),
                                                                   View.OptionsView.ColumnAutoWidth, false));
            }
            
            // Navigator, new row position, view type and selection mode apply to the whole view
            // and are shown only for IGridView views.
            if (View is IGridView)
            {
                items.Add(MDCreateGridMenuItem.CreateMenuCheckItem(GridMenuID.IsAllowShowGridNavigator, new EventHandler(this.OnShowGridNavigator),  
                View.GridControl.UseEmbeddedNavigator, false));
                items.Add(MDCreateGridMenuItem.CreateMenuItem(GridMenuID.NewRowPosition, new EventHandler(this.OnNewRowPositionMenu), true));
                items.Add(MDCreateGridMenuItem.CreateMenuItem(GridMenuID.ChangeView, new EventHandler(this.OnViewTypeChanged)));
                items.Add(MDCreateGridMenuItem.CreateMenuItem(GridMenuID.SelectMode, new EventHandler(this.OnSelectMode)));
            }

            // Hiding a column and renaming it both act on this.Column, so they need a column under
            // the menu.
            if (this.Column != null)
            {              
                items.Add(MDCreateGridMenuItem.CreateMenuItem(GridMenuID.ColumnVisible, new EventHandler(this.OnColumnVisible), true, true));
            }

            if (this.Column != null)
            {
                items.Add(MDCreateGridMenuItem.CreateMenuCheckItem(GridMenuID.SetColumnCaption, new EventHandler(this.OnSetColumnCaption),
                                                                  false, true));
            }


            return items;
        }

        /// <summary>
        /// 重置列标题
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResetColumnCaption(object sender, EventArgs e)
        {
            // Caption reset is delegated to MDGridControl.ModifyColumn on the view's grid control.
            MDGridControl mdgo = View.GridControl as MDGridControl;
            mdgo.ModifyColumn();
        }

        /// <summary>
        /// 获取保存的子菜单
        /// </summary>
        /// <returns></returns>
        private DXMenuItemCollection GetSaveSubItems()
        {
            DXMenuItemCollection items = new DXMenuItemCollection();
            // Outside TUtility.DebugMode the collection stays empty, yet CreateItems still adds
            // the submenu that holds it.
            if (TUtility.DebugMode)
            {
                items.Add(MDCreateGridMenuItem.CreateMenuItem(GridMenuID.SaveLayout, new EventHandler(this.OnSaveLayout),
                                                             false, TUtility.IsRuntime));
                items.Add(MDCreateGridMenuItem.CreateMenuItem(GridMenuID.RestoreLayout, new EventHandler(this.OnRestoreLayout),
                                                              false, TUtility.IsRuntime));
                // At this point items.Count is 2, so this argument is true for the Excel export
                // item.
                items.Add(MDCreateGridMenuItem.CreateMenuItem(GridMenuID.ExportToExcel, new EventHandler(this.OnExportToExcel),items.Count > 0, TUtility.IsRuntime));
                items.Add(MDCreateGridMenuItem.CreateMenuItem(GridMenuID.ExportToRtf, new EventHandler(this.OnExportToRtf), false, TUtility.IsRuntime));
            }
            return items;
        }

        /// <summary>
        /// 
        /// </summary>
        private void ShowViewDesigner()
        {
            
               // The designer receives both the grid control and the view to edit, and the dialog
               // is modal.
               MDGridFrmDesigner designer = new MDGridFrmDesigner();
               try
               {
                   designer.ShowInTaskbar = false;
                   designer.InitGrid(View.GridControl, View);
                   // FindForm returns null when the control is not placed on a form; otherwise the
                   // designer becomes an owned form of the grid's form.
                   if (View.GridControl.FindForm() != null)
                   {
                       View.GridControl.FindForm().AddOwnedForm(designer);
                   }
                   designer.ShowDialog();
               }
               catch (Exception ex)
               {
                   throw new Exception(ex.Message);
               }
               finally
               {
                   // The designer is disposed in finally, so it is released whether the dialog
                   // closes normally or throws.
                   designer.Dispose();
                   designer = null;
               }        
              
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnShowGridViewDesigner(object sender, EventArgs e)
        {
            ShowViewDesigner();
        }

        private void OnShowVGridControl(object sender, EventArgs e)
        {
            MDGridControl mdgo = View.GridControl as MDGridControl;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSaveLayout(object sender, EventArgs e)
        {
            (this.View.GridControl as MDGridControl).SaveViewLayout();
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRestoreLayout(object sender, EventArgs e)
        {
            (this.View.GridControl as MDGridControl).RestoreViewLayout();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSaveColumnsWidth(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnExportToExcel(object sender, EventArgs e)
        {
            (this.View.GridControl as MDGridControl).SaveViewLayoutToExcel();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnExportToRtf(object sender, EventArgs e)
        {
            (this.View.GridControl as MDGridControl).SaveViewLayoutToRtf();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLeftFrizeColumn(object sender, EventArgs e)
        {
           // Reads the item's Checked value when the handler runs. Unchecked sets Fixed to None,
           // which clears the column's pinning.
           if ((sender as DXMenuCheckItem).Checked)
            {
                this.Column.Fixed = FixedStyle.Left;
           }
           else
           {
                this.Column.Fixed = FixedStyle.None;
           }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
       /// <param name="e"></param>
        private void OnRightFrizeColumn(object sender, EventArgs e)
        {
           // Mirrors the left-pin handler: checked pins the column to the right edge, unchecked
           // sets Fixed to None.
           if ((sender as DXMenuCheckItem).Checked)
            {
                this.Column.Fixed = FixedStyle.Right;
           }
           else
           {
                this.Column.Fixed = FixedStyle.None;
           }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCellMerge(object sender, EventArgs e)
        {
            // Turning merge on for a column also turns it on for the whole view, since the column
            // setting has no visible effect while the view disallows merging.
            if ((sender as DXMenuCheckItem).Checked)
            {
                this.Column.OptionsColumn.AllowMerge = DefaultBoolean.True;
                View.OptionsView.AllowCellMerge = true;
            }
            else
            {
                this.Column.OptionsColumn.AllowMerge = DefaultBoolean.False;
                // When merge is turned off, the view's AllowCellMerge is recomputed from
                // GetColumnCanMerge on the first visible column. When there are no visible
                // columns, the view setting is left unchanged.
                IGridView mdv = this.View as IGridView;
                if (View.VisibleColumns.Count > 0)
                {                   
                    GridColumn firstColumn = View.VisibleColumns[0];
                    View.OptionsView.AllowCellMerge = mdv.GetColumnCanMerge(firstColumn);
                }
                
            }                      
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnShowFooter(object sender, EventArgs e)
        {
            // Each of these toggles copies the clicked item's Checked value straight into the
            // matching OptionsView property.
            View.OptionsView.ShowFooter = (sender as DXMenuCheckItem).Checked;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRowAotoHeight(object sender, EventArgs e)
        {            
            View.OptionsView.RowAutoHeight = (sender as DXMenuCheckItem).Checked;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnViewColumnAutoWidth(object sender, EventArgs e)
        {
            View.OptionsView.ColumnAutoWidth = (sender as DXMenuCheckItem).Checked;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnShowGridNavigator(object sender, EventArgs e)
        {            
            // The navigator setting lives on the grid control, so it is written only when the view
            // has one.
            if (View.GridControl != null)
            {
                View.GridControl.UseEmbeddedNavigator = (sender as DXMenuCheckItem).Checked;
            }
        }

        /// <summary>
        /// 列不可见
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnColumnVisible(object sender, EventArgs e)
        {
            (this.View as IGridView).MDGridControl.SetColumnVisible(this.Column.FieldName, false);
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSetColumnCaption(object sender, EventArgs e)
        {
            // The caption editor opens with the current caption. The column changes only when the
            // dialog returns OK, and the form is disposed either way.
            MDStringFormDesign myform = new MDStringFormDesign();
            myform.StrValue = this.Column.Caption;
            if (myform.ShowDialog() == DialogResult.OK)
            {
                this.Column.Caption = myform.StrValue;
            }
            myform.Dispose();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNewRowPositionMenu(object sender, EventArgs e)
        {
            // The settings dialog opens on its new-row-position page. The flags are tested in the
            // order Top, Bottom, None, so if more than one were true the last one tested would
            // win.
            _SettingForm._TMenuPageControl.SelectedTabPage = _SettingForm._NewRowPositionPage;

            if (_SettingForm.ShowDialog() == DialogResult.OK)
            {
                if (_SettingForm.NewRowOnTop)
                {
                    View.OptionsView.NewItemRowPosition = NewItemRowPosition.Top;
                }
                if (_SettingForm.NewRowOnBottom)
                {
                    View.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
                }
                if (_SettingForm.NewRowOnNone)
                {
                    View.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
                }
            }
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnViewTypeChanged(object sender, EventArgs e)
        {
            // The dialog opens on its view-type page. The chosen type is built through
            // MDGridControl.CreateView by name.
            _SettingForm._TMenuPageControl.SelectedTabPage = _SettingForm._ChangeViewPage;
            MDGridControl mdgo = (MDGridControl)View.GridControl;
            GridView mdgv = null;
            if (_SettingForm.ShowDialog() == DialogResult.OK)
            {
                if (_SettingForm.IsTbandedGridView)
                {
                    mdgv = (MDBandedGridView)mdgo.CreateView("MDBandedGridView");
                }
                if (_SettingForm.IsTGridView)
                {
                    mdgv = (MDGridView)mdgo.CreateView("MDGridView");
                }

                // After the new view becomes MainView, the previous view is disposed.
                GridView oldgridview = (GridView)mdgo.MainView;
                if (mdgv != oldgridview)
                {
                    mdgo.MainView = mdgv;
                    oldgridview.Dispose();
                }               
            }
            else
            {
               
            }
        }                 

        #region GroupSummaryItem
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnViewColumnGroupSum(object sender, EventArgs e)
        {
            
            // Each summary handler first removes any group summaries already on this column, then
            // adds one new item of its own type. The new item is shown in this column's group
            // footer, uses the localized display format for that type, and keeps the column in
            // Tag.
            DXMenuItem menu = sender as DXMenuItem;
            GridGroupSummaryItem item = new GridGroupSummaryItem();
            OnViewColumnGroupNone(sender, e);
            item.SummaryType = SummaryItemType.Sum;
            item.FieldName = this.Column.FieldName;
            item.ShowInGroupColumnFooter = this.Column;
            item.DisplayFormat = GridLocalizer.Active.GetLocalizedString(GridStringId.GridGroupSummarySum);
            item.Tag = this.Column;
            View.GroupSummary.Add(item);

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnViewColumnGroupMin(object sender, EventArgs e)
        {
            
            DXMenuItem menu = sender as DXMenuItem;
            GridGroupSummaryItem item = new GridGroupSummaryItem();
            OnViewColumnGroupNone(sender, e);
            item.SummaryType = SummaryItemType.Min;
            item.FieldName = this.Column.FieldName;
            item.ShowInGroupColumnFooter = this.Column;
            item.DisplayFormat = GridLocalizer.Active.GetLocalizedString(GridStringId.GridGroupSummaryMin);
            item.Tag = this.Column;
            View.GroupSummary.Add(item);

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnViewColumnGroupMax(object sender, EventArgs e)
        {
            
            DXMenuItem menu = sender as DXMenuItem;
            GridGroupSummaryItem item = new GridGroupSummaryItem();
            OnViewColumnGroupNone(sender, e);
            item.SummaryType = SummaryItemType.Max;
            item.FieldName = this.Column.FieldName;
            item.ShowInGroupColumnFooter = this.Column;
            item.DisplayFormat = GridLocalizer.Active.GetLocalizedString(GridStringId.GridGroupSummaryMax);
            item.Tag = this.Column;
            View.GroupSummary.Add(item);

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnViewColumnGroupCount(object sender, EventArgs e)
        {
           
            DXMenuItem menu = sender as DXMenuItem;
            GridGroupSummaryItem item = new GridGroupSummaryItem();
            OnViewColumnGroupNone(sender, e);
            item.SummaryType = SummaryItemType.Count;
            item.FieldName = this.Column.FieldName;
            item.ShowInGroupColumnFooter = this.Column;
            item.DisplayFormat = GridLocalizer.Active.GetLocalizedString(GridStringId.GridGroupSummaryCount);
            item.Tag = this.Column;
            View.GroupSummary.Add(item);

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnViewColumnGroupAverage(object sender, EventArgs e)
        {
         
            DXMenuItem menu = sender as DXMenuItem;
            GridGroupSummaryItem item = new GridGroupSummaryItem();
            OnViewColumnGroupNone(sender, e);
            item.SummaryType = SummaryItemType.Average;
            item.FieldName = this.Column.FieldName;
            item.ShowInGroupColumnFooter = this.Column;
            item.DisplayFormat = GridLocalizer.Active.GetLocalizedString(GridStringId.GridGroupSummaryAverage);
            item.Tag = this.Column;
            View.GroupSummary.Add(item);

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnViewColumnGroupNone(object sender, EventArgs e)
        {
            // Matches are collected first and removed in a second loop, so GroupSummary is not
            // changed while it is being enumerated. The field-name match is case-insensitive, like
            // the lookup in GetSubGroupType.
            List<GridGroupSummaryItem> removeItems = new List<GridGroupSummaryItem>();
            foreach (var item in View.GroupSummary)
            {
                var gsitem = (GridGroupSummaryItem)item;
                if (gsitem.FieldName.Equals(this.Column.FieldName, StringComparison.CurrentCultureIgnoreCase))
                {
                    removeItems.Add(gsitem);
                }
            }

            foreach (var item in removeItems)
            {
                var gsitem = item;
                View.GroupSummary.Remove(gsitem);
            }

        }
        #endregion GroupSummaryItem

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectMode(object sender, EventArgs e)
        {            
            // The dialog opens on its select-mode page. Row selection clears InvertSelection. Cell
            // selection sets it from the previous MultiSelect value.
            _SettingForm._TMenuPageControl.SelectedTabPage = _SettingForm._SelectModePage;
            if (_SettingForm.ShowDialog() == DialogResult.OK)
            {
                if (_SettingForm.RowSelect)
                {
                    View.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
                    View.OptionsSelection.InvertSelection = false;
                }

                if (_SettingForm.CellSelect)
                {
                    View.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
                    View.OptionsSelection.InvertSelection = !View.OptionsSelection.MultiSelect;
                }
                // The new MultiSelect value applies to both modes, and InvertSelection is then
                // recomputed from it. Example: cell mode with MultiSelect false gives
                // InvertSelection true; with MultiSelect true it gives false.
                View.OptionsSelection.MultiSelect = _SettingForm.MultiSelect;

                bool isCelMultiSelect = (View.OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect);
                View.OptionsSelection.InvertSelection = View.OptionsSelection.MultiSelect ? false : isCelMultiSelect;
                // In row mode with multi-select on and at least one row, the focused row is
                // selected so the selection starts from the current row.
                if (!isCelMultiSelect && View.OptionsSelection.MultiSelect && View.RowCount > 0)
                {
                    View.SelectRows(View.FocusedRowHandle, View.FocusedRowHandle);
                }

                (this.View as IGridView).GridViewHelper.IsUMultiSelected = _SettingForm.UnCeasingMultiSelect;
            }
        }
    }
}
