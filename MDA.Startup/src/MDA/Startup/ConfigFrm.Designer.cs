namespace MDA.Startup
{
    partial class ConfigFrm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigFrm));
            this.dgvURL = new System.Windows.Forms.DataGridView();
            this.ServerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsLast = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ServiceUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HostAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SectionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.protocolType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbtn_Add = new System.Windows.Forms.ToolStripButton();
            this.tsbtn_Edit = new System.Windows.Forms.ToolStripButton();
            this.tsbtn_Delete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtn_Exit = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgvURL)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvURL
            // 
            this.dgvURL.AllowUserToAddRows = false;
            this.dgvURL.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvURL.BackgroundColor = System.Drawing.Color.White;
            this.dgvURL.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvURL.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ServerName,
            this.IsLast,
            this.ServiceUrl,
            this.HostAddress,
            this.SectionName,
            this.protocolType,
            this.ID,
            this.Port});
            this.dgvURL.Location = new System.Drawing.Point(0, 35);
            this.dgvURL.Name = "dgvURL";
            this.dgvURL.ReadOnly = true;
            this.dgvURL.RowHeadersVisible = false;
            this.dgvURL.RowTemplate.Height = 23;
            this.dgvURL.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvURL.Size = new System.Drawing.Size(432, 247);
            this.dgvURL.TabIndex = 44;
            this.dgvURL.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvURL_CellDoubleClick);
            // 
            // ServerName
            // 
            this.ServerName.DataPropertyName = "ServerName";
            this.ServerName.HeaderText = "显示名称";
            this.ServerName.Name = "ServerName";
            this.ServerName.ReadOnly = true;
            this.ServerName.Width = 78;
            // 
            // IsLast
            // 
            this.IsLast.DataPropertyName = "IsLast";
            this.IsLast.HeaderText = "默认使用";
            this.IsLast.Name = "IsLast";
            this.IsLast.ReadOnly = true;
            this.IsLast.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IsLast.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.IsLast.Visible = false;
            this.IsLast.Width = 60;
            // 
            // ServiceUrl
            // 
            this.ServiceUrl.DataPropertyName = "ServiceURL";
            this.ServiceUrl.HeaderText = "链接地址";
            this.ServiceUrl.Name = "ServiceUrl";
            this.ServiceUrl.ReadOnly = true;
            this.ServiceUrl.Visible = false;
            this.ServiceUrl.Width = 250;
            // 
            // HostAddress
            // 
            this.HostAddress.DataPropertyName = "HostAddress";
            this.HostAddress.HeaderText = "服务地址";
            this.HostAddress.Name = "HostAddress";
            this.HostAddress.ReadOnly = true;
            this.HostAddress.Width = 250;
            // 
            // SectionName
            // 
            this.SectionName.DataPropertyName = "SectionName";
            this.SectionName.HeaderText = "账套名称";
            this.SectionName.Name = "SectionName";
            this.SectionName.ReadOnly = true;
            // 
            // protocolType
            // 
            this.protocolType.DataPropertyName = "protocolType";
            this.protocolType.HeaderText = "协议类型";
            this.protocolType.Name = "protocolType";
            this.protocolType.ReadOnly = true;
            this.protocolType.Visible = false;
            this.protocolType.Width = 155;
            // 
            // ID
            // 
            this.ID.DataPropertyName = "ID";
            this.ID.HeaderText = "编号";
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            this.ID.Visible = false;
            // 
            // Port
            // 
            this.Port.DataPropertyName = "Port";
            this.Port.HeaderText = "Port";
            this.Port.Name = "Port";
            this.Port.ReadOnly = true;
            this.Port.Visible = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtn_Add,
            this.tsbtn_Edit,
            this.tsbtn_Delete,
            this.toolStripSeparator1,
            this.tsbtn_Exit});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(432, 35);
            this.toolStrip1.TabIndex = 49;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbtn_Add
            // 
            this.tsbtn_Add.Image = ((System.Drawing.Image)(resources.GetObject("tsbtn_Add.Image")));
            this.tsbtn_Add.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtn_Add.Name = "tsbtn_Add";
            this.tsbtn_Add.Size = new System.Drawing.Size(33, 32);
            this.tsbtn_Add.Text = "新增";
            this.tsbtn_Add.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbtn_Add.Click += new System.EventHandler(this.tsbtn_Add_Click);
            // 
            // tsbtn_Edit
            // 
            this.tsbtn_Edit.Image = ((System.Drawing.Image)(resources.GetObject("tsbtn_Edit.Image")));
            this.tsbtn_Edit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtn_Edit.Name = "tsbtn_Edit";
            this.tsbtn_Edit.Size = new System.Drawing.Size(33, 32);
            this.tsbtn_Edit.Text = "修改";
            this.tsbtn_Edit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbtn_Edit.Click += new System.EventHandler(this.tsbtn_Edit_Click);
            // 
            // tsbtn_Delete
            // 
            this.tsbtn_Delete.Image = ((System.Drawing.Image)(resources.GetObject("tsbtn_Delete.Image")));
            this.tsbtn_Delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtn_Delete.Name = "tsbtn_Delete";
            this.tsbtn_Delete.Size = new System.Drawing.Size(33, 32);
            this.tsbtn_Delete.Text = "删除";
            this.tsbtn_Delete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbtn_Delete.Click += new System.EventHandler(this.tsbtn_Delete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 35);
            // 
            // tsbtn_Exit
            // 
            this.tsbtn_Exit.Image = ((System.Drawing.Image)(resources.GetObject("tsbtn_Exit.Image")));
            this.tsbtn_Exit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtn_Exit.Name = "tsbtn_Exit";
            this.tsbtn_Exit.Size = new System.Drawing.Size(33, 32);
            this.tsbtn_Exit.Text = "退出";
            this.tsbtn_Exit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbtn_Exit.Click += new System.EventHandler(this.tsbtn_Exit_Click);
            // 
            // ConfigFrm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(432, 282);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.dgvURL);
            this.Font = new System.Drawing.Font("SimSun", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigFrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "服务器列表";
            this.Load += new System.EventHandler(this.ConfigFrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvURL)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dgvURL;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbtn_Add;
        private System.Windows.Forms.ToolStripButton tsbtn_Edit;
        private System.Windows.Forms.ToolStripButton tsbtn_Delete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbtn_Exit;
        private System.Windows.Forms.DataGridViewTextBoxColumn ServerName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsLast;
        private System.Windows.Forms.DataGridViewTextBoxColumn ServiceUrl;
        private System.Windows.Forms.DataGridViewTextBoxColumn HostAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn SectionName;
        private System.Windows.Forms.DataGridViewTextBoxColumn protocolType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn Port;
    }
}
