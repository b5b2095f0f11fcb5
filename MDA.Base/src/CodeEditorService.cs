/*
 * Holds the current code editor and creates a RunTimeCodeEditor on the first read when none is
 * set; StopDebugger forwards to whichever editor is current.
 */
using System;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 代码编辑器服务: 当前的代码编辑器, 未设置时为不能调试的运行期编辑器
    /// </summary>
    public static class CodeEditorService
    {
        private static ICodeEditor FEditor;

        public static ICodeEditor Editor
        {
            // Assigning null makes the next read create a new runtime editor.
            get { return FEditor ?? (FEditor = new RunTimeCodeEditor()); }
            set { FEditor = value; }
        }

        public static bool StopDebugger()
        {
            return Editor.StopDebugger();
        }
    }
}
