using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;
using DevExpress.Utils;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraTab;

namespace Welroren.MDA.Forms
{
    partial class MenuSetting
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public XtraTabControl _TMenuPageControl { get { return this.tMenuPageControl; } }
        public XtraTabPage _NewRowPositionPage { get { return this.NewRowPositionPage; } }
        public bool NewRowOnTop { get { return this.radNewRowTop.Checked; } }
        public bool NewRowOnBottom { get { return this.radNewRowBottom.Checked; } }
        public bool NewRowOnNone { get { return this.radNewRowNone.Checked; } }
        public XtraTabPage _ChangeViewPage { get { return this.ChangeViewPage; } }
        public bool IsTbandedGridView { get { return this.radTBandedGridView.Checked; } }

        public bool IsTGridView { get { return this.radTGridView.Checked; } }
        public XtraTabPage _SelectModePage { get { return this.SelectModePage; } }
        public bool MultiSelect { get { return this.mdChkCanMulti.Checked; } }
        public bool UnCeasingMultiSelect { get { return this.mdChkCanUMutil.Checked; } }
        public bool RowSelect { get { return this.radRowSelect.Checked; } }
        public bool CellSelect { get { return this.radCellSelect.Checked; } }
        public MenuSetting()
        {
            InitializeComponent(); 
        }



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
            this.tMenuPageControl = new DevExpress.XtraTab.XtraTabControl();
            this.NewRowPositionPage = new DevExpress.XtraTab.XtraTabPage();
            this.radNewRowNone = new System.Windows.Forms.RadioButton();
            this.radNewRowBottom = new System.Windows.Forms.RadioButton();
            this.radNewRowTop = new System.Windows.Forms.RadioButton();
            this.ChangeViewPage = new DevExpress.XtraTab.XtraTabPage();
            this.radTGridView = new System.Windows.Forms.RadioButton();
            this.radTBandedGridView = new System.Windows.Forms.RadioButton();
            this.SelectModePage = new DevExpress.XtraTab.XtraTabPage();
            this.radCellSelect = new System.Windows.Forms.RadioButton();
            this.radRowSelect = new System.Windows.Forms.RadioButton();
            this.mdChkCanUMutil = new Welroren.MDA.Forms.MDCheckBox();
            this.mdChkCanMulti = new Welroren.MDA.Forms.MDCheckBox();
            this.tbtnOK = new Welroren.MDA.Forms.MDButton();
            this.tbtnCancel = new Welroren.MDA.Forms.MDButton();
            ((System.ComponentModel.ISupportInitialize)(this.tMenuPageControl)).BeginInit();
            this.tMenuPageControl.SuspendLayout();
            this.NewRowPositionPage.SuspendLayout();
            this.ChangeViewPage.SuspendLayout();
            this.SelectModePage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mdChkCanUMutil.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdChkCanMulti.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tMenuPageControl
            // 
            this.tMenuPageControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tMenuPageControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.tMenuPageControl.Location = new System.Drawing.Point(0, 0);
            this.tMenuPageControl.Margin = new System.Windows.Forms.Padding(0);
            this.tMenuPageControl.Name = "tMenuPageControl";
            this.tMenuPageControl.SelectedTabPage = this.NewRowPositionPage;
            this.tMenuPageControl.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
            this.tMenuPageControl.Size = new System.Drawing.Size(332, 277);
            this.tMenuPageControl.TabIndex = 0;
            this.tMenuPageControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.NewRowPositionPage,
            this.ChangeViewPage,
            this.SelectModePage});
            // 
            // NewRowPositionPage
            // 
            this.NewRowPositionPage.Controls.Add(this.radNewRowNone);
            this.NewRowPositionPage.Controls.Add(this.radNewRowBottom);
            this.NewRowPositionPage.Controls.Add(this.radNewRowTop);
            this.NewRowPositionPage.Margin = new System.Windows.Forms.Padding(0);
            this.NewRowPositionPage.Name = "NewRowPositionPage";
            this.NewRowPositionPage.Size = new System.Drawing.Size(323, 245);
            this.NewRowPositionPage.Text = "NewRowPositon";
            // 
            // radNewRowNone
            // 
            this.radNewRowNone.AutoSize = true;
            this.radNewRowNone.Checked = true;
            this.radNewRowNone.Location = new System.Drawing.Point(55, 131);
            this.radNewRowNone.Name = "radNewRowNone";
            this.radNewRowNone.Size = new System.Drawing.Size(54, 18);
            this.radNewRowNone.TabIndex = 2;
            this.radNewRowNone.TabStop = true;
            this.radNewRowNone.Text = "None";
            this.radNewRowNone.UseVisualStyleBackColor = true;
            // 
            // radNewRowBottom
            // 
            this.radNewRowBottom.AutoSize = true;
            this.radNewRowBottom.Location = new System.Drawing.Point(55, 74);
            this.radNewRowBottom.Name = "radNewRowBottom";
            this.radNewRowBottom.Size = new System.Drawing.Size(66, 18);
            this.radNewRowBottom.TabIndex = 1;
            this.radNewRowBottom.TabStop = true;
            this.radNewRowBottom.Text = "Bottom";
            this.radNewRowBottom.UseVisualStyleBackColor = true;
            // 
            // radNewRowTop
            // 
            this.radNewRowTop.AutoSize = true;
            this.radNewRowTop.Location = new System.Drawing.Point(55, 28);
            this.radNewRowTop.Name = "radNewRowTop";
            this.radNewRowTop.Size = new System.Drawing.Size(47, 18);
            this.radNewRowTop.TabIndex = 0;
            this.radNewRowTop.TabStop = true;
            this.radNewRowTop.Text = "Top";
            this.radNewRowTop.UseVisualStyleBackColor = true;
            // 
            // ChangeViewPage
            // 
            this.ChangeViewPage.Controls.Add(this.radTGridView);
            this.ChangeViewPage.Controls.Add(this.radTBandedGridView);
            this.ChangeViewPage.Margin = new System.Windows.Forms.Padding(0);
            this.ChangeViewPage.Name = "ChangeViewPage";
            this.ChangeViewPage.Size = new System.Drawing.Size(323, 245);
            this.ChangeViewPage.Text = "ChangeView";
            // 
            // radTGridView
            // 
            this.radTGridView.AutoSize = true;
            this.radTGridView.Location = new System.Drawing.Point(43, 99);
            this.radTGridView.Name = "radTGridView";
            this.radTGridView.Size = new System.Drawing.Size(81, 18);
            this.radTGridView.TabIndex = 1;
            this.radTGridView.TabStop = true;
            this.radTGridView.Text = "MDGridView";
            this.radTGridView.UseVisualStyleBackColor = true;
            // 
            // radTBandedGridView
            // 
            this.radTBandedGridView.AutoSize = true;
            this.radTBandedGridView.Checked = true;
            this.radTBandedGridView.Location = new System.Drawing.Point(43, 37);
            this.radTBandedGridView.Name = "radTBandedGridView";
            this.radTBandedGridView.Size = new System.Drawing.Size(122, 18);
            this.radTBandedGridView.TabIndex = 0;
            this.radTBandedGridView.TabStop = true;
            this.radTBandedGridView.Text = "MDBandedGridView";
            this.radTBandedGridView.UseVisualStyleBackColor = true;
            // 
            // SelectModePage
            // 
            this.SelectModePage.Controls.Add(this.radCellSelect);
            this.SelectModePage.Controls.Add(this.radRowSelect);
            this.SelectModePage.Controls.Add(this.mdChkCanUMutil);
            this.SelectModePage.Controls.Add(this.mdChkCanMulti);
            this.SelectModePage.Margin = new System.Windows.Forms.Padding(0);
            this.SelectModePage.Name = "SelectModePage";
            this.SelectModePage.Size = new System.Drawing.Size(323, 245);
            this.SelectModePage.Text = "SelectMode";
            // 
            // radCellSelect
            // 
            this.radCellSelect.AutoSize = true;
            this.radCellSelect.Location = new System.Drawing.Point(170, 89);
            this.radCellSelect.Name = "radCellSelect";
            this.radCellSelect.Size = new System.Drawing.Size(77, 18);
            this.radCellSelect.TabIndex = 3;
            this.radCellSelect.Text = "CellSelect";
            this.radCellSelect.UseVisualStyleBackColor = true;
            // 
            // radRowSelect
            // 
            this.radRowSelect.AutoSize = true;
            this.radRowSelect.Checked = true;
            this.radRowSelect.Location = new System.Drawing.Point(55, 88);
            this.radRowSelect.Name = "radRowSelect";
            this.radRowSelect.Size = new System.Drawing.Size(83, 18);
            this.radRowSelect.TabIndex = 2;
            this.radRowSelect.TabStop = true;
            this.radRowSelect.Text = "RowSelect";
            this.radRowSelect.UseVisualStyleBackColor = true;
            // 
            // mdChkCanUMutil
            // 
            this.mdChkCanUMutil.Location = new System.Drawing.Point(57, 166);
            this.mdChkCanUMutil.Margin = new System.Windows.Forms.Padding(0);
            this.mdChkCanUMutil.Name = "mdChkCanUMutil";
            this.mdChkCanUMutil.Properties.Caption = "UnceasingSelect";
            this.mdChkCanUMutil.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.mdChkCanUMutil.Properties.ReadOnly = false;
            this.mdChkCanUMutil.Size = new System.Drawing.Size(125, 19);
            this.mdChkCanUMutil.TabIndex = 1;
            // 
            // mdChkCanMulti
            // 
            this.mdChkCanMulti.CheckItemValue = null;
            this.mdChkCanMulti.Location = new System.Drawing.Point(55, 32);
            this.mdChkCanMulti.Margin = new System.Windows.Forms.Padding(0);
            this.mdChkCanMulti.Name = "mdChkCanMulti";
            this.mdChkCanMulti.Properties.Caption = "MultiSelect";
            this.mdChkCanMulti.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.mdChkCanMulti.Properties.ReadOnly = false;
            this.mdChkCanMulti.Size = new System.Drawing.Size(127, 19);
            this.mdChkCanMulti.TabIndex = 0;
            // 
            // tbtnOK
            // 
            this.tbtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.tbtnOK.FocusOnMouseDown = true;
            this.tbtnOK.Location = new System.Drawing.Point(58, 280);
            this.tbtnOK.Name = "tbtnOK";
            this.tbtnOK.Size = new System.Drawing.Size(75, 23);
            this.tbtnOK.TabIndex = 1;
            this.tbtnOK.Text = "OK";
            // 
            // tbtnCancel
            // 
            this.tbtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.tbtnCancel.FocusOnMouseDown = true;
            this.tbtnCancel.Location = new System.Drawing.Point(195, 280);
            this.tbtnCancel.Name = "tbtnCancel";
            this.tbtnCancel.Size = new System.Drawing.Size(75, 23);
            this.tbtnCancel.TabIndex = 2;
            this.tbtnCancel.Text = "Cancel";
            // 
            // MenuSetting
            // 
            this.AcceptButton = this.tbtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.tbtnCancel;
            this.ClientSize = new System.Drawing.Size(332, 308);
            this.Controls.Add(this.tbtnCancel);
            this.Controls.Add(this.tbtnOK);
            this.Controls.Add(this.tMenuPageControl);
            this.Name = "MenuSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MenuSetting";
            ((System.ComponentModel.ISupportInitialize)(this.tMenuPageControl)).EndInit();
            this.tMenuPageControl.ResumeLayout(false);
            this.NewRowPositionPage.ResumeLayout(false);
            this.NewRowPositionPage.PerformLayout();
            this.ChangeViewPage.ResumeLayout(false);
            this.ChangeViewPage.PerformLayout();
            this.SelectModePage.ResumeLayout(false);
            this.SelectModePage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mdChkCanUMutil.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdChkCanMulti.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        private DevExpress.XtraTab.XtraTabControl tMenuPageControl;
        private DevExpress.XtraTab.XtraTabPage NewRowPositionPage;
        private DevExpress.XtraTab.XtraTabPage ChangeViewPage;
        private MDButton tbtnOK;
        private MDButton tbtnCancel;

        private System.Windows.Forms.RadioButton radNewRowNone;
        private System.Windows.Forms.RadioButton radNewRowBottom;
        private System.Windows.Forms.RadioButton radNewRowTop;
        private DevExpress.XtraTab.XtraTabPage SelectModePage;
        private MDCheckBox mdChkCanUMutil;
        private MDCheckBox mdChkCanMulti;
        private System.Windows.Forms.RadioButton radCellSelect;
        private System.Windows.Forms.RadioButton radRowSelect;
        private System.Windows.Forms.RadioButton radTBandedGridView;
        private System.Windows.Forms.RadioButton radTGridView;
    }
}
