/*
 * Positions popup forms next to a control on the primary screen, forwards navigation and character
 * keys to a control as a synchronous WM_KEYDOWN message, and reads or writes the text of
 * DevExpress TextEdit controls. MoveFormByControl builds on GetPosByControl. The two Preview
 * methods share the static FKeyPreviewing flag, which is set around each forwarded message so that
 * a key coming back through the target's own handlers during SendMessage is not forwarded a second
 * time.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using Welroren.MDA.Utils;


namespace Welroren.MDA.Forms
{
    /// <summary>
    /// Control帮助类
    /// </summary>
    public static class TControl
    {
        /// <summary>
        /// Shared by every control and by both Preview methods; true only while a forwarded key
        /// message is being sent.
        /// </summary>
        private static bool FKeyPreviewing = false;
        /// <summary>
        /// 获取Control的位置
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="width">长度</param>
        /// <param name="height">高度</param>
        /// <returns>控件的对应的Point</returns>
        public static Point GetPosByControl(Control control, int width, int height)
        {
            Point FPoint = Point.Empty;
            Rectangle rRect = Rectangle.Empty;
            IEditRegion Fd = control as IEditRegion;
            if (Fd != null)
                rRect = Fd.GetEditRegion();
            else if (control != null)
            {
                // Converts the control's bounds from its parent's client coordinates to screen
                // coordinates.
                rRect = control.Parent.RectangleToScreen(control.Bounds);
            }

            // Keeps a 4-pixel margin from the primary screen's right and bottom edges. Example:
            // Left 1800 and width 200 against a right edge of 1920 give 2004, past the edge, so X
            // = 1920 - 200 - 4 = 1716. Bottom 500 and height 300 against a bottom edge of 1080
            // give 804, which fits, so Y = 502, just below the control.
            if (rRect != Rectangle.Empty)
            {
                //计算X
                if ((rRect.Left + width + 4) < Screen.PrimaryScreen.Bounds.Right)
                    FPoint.X = rRect.Left;
                else
                    FPoint.X = Screen.PrimaryScreen.Bounds.Right - width - 4;
                //计算Y
                if (rRect.Bottom + height + 4 < Screen.PrimaryScreen.Bounds.Bottom)
                    FPoint.Y = rRect.Bottom + 2;
                else
                    FPoint.Y = rRect.Top - height - 2;
            }
            return FPoint;
        }

        /// <summary>
        /// 更具CONTROL的编辑区域设置WINFORM的位置
        /// </summary>
        /// <param name="form">窗口</param>
        /// <param name="control">相关控件</param>
        /// <returns>设置成功标志</returns>
        public static bool MoveFormByControl(Form form, Control control)
        {
            Point FPoint = GetPosByControl(control, form.Width, form.Height);
            // GetPosByControl returns Point.Empty when it found no region, and the form then stays
            // where it is.
            if (FPoint != Point.Empty)
            {
                form.Left = FPoint.X;
                form.Top = FPoint.Y;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 预览上下键
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="e">按键响应机事件参数</param>
        public static void PreviewMoveKey(Control control, KeyEventArgs e)
        {
            if (e.Handled)
                return;
            if (FKeyPreviewing)
                return;
            FKeyPreviewing = true;
            try
            {
                // KeyData is compared whole, so these keys are not forwarded while Shift, Ctrl or
                // Alt is held; Next and Prior are Page Down and Page Up.
                if ((e.KeyData == Keys.Down) || (e.KeyData == Keys.Up) || (e.KeyData == Keys.Next) || (e.KeyData == Keys.Prior))
                {
                    WinProc.SendMessage(control.Handle, WinProc.WM_KEYDOWN, new IntPtr((int)e.KeyData), new IntPtr(0));
                    // Marks the key handled so the control that first received it does not also
                    // act on it.
                    e.Handled = true;
                }
            }
            finally
            {
                FKeyPreviewing = false;
            }
        }

        /// <summary>
        /// 预览文本键
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="e">按键响应机事件参数</param>
        public static void PreviewCharKey(Control control, KeyEventArgs e)
        {
            if (FKeyPreviewing)
                return;

            // Key data values of 65 or below are left to the original receiver.
            if ((int)e.KeyData <= 65)
                return;

            FKeyPreviewing = true;
            try
            {
                WinProc.SendMessage(control.Handle, WinProc.WM_KEYDOWN, new IntPtr((int)e.KeyData), new IntPtr(0));
                e.Handled = true;
            }
            finally
            {
                FKeyPreviewing = false;
            }
        }

        /// <summary>
        /// 获取控件文本内容，仅用于Edit类控件
        /// </summary>
        /// <param name="control">控件</param>
        /// <returns></returns>
        public static string GetControlText(Control control)
        {
            // Any other type of control reads as an empty string.
            if (control is DevExpress.XtraEditors.TextEdit)
                return (control as DevExpress.XtraEditors.TextEdit).Text;
            else 
                return "";
        }

        /// <summary>
        /// 设置控件文本内容，仅用于Edit类控件
        /// </summary>
        /// <param name="control">控件</param>
        /// <returns></returns>
        public static bool SetControlText(Control control, string text)
        {
            // Returns false and writes nothing when the control is not a TextEdit.
            if (control is DevExpress.XtraEditors.TextEdit)
            {
                (control as DevExpress.XtraEditors.TextEdit).Text = text;
                return true;
            }
            return false;
        }
    }
}
