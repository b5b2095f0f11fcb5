/*
 * Drives the running Visual Studio instance through its DTE automation object on behalf of pipe
 * commands relayed by VSServer. The debugger methods scan Debugger.LocalProcesses for a process
 * with a given ID and attach or detach it. The solution methods act on DTE.Solution, and the file
 * methods go through the hierarchy window as a UIHierarchy. StartDebugger, StopDebugger and
 * IsDebugging take no ID argument; they compare against AttachProcessID, so it has to be set
 * before they are called.
 */
using System;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;

namespace Welroren.MDA.Base
{
    public class VSProcessServer: ICodeEditor
    {
        #region properties

        private EnvDTE80.DTE2 _DTE;
        public EnvDTE80.DTE2 DTE
        {
            get { return _DTE; }
            set { _DTE = value; }
        }
        private AddIn _Instance;
        public AddIn Instance
        {
            get { return _Instance; }
            set { _Instance = value; }
        }
        /// <summary>
        /// VSServer sets this from the StopDebugger command's argument before calling StopDebugger.
        /// </summary>
        private int _AttachProcessID;
        public int AttachProcessID
        {
            get { return _AttachProcessID; }
            set { _AttachProcessID = value; }
        }

        #endregion
        
        /// <summary>
        /// Every other member reaches Visual Studio through DTE, so a null application object makes
        /// each of them throw.
        /// </summary>
        public VSProcessServer(DTE2 VSApplication, AddIn Instance)
        {
            DTE = VSApplication;
            this.Instance = Instance;
        }
        /// <summary>
        /// Attaches to the matching process only if it is not already being debugged; an ID that no
        /// local process has does nothing.
        /// </summary>
        public void AttachProcess(int ProcessID)
        {
            Debugger2 debugger = (Debugger2)DTE.Debugger;
            Transport transport = debugger.Transports.Item("Default");
            Engine[] engines = new[] { transport.Engines.Item("T-SQL"), transport.Engines.Item("T-SQL"), transport.Engines.Item("Managed") };

            foreach (Process p in DTE.Debugger.LocalProcesses)
            {
                if (p.ProcessID == ProcessID)
                {
                    Process2 p2 = (Process2)p;
                    if (!p2.IsBeingDebugged)
                        p2.Attach();
                }
            }
        }

        /// <summary>
        /// 判断调试程序是否存在
        /// </summary>
        /// <param name="ProcessID"></param>
        /// <returns></returns>
        public string IsDebugProcess(int ProcessID)
        {
            // Replies with protocol strings: "yes" if the process with this ID is being debugged,
            // "no" if it exists but isn't, and "notexist" if no local process has the ID.
            foreach (Process p in DTE.Debugger.LocalProcesses)
            {
                if (p.ProcessID == ProcessID)
                {
                    Process2 p2 = (Process2)p;
                    if (p2.IsBeingDebugged)
                        return VSProcessConst.YES;
                    else
                        return VSProcessConst.NO;
                }
            }
            return VSProcessConst.NOTEXIST;
        }

        public void DetachProcess(int ProcessID)
        {
            // Detach(false) detaches without terminating the process, and only a process that is
            // currently being debugged is touched.
            foreach (Process p in DTE.Debugger.LocalProcesses)
            {
                if (p.ProcessID == ProcessID)
                {
                    Process2 p2 = (Process2)p;
                    if (p2.IsBeingDebugged)
                        p2.Detach(false);
                }
            }
        }
        public void OpenFile(string FileName)
        {
            // Opens the file by path through ItemOperations, unlike the three-argument overload,
            // which goes through the solution hierarchy.
            DTE.ItemOperations.OpenFile(FileName, "default");
        }
        public void AddProject(string ProjectFileName)
        {
            Solution solution = DTE.Solution as Solution;
            // Exclusive = false adds the project to the solution that is currently open rather
            // than opening it in a solution of its own.
            solution.AddFromFile(ProjectFileName, false); 

        }
        public void BuildProject(string ProjectFileName)
        {
            Solution solution = DTE.Solution as Solution;
            // Builds the whole open solution; Build(false) returns without waiting for the build
            // to finish.
            solution.SolutionBuild.Build(false);
        }

        #region ICodeEditor

