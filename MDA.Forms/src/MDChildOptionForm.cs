/*
 * Option form whose content is built at load time from the form definition. Only root-level
 * container definitions are passed to EditWrapperService, with this form as the owner; child
 * controls are expected to be built from those roots. The designer-created MainLayout is
 * registered as the main layout during OnInit. Right-clicking the non-client area opens the form's
 * popup menu in place of the default system handling.
 */
namespace Welroren.MDA.Forms
{
	using System.Drawing;
	using System.Windows.Forms;
 

    using Welroren.MDA.Base;

    public class MDChildOptionForm : MDBaseForm, IOptionForm
    {

        #region 必需的设计器变量
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        public MDChildOptionForm()
        {
            InitializeComponent();
        }

        //---------control and layout-------------------
        protected override void LoadFormControl()
        {
            // Selects only containers whose Parent_ID is 0, i.e. top-level ones, and builds each
            // with no parent edit.
            foreach (ControlDefine define in this.Define.Controls)
                if ((define.IsContainer) && (define.Parent_ID == 0))
                    EditWrapperService.Build(define, this, null);
        }

        protected override void OnInit()
        {
            base.OnInit();
            this.SetMainLayout(MainLayout);
        }

        protected override IUnit GetMainLayout()
        {
            return MainLayout;
        }

        /// <summary>
        /// The parameterless overload always uses the TextMenu style.
        /// </summary>
        public override bool ShowForm()
        {
            return ShowForm(TFormStyle.TextMenu);
        }


        /// <summary>
        /// Intercepts WM_NCRBUTTONDOWN and shows the form popup; that message is not passed to the
        /// base handler.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == Welroren.MDA.Utils.WinProc.WM_NCRBUTTONDOWN)
            {
                Point p;
                // lParam packs screen coordinates: the low 16 bits are a signed x and the high
                // bits are y. For example, 0x00C80064 gives x = 100 and y = 200. A value of -1
                // falls back to a point near the top centre, expressed in client coordinates.
                int lParam = msg.LParam.ToInt32();
                if (lParam == -1)
                    p = new Point(this.Width / 2, this.Top + 2);
                else
                    p = this.PointToClient(new Point(unchecked((short)(lParam & 65535)), lParam >> 16));
                // Both branches end with a client point, which is converted here to screen
                // coordinates for the menu.
                p = this.PointToScreen(p);
                MenuPopupService.ShowFormPopup(this, p);
            }
            else
                base.WndProc(ref msg);
        }


        //------------------------------------
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }



        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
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
            this.MainLayout.Dock = DockStyle.Fill;
            this.MainLayout.Location = new System.Drawing.Point(0, 0);
            this.MainLayout.Name = "MainLayout";
            this.MainLayout.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInLayoutControl;
            this.MainLayout.OptionsView.AllowHotTrack = true;
            this.MainLayout.OptionsView.HighlightDisabledItem = true;
            this.MainLayout.OptionsView.HighlightFocusedItem = true;
            this.MainLayout.OwnerFormLocation = new System.Drawing.Point(0, 0);
            this.MainLayout.OwnerFormSize = new System.Drawing.Size(0, 0);
            this.MainLayout.Root = this.tLayoutControlGroup1;
            this.MainLayout.ShowPropertyGrid = true;
            this.MainLayout.Size = new System.Drawing.Size(413, 365);
            this.MainLayout.TabbedControlGroup = null;
            this.MainLayout.TabIndex = 0;
            this.MainLayout.Text = "mdLayoutControl1";
            // 
            // tLayoutControlGroup1
            // 
            this.tLayoutControlGroup1.BackImageName = "";
            this.tLayoutControlGroup1.CustomizationFormText = "tLayoutControlGroup1";
            this.tLayoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.tLayoutControlGroup1.GroupBordersVisible = false;
            this.tLayoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.tLayoutControlGroup1.Name = "tLayoutControlGroup1";
            this.tLayoutControlGroup1.Size = new System.Drawing.Size(413, 365);
            this.tLayoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tLayoutControlGroup1.Text = "tLayoutControlGroup1";
            this.tLayoutControlGroup1.TextVisible = false;
            // 
            // TOptionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Caption = "TOptionForm";
            this.ClientSize = new System.Drawing.Size(413, 365);
            this.Controls.Add(this.MainLayout);
            this.KeyPreview = true;
            this.Name = "TOptionForm";
            this.Text = "TOptionForm";
            ((System.ComponentModel.ISupportInitialize)(this.MainLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tLayoutControlGroup1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private MDLayoutControl MainLayout;
        private MDLayoutControlGroup tLayoutControlGroup1;
    }
}
