/*
 * Event argument that hands an editing control and its IEditWrapper to a handler together. Both
 * properties read and write private fields directly. The two-argument constructor fills them
 * through the setters. The parameterless one leaves both null, so the caller must assign them
 * before the event is raised.
 */
using System;

using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 编辑控件与控件包装
    /// </summary>
    public class ActiveEditorAndWrapperArgs : EventArgs
    {
        /// <summary>编辑控件</summary>
        private System.Windows.Forms.Control activeEditor;
        /// <summary>编辑控件包装类</summary>
        private IEditWrapper editWrapper;

        /// <summary>编辑控件</summary>
        public System.Windows.Forms.Control ActiveEditor
        {
            get { return activeEditor; }
            set { activeEditor = value; }
        }

        /// <summary>编辑控件包装类</summary>
        public IEditWrapper EditWrapper
        {
            get { return editWrapper; }
            set { editWrapper = value; }
        }
        /// <summary>构造</summary>
        public ActiveEditorAndWrapperArgs()
            : base()
        {

        }

        /// <summary>构造</summary>
        /// <param name="activeEditor">编辑控件</param>
        /// <param name="wrapper">编辑控件包装</param>
        public ActiveEditorAndWrapperArgs(System.Windows.Forms.Control   activeEditor, IEditWrapper wrapper)
            : base()
        {
            // The setters do no validation, so null for either argument is stored as given.
            this.ActiveEditor = activeEditor;
            this.EditWrapper = wrapper;
        }
    }
}
