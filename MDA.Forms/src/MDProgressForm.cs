/*
 * A small borderless tool window with a hint label and a marquee bar that shows while a task runs.
 * In the asynchronous path, AsyncStart only sets the text and keeps the window hidden. AsyncTimer
 * then shows it over the active form and starts the bar, and AsyncEnd hides it and repaints the
 * active form. Start and End do the same for a direct call without the timer step. The window
 * refuses to close while visible, so it is hidden rather than closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 不能设置标题 TopMost 属性导致程序无法退出
    /// </summary>
    public class MDProgressForm : Form, Welroren.MDA.Utils.IAsynExecPresent
    {
        private Label lblHint;
        private MarqueeProgressBarControl animateBar1;
        public DefaultLookAndFeel defaultLookAndFeel;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDProgressForm));
            this.lblHint = new System.Windows.Forms.Label();
            this.animateBar1 = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.animateBar1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHint
            // 
            this.lblHint.Location = new System.Drawing.Point(12, 9);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(330, 25);
            this.lblHint.TabIndex = 0;
            this.lblHint.Text = "Processing...";
            this.lblHint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // animateBar1
            // 
            this.animateBar1.EditValue = 0;
            this.animateBar1.Location = new System.Drawing.Point(12, 37);
            this.animateBar1.Name = "animateBar1";
            this.animateBar1.Properties.Stopped = true;
            this.animateBar1.Size = new System.Drawing.Size(330, 18);
            this.animateBar1.TabIndex = 2;
            // 
            // defaultLookAndFeel
            // 
            this.defaultLookAndFeel.LookAndFeel.SkinName = "Black";
            // 
            // MDProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(354, 62);
            this.Controls.Add(this.animateBar1);
            this.Controls.Add(this.lblHint);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MDProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.animateBar1.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        System.ComponentModel.IContainer components = null;

        public MDProgressForm()
        {
            this.InitializeComponent();
        }

        private void HideMe()
        {
            // Stops the animation before hiding. Detaching the owner keeps the window from being
            // tied to a form that may close later.
            animateBar1.Properties.Stopped = true;
            this.Hide();
            this.Owner = null;
        }

        private void RefreshScreen()
        {
            // Repaints only while the application is running.
            if (Base.AppEnv.State != Base.AppEnvState.Run)
                return;
            System.Windows.Forms.Form activeForm = Form.ActiveForm;
            if (activeForm != null)
            {
                // For an MDI container the child holds the content, and Update forces its pending
                // paint right away.
                if (activeForm.IsMdiContainer)
                    activeForm = activeForm.ActiveMdiChild;
                if (activeForm != null)
                    activeForm.Update();
            }
        }

        #region IAsynExecPresent Members

        public Control AsyncInit(EventHandler onCancel, out Control[] excludeCtrls)
        {
            excludeCtrls = new Control[] { this };
            return this;
        }

        public void AsyncStart(String hintInfo, Boolean canCancle)
        {
            this.lblHint.Text = hintInfo;
            HideMe();
        }

        public void AsyncEnd()
        {
            this.lblHint.Text = "";
            HideMe();
            RefreshScreen();
        }

        public void AsyncTimer(Boolean canCancle)
        {
            if (Base.AppEnv.State == Base.AppEnvState.Run)
                this.Show(Form.ActiveForm);
            else this.Show();
            this.animateBar1.Properties.Stopped = false;
        }
        #endregion

        #region 对象资源要求添加IExecPresent接口方法

        public void Start(string hintInfo)
        {
            this.lblHint.Text = hintInfo;
            this.Show();
            this.animateBar1.Properties.Stopped = false;
        }

        public void End()
        {
            this.lblHint.Text = "";
            HideMe();
        }

        #endregion

        private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While visible, any close is cancelled. After HideMe has run, Visible is false and
            // closing goes ahead.
            e.Cancel = this.Visible;
        }
    }
}
