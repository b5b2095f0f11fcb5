namespace Welroren.MDA.Forms
{
    partial class MDTreeSeekForm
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
            this.mainLayout = new Welroren.MDA.Forms.MDLayoutControl();
            this.btnCancel = new Welroren.MDA.Forms.MDButton();
            this.BtnRelation = new Welroren.MDA.Forms.MDButton();
            this.txtSearchText = new Welroren.MDA.Forms.MDTextBox();
            this.btnOK = new Welroren.MDA.Forms.MDButton();
            this.QryTree = new Welroren.MDA.Forms.MDTreeList();
            this.layoutControlGroup1 = new Welroren.MDA.Forms.MDLayoutControlGroup();
            this.tLayoutControlItem1 = new Welroren.MDA.Forms.MDLayoutControlItem();
            this.tLayoutControlItem2 = new Welroren.MDA.Forms.MDLayoutControlItem();
            this.tLayoutControlItem4 = new Welroren.MDA.Forms.MDLayoutControlItem();
            this.tLayoutControlItem5 = new Welroren.MDA.Forms.MDLayoutControlItem();
            this.tLayoutControlItem6 = new Welroren.MDA.Forms.MDLayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayout)).BeginInit();
            this.mainLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.QryTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearchText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem6)).BeginInit();
            this.SuspendLayout();
            // 
            // mainLayout
            // 
            this.mainLayout.Appearance.DisabledLayoutGroupCaption.ForeColor = System.Drawing.SystemColors.GrayText;
            this.mainLayout.Appearance.DisabledLayoutGroupCaption.Options.UseForeColor = true;
            this.mainLayout.Appearance.DisabledLayoutItem.ForeColor = System.Drawing.SystemColors.GrayText;
            this.mainLayout.Appearance.DisabledLayoutItem.Options.UseForeColor = true;
            this.mainLayout.Controls.Add(this.btnCancel);
            this.mainLayout.Controls.Add(this.BtnRelation);
            this.mainLayout.Controls.Add(this.txtSearchText);
            this.mainLayout.Controls.Add(this.btnOK);
            this.mainLayout.Controls.Add(this.QryTree);
            this.mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayout.Location = new System.Drawing.Point(0, 0);
            this.mainLayout.Name = "mainLayout";
            this.mainLayout.OptionsCustomizationForm.ShowPropertyGrid = false;
            this.mainLayout.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInGroups;
            this.mainLayout.OptionsView.AllowHotTrack = true;
            this.mainLayout.OptionsView.HighlightDisabledItem = true;
            this.mainLayout.OptionsView.HighlightFocusedItem = true;
            this.mainLayout.Root = this.layoutControlGroup1;
            this.mainLayout.Size = new System.Drawing.Size(478, 375);
            this.mainLayout.TabbedControlGroup = null;
            this.mainLayout.TabIndex = 0;
            this.mainLayout.Text = "mdLayoutControl1";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FocusOnMouseDown = true;
            this.btnCancel.FuncClient = null;
            this.btnCancel.Location = new System.Drawing.Point(360, 349);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(115, 23);
            this.btnCancel.StyleController = this.mainLayout;
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // BtnRelation
            // 
            this.BtnRelation.FocusOnMouseDown = true;
            this.BtnRelation.FuncClient = null;
            this.BtnRelation.Location = new System.Drawing.Point(205, 349);
            this.BtnRelation.Name = "BtnRelation";
            this.BtnRelation.Size = new System.Drawing.Size(150, 23);
            this.BtnRelation.StyleController = this.mainLayout;
            this.BtnRelation.TabIndex = 8;
            this.BtnRelation.Text = "编辑";
            this.BtnRelation.Click += new System.EventHandler(this.BtnRelation_Click);
            // 
            // SearchText
            // 
            this.txtSearchText.EnterMoveNextControl = true;
            this.txtSearchText.Location = new System.Drawing.Point(53, 4);
            this.txtSearchText.Name = "SearchText";
            this.txtSearchText.PaintIconStyle = Welroren.MDA.Forms.EPaintIconStyle.Text;
            this.txtSearchText.Properties.IconList = null;
            this.txtSearchText.Properties.PaintIconStyle = Welroren.MDA.Forms.EPaintIconStyle.Text;
            this.txtSearchText.ReadOnly = false;
            this.txtSearchText.Size = new System.Drawing.Size(172, 21);
            this.txtSearchText.StyleController = this.mainLayout;
            this.txtSearchText.TabIndex = 7;
            // 
            // btnOK
            // 
            this.btnOK.FocusOnMouseDown = true;
            this.btnOK.FuncClient = null;
            this.btnOK.Location = new System.Drawing.Point(4, 349);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(196, 23);
            this.btnOK.StyleController = this.mainLayout;
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "确认";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // QryTree
            // 
            this.QryTree.AllowDrop = true;
            this.QryTree.Location = new System.Drawing.Point(4, 4);
            this.QryTree.Name = "QryTree";
            this.QryTree.OptionsBehavior.AllowExpandOnDblClick = false;
            this.QryTree.OptionsBehavior.Editable = true;
            this.QryTree.OptionsBehavior.AutoPopulateColumns = false;
            this.QryTree.OptionsBehavior.DragNodes = false;
            this.QryTree.OptionsBehavior.ExpandNodesOnIncrementalSearch = true;
            this.QryTree.OptionsView.AutoWidth = false;
            this.QryTree.ParentFieldName = "Parent_id";
            this.QryTree.Size = new System.Drawing.Size(471, 340);
            this.QryTree.TabIndex = 4;
            this.QryTree.DoubleClick += new System.EventHandler(this.QryTree_DoubleClick);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tLayoutControlItem1,
            this.tLayoutControlItem2,
            this.tLayoutControlItem4,
            this.tLayoutControlItem5,
            this.tLayoutControlItem6});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(478, 375);
            this.layoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // tLayoutControlItem1
            // 
            this.tLayoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
            this.tLayoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem1.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem1.Control = this.QryTree;
            this.tLayoutControlItem1.CustomizationFormText = "tLayoutControlItem1";
            this.tLayoutControlItem1.Location = new System.Drawing.Point(0, 28);
            this.tLayoutControlItem1.Name = "tLayoutControlItem1";
            this.tLayoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.tLayoutControlItem1.SavedText = "tLayoutControlItem1";
            this.tLayoutControlItem1.Size = new System.Drawing.Size(476, 317);
            this.tLayoutControlItem1.Text = "tLayoutControlItem1";
            this.tLayoutControlItem1.TextHAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem1.TextLocation = DevExpress.Utils.Locations.Left;
            this.tLayoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.tLayoutControlItem1.TextToControlDistance = 0;
            this.tLayoutControlItem1.TextVAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem1.TextVisible = false;
            // 
            // tLayoutControlItem2
            // 
            this.tLayoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
            this.tLayoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem2.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem2.Control = this.txtSearchText;
            this.tLayoutControlItem2.CustomizationFormText = "tLayoutControlItem2";
            this.tLayoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.tLayoutControlItem2.Name = "tLayoutControlItem2";
            this.tLayoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.tLayoutControlItem2.SavedText = " 查    找";
            this.tLayoutControlItem2.Size = new System.Drawing.Size(476, 28);
            this.tLayoutControlItem2.Text = " 查    找";
            this.tLayoutControlItem2.TextVisible = true;
            this.tLayoutControlItem2.TextHAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            this.tLayoutControlItem2.TextSize = new System.Drawing.Size(44, 14);
            this.tLayoutControlItem2.TextVAlignment = DevExpress.Utils.VertAlignment.Center;
            // 
            // tLayoutControlItem4
            // 
            this.tLayoutControlItem4.AppearanceItemCaption.Options.UseTextOptions = true;
            this.tLayoutControlItem4.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem4.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem4.Control = this.btnOK;
            this.tLayoutControlItem4.CustomizationFormText = "tLayoutControlItem4";
            this.tLayoutControlItem4.Location = new System.Drawing.Point(0, 345);
            this.tLayoutControlItem4.Name = "tLayoutControlItem4";
            this.tLayoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.tLayoutControlItem4.SavedText = "tLayoutControlItem4";
            this.tLayoutControlItem4.Size = new System.Drawing.Size(201, 28);
            this.tLayoutControlItem4.Text = "tLayoutControlItem4";
            this.tLayoutControlItem4.TextHAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
            this.tLayoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.tLayoutControlItem4.TextToControlDistance = 0;
            this.tLayoutControlItem4.TextVAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem4.TextVisible = false;
            // 
            // tLayoutControlItem5
            // 
            this.tLayoutControlItem5.AppearanceItemCaption.Options.UseTextOptions = true;
            this.tLayoutControlItem5.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem5.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem5.Control = this.BtnRelation;
            this.tLayoutControlItem5.CustomizationFormText = "tLayoutControlItem5";
            this.tLayoutControlItem5.Location = new System.Drawing.Point(201, 345);
            this.tLayoutControlItem5.Name = "tLayoutControlItem5";
            this.tLayoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.tLayoutControlItem5.SavedText = "tLayoutControlItem5";
            this.tLayoutControlItem5.Size = new System.Drawing.Size(155, 28);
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
            this.tLayoutControlItem6.Control = this.btnCancel;
            this.tLayoutControlItem6.CustomizationFormText = "tLayoutControlItem6";
            this.tLayoutControlItem6.Location = new System.Drawing.Point(356, 345);
            this.tLayoutControlItem6.Name = "tLayoutControlItem6";
            this.tLayoutControlItem6.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.tLayoutControlItem6.SavedText = "tLayoutControlItem6";
            this.tLayoutControlItem6.Size = new System.Drawing.Size(120, 28);
            this.tLayoutControlItem6.Text = "tLayoutControlItem6";
            this.tLayoutControlItem6.TextHAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.tLayoutControlItem6.TextLocation = DevExpress.Utils.Locations.Left;
            this.tLayoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.tLayoutControlItem6.TextToControlDistance = 0;
            this.tLayoutControlItem6.TextVAlignment = DevExpress.Utils.VertAlignment.Center;
            this.tLayoutControlItem6.TextVisible = false;
            // 
            // MDTreeSeekForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Caption = "TreeSeekForm";
            this.ClientSize = new System.Drawing.Size(478, 375);
            this.Controls.Add(this.mainLayout);
            this.KeyPreview = true;
            this.Name = "TreeSeekForm";
            this.Text = "TreeSeekForm";
            ((System.ComponentModel.ISupportInitialize)(this.mainLayout)).EndInit();
            this.mainLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.QryTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearchText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem6)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Welroren.MDA.Forms.MDLayoutControl mainLayout;
        private Welroren.MDA.Forms.MDLayoutControlGroup layoutControlGroup1;
        private Welroren.MDA.Forms.MDTreeList QryTree;
        private Welroren.MDA.Forms.MDLayoutControlItem tLayoutControlItem1;
        private Welroren.MDA.Forms.MDLayoutControlItem tLayoutControlItem2;
        private MDTextBox txtSearchText;
        private MDButton btnOK;
        private Welroren.MDA.Forms.MDLayoutControlItem tLayoutControlItem4;
        private MDButton BtnRelation;
        private Welroren.MDA.Forms.MDLayoutControlItem tLayoutControlItem5;
        private MDButton btnCancel;
        private Welroren.MDA.Forms.MDLayoutControlItem tLayoutControlItem6;

    }
}
