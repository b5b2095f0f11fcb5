/*
 * Shows modal message boxes: information, warnings, yes/no questions and yes/no/cancel questions.
 * Every overload except the two-argument AskQuestion puts AppConst.ProductTitle in the title bar.
 */
using System;
using System.Windows.Forms;
using Welroren.MDA.Base;

namespace Welroren.MDA.Core
{
    /// <summary>
    /// 消息对话框服务
    /// </summary>
    public static class MessageService
    {
        private static DialogResult Show(string msg, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(msg, AppConst.ProductTitle, buttons, icon);
        }

        public static void ShowMessage(string msg)
        {
            Show(msg, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowWarning(string msg)
        {
            Show(msg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Returns true only for Yes, so closing the box without answering counts as No.
        /// </summary>
        public static bool AskQuestion(string question)
        {
            return Show(question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Same as AskQuestion, but the caller gives the title instead of the product title.
        /// </summary>
        public static bool AskQuestion(string question, string caption)
        {
            return MessageBox.Show(question, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// The question is built with string.Format, so a malformed format string throws
        /// FormatException before any dialog appears.
        /// </summary>
        public static bool AskQuestionFormatted(string format, params object[] args)
        {
            return AskQuestion(string.Format(format, args));
        }

        /// <summary>
        /// 是/否/取消: 返回 1 是, 0 否, -1 取消
        /// </summary>
        public static int ShowYesNoCancle(string question)
        {
            // Any result other than Yes or No falls to -1, including Cancel and closing the box
            // with Esc or the close button.
            switch (Show(question, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes: return 1;
                case DialogResult.No: return 0;
                default: return -1;
            }
        }
    }
}
