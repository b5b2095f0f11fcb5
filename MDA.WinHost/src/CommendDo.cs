/*
 * Runs a command line through cmd.exe /c with no window and returns all it wrote to standard
 * output; output is read to its end before waiting, so a full output pipe cannot stall the child.
 */
using System.Diagnostics;

namespace Welroren.MDA.WinHost
{
    /// <summary>
    /// 执行一条命令行命令(如 sc delete), 返回其输出
    /// </summary>
    public static class CommendDo
    {
        public static string Execute(string command)
        {
            ProcessStartInfo info = new ProcessStartInfo("cmd.exe", "/c " + command);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.CreateNoWindow = true;
            using (Process proc = Process.Start(info))
            {
                string output = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();
                return output;
            }
        }
    }
}
