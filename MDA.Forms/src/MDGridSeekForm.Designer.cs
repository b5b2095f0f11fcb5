namespace Welroren.MDA.Forms
{
    partial class MDGridSeekForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }       

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDGridSeekForm));
            this.MainLayout = new Welroren.MDA.Forms.MDLayoutControl();
            this.btnQry = new Welroren.MDA.Forms.MDButton();
            this.btnRelation = new Welroren.MDA.Forms.MDButton();
            this.txtSearchText = new Welroren.MDA.Forms.MDTextBox();
            this.MainGrid = new Welroren.MDA.Forms.MDGridControl();
            this.tGridView1 = new Welroren.MDA.Forms.MDGridView();
            this.btnOK = new Welroren.MDA.Forms.MDButton();
            this.btnCancel = new Welroren.MDA.Forms.MDButton();
            this.layoutControlGroup1 = new Welroren.MDA.Forms.MDLayoutControlGroup();
            this.tLayoutControlItem1 = new Welroren.MDA.Forms.MDLayoutControlItem();
            this.tLayoutControlItem2 = new Welroren.MDA.Forms.MDLayoutControlItem();
            this.tLayoutControlItem3 = new Welroren.MDA.Forms.MDLayoutControlItem();
            this.tLayoutControlItem4 = new Welroren.MDA.Forms.MDLayoutControlItem();
            this.tLayoutControlItem5 = new Welroren.MDA.Forms.MDLayoutControlItem();
            this.tLayoutControlItem6 = new Welroren.MDA.Forms.MDLayoutControlItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.MainLayout)).BeginInit();
            this.MainLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearchText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem6)).BeginInit();
            this.SuspendLayout();
            // 
            // MainLayout
            // 
            this.MainLayout.Appearance.DisabledLayoutGroupCaption.ForeColor = System.Drawing.SystemColors.GrayText;
            this.MainLayout.Appearance.DisabledLayoutGroupCaption.Options.UseForeColor = true;
            this.MainLayout.Appearance.DisabledLayoutItem.ForeColor = System.Drawing.SystemColors.GrayText;
            this.MainLayout.Appearance.DisabledLayoutItem.Options.UseForeColor = true;
            this.MainLayout.Controls.Add(this.btnQry);
            this.MainLayout.Controls.Add(this.btnRelation);
            this.MainLayout.Controls.Add(this.txtSearchText);
            this.MainLayout.Controls.Add(this.MainGrid);
            this.MainLayout.Controls.Add(this.btnOK);
            this.MainLayout.Controls.Add(this.btnCancel);
            this.MainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainLayout.Location = new System.Drawing.Point(0, 0);
            this.MainLayout.Name = "MainLayout";
            this.MainLayout.OptionsCustomizationForm.ShowPropertyGrid = false;
            this.MainLayout.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInGroups;
            this.MainLayout.OptionsView.AllowHotTrack = true;
            this.MainLayout.OptionsView.HighlightDisabledItem = true;
            this.MainLayout.OptionsView.HighlightFocusedItem = true;
            this.MainLayout.Root = this.layoutControlGroup1;
            this.MainLayout.Size = new System.Drawing.Size(454, 389);
            this.MainLayout.TabbedControlGroup = null;
            this.MainLayout.TabIndex = 0;
            this.MainLayout.Text = "mdLayoutControl1";
            // 
            // btnQry
            // 
            this.btnQry.FocusOnMouseDown = true;
            this.btnQry.FuncClient = null;
            this.btnQry.Location = new System.Drawing.Point(230, 4);
            this.btnQry.Name = "btnQry";
            this.btnQry.Size = new System.Drawing.Size(221, 23);
            this.btnQry.StyleController = this.MainLayout;
            this.btnQry.TabIndex = 9;
            this.btnQry.Text = "查找(F3)";
            this.btnQry.Click += new System.EventHandler(this.btnQry_Click);
            // 
            // btnRelation
            // 
            this.btnRelation.FocusOnMouseDown = true;
            this.btnRelation.FuncClient = null;
            this.btnRelation.Location = new System.Drawing.Point(165, 363);
            this.btnRelation.Name = "btnRelation";
            this.btnRelation.Size = new System.Drawing.Size(121, 23);
            this.btnRelation.StyleController = this.MainLayout;
            this.btnRelation.TabIndex = 8;
            this.btnRelation.Text = "编辑";
            this.btnRelation.Click += new System.EventHandler(this.BtnRelation_Click);
            // 
            // txtSearchText
            // 
            this.txtSearchText.EnterMoveNextControl = true;
            this.txtSearchText.Location = new System.Drawing.Point(53, 4);
            this.txtSearchText.Name = "txtQryBox";
            this.txtSearchText.PaintIconStyle = Welroren.MDA.Forms.EPaintIconStyle.Text;
            this.txtSearchText.Properties.IconList = null;
            this.txtSearchText.Properties.PaintIconStyle = Welroren.MDA.Forms.EPaintIconStyle.Text;
            this.txtSearchText.ReadOnly = false;
            this.txtSearchText.Size = new System.Drawing.Size(172, 21);
            this.txtSearchText.StyleController = this.MainLayout;
            this.txtSearchText.TabIndex = 7;
            // 
            // MainGrid
            // 
            this.MainGrid.Angle = 0F;
            this.MainGrid.Location = new System.Drawing.Point(4, 32);
            this.MainGrid.MainView = this.tGridView1;
            this.MainGrid.Margion = new System.Windows.Forms.Padding(3);
            this.MainGrid.Name = "MainGridControl";
            this.MainGrid.Editable = true;
            this.MainGrid.RecMoveDependField = "";
            this.MainGrid.ShowRecMoveManager = false;
            this.MainGrid.Size = new System.Drawing.Size(447, 326);
            this.MainGrid.TabIndex = 0;
            this.MainGrid.UniqueFlag = "a96dd0e4-1e26-40c5-b795-c4126f216bf6";
            this.MainGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.tGridView1});
            this.MainGrid.WaterMark = null;
            this.MainGrid.WatermarkBorderColor = System.Drawing.Color.Red;
            this.MainGrid.WatermarkBorderWidth = 3F;
            this.MainGrid.WatermarkColor = System.Drawing.Color.LightGray;
            this.MainGrid.WatermarkFont = new System.Drawing.Font("Verdana", 22F, System.Drawing.FontStyle.Bold);
            this.MainGrid.WaterMarkStyle = Welroren.MDA.Forms.WaterMarkStyle.Ellipse;
            this.MainGrid.DoubleClick += new System.EventHandler(this.MainGridControl_DoubleClick);
            // 
            // tGridView1
            // 
            this.tGridView1.GridControl = this.MainGrid;
            this.tGridView1.Name = "tGridView1";
            this.tGridView1.OptionsBehavior.Editable = false;
            this.tGridView1.OptionsBehavior.AllowIncrementalSearch = true;
            this.tGridView1.OptionsBehavior.AutoExpandAllGroups = true;
            this.tGridView1.OptionsBehavior.AutoPopulateColumns = false;
            this.tGridView1.OptionsDetail.EnableMasterViewMode = false;
            this.tGridView1.OptionsFilter.UseNewCustomFilterDialog = true;
            this.tGridView1.OptionsNavigation.AutoFocusNewRow = true;
            this.tGridView1.OptionsNavigation.AutoMoveRowFocus = false;
            this.tGridView1.OptionsNavigation.EnterMoveNextColumn = true;
            this.tGridView1.OptionsView.ColumnAutoWidth = false;
            this.tGridView1.OptionsView.ShowDetailButtons = false;
            this.tGridView1.OptionsView.ShowGroupedColumns = true;
            this.tGridView1.OptionsView.ShowGroupPanel = false;
            // 
            // btnOK
            // 
            this.btnOK.FocusOnMouseDown = true;
            this.btnOK.FuncClient = null;
            this.btnOK.Location = new System.Drawing.Point(4, 363);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(156, 23);
            this.btnOK.StyleController = this.MainLayout;
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "确认";
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FocusOnMouseDown = true;
            this.btnCancel.FuncClient = null;
            this.btnCancel.Location = new System.Drawing.Point(291, 363);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(160, 23);
            this.btnCancel.StyleController = this.MainLayout;
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tLayoutControlItem1,
            this.tLayoutControlItem2,
            this.tLayoutControlItem3,
            this.tLayoutControlItem4,
            this.tLayoutControlItem5,
            this.tLayoutControlItem6});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(454, 389);
            this.layoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // tLayoutControlItem2
            // 
            this.tLayoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
            this.tLayoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem2.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem2.Control = this.btnOK;
            this.tLayoutControlItem2.CustomizationFormText = "tLayoutControlItem2";
            this.tLayoutControlItem2.Location = new System.Drawing.Point(0, 359);
            this.tLayoutControlItem2.Name = "tLayoutControlItem2";
            this.tLayoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.tLayoutControlItem2.SavedText = "tLayoutControlItem2";
            this.tLayoutControlItem2.Size = new System.Drawing.Size(161, 28);
            this.tLayoutControlItem2.Text = "tLayoutControlItem2";
            this.tLayoutControlItem2.TextHAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            this.tLayoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.tLayoutControlItem2.TextToControlDistance = 0;
            this.tLayoutControlItem2.TextVAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem2.TextVisible = false;
            // 
            // tLayoutControlItem1
            // 
            this.tLayoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
            this.tLayoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem1.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem1.Control = this.btnCancel;
            this.tLayoutControlItem1.CustomizationFormText = "tLayoutControlItem1";
            this.tLayoutControlItem1.Location = new System.Drawing.Point(287, 359);
            this.tLayoutControlItem1.Name = "tLayoutControlItem1";
            this.tLayoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.tLayoutControlItem1.SavedText = "tLayoutControlItem1";
            this.tLayoutControlItem1.Size = new System.Drawing.Size(165, 28);
            this.tLayoutControlItem1.Text = "tLayoutControlItem1";
            this.tLayoutControlItem1.TextHAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem1.TextLocation = DevExpress.Utils.Locations.Left;
            this.tLayoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.tLayoutControlItem1.TextToControlDistance = 0;
            this.tLayoutControlItem1.TextVAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem1.TextVisible = false;
            // 
            // tLayoutControlItem3
            // 
            this.tLayoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
            this.tLayoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem3.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem3.Control = this.MainGrid;
            this.tLayoutControlItem3.CustomizationFormText = "tLayoutControlItem3";
            this.tLayoutControlItem3.Location = new System.Drawing.Point(0, 28);
            this.tLayoutControlItem3.Name = "tLayoutControlItem3";
            this.tLayoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.tLayoutControlItem3.SavedText = "tLayoutControlItem3";
            this.tLayoutControlItem3.Size = new System.Drawing.Size(452, 331);
            this.tLayoutControlItem3.Text = "tLayoutControlItem3";
            this.tLayoutControlItem3.TextHAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            this.tLayoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.tLayoutControlItem3.TextToControlDistance = 0;
            this.tLayoutControlItem3.TextVAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem3.TextVisible = false;
            // 
            // tLayoutControlItem4
            // 
            this.tLayoutControlItem4.AppearanceItemCaption.Options.UseTextOptions = true;
            this.tLayoutControlItem4.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem4.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem4.Control = this.txtSearchText;
            this.tLayoutControlItem4.CustomizationFormText = "tLayoutControlItem4";
            this.tLayoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.tLayoutControlItem4.Name = "tLayoutControlItem4";
            this.tLayoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.tLayoutControlItem4.SavedText = " 查    找";
            this.tLayoutControlItem4.Size = new System.Drawing.Size(226, 28);
            this.tLayoutControlItem4.Text = " 查    找";
            this.tLayoutControlItem4.TextHAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
            this.tLayoutControlItem4.TextSize = new System.Drawing.Size(44, 14);
            this.tLayoutControlItem4.TextVAlignment = DevExpress.Utils.VertAlignment.Center;
            // 
            // tLayoutControlItem5
            // 
            this.tLayoutControlItem5.AppearanceItemCaption.Options.UseTextOptions = true;
            this.tLayoutControlItem5.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem5.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem5.Control = this.btnRelation;
            this.tLayoutControlItem5.CustomizationFormText = "tLayoutControlItem5";
            this.tLayoutControlItem5.Location = new System.Drawing.Point(161, 359);
            this.tLayoutControlItem5.Name = "tLayoutControlItem5";
            this.tLayoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.tLayoutControlItem5.SavedText = "tLayoutControlItem5";
            this.tLayoutControlItem5.Size = new System.Drawing.Size(126, 28);
            this.tLayoutControlItem5.Text = "tLayoutControlItem5";
            this.tLayoutControlItem5.TextHAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem5.TextLocation = DevExpress.Utils.Locations.Left;
            this.tLayoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.tLayoutControlItem5.TextToControlDistance = 0;
            this.tLayoutControlItem5.TextVAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem5.TextVisible = false;
            // 
            // tLayoutControlItem6
            // 
            this.tLayoutControlItem6.AppearanceItemCaption.Options.UseTextOptions = true;
            this.tLayoutControlItem6.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem6.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem6.Control = this.btnQry;
            this.tLayoutControlItem6.CustomizationFormText = "tLayoutControlItem6";
            this.tLayoutControlItem6.Location = new System.Drawing.Point(226, 0);
            this.tLayoutControlItem6.Name = "tLayoutControlItem6";
            this.tLayoutControlItem6.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.tLayoutControlItem6.SavedText = "tLayoutControlItem6";
            this.tLayoutControlItem6.Size = new System.Drawing.Size(226, 28);
            this.tLayoutControlItem6.Text = "tLayoutControlItem6";
            this.tLayoutControlItem6.TextHAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem6.TextLocation = DevExpress.Utils.Locations.Left;
            this.tLayoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.tLayoutControlItem6.TextToControlDistance = 0;
            this.tLayoutControlItem6.TextVAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem6.TextVisible = false;
            // 
            // MDGridSeekForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Caption = "TBaseSeekForm";
            this.ClientSize = new System.Drawing.Size(454, 389);
            this.Controls.Add(this.MainLayout);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.CurrentUnit = this.MainGrid;
            this.KeyPreview = true;
            this.Name = "TBaseSeekForm";
            this.Text = "TBaseSeekForm";
            ((System.ComponentModel.ISupportInitialize)(this.MainLayout)).EndInit();
            this.MainLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtSearchText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem6)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private MDLayoutControl MainLayout;
        private MDLayoutControlGroup layoutControlGroup1;
        private MDButton btnCancel;
        private MDLayoutControlItem tLayoutControlItem1;
        protected MDButton btnOK;
        private MDLayoutControlItem tLayoutControlItem2;
        private MDButton btnRelation;
        private MDTextBox txtSearchText;
        private MDLayoutControlItem tLayoutControlItem3;
        private MDLayoutControlItem tLayoutControlItem4;
        private MDLayoutControlItem tLayoutControlItem5;
        protected MDGridControl MainGrid;
        private MDGridView tGridView1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private MDButton btnQry;
        private MDLayoutControlItem tLayoutControlItem6;
    }
}
