/*
 * Popup form that shows a model-defined form under a title line and sizes itself to the loaded
 * layout. When it is opened with an existing entity, it shares that entity instead of loading its
 * own. LoadFormControl builds the top-level containers from the definition; when any control has a
 * parent, it also shrinks the title to one line and grows the window to fit. The title label
 * mirrors the caption, a right-click on the non-client area shows the form menu, and Locate moves
 * to a row of a bound table by filter expression.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Base.Events;
using Welroren.MDA.Utils;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors;

namespace Welroren.MDA.Forms {
    public class MDPopupForm : MDBaseForm, ILocate {
        public MDPopupForm() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 加载窗体前预处理。
        /// </summary>
        protected override void BeforeLoadControl() {
            // An entity that is already set is shared: this form is registered among its owner
            // forms and takes its caption and 32x32 icon from the definition. Otherwise the base
            // class prepares the form.
            if (Entity != null) {
                this.IsShareEntity = true;
                this.Entity.OwnerForms.Add(this);
                this.Caption = Define.Form_Title;
                this.Icon = IconService.GetIcon(Define.Icon_ID, IconSizeCode.Size32x32);
            }
            else
                base.BeforeLoadControl();
        }

        protected override void LoadFormControl() {
            bool own = false;
            // own is true if any control has a non-zero Parent_ID.
            foreach (ControlDefine c in Define.Controls)
                if (c.Parent_ID != 0) own = true;
            if (own) {
                // a form whose controls are in the model: the title is a line above them (its designed item fills the empty form)
                this.mdLayoutControlItem1.TextVisible = false;
                // The title item becomes a single text line: the label font height plus 12 pixels.
                this.mdLayoutControlItem1.Size = new Size(this.mdLayoutControlItem1.Width, this.titleLabel.Font.Height + 12);
            }
            foreach (ControlDefine c in Define.Controls) {
                // Only containers with Parent_ID 0 are built by this loop.
                if (c.IsContainer && c.Parent_ID == 0)
                    EditWrapperService.Build(c, this, null);
            }
            if (own) {
                // and the form is as large as its controls were placed (within the screen)
                int right = 0, bottom = 0;
                // Example: items reaching x 500 and y 380, with a 343x317 client area and a
                // 1920x1040 working area, give 520x400. The result is the extent plus 20, never
                // below the current size and never above four fifths of the primary screen
                // (1536x832).
                foreach (BaseLayoutItem item in this.mdLayoutControlGroup1.Items) {
                    right = Math.Max(right, item.Location.X + item.Size.Width);
                    bottom = Math.Max(bottom, item.Location.Y + item.Size.Height);
                }
                Rectangle screen = Screen.PrimaryScreen.WorkingArea;
                this.ClientSize = new Size(Math.Min(Math.Max(this.ClientSize.Width, right + 20), screen.Width * 4 / 5),
                                           Math.Min(Math.Max(this.ClientSize.Height, bottom + 20), screen.Height * 4 / 5));
            }
        }

        protected override void SetCaption(string value) {
            // Keeps the title label in step with the caption; the null check covers a call made
            // while the label doesn't exist yet.
            if ((this.titleLabel != null) && (this.titleLabel.Text != value))
                this.titleLabel.Text = value;
            base.SetCaption(value);
        }

        protected override IUnit GetMainLayout() {
            return this.MainLayout;
        }

        /// <summary>
        /// 显示窗体。
        /// </summary>
        /// <returns></returns>
        public override Boolean ShowForm() {
            return this.ShowForm(TFormStyle.Popup);
        }

        /// <summary>
        /// 窗体的消息处理函数。
        /// </summary>
        /// <param name="msg"></param>
        protected override void WndProc(ref Message msg) {
            // A right-click on the title bar or border shows the form menu from MenuPopupService
            // and is not passed on to the base handler.
            if (msg.Msg == WinProc.WM_NCRBUTTONDOWN) {
                Point p;
                // LParam holds screen x in the low word and y in the high word; the short casts
                // and the signed shift keep negative positions on monitors left of or above the
                // primary one.
                Int32 pos = msg.LParam.ToInt32();
                // For -1, a point at half the form width and Top + 2 is taken as a client point
                // instead.
                if (pos == -1)
                    p = new Point(this.Width / 2, this.Top + 2);
                else
                    p = this.PointToClient(new Point((short)(pos & 0xffff), pos >> 16));

                // Both branches end in client coordinates, so they are converted back to screen
                // coordinates for the menu.
                p = this.PointToScreen(p);
                MenuPopupService.ShowFormPopup(this, p);
            }
            else {
                base.WndProc(ref msg);
            }
        }

        /// <summary>
        /// 定位到绑定数据表相关的位置。
        /// </summary>
        /// <param name="LocateTable">绑定数据表名。</param>
        /// <param name="LocateStr">定位条件表达式。</param>
        public void Locate(String LocateTable, String LocateStr) {
            // An empty table name or expression, no entity, an unknown source or no matching row
            // each return without moving.
            if (TStringHelper.IsEmpty(LocateTable) || TStringHelper.IsEmpty(LocateStr)) return;
            if (this.Entity == null) return;
            TBindSource source = this.Entity.GetSource(LocateTable);
            if (source == null) return;
            // LocateStr is a DataTable.Select filter expression; only the first match is used.
            DataRow[] findRows = source.Table.Select(LocateStr);
            if (findRows.Length > 0) {
                int row = source.Locate(findRows[0]);
                // A grid bound to the table is moved to the same row index before the binding
                // position is set.
                MDGridControl grid = source.Table.GetBindControl(typeof(MDGridControl)) as MDGridControl;
                if (grid != null)
                    grid.LocateByRowHandle(row);
                source.Position = row;
            }
        }

        #region Windows Form Designer generated code
        private void InitializeComponent() {
            this.MainLayout = new Welroren.MDA.Forms.MDLayoutControl();
            this.mdLayoutControlGroup1 = new Welroren.MDA.Forms.MDLayoutControlGroup();
            this.titleLabel = new Welroren.MDA.Forms.MDBaseLabel();
            this.mdLayoutControlItem1 = new Welroren.MDA.Forms.MDLayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.MainLayout)).BeginInit();
            this.MainLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // MainLayout
            // 
            this.MainLayout.Controls.Add(this.titleLabel);
            this.MainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainLayout.EditWrapper = null;
            this.MainLayout.IsFormatExist = false;
            this.MainLayout.Location = new System.Drawing.Point(0, 0);
            this.MainLayout.Name = "MainLayout";
            this.MainLayout.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInLayoutControl;
            this.MainLayout.OptionsView.AllowHotTrack = true;
            this.MainLayout.OptionsView.HighlightDisabledItem = true;
            this.MainLayout.OptionsView.HighlightFocusedItem = true;
            this.MainLayout.OwnerFormLocation = new System.Drawing.Point(0, 0);
            this.MainLayout.OwnerFormSize = new System.Drawing.Size(0, 0);
            this.MainLayout.Root = this.mdLayoutControlGroup1;
            this.MainLayout.ShowPropertyGrid = true;
            this.MainLayout.Size = new System.Drawing.Size(343, 317);
            this.MainLayout.TabbedControlGroup = null;
            this.MainLayout.TabIndex = 0;
            this.MainLayout.Text = "MainLayout";
            // 
            // mdLayoutControlGroup1
            // 
            this.mdLayoutControlGroup1.BackImageName = "";
            this.mdLayoutControlGroup1.CustomizationFormText = "mdLayoutControlGroup1";
            this.mdLayoutControlGroup1.EditWrapper = null;
            this.mdLayoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.mdLayoutControlGroup1.GroupBordersVisible = false;
            this.mdLayoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.mdLayoutControlItem1});
            this.mdLayoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.mdLayoutControlGroup1.Name = "mdLayoutControlGroup1";
            this.mdLayoutControlGroup1.Size = new System.Drawing.Size(343, 317);
            this.mdLayoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.mdLayoutControlGroup1.Text = "mdLayoutControlGroup1";
            this.mdLayoutControlGroup1.TextVisible = false;
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.titleLabel.BackColor = System.Drawing.Color.Transparent;
            this.titleLabel.DataBind.BindString = "";
            this.titleLabel.EditWrapper = null;
            this.titleLabel.ForeColor = System.Drawing.Color.Green;
            this.titleLabel.IconList = null;
            this.titleLabel.Location = new System.Drawing.Point(140, 10);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.PaintIconStyle = Welroren.MDA.Forms.EPaintIconStyle.Text;
            this.titleLabel.Size = new System.Drawing.Size(193, 297);
            this.titleLabel.StyleController = this.MainLayout;
            this.titleLabel.TabIndex = 4;
            this.titleLabel.Text = "mdBaseLabel1";
            this.titleLabel.Font = new Font(@"Times New Roman", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            // 
            // mdLayoutControlItem1
            // 
            this.mdLayoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
            this.mdLayoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.mdLayoutControlItem1.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.mdLayoutControlItem1.Control = this.titleLabel;
            this.mdLayoutControlItem1.CustomizationFormText = "界面标题";
            this.mdLayoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.mdLayoutControlItem1.Name = "mdLayoutControlItem1";
            this.mdLayoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.mdLayoutControlItem1.SavedText = "mdLayoutControlItem1";
            this.mdLayoutControlItem1.Size = new System.Drawing.Size(323, 297);
            this.mdLayoutControlItem1.Text = "界面标题";
            this.mdLayoutControlItem1.TextHAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.mdLayoutControlItem1.TextSize = new System.Drawing.Size(126, 14);
            this.mdLayoutControlItem1.TextVAlignment = DevExpress.Utils.VertAlignment.Center;
            // 
            // MDPopupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Caption = "MDPopupForm";
            this.ClientSize = new System.Drawing.Size(343, 317);
            this.Controls.Add(this.MainLayout);
            this.Name = "MDPopupForm";
            this.Text = "MDPopupForm";
            ((System.ComponentModel.ISupportInitialize)(this.MainLayout)).EndInit();
            this.MainLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdLayoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private MDLayoutControl MainLayout;
        private MDLayoutControlGroup mdLayoutControlGroup1;
        private MDBaseLabel titleLabel;
        private MDLayoutControlItem mdLayoutControlItem1;
    }
}
