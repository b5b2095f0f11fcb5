// Stands in for Visual Studio hosting the add-in: Visual Studio's part and no more.
using System;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using Welroren.MDA.Base;

namespace VisualStudio
{
    public static class Program
    {
        /// <summary>
        /// Loads the add-in and starts its pipe server; each line read is a process id to attach the debugger to
        /// (Debug > Attach to Process). The server's thread keeps the process alive until a client disconnects the solution.
        /// </summary>
        static void Main(string[] args)
        {
            DTEStandIn dte = new DTEStandIn();
            LoadAddin(dte);
            int id = System.Diagnostics.Process.GetCurrentProcess().Id;
            Console.WriteLine("Visual Studio stand-in {0}: the add-in answers on pipe {1} (client switch -d={0})", id, VSProcessConst.GetPipeName(id));
            string line;
            while (!string.IsNullOrEmpty(line = Console.ReadLine()))
                ((DebuggerStandIn)dte.Debugger).Attach(int.Parse(line));
        }

        /// <summary>
        /// Loads the add-in as Visual Studio does (OnConnection with the DTE), then runs its command
        /// Welroren.MDA.Base.Connect.iModel_Process, which starts the pipe server.
        /// </summary>
        public static Connect LoadAddin(DTE2 dte)
        {
            Connect addin = new Connect();
            Array custom = new object[0];
            addin.OnConnection(dte, ext_ConnectMode.ext_cm_AfterStartup, null, ref custom);
            object varIn = null, varOut = null;
            bool handled = false;
            addin.Exec("Welroren.MDA.Base.Connect.iModel_Process", vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
            return addin;
        }
    }
}
