/*
 * Dialog for one ClintApp server entry. On Load it copies App into the controls, creating a fresh
 * entry when IsNew. OK validates the input, writes it back and closes with OK. When IsNew is
 * false, callers must set App before showing the dialog and read it afterwards.
 */
using System;
using System.Windows.Forms;
using Welroren.MDA.Utils;

namespace MDA.Startup
{
    /// <summary>
    /// 服务器链接编辑: edits one entry of the server list (ConfigFrm); a new one when IsNew.
    /// </summary>
    public partial class EditUrlFrm : Form
    {
        public EditUrlFrm()
        {
            InitializeComponent();
            // The combo lists every MDProtocolType value, so SelectedItem round-trips the enum.
            cbProtocol.DataSource = Enum.GetValues(typeof(MDProtocolType));
        }

        public bool IsNew { get; set; }

        public ClintApp App { get; set; }

        private void EditUrlFrm_Load(object sender, EventArgs e)
        {
            if (IsNew)
                App = new ClintApp();
            Text = IsNew ? "新增链接" : "修改链接";
            txtServerName.Text = App.ServerName;
            txtHostAddress.Text = App.HostAddress;
            txtSectionName.Text = App.SectionName;
            cbProtocol.SelectedItem = App.protocolType;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Uri uri;
            if (txtServerName.Text.Trim().Length == 0)
            {
                MessageBox.Show("请输入显示名称", "提示信息");
                return;
            }
            if (!Uri.TryCreate(txtHostAddress.Text.Trim(), UriKind.Absolute, out uri))
            {
                MessageBox.Show("服务地址不正确, 例如 http://localhost:8030/", "提示信息");
                return;
            }
            App.ServerName = txtServerName.Text.Trim();
            App.HostAddress = uri.ToString();
            App.ServiceURL = uri.ToString().TrimEnd('/');
            App.Port = uri.Port;
            App.SectionName = txtSectionName.Text.Trim();
            App.protocolType = (MDProtocolType)cbProtocol.SelectedItem;
            DialogResult = DialogResult.OK;
        }
    }
}
