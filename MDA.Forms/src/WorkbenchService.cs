using System;
using System.Windows.Forms;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 工作台服务: holds the client's workbench (set when the workbench is made) and answers for
    /// it: the main form, the active form, unit, entity and bind source.
    /// </summary>
    public static class WorkbenchService
    {
        private static bool canRefreshStatusBarRecordInfo = true;

        public static IWorkbench Workbench { get; set; }

        public static Form MainForm
        {
            get { return Workbench == null ? null : Workbench.MainForm; }
        }

        public static IBaseMDForm ActiveMDForm
        {
            get { return Workbench == null ? null : Workbench.ActiveMDForm; }
        }

        public static IUnit ActiveUnit
        {
            get { return Workbench == null ? null : Workbench.ActiveUnit; }
        }

        public static MDEntityClient ActiveEntity
        {
            get { return ActiveMDForm == null ? null : ActiveMDForm.Entity; }
        }

        public static TBindSource ActiveBindSource
        {
            get { return Workbench == null ? null : Workbench.ActiveBindSource; }
        }

        /// <summary>状态栏是否显示当前记录信息</summary>
        public static bool CanRefreshStatusBarRecordInfo
        {
            get { return canRefreshStatusBarRecordInfo; }
            set { canRefreshStatusBarRecordInfo = value; }
        }

        /// <summary>Runs the call on the main form's thread (at once when already on it).</summary>
        public static void SafeThreadAsyncCall(MethodInvoker method)
        {
            Form main = MainForm;
            if (main != null && main.IsHandleCreated && main.InvokeRequired)
                main.BeginInvoke(method);
            else
                method();
        }

        /// <summary>The unit becomes the workbench's active unit.</summary>
        public static void ResetActiveControl(IUnit unit)
        {
            if (Workbench != null)
                Workbench.ActiveUnit = unit;
        }

        /// <summary>Validates the focused control of the active form, so its value reaches its field.</summary>
        public static void ValidateActiveControl()
        {
            IBaseMDForm form = ActiveMDForm;
            if (form != null && form.AsForm != null)
                form.AsForm.Validate();
        }
    }
}
