using System;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 统一的代码编辑器接口
    /// </summary>
    public interface ICodeEditor
    {
        bool DebugEnable{get;set;}

        /// <summary>
        /// 进行简单调试
        /// </summary>
        bool StartDebugger();

        bool StopDebugger();

        /// <summary>
        /// 编辑器是否处于调试模式
        /// </summary>
        bool IsDebugging{get;}

        /// <summary>
        /// 编译解决方案
        /// </summary>
        /// <param name="SolutionName">.sln文件名</param>
        /// <param name="AssemblyName">AssemblyName</param>
        void Build(string SolutionName, string AssemblyName);

        /// <summary>
        /// 打开解决方案
        /// </summary>
        /// <param name="SolutionFileName">.sln文件名</param>
        void OpenSolution(string SolutionFileName);

        /// <summary>
        /// 添加项目到解决方案中
        /// </summary>
        /// <param name="SolutionName">.sln文件名</param>
        /// <param name="AssemblyName">AssemblyName</param>
        void AddProject(string SolutionName, string AssemblyName, string Content);

        /// <summary>
        /// 打开项目文件
        /// </summary>
        /// <param name="SolutionName">.sln文件名</param>
        /// <param name="AssemblyName">AssemblyName</param>
        /// <param name="FileName">文件名</param>
        void OpenFile(string SolutionName, string AssemblyName, string FileName);

        /// <summary>
        /// 添加到项目
        /// </summary>
        /// <param name="SolutionName">.sln文件名</param>
        /// <param name="AssemblyName">AssemblyName</param>
        /// <param name="FileName">文件名</param>
        void AddFile(string SolutionName, string AssemblyName, string FileName);

        /// <summary>
        /// 返回项目文件夹中的一个文件
        /// </summary>
        /// <param name="SolutionName">.sln文件名</param>
        /// <param name="AssemblyName">AssemblyName</param>
        /// <param name="FileName">文件名</param>
        string GetFile(string SolutionName, string AssemblyName, string FileName);

        DateTime LastCheckTime { get; }

    }



}
