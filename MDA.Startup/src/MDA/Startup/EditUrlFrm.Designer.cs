namespace MDA.Startup
{
    partial class EditUrlFrm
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

        private void InitializeComponent()
        {
            this.lblServerName = new System.Windows.Forms.Label();
            this.txtServerName = new System.Windows.Forms.TextBox();
            this.lblHostAddress = new System.Windows.Forms.Label();
            this.txtHostAddress = new System.Windows.Forms.TextBox();
            this.lblSectionName = new System.Windows.Forms.Label();
            this.txtSectionName = new System.Windows.Forms.TextBox();
            this.lblProtocol = new System.Windows.Forms.Label();
            this.cbProtocol = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblServerName
            // 
            this.lblServerName.Location = new System.Drawing.Point(12, 15);
            this.lblServerName.Name = "lblServerName";
            this.lblServerName.Size = new System.Drawing.Size(70, 20);
            this.lblServerName.Text = "显示名称";
            // 
            // txtServerName
            // 
            this.txtServerName.Location = new System.Drawing.Point(88, 12);
            this.txtServerName.Name = "txtServerName";
            this.txtServerName.Size = new System.Drawing.Size(250, 21);
            this.txtServerName.TabIndex = 0;
            // 
            // lblHostAddress
            // 
            this.lblHostAddress.Location = new System.Drawing.Point(12, 45);
            this.lblHostAddress.Name = "lblHostAddress";
            this.lblHostAddress.Size = new System.Drawing.Size(70, 20);
            this.lblHostAddress.Text = "服务地址";
            // 
            // txtHostAddress
            // 
            this.txtHostAddress.Location = new System.Drawing.Point(88, 42);
            this.txtHostAddress.Name = "txtHostAddress";
            this.txtHostAddress.Size = new System.Drawing.Size(250, 21);
            this.txtHostAddress.TabIndex = 1;
            // 
            // lblSectionName
            // 
            this.lblSectionName.Location = new System.Drawing.Point(12, 75);
            this.lblSectionName.Name = "lblSectionName";
            this.lblSectionName.Size = new System.Drawing.Size(70, 20);
            this.lblSectionName.Text = "账套名称";
            // 
            // txtSectionName
            // 
            this.txtSectionName.Location = new System.Drawing.Point(88, 72);
            this.txtSectionName.Name = "txtSectionName";
            this.txtSectionName.Size = new System.Drawing.Size(250, 21);
            this.txtSectionName.TabIndex = 2;
            // 
            // lblProtocol
            // 
            this.lblProtocol.Location = new System.Drawing.Point(12, 105);
            this.lblProtocol.Name = "lblProtocol";
            this.lblProtocol.Size = new System.Drawing.Size(70, 20);
            this.lblProtocol.Text = "协议类型";
            // 
            // cbProtocol
            // 
            this.cbProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProtocol.Location = new System.Drawing.Point(88, 102);
            this.cbProtocol.Name = "cbProtocol";
            this.cbProtocol.Size = new System.Drawing.Size(250, 21);
            this.cbProtocol.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(182, 138);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(263, 138);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            // 
            // EditUrlFrm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(352, 176);
            this.Controls.Add(this.lblServerName);
            this.Controls.Add(this.txtServerName);
            this.Controls.Add(this.lblHostAddress);
            this.Controls.Add(this.txtHostAddress);
            this.Controls.Add(this.lblSectionName);
            this.Controls.Add(this.txtSectionName);
            this.Controls.Add(this.lblProtocol);
            this.Controls.Add(this.cbProtocol);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("SimSun", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditUrlFrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.EditUrlFrm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblServerName;
        private System.Windows.Forms.TextBox txtServerName;
        private System.Windows.Forms.Label lblHostAddress;
        private System.Windows.Forms.TextBox txtHostAddress;
        private System.Windows.Forms.Label lblSectionName;
        private System.Windows.Forms.TextBox txtSectionName;
        private System.Windows.Forms.Label lblProtocol;
        private System.Windows.Forms.ComboBox cbProtocol;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
