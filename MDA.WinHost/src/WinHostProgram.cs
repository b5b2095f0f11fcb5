/*
 * Entry point for the host's management window. It keeps the parsed command line for later use,
 * sets up WinForms rendering, shows UI-thread exceptions in a message box and runs ServiceFrm
 * until it closes.
 */
using System;
using System.Windows.Forms;
using Welroren.MDA.Utils;

namespace Welroren.MDA.WinHost
{
    static class WinHostProgram
    {
        /// <summary>
        /// 启动参数，启动服务时交给 CloudAppEnv.WebInit，重启服务管理器时原样传回
        /// </summary>
        public static CommandLineParams CommandLineArgs { get; private set; }

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            CommandLineArgs = new CommandLineParams(args);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            //窗体事件中未处理的异常提示后继续运行, 与 Windows 上相同(Mono 默认结束消息循环)
            Application.ThreadException += (sender, e) => MessageBox.Show(e.Exception.Message, "提示信息");
            Application.Run(new ServiceFrm());
        }
    }
}
