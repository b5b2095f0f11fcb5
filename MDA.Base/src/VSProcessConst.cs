/*
 * Shared constants for a named-pipe exchange keyed by a debug process ID: the pipe-name template,
 * the separators for parameters and for whole context blocks, and the fixed reply words.
 */
namespace Welroren.MDA.Base
{
    public static class VSProcessConst
    {
        public const string PipeName = "iModelVSPipe{0}";
        // Param split 
        public const char ParamSplit = '|';
        // all context contant 
        public const string ContextSplit = "\n\r";

        // command response 
        public const string OK = "ok";
        public const string Cancel = "cancel";
        public const string YES = "yes";
        public const string NO = "no";
        public const string NOTEXIST = "notexist";

        /// <summary>
        /// Fills the {0} placeholder in PipeName, so process ID 1234 gives the fixed prefix
        /// followed by 1234.
        /// </summary>
        public static string GetPipeName(int DebugProcessID)
        {
            return string.Format(PipeName, DebugProcessID);
        }
    }
}
