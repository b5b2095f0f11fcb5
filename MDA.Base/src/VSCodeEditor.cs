/*
 * Connects this process to an external editor process over a named pipe whose name comes from
 * DebugProcessID. Each command is one line holding the integer command code, a colon and the
 * arguments, and the reply is read as a single line. Commands are sent only while DebugEnable is
 * true and DebugProcessID is not -1; otherwise they return an empty string. Most operations record
 * the current time in _LastChechTime, and GetChangedFilesName uses that time as the start of its
 * window for changed .cs files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;

using System.Diagnostics;

namespace Welroren.MDA.Base
{
    public class VSCodeEditor:ICodeEditor
    {
        #region ProgressID
        /// <summary>
        /// Marks that no editor process is known; DoSendCommand sends nothing for this ID.
        /// </summary>
        private const int NullDebugProcessID = -1;
        public int DebugProcessID {get;private set;}
        public int ThisProcessID {get;private set;}
        #endregion
        #region Init
        public VSCodeEditor(int DebugProcessID)
        {
            this.DebugProcessID = DebugProcessID;
            this.ThisProcessID = Process.GetCurrentProcess().Id;
            _LastChechTime = System.DateTime.Now;                
        }
        /// <summary>
        /// Starts with no editor process, so commands do nothing until StartDebugger sets
        /// DebugProcessID.
        /// </summary>
        public VSCodeEditor():this(NullDebugProcessID)
        {

        }
        #endregion

        /// <summary>
        /// Set by the constructor and by most commands, so files changed before any of these calls
        /// are excluded from the next GetChangedFilesName result.
        /// </summary>
        private DateTime _LastChechTime;

        public DateTime LastCheckTime
        {
            get
            {
                return _LastChechTime;
            }
        }
        #region VSCommand
        /// <summary>
        /// Turns the process ID into the argument string; the overload below then sends it to
        /// DebugProcessID.
        /// </summary>
        private string SendCommand(VSCommand cmd, int ProcessID)
        {
            if (DebugEnable)
                return SendCommand(cmd, ProcessID.ToString());
            else
                return string.Empty;
        }

        private string SendCommand(VSCommand cmd, string args)
        {
            if (DebugEnable)
                return DoSendCommand(DebugProcessID, cmd, args);
            else
                return string.Empty;
        }
        private static string DoSendCommand(int VSProcessID,VSCommand cmd, string args)
        {
            // -1 is NullDebugProcessID, so no pipe is opened.
            if (VSProcessID == -1) 
                return string.Empty;
            using (NamedPipeClientStream npcs = new NamedPipeClientStream(".",VSProcessConst.GetPipeName(VSProcessID), PipeDirection.InOut))
            {
                try
                {
                    // Waits at most 50 ms for the pipe. A timeout or any I/O error ends in the
                    // catch below, and the caller gets an empty string.
                    npcs.Connect(50);
                    if (npcs.IsConnected)
                    {
                        using (StreamReader sr = new StreamReader(npcs))
                        {
                            using (StreamWriter sw = new StreamWriter(npcs))
                            {
                                // AutoFlush sends the line at once; without it the request could
                                // stay buffered while ReadLine waits for the reply.
                                sw.AutoFlush = true;
                                string msg = string.Format("{0}:{1}", (int)cmd, args);
                                sw.WriteLine(msg);
                                // Can be null if the other end closes the pipe before sending a
                                // line.
                                string data = sr.ReadLine();
                                return data;
                            }
                        }                                                      
                    }
                }
                catch (Exception exp)
                {
                    Console.WriteLine("EXCEPTION: {0}", exp.Message);
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Unlike the SendCommand overloads, this does not check DebugEnable, so it queries the
        /// pipe whenever DebugProcessID is not -1.
        /// </summary>
        public string IsDebugProcess(int ProcessID)
        {
            return IsDebugProcess(DebugProcessID, ProcessID);
        }

        private string IsDebugProcess(int VSProcessID, int ProcessID)
        {
            return DoSendCommand(VSProcessID, VSCommand.IsDebugProcess, ProcessID.ToString());
        }
         
        private static int GetDebugProcess(int ThisProcessID)
        {
            Process[] prs=  Process.GetProcesses();
            for (int item = 0; item < prs.Length; item++)
             {
                    Process pr = prs[item];
                    if (pr.ProcessName == "devenv" && pr.MainModule.FileName.Contains("\\IDE\\devenv.exe"))
                    {
                        if (DoSendCommand(pr.Id, VSCommand.IsDebugProcess, ThisProcessID.ToString()) == "yes")
                        {
                            return pr.Id;
                        }
                            
                    }
             }
            return -1;
        }
        #endregion
        #region Debug Propty
        /// <summary>
        /// When false, every SendCommand call returns an empty string and sends nothing.
        /// </summary>
        public bool DebugEnable { get; set; }
        #endregion
        #region Start/Stop Debugger

        public bool StartDebugger()
        {
            
            // Already debugging means a debugger is attached to this process, so nothing is
            // started.
            if (IsDebugging)
                return true;
            ProcessStartInfo start = new ProcessStartInfo();
            // Starts the file from PathService.GetDynamicSolution(); its process ID becomes the
            // pipe target for later commands.
            start.FileName = PathService.GetDynamicSolution();
            Process pr = Process.Start(start);
            DebugProcessID = pr.Id;
            SendCommand(VSCommand.StopDebugger, ThisProcessID);
            _LastChechTime = System.DateTime.Now;
            return true;
        }

        public bool StopDebugger()
        {
            // True only when the reply is exactly "ok"; disabled, unreachable or other replies
            // give false.
            return SendCommand(VSCommand.StopDebugger, ThisProcessID) == "ok";
            
        }
        public bool IsDebugging
        {
             // Reports whether any debugger is attached to this process, not whether the pipe
             // partner is running.
             get{ return  System.Diagnostics.Debugger.IsAttached;}
            // Setting true calls StartDebugger and setting false calls StopDebugger, so assigning
            // has side effects.
            set { if (value) StartDebugger(); else StopDebugger(); }
        }
        #endregion
        #region Dynamic Assembly
                
        public void OpenSolution(string SolutionFileName)
        {
           SendCommand(VSCommand.OpenSolution,SolutionFileName);
            _LastChechTime = System.DateTime.Now;
        }
        public void Build(string AppName, string AssemblyName)
        {
            // Arguments are joined with "|", so an AppName of "App" and an AssemblyName of "Asm"
            // send "App|Asm".
            SendCommand(VSCommand.BuildProject, AppName + '|' + AssemblyName);
            _LastChechTime = System.DateTime.Now;
        }
        public void AddApp(string AppName)
        {
            _LastChechTime = System.DateTime.Now;
            SendCommand(VSCommand.AddApp, AppName);
  
        }
        /// <summary>
        /// 添加一个新的项目
        /// </summary>
        public void AddProject(string AppName, string AssemblyName, string Content)
        {
            // Debugging is stopped before a project is added.
            CheckStopDebugger();
            _LastChechTime = System.DateTime.Now;
            // The header and Content are separated by "\n\r".
            SendCommand(VSCommand.AddProject, AppName + '|' + AssemblyName+"\n\r"+Content);
  
        }
        private void CheckStopDebugger()
        {
            // Setting IsDebugging to false runs StopDebugger.
            if (IsDebugging)
                IsDebugging = false;
        }
        public void OpenFile(string AppName, string AssemblyName, string FileName)
        {
            _LastChechTime = System.DateTime.Now;
            SendCommand(VSCommand.OpenFile, AppName + '|' + AssemblyName + '|' + FileName);
        }

        public void AddFile(string AppName, string AssemblyName, string FileName)
        {
            _LastChechTime = System.DateTime.Now;
            SendCommand(VSCommand.AddFile, AppName + '|' + AssemblyName + '|' + FileName);
        }
        /// <summary>
        /// AddFile时，先GetFile，如果没有返回空的字符串
        /// </summary>
        public string GetFile(string AppName, string AssemblyName, string FileName)
        {
            // An empty string can mean the file does not exist, commands are disabled or the pipe
            // did not answer.
            return SendCommand(VSCommand.GetFile, AppName + '|' + AssemblyName + '|' + FileName );
        }
        /// <summary>
        /// 取开发插件状态中修改过的代码文件
        /// </summary>
        public List<string> GetChangedFilesName()
        {
            // Keeps the previous check time before resetting it, so each call covers the span from
            // the last check to now. For example, a check at 10:00 followed by one at 10:05
            // returns files changed after 10:00.
            DateTime lastCheck = _LastChechTime;
            _LastChechTime = System.DateTime.Now;
           return PathService.GetChangedFiles(PathService.GetLocalDynamicPath(), "*.cs", lastCheck);
        }
        #endregion
    }

    
}
