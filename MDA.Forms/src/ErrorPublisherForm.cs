/*
 * Shows a set of data errors in a grid and lets the user act on them. The constructor copies each
 * ErrorInfo from a TDataError into a DataTable, adds a severity icon to each row and binds the
 * table to the grid. When a row gains focus, its Content text is copied into the read-only text
 * box. Double-clicking a row passes that row's ErrorInfo to the goto handler. Ignore, which is
 * enabled only when no error is fatal, sets Ignored, calls the ignore handler and returns OK;
 * Close returns Cancel.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Globalization;
using System.Drawing;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;


using Welroren.MDA.Core;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    public class ErrorPublisherForm : XtraForm
    {
        private MDButton btnIgnore;
        private MDButton btnClose;
        private MDLayoutControl mdLayoutControl1;
        private MDLayoutControlGroup mdLayoutControlGroup1;
        private MDLayoutControlItem mdLayoutControlItem1;
        private MDLayoutControlItem mdLayoutControlItem2;
        private MDGridControl errorGrid;
        private MDGridView tGridView1;
        private MDLayoutControlItem mdLayoutControlItem3;
        private MDGridColumn mdGridColumn1;
        private MDGridColumn mdGridColumn2;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private MDMultilineTextBox multiTextBox;
        private MDLayoutControlItem mdLayoutControlItem4;
        private MDLayoutControlGroup mdLayoutControlGroup2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;

        /// <summary>
        /// Starts false and becomes true only in btnIgnore_Click, so the Ignored property tells the
        /// caller which button ended the dialog.
        /// </summary>
        private bool ignored;

        /// <summary>
        /// Stays null when the parameterless constructor is used, and then the grid has no data.
        /// </summary>
        private DataTable errorTable = null;

        /// <summary>
        /// When null, double-clicking a row does nothing.
        /// </summary>
        private ErrorProcessEventHandler gotoHandler = null;

        /// <summary>
        /// When null, Ignore only sets the flag and the dialog result.
        /// </summary>
        private EventHandler ignoreHandler = null;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Puts the grid on top, a splitter under it, the grouped text box below, and the buttons
        /// on the bottom row. The column FieldNames "LevelImage" and "Content" must match the
        /// DataTable columns built in the constructor. AutoPopulateColumns is false, so the other
        /// table columns get no grid columns.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorPublisherForm));
            this.btnIgnore = new Welroren.MDA.Forms.MDButton();
            this.mdLayoutControl1 = new Welroren.MDA.Forms.MDLayoutControl();
            this.multiTextBox = new Welroren.MDA.Forms.MDMultilineTextBox();
            this.errorGrid = new Welroren.MDA.Forms.MDGridControl();
            this.tGridView1 = new Welroren.MDA.Forms.MDGridView();
            this.mdGridColumn1 = new Welroren.MDA.Forms.MDGridColumn();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.mdGridColumn2 = new Welroren.MDA.Forms.MDGridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.btnClose = new Welroren.MDA.Forms.MDButton();
            this.mdLayoutControlGroup1 = new Welroren.MDA.Forms.MDLayoutControlGroup();
            this.mdLayoutControlItem1 = new Welroren.MDA.Forms.MDLayoutControlItem();
            this.mdLayoutControlItem2 = new Welroren.MDA.Forms.MDLayoutControlItem();
            this.mdLayoutControlItem3 = new Welroren.MDA.Forms.MDLayoutControlItem();
            this.mdLayoutControlGroup2 = new Welroren.MDA.Forms.MDLayoutControlGroup();
            this.mdLayoutControlItem4 = new Welroren.MDA.Forms.MDLayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControl1)).BeginInit();
            this.mdLayoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.multiTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnIgnore
            // 
            this.btnIgnore.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnIgnore.Appearance.Options.UseBackColor = true;
            this.btnIgnore.DataBind.BindString = "";
            this.btnIgnore.DataBind.Entity = null;
            this.btnIgnore.FocusOnMouseDown = true;
            this.btnIgnore.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleRight;
            this.btnIgnore.Location = new System.Drawing.Point(475, 326);
            this.btnIgnore.Name = "btnIgnore";
            this.btnIgnore.Size = new System.Drawing.Size(87, 22);
            this.btnIgnore.StyleController = this.mdLayoutControl1;
            this.btnIgnore.TabIndex = 0;
            this.btnIgnore.TabStop = false;
            this.btnIgnore.Text = "忽略(&F)";
            this.btnIgnore.Click += new System.EventHandler(this.btnIgnore_Click);
            // 
            // mdLayoutControl1
            // 
            this.mdLayoutControl1.Controls.Add(this.multiTextBox);
            this.mdLayoutControl1.Controls.Add(this.errorGrid);
            this.mdLayoutControl1.Controls.Add(this.btnIgnore);
            this.mdLayoutControl1.Controls.Add(this.btnClose);
            this.mdLayoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mdLayoutControl1.Location = new System.Drawing.Point(0, 0);
            this.mdLayoutControl1.Name = "mdLayoutControl1";
            this.mdLayoutControl1.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AutoSize;
            this.mdLayoutControl1.OptionsView.AllowHotTrack = true;
            this.mdLayoutControl1.OptionsView.HighlightDisabledItem = true;
            this.mdLayoutControl1.OptionsView.HighlightFocusedItem = true;
            this.mdLayoutControl1.Root = this.mdLayoutControlGroup1;
            this.mdLayoutControl1.Size = new System.Drawing.Size(564, 350);
            this.mdLayoutControl1.TabIndex = 3;
            this.mdLayoutControl1.Text = "mdLayoutControl1";
            // 
            // multiTextBox
            // 
            this.multiTextBox.Location = new System.Drawing.Point(6, 149);
            this.multiTextBox.Name = "multiTextBox";
            this.multiTextBox.Properties.ReadOnly = true;
            this.multiTextBox.ReadOnly = true;
            this.multiTextBox.Size = new System.Drawing.Size(552, 173);
            this.multiTextBox.StyleController = this.mdLayoutControl1;
            this.multiTextBox.TabIndex = 5;
            // 
            // errorGrid
            // 
            this.errorGrid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.errorGrid.Location = new System.Drawing.Point(2, 2);
            this.errorGrid.MainView = this.tGridView1;
            this.errorGrid.Margion = new System.Windows.Forms.Padding(3);
            this.errorGrid.Name = "errorGrid";
            this.errorGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemPictureEdit1});
            this.errorGrid.Size = new System.Drawing.Size(560, 117);
            this.errorGrid.TabIndex = 4;
            this.errorGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.tGridView1});
            // 
            // tGridView1
            // 
            this.tGridView1.Appearance.Empty.BackColor = System.Drawing.Color.Transparent;
            this.tGridView1.Appearance.Empty.Options.UseBackColor = true;
            this.tGridView1.Appearance.Row.BackColor = System.Drawing.Color.Transparent;
            this.tGridView1.Appearance.Row.Options.UseBackColor = true;
            this.tGridView1.Appearance.TopNewRow.BackColor = System.Drawing.Color.Transparent;
            this.tGridView1.Appearance.TopNewRow.Options.UseBackColor = true;
            this.tGridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.mdGridColumn1,
            this.mdGridColumn2});
            this.tGridView1.GridControl = this.errorGrid;
            this.tGridView1.Name = "tGridView1";
            this.tGridView1.OptionsBehavior.AllowIncrementalSearch = true;
            this.tGridView1.OptionsBehavior.AutoExpandAllGroups = true;
            this.tGridView1.OptionsBehavior.AutoPopulateColumns = false;
            this.tGridView1.OptionsBehavior.ImmediateUpdateRowPosition = false;
            this.tGridView1.OptionsDetail.EnableMasterViewMode = false;
            this.tGridView1.OptionsFilter.UseNewCustomFilterDialog = true;
            this.tGridView1.OptionsNavigation.AutoFocusNewRow = true;
            this.tGridView1.OptionsNavigation.EnterMoveNextColumn = true;
            this.tGridView1.OptionsSelection.InvertSelection = true;
            this.tGridView1.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.tGridView1.OptionsView.ColumnAutoWidth = false;
            this.tGridView1.OptionsView.ShowDetailButtons = false;
            this.tGridView1.OptionsView.ShowGroupedColumns = true;
            this.tGridView1.OptionsView.ShowGroupPanel = false;
            // 
            // mdGridColumn1
            // 
            this.mdGridColumn1.AppearanceHeader.Options.UseFont = true;
            this.mdGridColumn1.AppearanceHeader.Options.UseTextOptions = true;
            this.mdGridColumn1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.mdGridColumn1.CanShowFooterMenu = true;
            this.mdGridColumn1.Caption = "...";
            this.mdGridColumn1.ColumnEdit = this.repositoryItemPictureEdit1;
            this.mdGridColumn1.FieldName = "LevelImage";
            this.mdGridColumn1.IsShowCurrencyEditSum = false;
            this.mdGridColumn1.LsReadOnly = false;
            this.mdGridColumn1.Name = "mdGridColumn1";
            this.mdGridColumn1.OptionsColumn.AllowEdit = false;
            this.mdGridColumn1.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.True;
            this.mdGridColumn1.OptionsColumn.AllowMove = false;
            this.mdGridColumn1.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.mdGridColumn1.OptionsColumn.FixedWidth = true;
            this.mdGridColumn1.OptionsColumn.ReadOnly = true;
            this.mdGridColumn1.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.Excel;
            this.mdGridColumn1.Visible = true;
            this.mdGridColumn1.VisibleIndex = 0;
            this.mdGridColumn1.Width = 57;
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // mdGridColumn2
            // 
            this.mdGridColumn2.AppearanceHeader.Options.UseFont = true;
            this.mdGridColumn2.AppearanceHeader.Options.UseTextOptions = true;
            this.mdGridColumn2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.mdGridColumn2.CanShowFooterMenu = true;
            this.mdGridColumn2.Caption = "内容";
            this.mdGridColumn2.ColumnEdit = this.repositoryItemTextEdit1;
            this.mdGridColumn2.FieldName = "Content";
            this.mdGridColumn2.IsShowCurrencyEditSum = false;
            this.mdGridColumn2.LsReadOnly = false;
            this.mdGridColumn2.Name = "mdGridColumn2";
            this.mdGridColumn2.OptionsColumn.AllowEdit = false;
            this.mdGridColumn2.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.True;
            this.mdGridColumn2.OptionsColumn.AllowMove = false;
            this.mdGridColumn2.OptionsColumn.ReadOnly = true;
            this.mdGridColumn2.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.Excel;
            this.mdGridColumn2.Visible = true;
            this.mdGridColumn2.VisibleIndex = 1;
            this.mdGridColumn2.Width = 489;
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // btnClose
            // 
            this.btnClose.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.Appearance.Options.UseBackColor = true;
            this.btnClose.DataBind.BindString = "";
            this.btnClose.DataBind.Entity = null;
            this.btnClose.FocusOnMouseDown = true;
            this.btnClose.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleRight;
            this.btnClose.Location = new System.Drawing.Point(402, 326);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(73, 22);
            this.btnClose.StyleController = this.mdLayoutControl1;
            this.btnClose.TabIndex = 1;
            this.btnClose.TabStop = false;
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // mdLayoutControlGroup1
            // 
            this.mdLayoutControlGroup1.BackImageName = "";
            this.mdLayoutControlGroup1.CustomizationFormText = "mdLayoutControlGroup1";
            this.mdLayoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.mdLayoutControlGroup1.GroupBordersVisible = false;
            this.mdLayoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.mdLayoutControlItem1,
            this.mdLayoutControlItem2,
            this.mdLayoutControlItem3,
            this.mdLayoutControlGroup2,
            this.emptySpaceItem1,
            this.splitterItem1});
            this.mdLayoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.mdLayoutControlGroup1.Name = "Root";
            this.mdLayoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.mdLayoutControlGroup1.Size = new System.Drawing.Size(564, 350);
            this.mdLayoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.mdLayoutControlGroup1.Text = "Root";
            this.mdLayoutControlGroup1.TextVisible = false;
            // 
            // mdLayoutControlItem1
            // 
            this.mdLayoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
            this.mdLayoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.mdLayoutControlItem1.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.mdLayoutControlItem1.Control = this.btnIgnore;
            this.mdLayoutControlItem1.CustomizationFormText = "mdLayoutControlItem1";
            this.mdLayoutControlItem1.Location = new System.Drawing.Point(473, 324);
            this.mdLayoutControlItem1.Name = "mdLayoutControlItem1";
            this.mdLayoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.mdLayoutControlItem1.Size = new System.Drawing.Size(87, 22);
            this.mdLayoutControlItem1.Text = "mdLayoutControlItem1";
            this.mdLayoutControlItem1.TextHAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.mdLayoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.mdLayoutControlItem1.TextToControlDistance = 0;
            this.mdLayoutControlItem1.TextVAlignment = DevExpress.Utils.VertAlignment.Center;
            this.mdLayoutControlItem1.TextVisible = false;
            // 
            // mdLayoutControlItem2
            // 
            this.mdLayoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
            this.mdLayoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.mdLayoutControlItem2.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.mdLayoutControlItem2.Control = this.btnClose;
            this.mdLayoutControlItem2.CustomizationFormText = "mdLayoutControlItem2";
            this.mdLayoutControlItem2.Location = new System.Drawing.Point(400, 324);
            this.mdLayoutControlItem2.Name = "mdLayoutControlItem2";
            this.mdLayoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.mdLayoutControlItem2.Size = new System.Drawing.Size(73, 22);
            this.mdLayoutControlItem2.Text = "mdLayoutControlItem2";
            this.mdLayoutControlItem2.TextHAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.mdLayoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.mdLayoutControlItem2.TextToControlDistance = 0;
            this.mdLayoutControlItem2.TextVAlignment = DevExpress.Utils.VertAlignment.Center;
            this.mdLayoutControlItem2.TextVisible = false;
            // 
            // mdLayoutControlItem3
            // 
            this.mdLayoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
            this.mdLayoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.mdLayoutControlItem3.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.mdLayoutControlItem3.Control = this.errorGrid;
            this.mdLayoutControlItem3.CustomizationFormText = "mdLayoutControlItem3";
            this.mdLayoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.mdLayoutControlItem3.Name = "mdLayoutControlItem3";
            this.mdLayoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.mdLayoutControlItem3.Size = new System.Drawing.Size(560, 117);
            this.mdLayoutControlItem3.Text = "mdLayoutControlItem3";
            this.mdLayoutControlItem3.TextHAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.mdLayoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.mdLayoutControlItem3.TextToControlDistance = 0;
            this.mdLayoutControlItem3.TextVAlignment = DevExpress.Utils.VertAlignment.Center;
            this.mdLayoutControlItem3.TextVisible = false;
            // 
            // mdLayoutControlGroup2
            // 
            this.mdLayoutControlGroup2.BackImageName = "";
            this.mdLayoutControlGroup2.CustomizationFormText = "内容";
            this.mdLayoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.mdLayoutControlItem4});
            this.mdLayoutControlGroup2.Location = new System.Drawing.Point(0, 122);
            this.mdLayoutControlGroup2.Name = "mdLayoutControlGroup2";
            this.mdLayoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
            this.mdLayoutControlGroup2.Size = new System.Drawing.Size(560, 202);
            this.mdLayoutControlGroup2.Text = "内容";
            // 
            // mdLayoutControlItem4
            // 
            this.mdLayoutControlItem4.AppearanceItemCaption.Options.UseTextOptions = true;
            this.mdLayoutControlItem4.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.mdLayoutControlItem4.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.mdLayoutControlItem4.Control = this.multiTextBox;
            this.mdLayoutControlItem4.CustomizationFormText = "mdLayoutControlItem4";
            this.mdLayoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.mdLayoutControlItem4.Name = "mdLayoutControlItem4";
            this.mdLayoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.mdLayoutControlItem4.Size = new System.Drawing.Size(552, 173);
            this.mdLayoutControlItem4.Text = "mdLayoutControlItem4";
            this.mdLayoutControlItem4.TextHAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.mdLayoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.mdLayoutControlItem4.TextToControlDistance = 0;
            this.mdLayoutControlItem4.TextVAlignment = DevExpress.Utils.VertAlignment.Center;
            this.mdLayoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 324);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(400, 22);
            this.emptySpaceItem1.Text = "emptySpaceItem1";
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = "splitterItem1";
            this.splitterItem1.Location = new System.Drawing.Point(0, 117);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(560, 5);
            // 
            // ErrorPublisherForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 350);
            this.Controls.Add(this.mdLayoutControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorPublisherForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "错误信息";
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControl1)).EndInit();
            this.mdLayoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.multiTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorPublisherForm" /> class.
        /// </summary>
        public ErrorPublisherForm()
        {
            // This constructor alone binds no data and wires no grid events.
            InitializeComponent();

            this.ignored = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorPublisherForm" /> class.
        /// </summary>
        /// <param name="errors">The errors.</param>
        public ErrorPublisherForm(TDataError errors)
            : this(errors, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorPublisherForm" /> class.
        /// </summary>
        /// <param name="errors">The errors.</param>
        /// <param name="gotoHandler">The goto handler.</param>
        public ErrorPublisherForm(TDataError errors, ErrorProcessEventHandler gotoHandler)
            : this(errors, gotoHandler, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorPublisherForm" /> class.
        /// </summary>
        /// <param name="errors">The errors.</param>
        /// <param name="gotoHandler">The goto handler.</param>
        /// <param name="ignorehandler">The ignorehandler.</param>
        public ErrorPublisherForm(TDataError errors, ErrorProcessEventHandler gotoHandler, EventHandler ignorehandler)
            : this()
        {
            // For example, a FatalCount of 1 disables Ignore, so the only way out is Close.
            this.btnIgnore.Enabled = errors.FatalCount == 0;

            this.errorTable = new DataTable();

            // The order of these columns must match the value array in Rows.Add below, because the
            // values are matched to columns by position.
            this.errorTable.Columns.Add("TableName", typeof(string));
            this.errorTable.Columns.Add("ID", typeof(int));
            this.errorTable.Columns.Add("Level", typeof(ErrorLevel));
            this.errorTable.Columns.Add("LevelImage", typeof(Image));
            this.errorTable.Columns.Add("Content", typeof(string));
            // Holds the source object itself, so a double-click can hand back the original
            // ErrorInfo rather than rebuilding it from the other columns.
            this.errorTable.Columns.Add("ErrorInfo", typeof(ErrorInfo));

            Image errorImg = null;
            foreach (ErrorInfo errorInfo in errors)
            {
                switch (errorInfo.Level)
                {
                    case ErrorLevel.Info:
                        errorImg = Welroren.MDA.Forms.Properties.Resources.information;
                        break;
                    case ErrorLevel.Warring:
                        errorImg = Welroren.MDA.Forms.Properties.Resources.warning;
                        break;
                    case ErrorLevel.Fatal:
                        errorImg = Welroren.MDA.Forms.Properties.Resources.Fatal;
                        break;
                    // Any level not listed above gets the warning icon.
                    default:
                        errorImg = Welroren.MDA.Forms.Properties.Resources.warning;
                        break;
                }

                this.errorTable.Rows.Add(new object[] 
                { errorInfo.TableName, errorInfo.ID, errorInfo.Level, errorImg, errorInfo.Content, errorInfo });
            }

            this.errorTable.Locale = CultureInfo.InvariantCulture;

            // Data bind
            this.tGridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(MainView_CustomDrawCell);
            // The handlers are attached before DataSource is set, so any focus change raised
            // during binding already reaches the handler.
            this.errorGrid.DoubleClick += new EventHandler(ErrorGrid_MouseDoubleClick);
            this.errorGrid.MainView.FocusedRowChanged += new FocusedRowChangedEventHandler(MainView_FocusedRowChanged);
            this.errorGrid.DataSource = this.errorTable;

            if (gotoHandler != null)
                this.gotoHandler = gotoHandler;

            if (ignorehandler != null)
                this.ignoreHandler = ignorehandler;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fills the lower box with the whole Content text of the newly focused error, where long
        /// messages can be read.
        /// </summary>
        void MainView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (!DesignMode)
                this.multiTextBox.EditValue = this.errorGrid.FocusedRow["Content"];
        }

        /// <summary>
        /// Gets a value indicating whether this instance is ignored.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is ignored; otherwise, <c>false</c>.
        /// </value>
        public bool Ignored
        {
            get
            {
                return this.ignored;
            }
        }

        void MainView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Only the icon column is drawn here. If a cell holds no Image, the method returns and
            // the grid draws the cell itself.
            if (TStringHelper.Equal(e.Column.FieldName, "LevelImage"))
            {
                Image img = e.CellValue as Image;
                if (img == null)
                    return;
                MDGridViewHelper.DrawImageUnstretched(e.Graphics, img, e.Bounds);
                // Stops the grid from also running its own drawing over the image just painted.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the DoubleClick event of the errorGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        void ErrorGrid_MouseDoubleClick(object sender, EventArgs e)
        {
            // Without a focused row there is nothing to pass on, so a double-click on an empty
            // grid is ignored.
            if (null == this.errorGrid.FocusedRow)
                return;

            if (this.gotoHandler != null)
            {
                // Read from a column the grid does not show; the form is passed as the sender.
                var errorInfo = this.errorGrid.FocusedRow["ErrorInfo"] as ErrorInfo;
                var arg = new ErrorProcessEventArgs(errorInfo);
                this.gotoHandler(this, arg);
            }
        }
        #endregion

        #region Button Event Methods

        /// <summary>
        /// Handles the Click event of the btnIgnore control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        void btnIgnore_Click(object sender, EventArgs e)
        {
            // The flag is set before the handler runs, so Ignored is already true during the call.
            this.ignored = true;

            if (this.ignoreHandler != null)
                this.ignoreHandler(null, null);

            // Setting DialogResult closes the form when it is shown as a modal dialog.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Handles the Click event of the btnClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        void btnClose_Click(object sender, EventArgs e)
        {
            // Leaves ignored false, so the caller sees Cancel and Ignored as false.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        #endregion
    }
}
