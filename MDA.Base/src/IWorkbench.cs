/*
 * Extends the base form into the main workbench. It exposes the main Form and finds forms by ID.
 * It also tracks the active MDI child, the active unit, the active editor control with its
 * wrapper, and the active bind source.
 */
using System;
using System.Windows.Forms;

namespace Welroren.MDA.Base
{
    /// 框架工作窗口
    /// 基于MDI模式进行开发以便使用MDI窗口的诸多自动功能（排列、层叠等等）
    public interface IWorkbench : IBaseMDForm
    {
        /// 定义了我们使用的主框架窗口
        Form MainForm
        {
            get;
        }

        IBaseMDForm GetFormByID(Int32 formID);

        /// MDI活动子窗口
        IBaseMDForm ActiveMDForm
        {
            get;
        }

        IUnit ActiveUnit
        {
            get;
            set;
        }

        /// <summary>
        /// The editor control and its wrapper are supplied together as one pair.
        /// </summary>
        void AddActiveEditor(Control activeEditor, IEditWrapper activeEditorWrapper);

        void DeleteActiveEditor();

        Control ActiveEditor
        {
            get;
        }

        IEditWrapper ActiveEditorWrapper
        {
            get;
        }

        TBindSource ActiveBindSource
        {
            get;
        }

        /// 窗口初始化
        void Initialize();
    }
}
