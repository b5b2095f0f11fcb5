/*
 * Contract for controlling a code editor from outside: starting, stopping and checking a debugger
 * attach, building, opening a solution, and adding, opening or reading files addressed by
 * solution, assembly and file name.
 */
using System;

namespace Welroren.MDA.Base
{
    public interface ICodeEditor
    {
        bool DebugEnable { get; set; }

        bool StartDebugger();

        bool StopDebugger();

        bool IsDebugging { get; }
        /// <summary>
        /// Build Solution
        /// </summary>
        void Build(string SolutionName, string AssemblyName);

        void OpenSolution(string SolutionFileName);
        /// <summary>
        /// add vs solution
        /// </summary>
        void AddProject(string SolutionName, string AssemblyName, string Content);

        void OpenFile(string SolutionName, string AssemblyName, string FileName);

        void AddFile(string SolutionName, string AssemblyName, string FileName);

        string GetFile(string SolutionName, string AssemblyName, string FileName);

        /// <summary>
        /// Time value exposed to callers alongside the edit operations.
        /// </summary>
        DateTime LastCheckTime { get; }
    }
}
