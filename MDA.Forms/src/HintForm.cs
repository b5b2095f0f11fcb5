/*
 * Shows a one-line-or-wrapped hint in a borderless topmost window pinned to the top-right corner
 * of the primary screen's working area. All callers share one instance through the static Current
 * property, which creates the form on first read. ShowInfo measures the text, resizes and
 * re-anchors the window, shows it without taking focus, and restarts a 5-second timer. When the
 * timer fires, the hint hides itself through CloseHint. The Paint handler draws the stored text
 * and a thin border.
 */
namespace Welroren.MDA.Forms
{
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;

    public class HintForm : DevExpress.XtraEditors.XtraForm, IHintServiceImplement
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The same flags are used for measuring and for drawing, so the measured size matches what
		/// Paint renders.
		/// </summary>
		private const TextFormatFlags format = TextFormatFlags.WordBreak | TextFormatFlags.VerticalCenter;
		private const int SW_SHOWNA = 8;

		/// <summary>
		/// One-shot auto-hide timer; ShowInfo restarts it on each new hint, and its Tick stops it
		/// before hiding.
		/// </summary>
		private readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 5000 };
		/// <summary>
		/// Size after InitializeComponent, used as the minimum height and as the base for the width
		/// cap.
		/// </summary>
		private int oldHeight;
		private int oldWidth;

        #region Windows Form Designer generated code

        private static HintForm current = null;
        private string info;
		/// <summary>
		/// Clean up any resources being used.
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
            this.SuspendLayout();

            this.Appearance.BackColor = System.Drawing.Color.DodgerBlue;
            this.Appearance.Font = new System.Drawing.Font("MingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Appearance.ForeColor = System.Drawing.Color.Yellow;
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseFont = true;
            this.Appearance.Options.UseForeColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(225, 36);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "HintForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "HintForm";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.HintForm_Paint);
            this.ResumeLayout(false);

        }

        #endregion


        #endregion

		/// <summary>
		/// Anchors the form's right edge to the right edge of the primary working area at the top
		/// of the screen, and creates the window handle before any show call.
		/// </summary>
		public HintForm()
		{
			InitializeComponent();
			oldHeight = this.Height;
			oldWidth = this.Width;
            this.Left = Screen.PrimaryScreen.WorkingArea.Width - this.Width;
			this.Top = 0;
			this.TopMost = true;
			closer.Tick += delegate { closer.Stop(); CloseHint(); };
			CreateHandle();
		}

        /// <summary>
        /// Created lazily on first read and never cleared here, so every later read returns the
        /// same form.
        /// </summary>
        public static HintForm Current
        {
            get
            {
                if (current == null)
                    current = new HintForm();
                return current;
            }
        }

        /// <summary>
        /// Because reading Current creates the form if needed, this is true only while the shared
        /// form is visible.
        /// </summary>
        public static bool Hinting
        {
            get
            {
                return Current != null && Current.Visible;
            }
        }

        public static void HintInfoBringToFront()
        {
            if (Hinting)
                Current.ReShowInfo();
        }


        /// <summary>
        /// Calls made off the UI thread return without doing anything. The window is hidden first
        /// so it is shown again on top. Text wider than oldWidth + 100 is measured again with that
        /// width as the limit, so it wraps. For example, with oldWidth 225, text 400 px wide is
        /// re-measured within 325. The height is the text height plus 10, but never less than
        /// oldHeight. SW_SHOWNA shows the window without activating it, so the user's current
        /// window keeps focus.
        /// </summary>
        public void ShowInfo(string msg)
        {
            if (this.InvokeRequired)
                return;
            this.Hide();
            info = msg;
            Size size = new Size(Int32.MaxValue, Int32.MaxValue);
            Size sizeInfo = TextRenderer.MeasureText(info, Font, size, format);
            if (sizeInfo.Width > oldWidth + 100)
            {
                size = new Size(oldWidth + 100, Int32.MaxValue);
                sizeInfo = TextRenderer.MeasureText(info, Font, size, format);
            }
            AdjWidth(sizeInfo.Width);
            if (sizeInfo.Height + 10 > oldHeight)
                this.Height = sizeInfo.Height + 10;
            else
                this.Height = oldHeight;
            WinProc.ShowWindow(this.Handle, SW_SHOWNA);
            this.Update();
            closer.Stop(); closer.Start();
        }

        /// <summary>
        /// Adds 4 px of padding to the measured width, then moves Left so the right edge stays
        /// flush with the working area.
        /// </summary>
        private void AdjWidth(int width)
        {
            this.Width = width + 4;
            this.Left = Screen.PrimaryScreen.WorkingArea.Width - Width;
        }

        /// <summary>
        /// Hides and re-shows without activation to raise the hint again over other windows; the
        /// timer is not restarted.
        /// </summary>
        public void ReShowInfo()
        {
            if (this.InvokeRequired)
                return;
            this.Hide();
            WinProc.ShowWindow(this.Handle, SW_SHOWNA);
        }

        public void HideInfo()
        {
            if (this.InvokeRequired)
                return;
            this.Hide();
        }
        /// <summary>
        /// Insets the client rectangle by 1 px so the aqua border fits inside the window; the text
        /// is drawn in the same rectangle.
        /// </summary>
        private void HintForm_Paint(object sender, PaintEventArgs e)
        {
            Rectangle r = ClientRectangle;
            r.Inflate(-1, -1);
            e.Graphics.DrawRectangle(Pens.Aqua, r);
            TextRenderer.DrawText(e.Graphics, info, Font, r, ForeColor, format);
        }

        #region IHintServiceImplement 成员

        public void HintInfo(string msg)
        {
            ShowInfo(msg);
        }

        /// <summary>
        /// Acts on the shared Current form rather than on this instance.
        /// </summary>
        public void CloseHint()
        {
            if (Hinting)
                Current.HideInfo();
        }

        public void ShowTitle(string msg)
        {
            this.Text = msg;
        }

        #endregion
    }
}
