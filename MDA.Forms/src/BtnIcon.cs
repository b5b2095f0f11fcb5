/*
 * Shows every image of the shared normal icon list in a list view, each item labelled with its own
 * index, and SetSingleForm detaches the form from the workbench and centres it on an owner before
 * it is shown.
 */
using System.Drawing;
using System.Windows.Forms;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 按钮图标一览: 程序的图标 (IconService.Normal) 及其索引
    /// </summary>
    public class BtnIcon : MDBaseForm
    {
        private ListView iconList;

        public BtnIcon()
        {
            InitializeComponent();
            Define = new FormDefine();
        }

        /// <summary>
        /// 以独立窗口 (非工作台的MDI子窗口) 模态显示
        /// </summary>
        public void SetSingleForm()
        {
            MdiParent = null;
            // With no active form the workbench main form becomes owner; e.g. an owner 800 wide at
            // Left 100 with this 480-wide form gives x = 100 + 160 = 260.
            Owner = Form.ActiveForm ?? WorkbenchService.MainForm;
            if (Owner != null)
                Location = new Point(Owner.Left + (Owner.Width - Width) / 2, Owner.Top + (Owner.Height - Height) / 2);
        }

        /// <summary>
        /// 空白表单定义 (无模型表单): 不载入界面格式, 列出图标
        /// </summary>
        protected override void FirstLoad()
        {
            ImageList images = IconService.Normal.ImageList;
            iconList.SmallImageList = images;
            iconList.LargeImageList = images;
            // Item text and image index are the same i.
            for (int i = 0; i < images.Images.Count; i++)
                iconList.Items.Add(i.ToString(), i);
        }

        private void InitializeComponent()
        {
            this.iconList = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // iconList
            // 
            this.iconList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.iconList.Name = "iconList";
            this.iconList.MultiSelect = false;
            this.iconList.View = System.Windows.Forms.View.LargeIcon;
            // 
            // BtnIcon
            // 
            this.ClientSize = new System.Drawing.Size(480, 360);
            this.Controls.Add(this.iconList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "BtnIcon";
            this.Text = "按钮图标";
            this.ResumeLayout(false);
        }
    }
}
