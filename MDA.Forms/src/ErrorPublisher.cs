/*
 * Shows a TDataError collection to the user in a modal ErrorPublisherForm and tells the caller
 * whether to go on. Current creates one shared instance on its first read, and the public
 * constructor still allows separate instances. Each Publish overload returns true at once when the
 * collection is empty. Otherwise it passes the errors and any handlers to the form, blocks until
 * the dialog closes, and returns the form's Ignored flag before the using block disposes the form.
 */
using System;

using Welroren.MDA.Core;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 错误发布
    /// </summary>
    public class ErrorPublisher : IErrorPublisher
    {
        /// <summary>
        /// 当前对象
        /// </summary>
        public static ErrorPublisher Current
        {
            get
            {
                // Created on the first read and reused for every later read.
                if (current == null)
                    current = new ErrorPublisher();
                return current;
            }
        }
        private static ErrorPublisher current = null;
        /// <summary>
        /// 空构造
        /// </summary>
        public ErrorPublisher()
            : base()
        {

        }

        /// <summary>
        /// 显示错误信息
        /// </summary>
        /// <param name="errors">TDataError</param>
        /// <returns>true 继续，反正停止</returns>
        public bool Publish(TDataError errors)
        {
            // An empty collection means there is nothing to show, so the caller continues without
            // a dialog. The errors argument must not be null, because Count is read without a
            // check.
            if (errors.Count == 0)
                return true;
            using (ErrorPublisherForm form = new ErrorPublisherForm(errors))
            {
                form.ShowDialog();
                // Ignored is read after ShowDialog returns but before the using block disposes the
                // form, so the user's choice is still available.
                return form.Ignored;
            }
        }

        /// <summary>
        /// 显示错误信息,需要处理
        /// </summary>
        /// <param name="errors">TDataError</param>
        /// <param name="processHandler">错误处理</param>
        /// <returns>true 继续，反正停止</returns>
        public bool Publish(TDataError errors, ErrorProcessEventHandler processHandler)
        {
            if (errors.Count == 0)
                return true;
            // The process handler goes to the form, which decides when to invoke it while the
            // dialog is open.
            using (ErrorPublisherForm form = new ErrorPublisherForm(errors, processHandler))
            {
                form.ShowDialog();
                return form.Ignored;
            }
        }

        /// <summary>
        /// 显示错误信息，需要忽略错误处理
        /// </summary>
        /// <param name="errors">TDataError</param>
        /// <param name="processHandler">错误处理</param>
        /// <param name="ignorehandler">忽略错误处理</param>
        /// <returns>true 继续，反正停止</returns>
        public bool Publish(TDataError errors, ErrorProcessEventHandler processHandler, EventHandler ignorehandler)
        {
            if (errors.Count == 0)
                return true;
            // Both handlers are handed to the form. The return value still comes only from
            // Ignored, as in the other overloads.
            using (ErrorPublisherForm form = new ErrorPublisherForm(errors, processHandler, ignorehandler))
            {
                form.ShowDialog();
                return form.Ignored;
            }
        }
    }
}