        public bool DebugEnable
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Returns true only when an attach was actually made; it returns false if no process has
        /// AttachProcessID or if that process is already being debugged.
        /// </summary>
        public bool StartDebugger()
        {
            Debugger2 debugger = (Debugger2)DTE.Debugger;
            Transport transport = debugger.Transports.Item("Default");
            Engine[] engines = new[] { transport.Engines.Item("T-SQL"), transport.Engines.Item("T-SQL"), transport.Engines.Item("Managed") };

            foreach (Process p in DTE.Debugger.LocalProcesses)
            {
                if (p.ProcessID == AttachProcessID)
                {
                    Process2 p2 = (Process2)p;
                    if (!p2.IsBeingDebugged)
                    {
                        p2.Attach();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Mirror of StartDebugger: returns true only after detaching a debugged process whose ID
        /// is AttachProcessID.
        /// </summary>
        public bool StopDebugger()
        {
            foreach (Process p in DTE.Debugger.LocalProcesses)
            {
                if (p.ProcessID == AttachProcessID)
                {
                    Process2 p2 = (Process2)p;
                    if (p2.IsBeingDebugged)
                    {
                        p2.Detach(false);
                        return true;
                    }
                }
            }
            return false;
        }

        public bool IsDebugging
        {
            get
            {
                // Searches DebuggedProcesses rather than LocalProcesses, so only processes this
                // debugger is already debugging can match.
                foreach (Process p in DTE.Debugger.DebuggedProcesses)
                {
                    if (p.ProcessID == AttachProcessID)
                    {
                        Process2 p2 = (Process2)p;
                        if (p2.IsBeingDebugged)
                            return true;
                    }
                }
                return false;
            }
        }

        public void Build(string AppName, string AssemblyName)
        {
            // Records the IDs of the processes being debugged before the build so they can be
            // reattached afterwards. For example, if 4120 is being debugged and is still running
            // but no longer debugged after the build command, it is attached again.
            List<int> ProcessIDs = new List<int>();
            foreach (Process p in DTE.Debugger.DebuggedProcesses)
                ProcessIDs.Add(p.ProcessID);

            DTE.Windows.Item("{3AE79031-E1BC-11D0-8F78-00A0C9110057}").Activate();
            DTE.ExecuteCommand("Build.BuildSolution", string.Empty);

            // Processes that exited during the build no longer appear in LocalProcesses and are
            // skipped.
            foreach (Process p in DTE.Debugger.LocalProcesses)
            {
                if (ProcessIDs.Contains(p.ProcessID))
                {
                    Process2 p2 = (Process2)p;
                    if (!p2.IsBeingDebugged)
                    {
                        p2.Attach();
                    }
                }
            }
        }

        public void OpenSolution(string SolutionFileName)
        {
            // Order matters: the current solution is closed with SaveFirst = true, the debugger is
            // detached from every process, and only then is the new file opened.
            Solution solution = DTE.Solution as Solution;
            //close solution
            solution.Close(true);
            DTE.Debugger.DetachAll();
            solution.Open(SolutionFileName);
        }

        public void AddProject(string AppName, string AssemblyPath, string Content)
        {
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(AssemblyPath);
            string projectFile = fileInfo.Name;
            if (!ContainsProject(projectFile))
                DTE.Solution.AddFromFile(AssemblyPath, true);
        }

        /// <summary>
        /// Returns true on the first project whose full path ends in the given file name, compared
        /// ordinally and ignoring case.
        /// </summary>
        private bool ContainsProject(string projectFile)
        {
            foreach (Project p in DTE.Solution.Projects)
            {
                if (string.Equals(System.IO.Path.GetFileName(p.FullName), projectFile, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        public void OpenFile(string AppName, string AssemblyName,string FileName)
        {
            // Item paths are hierarchy names joined by backslashes, e.g. "MyApp\Core" for the
            // project node and "MyApp\Core\Form1.cs" for the file. The project node is expanded
            // first so the file item can be selected, then its default action opens it.
            DTE.Windows.Item("{3AE79031-E1BC-11D0-8F78-00A0C9110057}").Activate();
            (DTE.ActiveWindow.Object as UIHierarchy).GetItem(AppName + "\\" + AssemblyName).UIHierarchyItems.Expanded = true;
            (DTE.ActiveWindow.Object as UIHierarchy).GetItem(AppName + "\\" + AssemblyName + "\\" + FileName).Select(vsUISelectionType.vsUISelectionTypeSelect);
            (DTE.ActiveWindow.Object as UIHierarchy).DoDefaultAction();
            // Brings the window found under FileName to the front.
            DTE.Windows.Item(FileName).Activate();
        }
        public void AddFile(string AppName, string AssemblyName, string FileName)
        {
            // Selects the AppName\AssemblyName node first because AddExistingItem adds into the
            // project that is selected in the hierarchy.
            DTE.Windows.Item("{3AE79031-E1BC-11D0-8F78-00A0C9110057}").Activate();
            (DTE.ActiveWindow.Object as UIHierarchy).GetItem(AppName + "\\" + AssemblyName).Select(vsUISelectionType.vsUISelectionTypeSelect);
            DTE.ItemOperations.AddExistingItem(FileName);
        }

        public string GetFile(string AppName, string AssemblyName, string FileName)
        {
            return string.Empty;
        }

        public DateTime LastCheckTime
        {
            get { return DateTime.MaxValue; }
        }

        #endregion
    }
}
