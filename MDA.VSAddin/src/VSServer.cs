/*
 * Runs a named-pipe command server inside Visual Studio on a background thread and hands each
 * request to a VSProcessServer. StartWaiting launches the thread once. Each loop pass creates a
 * pipe named after the current process ID, serves exactly one client, reads one "code:args" line,
 * runs it and writes one reply line. The loop ends when a DisconnectSolution argument equals the
 * DebugProcessName recorded by an earlier ConnectSolution, after which StartWaiting can start a
 * fresh thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace Welroren.MDA.Base
{
    public class VSServer
    {
        #region properties

        /// <summary>
        /// server and create pipe thread
        /// </summary>
        private Thread WaitingThread;
        /// <summary>
        /// VS server
        /// </summary>
        private VSProcessServer Process;

        /// <summary>
        /// Set by a ConnectSolution command accepted while no saved solution is open; a later
        /// DisconnectSolution carrying the same name ends the server loop.
        /// </summary>
        private string _DebugProcessName;
        public string DebugProcessName
        {
            get { return _DebugProcessName; }
            set { _DebugProcessName = value; }
        }
        #endregion
        #region construct

        public VSServer(EnvDTE80.DTE2 VSApp, EnvDTE.AddIn AddIn)
        {
            Process = new VSProcessServer(VSApp, AddIn);
            WaitingThread = null;
        }

        #endregion

        #region public method

        public void StartWaiting()
        {
            // Allows one server thread at a time: repeated calls while it runs are ignored until
            // ServerThread clears the field on exit.
            if (WaitingThread != null) 
                return;
            WaitingThread = new Thread(new ThreadStart(ServerThread));
            WaitingThread.Start();
        }

        #endregion

        #region private method

        /// <summary>
        /// create pipe
        /// </summary>
        private void ServerThread()
        {
            string args;
            VSCommand command;
            string ret;
            bool toExit = false;

            //on Unix, Mono listens on one socket per pipe name and closes it with the last server instance, resetting
            //a client that connects between two commands: an idle second instance keeps the socket listening (so two are allowed)
            using (Environment.OSVersion.Platform == PlatformID.Unix ? new NamedPipeServerStream(VSProcessConst.GetPipeName(System.Diagnostics.Process.GetCurrentProcess().Id), PipeDirection.InOut, 2) : null)
            while (!toExit)
            {
                // Each pass serves one connection and disposes the stream after the reply, so a
                // client sends exactly one command per connection.
                using (NamedPipeServerStream pipeStream =
                    new NamedPipeServerStream(VSProcessConst.GetPipeName(System.Diagnostics.Process.GetCurrentProcess().Id), PipeDirection.InOut, 2))
                {
                    try
                    {
                        pipeStream.WaitForConnection();
                        using (StreamReader sr = new StreamReader(pipeStream))
                        using (StreamWriter sw = new StreamWriter(pipeStream))
                        {
                            // AutoFlush pushes the reply onto the pipe as soon as WriteLine
                            // returns, before the writer and pipe are disposed.
                            sw.AutoFlush = true;
                            // A client that disconnects without sending gives a null line, which
                            // makes ParseCommand throw; the catch below then drops that
                            // connection.
                            string str = sr.ReadLine();
                            // For example, "12:C:\x\App.csproj" yields command AddProject (12) and
                            // args "C:\x\App.csproj".
                            ParseCommand(str, out command, out args);
                            ret = RunCommand(args, command);
                            sw.WriteLine(ret);
                            // The reply is written before this check, so the disconnecting client
                            // still receives its answer.
                            if (command == VSCommand.DisconnectSolution && DebugProcessName == args)
                                toExit = true;
                        }
                    }
                    catch (Exception) { } // a broken pipe, or a command that can't be read or run: the next one is awaited
                }
            }
            // Clearing the field lets a later StartWaiting start a new server thread.
            WaitingThread = null;
        }


        /// <summary>
        /// Maps a command to a VSProcessServer call and returns the reply line. Codes without a
        /// case, such as AddApp or any undefined number, fall to default and get "ok".
        /// </summary>
        private string RunCommand(string args, VSCommand command)
        {
            switch (command)
            {
                case VSCommand.Loop:
                    return VSProcessConst.OK;
                case VSCommand.iModelActive:
                    return VSProcessConst.OK;
                #region Connect Command

                //check the ProcessID has been debugging
                case VSCommand.IsDebugProcess:
                    // args is the process ID in decimal; a non-number throws, and the client gets
                    // no reply.
                    return Process.IsDebugProcess(int.Parse(args));
                case VSCommand.ConnectSolution:
                    {
                        // args is "name,solutionPath", split at the first comma, so
                        // "App,C:\s\App.sln" gives the name "App". Without a comma IndexOf returns
                        // -1 and Substring throws. The name is stored only while the open
                        // solution's FileName is empty.
                        string _DebugProcessName = args.Substring(0, args.IndexOf(',') );
                        string solutionFileName = args.Substring(args.IndexOf(',') + 1);
                        if ((Process.DTE.Solution as EnvDTE.Solution).FileName == string.Empty)
                        {
                            DebugProcessName = _DebugProcessName;
                            return String.Format("DebugProcessID={0} Connected", System.Diagnostics.Process.GetCurrentProcess().Id);
                        }
                        return String.Format("DebugProcessID={0} cannot connected", System.Diagnostics.Process.GetCurrentProcess().Id);
                    }
                case VSCommand.DisconnectSolution:
                    {
                        // Only the name recorded by ConnectSolution gets the Disconnected reply;
                        // ServerThread repeats the same comparison to stop its loop.
                        if (DebugProcessName == args)
                        {
                            return String.Format("DebugProcessID={0} Disconnected", System.Diagnostics.Process.GetCurrentProcess().Id);
                        }
                        return String.Format("DebugProcessID={0} cannot connected", System.Diagnostics.Process.GetCurrentProcess().Id);
                    }

                #endregion

                
                case VSCommand.OpenSolution:
                    Process.OpenSolution(args);
                    return VSProcessConst.OK;
                case VSCommand.BuildProject:
                    Process.BuildProject(args);
                    return VSProcessConst.OK;
                case VSCommand.AddProject:
                    Process.AddProject(args);
                    return VSProcessConst.OK;
                case VSCommand.AddFile:
                    {
                        // These three commands expect exactly three '|'-separated values, e.g.
                        // "MyApp|Core|Form1.cs"; any other count throws from GetParams, and no
                        // reply is sent.
                        string[] paramArray = GetParams(args, 3);
                        Process.AddFile(paramArray[0],paramArray[1],paramArray[2]);
                        return VSProcessConst.OK;
                    }
                case VSCommand.OpenFile:
                    {
                        string[] paramArray = GetParams(args, 3);
                        Process.OpenFile(paramArray[0], paramArray[1], paramArray[2]);
                        return VSProcessConst.OK;
                    }
                case VSCommand.GetFile:
                    {
                        string[] paramArray = GetParams(args, 3);
                        Process.GetFile(paramArray[0], paramArray[1], paramArray[2]);
                        return VSProcessConst.OK;
                    }
                case VSCommand.StopDebugger:
                    // Stores the ID so StopDebugger knows which process to detach. If nothing was
                    // detached, the break leads to the "notexist" reply.
                    Process.AttachProcessID = int.Parse(args);
                    if (Process.StopDebugger())
                        return VSProcessConst.OK;
                    break;
                // Exit only answers "ok"; the loop itself ends only through DisconnectSolution.
                case VSCommand.Exit:
                    return VSProcessConst.OK;
                default:
                    return VSProcessConst.OK;
            }
            return VSProcessConst.NOTEXIST;
        }

        /// <summary>
        /// Splits on '|' without trimming, so "a|b|" yields three values, the last one empty, and
        /// passes the count check.
        /// </summary>
        private string[] GetParams(string args, int count)
        {
            string[] paramArray = args.Split(VSProcessConst.ParamSplit);
            if (paramArray.Length != count)
                throw new Exception(string.Format("Error:args {0} need has {1} number", args, count));
            return paramArray;
        }

        #endregion

        #region static Method

        /// <summary>
        /// Splits at the first ':' only, so args may contain further colons, such as drive paths.
        /// An empty code (line "" or ":x") becomes Loop; a non-numeric code makes int.Parse throw.
        /// </summary>
        private static void ParseCommand(string str, out VSCommand command, out string args)
        {
            string code;
            int split = str.IndexOf(':');
            if (split >= 0)
            {
                code = str.Substring(0, split);
                args = str.Substring(split + 1);
            }
            else
            {
                code = str;
                args = string.Empty;
            }
            if (string.IsNullOrEmpty(code))
                command = VSCommand.Loop;
            else
                command = (VSCommand)int.Parse(code);
        }

        #endregion
        
    }
}
