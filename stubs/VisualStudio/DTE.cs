// Stands in for Visual Studio's automation objects (EnvDTE's DTE2, Debugger, Processes, Process2, Solution) as the
// add-in uses them: the debugger lists this machine's processes and attaches to / detaches from them by id, the
// solution opens and closes a solution file. Members that the add-in does not call throw NotImplementedException.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using EnvDTE80;

namespace VisualStudio
{
    static class Unused
    {
        public static Exception Member => new NotImplementedException("not called by the add-in");
    }

    public class DTEStandIn : DTE2
    {
        private readonly DebuggerStandIn debugger;
        private readonly SolutionStandIn solution = new SolutionStandIn();

        public DTEStandIn()
        {
            debugger = new DebuggerStandIn(this);
        }

        public Debugger Debugger => debugger;
        public Solution Solution => solution;

        public string Name => throw Unused.Member;
        public string FileName => throw Unused.Member;
        public string Version => throw Unused.Member;
        public object CommandBars => throw Unused.Member;
        public Windows Windows => throw Unused.Member;
        public Events Events => throw Unused.Member;
        public AddIns AddIns => throw Unused.Member;
        public Window MainWindow => throw Unused.Member;
        public Window ActiveWindow => throw Unused.Member;
        public vsDisplay DisplayMode { get => throw Unused.Member; set => throw Unused.Member; }
        public Commands Commands => throw Unused.Member;
        public Properties get_Properties(string Category, string Page) => throw Unused.Member;
        public SelectedItems SelectedItems => throw Unused.Member;
        public string CommandLineArguments => throw Unused.Member;
        public bool get_IsOpenFile(string ViewKind, string FileName) => throw Unused.Member;
        public DTE DTE => throw Unused.Member;
        public int LocaleID => throw Unused.Member;
        public WindowConfigurations WindowConfigurations => throw Unused.Member;
        public Documents Documents => throw Unused.Member;
        public Document ActiveDocument => throw Unused.Member;
        public Globals Globals => throw Unused.Member;
        public StatusBar StatusBar => throw Unused.Member;
        public string FullName => throw Unused.Member;
        public bool UserControl { get => throw Unused.Member; set => throw Unused.Member; }
        public ObjectExtenders ObjectExtenders => throw Unused.Member;
        public Find Find => throw Unused.Member;
        public vsIDEMode Mode => throw Unused.Member;
        public ItemOperations ItemOperations => throw Unused.Member;
        public UndoContext UndoContext => throw Unused.Member;
        public Macros Macros => throw Unused.Member;
        public object ActiveSolutionProjects => throw Unused.Member;
        public DTE MacrosIDE => throw Unused.Member;
        public string RegistryRoot => throw Unused.Member;
        public DTE Application => throw Unused.Member;
        public ContextAttributes ContextAttributes => throw Unused.Member;
        public SourceControl SourceControl => throw Unused.Member;
        public bool SuppressUI { get => throw Unused.Member; set => throw Unused.Member; }
        public string Edition => throw Unused.Member;
        public ToolWindows ToolWindows => throw Unused.Member;
        public void Quit() => throw Unused.Member;
        public object GetObject(string Name) => throw Unused.Member;
        public Window OpenFile(string ViewKind, string FileName) => throw Unused.Member;
        public void ExecuteCommand(string CommandName, string CommandArgs = "") => throw Unused.Member;
        public wizardResult LaunchWizard(string VSZFile, ref object[] ContextParams) => throw Unused.Member;
        public string SatelliteDllPath(string Path, string Name) => throw Unused.Member;
        public uint GetThemeColor(vsThemeColors Element) => throw Unused.Member;
    }

    public class DebuggerStandIn : Debugger
    {
        private readonly HashSet<int> attached = new HashSet<int>();

        public DebuggerStandIn(DTE2 dte)
        {
            DTE = dte;
        }

        public DTE DTE { get; }

        /// <summary>the processes running on this machine</summary>
        public Processes LocalProcesses =>
            new ProcessesStandIn(this, System.Diagnostics.Process.GetProcesses().Select(p => p.Id));

        /// <summary>
        /// Lists only ids passed to Attach and not yet detached, whether or not those processes
        /// still run; a real debugger tracks the processes it actually debugs.
        /// </summary>
        public Processes DebuggedProcesses => new ProcessesStandIn(this, attached.ToList());

        internal bool IsAttached(int id) => attached.Contains(id);

        public void Attach(int id)
        {
            if (attached.Add(id))
                Console.WriteLine("Visual Studio: debugger attached to process {0}", id);
        }

        internal void Detach(int id)
        {
            if (attached.Remove(id))
                Console.WriteLine("Visual Studio: debugger detached from process {0}", id);
        }

        public void DetachAll()
        {
            foreach (int id in attached.ToList())
                Detach(id);
        }

