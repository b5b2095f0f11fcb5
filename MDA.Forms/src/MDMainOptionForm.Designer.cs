namespace Welroren.MDA.Forms
{
    public partial class MDMainOptionForm
    {

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MainLayout = new MDLayoutControl();
            this.btnCancel = new MDButton();
            this.btnOK = new MDButton();
            this.plOptionRight = new MDPanel();
            this.MainTreeList = new MDTreeList();
            this.tLayoutControlGroup1 = new MDLayoutControlGroup();
            this.tLayoutControlItem1 = new MDLayoutControlItem();
            this.tLayoutControlItem2 = new MDLayoutControlItem();
            this.tLayoutControlItem3 = new MDLayoutControlItem();
            this.tLayoutControlItem4 = new MDLayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)this.MainLayout).BeginInit();
            this.MainLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plOptionRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem4)).BeginInit();
            this.SuspendLayout();
            // 
            // MainLayout
            // 
            this.MainLayout.Controls.Add(this.btnCancel);
            this.MainLayout.Controls.Add(this.btnOK);
            this.MainLayout.Controls.Add(this.plOptionRight);
            this.MainLayout.Controls.Add(this.MainTreeList);
            this.MainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainLayout.Location = new System.Drawing.Point(0, 0);
            this.MainLayout.Name = "MainLayout";
            this.MainLayout.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.UseParentOptions;
            this.MainLayout.OptionsView.AllowHotTrack = true;
            this.MainLayout.OptionsView.HighlightDisabledItem = true;
            this.MainLayout.OptionsView.HighlightFocusedItem = true;
            this.MainLayout.OwnerFormLocation = new System.Drawing.Point(0, 0);
            this.MainLayout.OwnerFormSize = new System.Drawing.Size(0, 0);
            this.MainLayout.Root = this.tLayoutControlGroup1;
            this.MainLayout.ShowPropertyGrid = true;
            this.MainLayout.Size = new System.Drawing.Size(713, 360);
            this.MainLayout.TabbedControlGroup = null;
            this.MainLayout.TabIndex = 0;
            this.MainLayout.Text = "mdLayoutControl1";
            // 
            // btnCancel
            // 
            this.btnCancel.FocusOnMouseDown = true;
            this.btnCancel.FuncClient = null;
            this.btnCancel.Location = new System.Drawing.Point(356, 334);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(353, 22);
            this.btnCancel.StyleController = this.MainLayout;
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.FocusOnMouseDown = true;
            this.btnOK.FuncClient = null;
            this.btnOK.Location = new System.Drawing.Point(4, 334);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(352, 22);
            this.btnOK.StyleController = this.MainLayout;
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // plOptionRight
            // 
            this.plOptionRight.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.plOptionRight.Location = new System.Drawing.Point(252, 4);
            this.plOptionRight.Margin = new System.Windows.Forms.Padding(0);
            this.plOptionRight.Name = "plOptionRight";
            this.plOptionRight.Size = new System.Drawing.Size(457, 330);
            this.plOptionRight.TabIndex = 5;
            // 
            // MainTreeList
            // 
            this.MainTreeList.AllowDrop = true;
            this.MainTreeList.Location = new System.Drawing.Point(4, 4);
            this.MainTreeList.Name = "MainTreeList";
            this.MainTreeList.OptionsBehavior.AllowExpandOnDblClick = false;
            this.MainTreeList.OptionsBehavior.AutoPopulateColumns = false;
            this.MainTreeList.OptionsBehavior.DragNodes = true;
            this.MainTreeList.OptionsBehavior.ExpandNodesOnIncrementalSearch = true;
            this.MainTreeList.OptionsView.AutoWidth = false;
            this.MainTreeList.ParentFieldName = "Parent_id";
            this.MainTreeList.Size = new System.Drawing.Size(248, 330);
            this.MainTreeList.TabIndex = 4;
            this.MainTreeList.StateImageList = null;
            this.MainTreeList.IsShowContextMenu = false;
            this.MainTreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.MainTreeList_FocusedNodeChanged);
            // 
            // tLayoutControlGroup1
            // 
            this.tLayoutControlGroup1.BackImageName = "";
            this.tLayoutControlGroup1.CustomizationFormText = "tLayoutControlGroup1";
            this.tLayoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.tLayoutControlGroup1.GroupBordersVisible = false;
            this.tLayoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tLayoutControlItem1,
            this.tLayoutControlItem2,
            this.tLayoutControlItem3,
            this.tLayoutControlItem4});
            this.tLayoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.tLayoutControlGroup1.Name = "tLayoutControlGroup1";
            this.tLayoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.tLayoutControlGroup1.Size = new System.Drawing.Size(713, 360);
            this.tLayoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tLayoutControlGroup1.Text = "tLayoutControlGroup1";
            this.tLayoutControlGroup1.TextVisible = false;
            // 
            // tLayoutControlItem1
            // 
            this.tLayoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
            this.tLayoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.tLayoutControlItem1.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.tLayoutControlItem1.Control = this.MainTreeList;
            this.tLayoutControlItem1.CustomizationFormText = "tLayoutControlItem1";
            this.tLayoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.tLayoutControlItem1.Name = "tLayoutControlItem1";
            this.tLayoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tLayoutControlItem1.SavedText = "tLayoutControlItem1";
            this.tLayoutControlItem1.Size = new System.Drawing.Size(248, 330);
            this.tLayoutControlItem1.Text = "tLayoutControlItem1";
            this.tLayoutControlItem1.TextHAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.tLayoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.tLayoutControlItem1.TextToControlDistance = 0;
            this.tLayoutControlItem1.TextVAlignment = DevExpress.Utils.VertAlignment.Top;
            this.tLayoutControlItem1.TextVisible = false;
            // 
            // tLayoutControlItem2
            // 
            this.tLayoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
            this.tLayoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.tLayoutControlItem2.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.tLayoutControlItem2.Control = this.plOptionRight;
            this.tLayoutControlItem2.CustomizationFormText = "tLayoutControlItem2";
            this.tLayoutControlItem2.Location = new System.Drawing.Point(248, 0);
            this.tLayoutControlItem2.Name = "tLayoutControlItem2";
            this.tLayoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tLayoutControlItem2.SavedText = "tLayoutControlItem2";
            this.tLayoutControlItem2.Size = new System.Drawing.Size(457, 330);
            this.tLayoutControlItem2.Text = "tLayoutControlItem2";
            this.tLayoutControlItem2.TextHAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.tLayoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.tLayoutControlItem2.TextToControlDistance = 0;
            this.tLayoutControlItem2.TextVAlignment = DevExpress.Utils.VertAlignment.Top;
            this.tLayoutControlItem2.TextVisible = false;
            // 
            // tLayoutControlItem3
            // 
            this.tLayoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
            this.tLayoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.tLayoutControlItem3.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.tLayoutControlItem3.Control = this.btnOK;
            this.tLayoutControlItem3.CustomizationFormText = "tLayoutControlItem3";
            this.tLayoutControlItem3.Location = new System.Drawing.Point(0, 330);
            this.tLayoutControlItem3.Name = "tLayoutControlItem3";
            this.tLayoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tLayoutControlItem3.SavedText = "tLayoutControlItem3";
            this.tLayoutControlItem3.Size = new System.Drawing.Size(352, 22);
            this.tLayoutControlItem3.Text = "tLayoutControlItem3";
            this.tLayoutControlItem3.TextHAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.tLayoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.tLayoutControlItem3.TextToControlDistance = 0;
            this.tLayoutControlItem3.TextVAlignment = DevExpress.Utils.VertAlignment.Top;
            this.tLayoutControlItem3.TextVisible = false;
            // 
            // tLayoutControlItem4
            // 
            this.tLayoutControlItem4.AppearanceItemCaption.Options.UseTextOptions = true;
            this.tLayoutControlItem4.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.tLayoutControlItem4.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.tLayoutControlItem4.Control = this.btnCancel;
            this.tLayoutControlItem4.CustomizationFormText = "tLayoutControlItem4";
            this.tLayoutControlItem4.Location = new System.Drawing.Point(352, 330);
            this.tLayoutControlItem4.Name = "tLayoutControlItem4";
            this.tLayoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tLayoutControlItem4.SavedText = "tLayoutControlItem4";
            this.tLayoutControlItem4.Size = new System.Drawing.Size(353, 22);
            this.tLayoutControlItem4.Text = "tLayoutControlItem4";
            this.tLayoutControlItem4.TextHAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.tLayoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.tLayoutControlItem4.TextToControlDistance = 0;
            this.tLayoutControlItem4.TextVAlignment = DevExpress.Utils.VertAlignment.Top;
            this.tLayoutControlItem4.TextVisible = false;
            // 
            // MDMainOptionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Caption = "MBaseOptionForm";
            this.ClientSize = new System.Drawing.Size(713, 360);
            this.Controls.Add(this.MainLayout);
            this.KeyPreview = true;
            this.Name = "MBaseOptionForm";
            this.Text = "MBaseOptionForm";
            ((System.ComponentModel.ISupportInitialize)this.MainLayout).EndInit();
            this.MainLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plOptionRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlItem4)).EndInit();
            this.ResumeLayout(false);

        }

        #region interface 属性
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region init 初始化

        private MDLayoutControl MainLayout;

        private MDLayoutControlGroup tLayoutControlGroup1;
        private MDButton btnCancel;
        private MDButton btnOK;
        private MDPanel plOptionRight;
        private MDTreeList MainTreeList;
        private MDLayoutControlItem tLayoutControlItem1;
        private MDLayoutControlItem tLayoutControlItem2;
        private MDLayoutControlItem tLayoutControlItem3;
        private MDLayoutControlItem tLayoutControlItem4;


        #endregion
    }
}
