/*
 * Small fixed dialog with one name box and OK and Cancel buttons; their DialogResult values close
 * it, and the caller reads ReportName afterwards.
 */
using System.Windows.Forms;

namespace Welroren.MDA.Report
{
    /// <summary>
    /// 保存报表对话框：输入报表格式名称
    /// </summary>
    public class SaveDialogForm : Form
    {
        private Label lblName;
        private TextBox txtName;
        private Button btnOK;
        private Button btnCancel;

        public SaveDialogForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 报表格式名称
        /// </summary>
        public string ReportName
        {
            // The getter returns trimmed text, while the setter writes the value unchanged.
            get { return txtName.Text.Trim(); }
            set { txtName.Text = value; }
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 18);
            this.lblName.Text = "报表名称:";
            this.txtName.Location = new System.Drawing.Point(90, 15);
            this.txtName.Size = new System.Drawing.Size(260, 21);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(194, 50);
            this.btnOK.Text = "确定";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(275, 50);
            this.btnCancel.Text = "取消";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(364, 86);
            this.Controls.AddRange(new Control[] { this.lblName, this.txtName, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "保存报表";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
