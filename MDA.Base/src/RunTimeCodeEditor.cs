/*
 * Implements ICodeEditor for runtime use, where no code can be debugged, built or edited. The
 * debugging members report that nothing is running, the project and file operations throw
 * NotSupportedException, and OpenSolution does nothing.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    public class RunTimeCodeEditor : ICodeEditor
    {
        #region ICodeEditor 成员

        public bool DebugEnable
        {
            get { return false; }
            // Setting false is accepted silently; setting true throws MDAException, so a caller
            // cannot turn debugging on.
            set 
            {
                if (value)
                    throw new MDAException("Cannot debug");
            }
        }

        /// <summary>
        /// Returns DateTime.MaxValue, the latest possible date, for every read.
        /// </summary>
        public DateTime LastCheckTime
        {
            get { return DateTime.MaxValue; }
        }

        public bool StartDebugger()
        {
            return false;
        }

        /// <summary>
        /// Returns true although nothing was started; StartDebugger always returns false.
        /// </summary>
        public bool StopDebugger()
        {
            return true;
        }

        public bool IsDebugging
        {
            get { return false; }
        }

        public void Build(string AppName, string AssemblyName)
        {
            throw new NotSupportedException();
        }

        public void AddApp(string AppName)
        {
            throw new NotSupportedException();
        }

        public void AddProject(string AppName, string AssemblyName, string Content)
        {
            throw new NotSupportedException();
        }

        public void OpenFile(string AppName, string AssemblyName, string FileName)
        {
            throw new NotSupportedException();
        }

        public void AddFile(string AppName, string AssemblyName, string FileName)
        {
            throw new NotSupportedException();
        }

        public string GetFile(string AppName, string AssemblyName, string FileName)
        {
            throw new NotSupportedException();
        }

        public List<string> GetChangedFilesName()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Unlike the other operations, this one does nothing and does not throw.
        /// </summary>
        public void OpenSolution(string SolutionFileName)
        {
        }

        #endregion
    }
}
