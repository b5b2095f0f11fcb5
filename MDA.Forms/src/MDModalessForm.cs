/*
 * A modeless form that builds its top-level containers from the form definition and, once controls
 * are loaded, inserts a title label at the top of the main layout. The label is created lazily and
 * its text follows the caption. A right-click in the non-client area opens the form's popup menu
 * instead of the default handling.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    public class MDModalessForm : MDBaseForm
    {
        private MDLayoutControl MainLayout;
        private MDLayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// Stays null until TitleLabel is first read, so SetCaption skips it before the title is
        /// added.
        /// </summary>
        protected MDBaseLabel titleLabel = null;

        private System.ComponentModel.IContainer components = null;

        public MDModalessForm()
        {
            InitializeComponent();
            ClientSize = new System.Drawing.Size(292, 266);
        }

        /// <summary>
        /// Lazily creates a transparent, auto-sized, bold green label on first read. A setter call
        /// replaces it, and AddFormTitle uses whatever label is current.
        /// </summary>
        protected MDBaseLabel TitleLabel
        {
            get
            {
                if (titleLabel == null)
                {
                    titleLabel = new MDBaseLabel();
                    titleLabel.AutoSize = true;
                    titleLabel.BackColor = Color.Transparent;
                    titleLabel.ForeColor = Color.Green;
                    titleLabel.Name = "TitleLabel";
                    titleLabel.Text = "FormTitleLabel";
                    titleLabel.Font = new Font("PMingLiU", 12, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
                }
                return titleLabel;
            }
            set
            {
                titleLabel = value;
            }
        }

        /// <summary>
        /// Uses MainLayoutControl, not the MainLayout field, and does nothing when it is null. The
        /// item is inserted above all others with a fixed height of 26 through its size limits, and
        /// its height is set after insertion.
        /// </summary>
        private void AddFormTitle()
        {
            if (MainLayoutControl != null)
            {
                MDLayoutControlItem FormTitle = new MDLayoutControlItem();
                FormTitle.Control = TitleLabel;
                FormTitle.Name = TitleLabel.Name + "_Item";
                FormTitle.Text = "界面标题";
                FormTitle.TextVisible = false;
                FormTitle.MaxSize = new System.Drawing.Size(0, 26);
                FormTitle.MinSize = new System.Drawing.Size(25, 26);
                FormTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
                (MainLayoutControl as DevExpress.XtraLayout.LayoutControl).AddItem(FormTitle, null, DevExpress.XtraLayout.Utils.InsertType.Top);
                FormTitle.Height = 15;
            }
        }

        protected override void WndProc(ref Message msg)
        {
            // The message is consumed and never reaches base.WndProc, so default non-client
            // right-click handling does not run.
            if (msg.Msg == WinProc.WM_NCRBUTTONDOWN)
            {
                Point screenPoint;
                // LParam packs screen x in the low 16 bits and y in the high 16 bits. The short
                // cast keeps a negative x negative. For example, 0x00C80064 gives x 100 and y 200.
                int iLParam = msg.LParam.ToInt32();
                if (iLParam == -1)
                    screenPoint = new Point(Width / 2, Top + 2);
                else
                    screenPoint = PointToClient(new Point(
                        (short)(iLParam & 0xFFFF), iLParam >> 16));
                // The converted point is turned back into screen coordinates. In the -1 case,
                // (Width/2, Top+2) is treated as a client point before that conversion.
                screenPoint = PointToScreen(screenPoint);
                MenuPopupService.ShowFormPopup(this, screenPoint);
            }
            else
            {
                base.WndProc(ref msg);
            }
        }

        
        protected override void OnInit()
        {
            base.OnInit();
        }

        protected override void AfterInit()
        {
            base.AfterInit();
        }

        /// <summary>
        /// Only containers with Parent_ID 0 are built, with a null parent. Nested controls are left
        /// to their containers' own builders.
        /// </summary>
        protected override void LoadFormControl()
        {
            foreach (ControlDefine def in Define.Controls)
            {
                if (def.IsContainer && def.Parent_ID == 0) EditWrapperService.Build(def, this, null);
            }
        }

        /// <summary>
        /// The title is added after the base finishes loading controls, so the layout it is
        /// inserted into already exists.
        /// </summary>
        protected override void AfterLoadControl()
        {
            base.AfterLoadControl();
            AddFormTitle();
        }

        public override bool ShowForm()
        {
            // This form is always shown modeless.
            return ShowForm(TFormStyle.fsModeless);
        }

        protected override void SetCaption(string value)
        {
            // Updates the label only if it has been created, then lets the base set the caption.
            if (titleLabel != null) titleLabel.Text = value;
            base.SetCaption(value);
        }

        #region Windows 窗体设计器生成的代码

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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MainLayout = new MDA.Forms.MDLayoutControl();
            this.layoutControlGroup1 = new MDA.Forms.MDLayoutControlGroup();
            ((System.ComponentModel.ISupportInitialize)(this.MainLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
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
            this.MainLayout.Root = this.layoutControlGroup1;
            this.MainLayout.Size = new System.Drawing.Size(356, 321);
            this.MainLayout.TabIndex = 0;
            this.MainLayout.Text = "mdLayoutControl1";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(356, 321);
            this.layoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // MDModalessForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Caption = "TMDSimpleForm";
            this.ClientSize = new System.Drawing.Size(356, 321);
            this.Controls.Add(this.MainLayout);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TMDModalessForm";
            this.Text = "TMDSimpleForm";
            ((System.ComponentModel.ISupportInitialize)(this.MainLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
