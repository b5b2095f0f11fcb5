namespace Welroren.MDA.Forms
{
    partial class MDCommForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MainLayout = new Welroren.MDA.Forms.MDLayoutControl();
            this.tLayoutControlGroup1 = new Welroren.MDA.Forms.MDLayoutControlGroup();
            ((System.ComponentModel.ISupportInitialize)(this.MainLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlGroup1)).BeginInit();
            this.SuspendLayout();
            // 
            // MainLayout
            // 
            this.MainLayout.Appearance.DisabledLayoutGroupCaption.ForeColor = System.Drawing.SystemColors.GrayText;
            this.MainLayout.Appearance.DisabledLayoutGroupCaption.Options.UseForeColor = true;
            this.MainLayout.Appearance.DisabledLayoutItem.ForeColor = System.Drawing.SystemColors.GrayText;
            this.MainLayout.Appearance.DisabledLayoutItem.Options.UseForeColor = true;
            this.MainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainLayout.Location = new System.Drawing.Point(0, 0);
            this.MainLayout.Name = "MainLayout";
            this.MainLayout.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInGroups;
            this.MainLayout.OptionsView.AllowHotTrack = true;
            this.MainLayout.OptionsView.HighlightDisabledItem = true;
            this.MainLayout.OptionsView.HighlightFocusedItem = true;
            this.MainLayout.OwnerFormLocation = new System.Drawing.Point(0, 0);
            this.MainLayout.OwnerFormSize = new System.Drawing.Size(0, 0);
            this.MainLayout.Root = this.tLayoutControlGroup1;
            this.MainLayout.ShowPropertyGrid = true;
            this.MainLayout.Size = new System.Drawing.Size(415, 349);
            this.MainLayout.TabbedControlGroup = null;
            this.MainLayout.TabIndex = 0;
            this.MainLayout.Text = "mdLayoutControl1";
            // 
            // tLayoutControlGroup1
            // 
            this.tLayoutControlGroup1.BackImageName = "";
            this.tLayoutControlGroup1.CustomizationFormText = "tLayoutControlGroup1";
            this.tLayoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.tLayoutControlGroup1.Name = "tLayoutControlGroup1";
            this.tLayoutControlGroup1.Size = new System.Drawing.Size(415, 349);
            this.tLayoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tLayoutControlGroup1.Text = "tLayoutControlGroup1";
            this.tLayoutControlGroup1.TextVisible = false;
            // 
            // MDCommForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Caption = "TMDCommForm";
            this.ClientSize = new System.Drawing.Size(415, 349);
            this.Controls.Add(this.MainLayout);
            this.Name = "TMDCommForm";
            this.Text = "TMDCommForm";
            ((System.ComponentModel.ISupportInitialize)(this.MainLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlGroup1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private MDLayoutControl MainLayout;
        private MDLayoutControlGroup tLayoutControlGroup1;
    }
}
