/*
 * Lets the user pick a file as part of a function's execution and passes the chosen path on
 * through the function context. DoExecute does nothing once the context is already cancelled.
 * Otherwise it builds an open or save dialog from the properties and seeds it. It then stores the
 * full chosen path under ParamName, or cancels the function when the dialog is not confirmed with
 * OK.
 */
using System.Windows.Forms;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 功能执行前选择文件 (IsSave 时为保存对话框): 所选文件名存入参数 ParamName, 用户取消时取消功能
    /// </summary>
    public class FileNameSelect_ForFunc : BaseFuncClientExecutor
    {
        public IExpr<string, FunctionContext> FileName { get; set; }
        public PathType LocalPath { get; set; }
        public string Filter { get; set; }
        public string DefaultExt { get; set; }
        public string ParamName { get; set; }
        public bool IsSave { get; set; }

        public FileNameSelect_ForFunc(MDFunctionClient owner) : base(owner) { }

        protected override void DoExecute(object sender, FunctionContext e)
        {
            if (e.Cancel) return;
            using (FileDialog dlg = IsSave ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
            {
                dlg.Filter = Filter;
                dlg.DefaultExt = DefaultExt;
                dlg.InitialDirectory = PathService.GetFolder(LocalPath);
                // FileName is optional; when it is set, its value is evaluated against the
                // function context and pre-fills the dialog.
                if (FileName != null)
                    dlg.FileName = FileName.GetValue(sender, e);
                if (dlg.ShowDialog() == DialogResult.OK)
                    e.SetValue(ParamName, dlg.FileName);
                else
                    e.Cancel = true;
            }
        }
    }
}
