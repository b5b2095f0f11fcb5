using System.IO;
using System.Reflection;
using VisualStudio;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.VSAddin
{
    /// <summary>MDA.Base's VSCodeEditor, set by the client's -d switch, and the add-in (MDA.VSAddin) hosted as the Visual Studio stand-in hosts it.</summary>
    public class VSAddinTests
    {
        [Fact]
        public void ClientCommandsReachTheAddinsPipeServerAndTheAnswersComeBack()
        {
            int vsProcessID = System.Diagnostics.Process.GetCurrentProcess().Id;
            DTEStandIn dte = new DTEStandIn();
            VisualStudio.Program.LoadAddin(dte);
            ICodeEditor runTimeEditor = CodeEditorService.Editor;
            MethodInfo send = typeof(VSCodeEditor).GetMethod("DoSendCommand", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                new LoginInfo(new CommandLineParams(new[] { "-d=" + vsProcessID }));
                VSCodeEditor client = (VSCodeEditor)CodeEditorService.Editor;
                ((DebuggerStandIn)dte.Debugger).Attach(client.ThisProcessID);

                // the add-in's pipe server starts on its own thread: on a busy machine the client's first connect may come before it listens
                Assert.True(System.Threading.SpinWait.SpinUntil(() => client.IsDebugProcess(client.ThisProcessID) == VSProcessConst.YES, 10000));
                Assert.Equal("DebugProcessID=" + vsProcessID + " Connected", send.Invoke(null, new object[] { vsProcessID, VSCommand.ConnectSolution, "MDA,x.sln" }));
                Assert.True(CodeEditorService.StopDebugger());
                Assert.Equal(VSProcessConst.NO, client.IsDebugProcess(client.ThisProcessID));
                Assert.False(CodeEditorService.StopDebugger());
                // a command whose arguments can't be read is dropped, and the server answers the next one
                send.Invoke(null, new object[] { vsProcessID, VSCommand.IsDebugProcess, "x" });
                Assert.Equal(VSProcessConst.NO, client.IsDebugProcess(client.ThisProcessID));
                // a disconnect naming another process is refused, and the server goes on
                Assert.Equal("DebugProcessID=" + vsProcessID + " cannot connected", send.Invoke(null, new object[] { vsProcessID, VSCommand.DisconnectSolution, "other" }));
                Assert.Equal(VSProcessConst.NO, client.IsDebugProcess(client.ThisProcessID));
                client.OpenSolution(PathService.GetDynamicSolution());
                Assert.Equal(Path.GetFullPath(PathService.GetDynamicSolution()), dte.Solution.FileName);
            }
            finally
            {
                CodeEditorService.Editor = runTimeEditor;
                // the add-in's server thread ends on DisconnectSolution naming the connected process
                send.Invoke(null, new object[] { vsProcessID, VSCommand.DisconnectSolution, "MDA" });
            }
        }
    }
}
