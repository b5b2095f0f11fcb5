/*
 * Declares attaching and detaching by process ID, opening files, adding and building projects, and
 * a per-process debug query that returns a string.
 */
using System;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 简单代码编辑器
    /// </summary>
    public interface IVSProcess
    {
        void AttachProcess(Int32 ProcessID);
        void DetachProcess(Int32 ProcessID);
        void OpenFile(String FileName);
        void AddProject(String ProjectFileName);
        void BuildProject(String ProjectFileName);
        String IsDebugProcess(Int32 ProcessID);
    }
}
