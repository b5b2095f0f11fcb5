namespace Welroren.MDA.Forms
{
	partial class frmReplace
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
			this.Label1 = new System.Windows.Forms.Label();
			this.txtSearchTerm = new System.Windows.Forms.TextBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.txtReplacementText = new System.Windows.Forms.TextBox();
			this.chkMatchCase = new System.Windows.Forms.CheckBox();
			this.btnFind = new System.Windows.Forms.Button();
			this.btnFindNext = new System.Windows.Forms.Button();
			this.btnReplace = new System.Windows.Forms.Button();
			this.btnReplaceAll = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Label1
			// 
			this.Label1.AutoSize = true;
			this.Label1.Location = new System.Drawing.Point(9, 19);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(59, 14);
			this.Label1.TabIndex = 6;
			this.Label1.Text = "搜索条件:";
			// 
			// txtSearchTerm
			// 
			this.txtSearchTerm.Location = new System.Drawing.Point(12, 37);
			this.txtSearchTerm.Name = "txtSearchTerm";
			this.txtSearchTerm.Size = new System.Drawing.Size(374, 22);
			this.txtSearchTerm.TabIndex = 7;
			this.txtSearchTerm.TextChanged += new System.EventHandler(this.txtSearchTerm_TextChanged);
			// 
			// Label2
			// 
			this.Label2.AutoSize = true;
			this.Label2.Location = new System.Drawing.Point(9, 76);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(59, 14);
			this.Label2.TabIndex = 11;
			this.Label2.Text = "替换文本:";
			// 
			// txtReplacementText
			// 
			this.txtReplacementText.Location = new System.Drawing.Point(12, 94);
			this.txtReplacementText.Name = "txtReplacementText";
			this.txtReplacementText.Size = new System.Drawing.Size(373, 22);
			this.txtReplacementText.TabIndex = 12;
			// 
			// chkMatchCase
			// 
			this.chkMatchCase.AutoSize = true;
			this.chkMatchCase.Location = new System.Drawing.Point(12, 122);
			this.chkMatchCase.Name = "chkMatchCase";
			this.chkMatchCase.Size = new System.Drawing.Size(86, 18);
			this.chkMatchCase.TabIndex = 13;
			this.chkMatchCase.Text = "大小写匹配";
			this.chkMatchCase.UseVisualStyleBackColor = true;
			// 
			// btnFind
			// 
			this.btnFind.Location = new System.Drawing.Point(13, 160);
			this.btnFind.Name = "btnFind";
			this.btnFind.Size = new System.Drawing.Size(87, 23);
			this.btnFind.TabIndex = 14;
			this.btnFind.Text = "查找";
			this.btnFind.UseVisualStyleBackColor = true;
			this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
			// 
			// btnFindNext
			// 
			this.btnFindNext.Enabled = false;
			this.btnFindNext.Location = new System.Drawing.Point(107, 160);
			this.btnFindNext.Name = "btnFindNext";
			this.btnFindNext.Size = new System.Drawing.Size(87, 23);
			this.btnFindNext.TabIndex = 15;
			this.btnFindNext.Text = "查找下一个";
			this.btnFindNext.UseVisualStyleBackColor = true;
			this.btnFindNext.Click += new System.EventHandler(this.btnFindNext_Click);
			// 
			// btnReplace
			// 
			this.btnReplace.Location = new System.Drawing.Point(202, 160);
			this.btnReplace.Name = "btnReplace";
			this.btnReplace.Size = new System.Drawing.Size(87, 23);
			this.btnReplace.TabIndex = 16;
			this.btnReplace.Text = "替换";
			this.btnReplace.UseVisualStyleBackColor = true;
			this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
			// 
			// btnReplaceAll
			// 
			this.btnReplaceAll.Location = new System.Drawing.Point(296, 160);
			this.btnReplaceAll.Name = "btnReplaceAll";
			this.btnReplaceAll.Size = new System.Drawing.Size(87, 23);
			this.btnReplaceAll.TabIndex = 17;
			this.btnReplaceAll.Text = "替换所有";
			this.btnReplaceAll.UseVisualStyleBackColor = true;
			this.btnReplaceAll.Click += new System.EventHandler(this.btnReplaceAll_Click);
			// 
			// frmReplace
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(400, 204);
			this.Controls.Add(this.btnReplaceAll);
			this.Controls.Add(this.btnReplace);
			this.Controls.Add(this.btnFindNext);
			this.Controls.Add(this.btnFind);
			this.Controls.Add(this.chkMatchCase);
			this.Controls.Add(this.txtReplacementText);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.txtSearchTerm);
			this.Controls.Add(this.Label1);
			this.Name = "frmReplace";
			this.Text = "替换";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		internal System.Windows.Forms.Label Label1;
		internal System.Windows.Forms.TextBox txtSearchTerm;
		internal System.Windows.Forms.Label Label2;
		internal System.Windows.Forms.TextBox txtReplacementText;
		internal System.Windows.Forms.CheckBox chkMatchCase;
		internal System.Windows.Forms.Button btnFind;
		internal System.Windows.Forms.Button btnFindNext;
		internal System.Windows.Forms.Button btnReplace;
		internal System.Windows.Forms.Button btnReplaceAll;
	}
}
