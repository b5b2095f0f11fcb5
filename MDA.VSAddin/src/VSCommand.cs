namespace Welroren.MDA.Base
{
    public enum VSCommand
    {
        Loop,
        //调试器是否激活
        iModelActive,
        //判断指定进程是否正在调试
        //查找指定进程是否已经运行
        //若进程已经运行，则VS将连接此进程
        ConnectSolution,
        IsDebugProcess,
        /// <summary>
        /// 关闭解决方案
        /// </summary>
        DisconnectSolution,

        /// <summary>
        /// 加载文件
        /// </summary>
        OpenSolution = 5,
        /// <summary>
        /// 生成文件
        /// </summary>
        BuildProject = 6,

        AddApp = 11,

        /// <summary>
        /// 将指定的程序集添加到方案中
        /// </summary>
        AddProject,

        /// <summary>
        /// 将文件添加到解决方案中
        /// </summary>
        AddFile,
        /// <summary>
        /// 将文件在编辑器中打开
        /// </summary>
        OpenFile,
        /// <summary>
        /// 获取文本文件内容
        /// </summary>
        GetFile,

        StopDebugger = 17,
        Exit = 106,
    }
}