        public Breakpoints Breakpoints => throw Unused.Member;
        public Languages Languages => throw Unused.Member;
        public dbgDebugMode CurrentMode => throw Unused.Member;
        public Process CurrentProcess { get => throw Unused.Member; set => throw Unused.Member; }
        public EnvDTE.Program CurrentProgram { get => throw Unused.Member; set => throw Unused.Member; }
        public Thread CurrentThread { get => throw Unused.Member; set => throw Unused.Member; }
        public StackFrame CurrentStackFrame { get => throw Unused.Member; set => throw Unused.Member; }
        public bool HexDisplayMode { get => throw Unused.Member; set => throw Unused.Member; }
        public bool HexInputMode { get => throw Unused.Member; set => throw Unused.Member; }
        public dbgEventReason LastBreakReason => throw Unused.Member;
        public Breakpoint BreakpointLastHit => throw Unused.Member;
        public Breakpoints AllBreakpointsLastHit => throw Unused.Member;
        public DTE Parent => throw Unused.Member;
        public Expression GetExpression(string ExpressionText, bool UseAutoExpandRules = false, int Timeout = -1) => throw Unused.Member;
        public void StepInto(bool WaitForBreakOrEnd = true) => throw Unused.Member;
        public void StepOver(bool WaitForBreakOrEnd = true) => throw Unused.Member;
        public void StepOut(bool WaitForBreakOrEnd = true) => throw Unused.Member;
        public void Go(bool WaitForBreakOrEnd = true) => throw Unused.Member;
        public void Break(bool WaitForBreakMode = true) => throw Unused.Member;
        public void Stop(bool WaitForDesignMode = true) => throw Unused.Member;
        public void SetNextStatement() => throw Unused.Member;
        public void RunToCursor(bool WaitForBreakOrEnd = true) => throw Unused.Member;
        public void ExecuteStatement(string Statement, int Timeout = -1, bool TreatAsExpression = false) => throw Unused.Member;
        public void TerminateAll() => throw Unused.Member;
    }

    public class ProcessesStandIn : Processes
    {
        private readonly List<Process> items;

        public ProcessesStandIn(DebuggerStandIn debugger, IEnumerable<int> ids)
        {
            items = ids.Select(id => (Process)new ProcessStandIn(debugger, id)).ToList();
        }

        public int Count => items.Count;
        public IEnumerator GetEnumerator() => items.GetEnumerator();

        public DTE DTE => throw Unused.Member;
        public Debugger Parent => throw Unused.Member;
        public Process Item(object index) => throw Unused.Member;
    }

    public class ProcessStandIn : Process2
    {
        private readonly DebuggerStandIn debugger;

        public ProcessStandIn(DebuggerStandIn debugger, int id)
        {
            this.debugger = debugger;
            ProcessID = id;
        }

        public int ProcessID { get; }
        public bool IsBeingDebugged => debugger.IsAttached(ProcessID);
        public void Attach() => debugger.Attach(ProcessID);
        public void Detach(bool WaitForBreakOrEnd = true) => debugger.Detach(ProcessID);

        public string Name => throw Unused.Member;
        public Programs Programs => throw Unused.Member;
        public DTE DTE => throw Unused.Member;
        public Debugger Parent => throw Unused.Member;
        public Processes Collection => throw Unused.Member;
        public Transport Transport => throw Unused.Member;
        public string TransportQualifier => throw Unused.Member;
        public Threads Threads => throw Unused.Member;
        public string UserName => throw Unused.Member;
        public void Break(bool WaitForBreakMode = true) => throw Unused.Member;
        public void Terminate(bool WaitForBreakOrEnd = true) => throw Unused.Member;
        public void Attach2(object Engines) => throw Unused.Member;
    }

    public class SolutionStandIn : Solution
    {
        /// <summary>the open solution's file, empty when none is open</summary>
        public string FileName { get; private set; } = string.Empty;
        public bool IsOpen => FileName != string.Empty;

        /// <summary>
        /// Only stores the full path and prints it; unlike Visual Studio, no file is read and no
        /// projects are loaded.
        /// </summary>
        public void Open(string FileName)
        {
            this.FileName = System.IO.Path.GetFullPath(FileName);
            Console.WriteLine("Visual Studio: solution {0} opened", this.FileName);
        }

        /// <summary>
        /// SaveFirst is ignored here, where Visual Studio would save the solution before closing
        /// when it is true.
        /// </summary>
        public void Close(bool SaveFirst = false)
        {
            if (IsOpen)
                Console.WriteLine("Visual Studio: solution {0} closed", FileName);
            FileName = string.Empty;
        }

        public IEnumerator GetEnumerator() => throw Unused.Member;
        public DTE DTE => throw Unused.Member;
        public DTE Parent => throw Unused.Member;
        public int Count => throw Unused.Member;
        public Properties Properties => throw Unused.Member;
        public bool IsDirty { get => throw Unused.Member; set => throw Unused.Member; }
        public string get_TemplatePath(string ProjectType) => throw Unused.Member;
        public string FullName => throw Unused.Member;
        public bool Saved { get => throw Unused.Member; set => throw Unused.Member; }
        public Globals Globals => throw Unused.Member;
        public AddIns AddIns => throw Unused.Member;
        public object get_Extender(string ExtenderName) => throw Unused.Member;
        public object ExtenderNames => throw Unused.Member;
        public string ExtenderCATID => throw Unused.Member;
        public SolutionBuild SolutionBuild => throw Unused.Member;
        public Projects Projects => throw Unused.Member;
        public Project Item(object index) => throw Unused.Member;
        public void SaveAs(string FileName) => throw Unused.Member;
        public Project AddFromTemplate(string FileName, string Destination, string ProjectName, bool Exclusive = false) => throw Unused.Member;
        public Project AddFromFile(string FileName, bool Exclusive = false) => throw Unused.Member;
        public void Remove(Project proj) => throw Unused.Member;
        public void Create(string Destination, string Name) => throw Unused.Member;
        public ProjectItem FindProjectItem(string FileName) => throw Unused.Member;
        public string ProjectItemsTemplatePath(string ProjectKind) => throw Unused.Member;
    }
}
