/*
 * Shared constants for the named-pipe protocol: the pipe-name pattern keyed by a process ID, the
 * '|' separator between command arguments, and the fixed reply strings.
 */
using System.IO.Pipes;
using EnvDTE;
using EnvDTE80;

namespace Welroren.MDA.Base
{
    public static class VSProcessConst
    {
        //process pipe
        public const string PipeName = "iModelVSPipe{0}";
		
		//request string
		public const char ParamSplit = '|';
		public const string ContextSplit = "\n\r";
		//response string
		public const string OK = "ok";
		public const string Cancel = "cancel";
		public const string YES = "yes";
		public const string NO = "no";
		public const string NOTEXIST = "notexist";
		
        public static string GetPipeName(int DebugProcessID)
        {
            // For example, ID 4120 gives the pipe name "iModelVSPipe4120".
            return string.Format(PipeName, DebugProcessID);
        }
    }
}
