/*
 * Runs shell commands through cmd.exe without a window and returns what they write to standard
 * output. ExecuteFile sends each line of a text file down the same path with no time limit, and
 * the one-argument ExecuteStr applies a 6000 ms limit.
 */
#region using

using System.IO;
using System.Diagnostics;
using System.Threading.Tasks;

#endregion

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// Dos命令执行类
    /// </summary>
    public class DosCommand
    {
        /// <summary>
        /// 执行命令文件中的命令. 每条命令都等待执行完成.
        /// </summary>
        /// <param name="path">命令文件名</param>
        public static void ExecuteFile(string path)
        {
            // The whole file is read first. Each line then runs as its own cmd.exe process, one
            // after another, and the output is discarded. Blank lines start no process because
            // ExecuteStr returns early on an empty string.
            string[] commands = File.ReadAllLines(path);
            foreach (string command in commands)
                ExecuteStr(command, 0);
        }

        /// <summary>
        /// 执行Dos命令, 后台不显示dos界面. 并且最多等待6000毫秒。
        /// </summary>
        /// <param name="dosCommand">需要执行的dos命令</param>
        /// <returns>返回Dos界面显示的信息.</returns>
        public static string ExecuteStr(string dosCommand)
        {
            return ExecuteStr(dosCommand, 6000);
        }

        /// <summary>
        /// 执行Dos命令, 后台不显示dos界面.
        /// </summary>
        /// <param name="dosCommand">需要执行的dos命令</param>
        /// <param name="milliseconds">要执行的时间.</param>
        /// <returns>返回Dos界面显示的信息.</returns>
        public static string ExecuteStr(string dosCommand, int milliseconds)
        {
            string result = "";
            // A null or empty command returns "" without starting a process.
            if ((dosCommand != null) && (dosCommand != ""))
            {
                Process process = new Process();  //创建进程对象
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = "cmd.exe";  //设定需要执行的命令
                // /C makes cmd.exe exit once the command finishes, which lets WaitForExit return.
                startInfo.Arguments = "/C " + dosCommand; //"/C"表示执行完命令后马上退出
                startInfo.UseShellExecute = false; //不使用系统外壳程序启动
                startInfo.RedirectStandardInput = false; //不重定向输入
                startInfo.RedirectStandardOutput = true; //重定向输出
                startInfo.CreateNoWindow = true; //不创建窗口
                process.StartInfo = startInfo;
                try
                {
                    if (process.Start())
                    {
                        // Reading starts before the wait. A child whose redirected output is not
                        // drained can block while writing, so a read placed after WaitForExit
                        // could hang both sides.
                        Task<string> output = process.StandardOutput.ReadToEndAsync();

                        //开始执行此处将等待命名执行完成再往下执行
                        bool exited = true;
                        // A limit of 0 waits with no timeout. Otherwise, if the limit passes,
                        // exited is false and result stays "", even when some output was already
                        // produced.
                        if (milliseconds == 0)
                            process.WaitForExit();
                        else
                            exited = process.WaitForExit(milliseconds);

                        if (exited)
                            result = output.Result; //读取输出的值
                    }
                }
                finally
                {
                    // This runs even when Start throws, so the Process object's resources are
                    // always released.
                    if (process != null)
                        process.Close();
                }
            }
            return result;
        }
    }
}
