/*
 * Reads edited source files back into parameter snippets and code snippets keyed by number. Each
 * file is scanned with two regular expressions. Each captures the text between an opening marker
 * comment, which names param or code with a number and start, and the next marker comment
 * containing end; the number becomes the key. ExtractCode walks a directory tree for files written
 * after a given time whose names match a pattern, and merges both kinds of snippets across those
 * files. It then stores the current time in CompileService.LastCreateTime, which OpenSolution also
 * sets after opening the debug solution.
 */
namespace Welroren.MDA.Base
{
    using System;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Collections.Generic;
    using Welroren.MDA.Utils;

    public class PluginExtractCode
    {
        /// <summary>
        /// Case-insensitive, with the dot matching newlines. Group 1, inside the lookbehind,
        /// captures the digits, and the lazy body stops at the first end marker. The lookarounds
        /// keep leading and trailing whitespace out of the match.
        /// </summary>
        public const string regStr = @"(?is)(?<=//[^/]+?\D+param[^/]+(\d+)[^/]*?start[^/]+//\s*)(?!\s).+?(?=\s*//[^/]+end[^/]+//)";
        /// <summary>
        /// Same structure as regStr, with code in place of param.
        /// </summary>
        public const string regCodeStr = @"(?is)(?<=//[^/]+?\D+code[^/]+(\d+)[^/]*?start[^/]+//\s*)(?!\s).+?(?=\s*//[^/]+end[^/]+//)";
        public Dictionary<int, string> PluginExtract(string FileName)
        {
            DirectoryInfo directory = new DirectoryInfo(FileName);
            string strCode = File.ReadAllText(FileName);
            Dictionary<int, string> PluginDics = new Dictionary<int, string>();
            MatchCollection matchs = Regex.Matches(strCode, regStr);
            foreach (Match match in matchs)
            {
                string value = match.Value;
                // The digit group is converted with Convert.ToInt32, so a number too large for int
                // throws OverflowException.
                int key = Convert.ToInt32(match.Groups[1].Value);
                value = FmtValue(value);

                // Blocks numbered 0 are read but never stored.
                if (key != 0)
                {
                    // The indexer is used, so a later block in the file with the same number
                    // replaces an earlier one.
                    PluginDics[key] = value;
                }
            }

            return PluginDics;
        }

        public Dictionary<int, string> CodeExtract(string FileName)
        {
            DirectoryInfo directory = new DirectoryInfo(FileName);
            string strCode = File.ReadAllText(FileName);
            Dictionary<int, string> PluginDics = new Dictionary<int, string>();
            MatchCollection matchs = Regex.Matches(strCode, regCodeStr);
            foreach (Match match in matchs)
            {
                string value = match.Value;
                int key = Convert.ToInt32(match.Groups[1].Value);
                // Code blocks containing Response.Write are skipped, so FmtValue's conversion
                // branch is reached only for parameter blocks.
                if (value.Contains("Response.Write")) continue;
                value = FmtValue(value);

                if (key != 0)
                {
                    // Add is used, so the same number twice in one file throws ArgumentException.
                    PluginDics.Add(key, value);
                }
            }

            return PluginDics;
        }

        private static string FmtValue(string value)
        {
            // Text containing Response.Write is converted by MDUnTranslator; all other text goes
            // through PluginService.RemoveCodeSpace.
            if (value.Contains("Response.Write"))
            {
                MDUnTranslator md = new MDUnTranslator(value);
                value = md.UnTranslatorStr;
            }
            else
            {
                value = PluginService.RemoveCodeSpace(value);
            }

            return value;
        }

        public void OpenSolution()
        {
            // The solution lives in the local dynamic path and is copied from the install template
            // only when missing, so an existing solution is not overwritten.
            string projFile = Path.Combine(PathService.GetLocalDynamicPath(), "iModelDebug.sln");
            if (!File.Exists(projFile))
                File.Copy(Path.Combine(PathService.InstallPath, @"Templates\iModelDebug.sln.Template"), projFile);
            // Process.Start opens the .sln with its associated program, and the returned process
            // object is disposed at once without waiting.
            using (System.Diagnostics.Process.Start(projFile)) { }
            // Set after opening, so the two-argument ExtractCode only picks up files saved after
            // this point.
            CompileService.LastCreateTime = System.DateTime.Now;
        }

        public ExtractCodeAndPlugin ExtractCode(string filePath, string FileNamePatern)
        {
            return ExtractCode(filePath, FileNamePatern, CompileService.LastCreateTime);
        }

        public ExtractCodeAndPlugin ExtractCode(string filePath, string FileNamePatern, DateTime FromTime)
        {
            DirectoryInfo directory = new DirectoryInfo(filePath);
            // A missing directory gives null, not an empty result.
            if (!directory.Exists)
            {
                return null;
            }

            Dictionary<int, string> PluginDics = new Dictionary<int, string>();
            Dictionary<int, string> CodeDics = new Dictionary<int, string>();
            FileInfo[] found = directory.GetFiles("*", SearchOption.AllDirectories);
            foreach (FileInfo file in found)
            {
                // The time must be strictly later than FromTime, so a file written exactly at
                // FromTime is skipped.
                if (file.LastWriteTime > FromTime)
                {
                    // The pattern is converted by TStringHelper.FileFilter2RegMax and matched
                    // against the file name only, not the full path.
                    if (Regex.IsMatch(file.Name, TStringHelper.FileFilter2RegMax(FileNamePatern)))
                    {
                        Dictionary<int, string> dic = PluginExtract(file.FullName);
                        foreach (int key in dic.Keys)
                        {
                            // A later file in the enumeration overwrites a snippet from an earlier
                            // file with the same number.
                            PluginDics[key] = dic[key];
                        }

                        Dictionary<int, string> cdic = CodeExtract(file.FullName);
                        foreach (int key in cdic.Keys)
                        {
                            CodeDics[key] = cdic[key];
                        }
                    }
                }
            }

            ExtractCodeAndPlugin Res = new ExtractCodeAndPlugin();
            Res.Code = CodeDics;
            Res.Plugin = PluginDics;
            // Updated even when no file matched, so the next call starts from now.
            CompileService.LastCreateTime = DateTime.Now;
            return Res;
        }
    }
}
