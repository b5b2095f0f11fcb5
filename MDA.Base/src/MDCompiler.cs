/*
 * Builds a library from stored script definitions, either by writing each script out as a source
 * file and compiling those files with the C# CodeDOM provider, or by compiling the generated text
 * directly. A single CompilerParameters instance created in the constructor is shared by every
 * step: GetRefAssemblys fills its reference list, the project writer reads that list back, and
 * CallCompile sets its output path just before compiling. The usual order is to generate the
 * source, resolve references, write the .csproj and then compile, so the project file matches what
 * the compiler was given. Static helpers also write Visual Studio solution files that tie an
 * application's client and server projects together. When compilation fails on the client side,
 * the user may choose to go on with a DLL already on disk.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.CodeDom.Compiler;
using System.IO;

using Welroren.MDA.Utils;
using Welroren.MDA.Core;
using System.Collections;
using System.Collections.Specialized;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// Each instance works for one AssemblyDefine; its output name is made from ProjectName,
    /// Timestamp and InMemory, so those three must stay stable between writing the project and
    /// compiling.
    /// </summary>
    public class MDCompiler
    {
        private AssemblyDefine define;
        private string projectName;
        private long timestamp;
        private bool inMemory;
        /// <summary>
        /// Shared by all compile paths; later steps overwrite its OutputAssembly, GenerateInMemory
        /// and ReferencedAssemblies, so settings made here are not final.
        /// </summary>
        private CompilerParameters parameters;
        private Assembly resultAssembly = null;
        private ICodeEditor codeEditor = null;
        public AssemblyDefine Define { get { return define; } private set { define = value; } }
        public string ProjectName { get { return projectName; } set { projectName = value; } }
        public long Timestamp { get { return timestamp; } set { timestamp = value; } }
        /// <summary>
        /// Builds the output path without an extension, which callers add as ".dll" or ".PDB". For
        /// example, ProjectName "Orders", Timestamp 42 and InMemory true give "Orders-42_DD" under
        /// CompileService.DynamicDllPath; with InMemory false the name is "Orders-42".
        /// </summary>
        public string GetDllFileName()
        {
            string s;
            if (this.InMemory)
                s = string.Format("{0}-{1}_DD", this.ProjectName, this.Timestamp);
            else
                s = string.Format("{0}-{1}", this.ProjectName, this.Timestamp);
            return Path.Combine(CompileService.DynamicDllPath, s);
        }

        public bool InMemory { get { return inMemory; } private set { inMemory = value; } }
        public System.CodeDom.Compiler.CompilerParameters Parameters { get => parameters; private set => parameters = value; }
        public Assembly ResultAssembly { get => resultAssembly; private set => resultAssembly = value; }
        public ICodeEditor CodeEditor
        {
            get => codeEditor;
            set => codeEditor = value;
        }

        /// <summary>
        /// Takes the project name and timestamp from the definition itself, so the output name
        /// follows the definition's name and version.
        /// </summary>
        public MDCompiler(AssemblyDefine define, bool InMemory) : this(define, InMemory, define.Name, define.Version.Timestamp) { }

        public MDCompiler(AssemblyDefine define, bool InMemory, string ProjectName, long Timestamp)
        {
            // Order matters here: ProjectName, Timestamp and InMemory must all be set before
            // GetDllFileName is called for OutputAssembly.
            this.Define = define;
            this.Timestamp = Timestamp;
            this.InMemory = InMemory;
            this.Parameters = new CompilerParameters();
            this.Parameters.GenerateExecutable = false;
            // Compiles with the DEBUG and TRACE symbols defined whatever the build.
            this.Parameters.CompilerOptions = "/define:DEBUG;TRACE";
            this.Parameters.GenerateInMemory = !InMemory;
            // Produces a .PDB next to the DLL, which is why CallCompile clears the old .PDB before
            // each build.
            this.Parameters.IncludeDebugInformation = true;
            // A null or empty project name falls back to the definition's AssemblyName.
            this.ProjectName = string.IsNullOrEmpty(ProjectName) ? this.Define.AssemblyName : ProjectName;
            this.Parameters.OutputAssembly = GetDllFileName() + ".dll";
            // Starts with no references; GetRefAssemblys fills the list before each compile.
            this.Parameters.ReferencedAssemblies.Clear();
        }

        public Assembly Compile()
        {
            // Loads the scripts stored for this definition; for Server and Client libraries the
            // list is then passed through SocketDefineHelper before compiling, while the other
            // library types compile the stored scripts as loaded.
            List<ScriptDefine> list = CompileService.s_Accessor.LoadScript(Define.ID);
            switch (Define.DllType_Code)
            {
                case DllType_Code.Server:
                    list = SocketDefineHelper.LoadSocketScripts(list, Define);
                    break;
                case DllType_Code.Client:
                    list = SocketDefineHelper.LoadSocketScripts(list, Define);
                    break;
                case DllType_Code. Resource:
                    break;
                case DllType_Code. Common:
                    break;
                case DllType_Code. Form:
                    break;
            }

            Assembly rtnAss = Compile(list);
            return rtnAss;
        }
        /// <summary>
        /// Wraps one script in a list so it goes through the same file-based path as a full
        /// compile.
        /// </summary>
        public Assembly Compile(ScriptDefine script)
        {
            List<ScriptDefine> list = new List<ScriptDefine>(1);
            list.Add(script);
            return Compile(list);
        }
        public Assembly Compile(List<ScriptDefine> list)
        {
            // Only dynamic definitions have scripts to build; any other kind is refused with an
            // MDAException before any file is touched.
            if (!Define.IsDynamic)
            {
                throw new MDAException("Can not compile pre-exists assembly {0}", Define.AssemblyName);
            }
            return DoCompileToFile(list);
        }

        /// <summary>
        /// Writes sources and the .csproj without compiling, using the same dynamic-definition
        /// check as Compile.
        /// </summary>
        public string CreateProject()
        {
            if (!Define.IsDynamic)
            {
                throw new MDAException("Can not compile pre-exists assembly {0}", Define.AssemblyName);
            }
            List<ScriptDefine> list = CompileService.s_Accessor.LoadScript(Define.ID);
            return DoCreateProject(list);
        }
        /// <summary>
        /// Skips the IsDynamic check and writes a project for whatever scripts are passed in.
        /// </summary>
        public string CreateProject(List<ScriptDefine> list)
        {
            return DoCreateProject(list);
        }

        public StringCollection GenerateRes(StringCollection result)
        {
            return result;
        }
        /// <summary>
        /// Fills the solution template with one project entry for the given assembly and writes it
        /// as "&lt;Name&gt;__DD.sln" in the local dynamic folder, returning that path.
        /// </summary>
        internal static string GetSolution(AssemblyDefine assembly)
        {
            string solutionTemplate = @"Microsoft Visual Studio Solution File, Format Version 10.00
# Visual Studio 2008
@DefineList@
Global
	GlobalSection(SolutionConfigurationPlatforms) = preSolution
		Debug|Any CPU = Debug|Any CPU
		Release|Any CPU = Release|Any CPU
	EndGlobalSection
	GlobalSection(ProjectConfigurationPlatforms) = postSolution
@ProjectSettingList@
	EndGlobalSection
	GlobalSection(SolutionProperties) = preSolution
		HideSolutionNode = FALSE
	EndGlobalSection
EndGlobal
";
            string projectDefine;
            string projectSetting;
            BuildProject(assembly.App, assembly, out projectDefine, out projectSetting);

            solutionTemplate = solutionTemplate.Replace("@DefineList@", projectDefine);
            solutionTemplate = solutionTemplate.Replace("@ProjectSettingList@", projectSetting);

            // WriteFile leaves the file untouched when its text is already identical.
            string sln = Path.Combine(PathService.GetLocalDynamicPath(), assembly.Name + "__DD.sln");
            WriteFile(sln, solutionTemplate);
            return sln;
        }
        /// <summary>
        /// Same template, but with two projects: the application's client and server assemblies,
        /// client first, joined into one solution named after the application.
        /// </summary>
        internal static string GetSolution(AppDefine app)
        {
            string solutionTemplate = @"Microsoft Visual Studio Solution File, Format Version 10.00
# Visual Studio 2008
@DefineList@
Global
	GlobalSection(SolutionConfigurationPlatforms) = preSolution
		Debug|Any CPU = Debug|Any CPU
		Release|Any CPU = Release|Any CPU
	EndGlobalSection
	GlobalSection(ProjectConfigurationPlatforms) = postSolution
@ProjectSettingList@
	EndGlobalSection
	GlobalSection(SolutionProperties) = preSolution
		HideSolutionNode = FALSE
	EndGlobalSection
EndGlobal
";
            AssemblyDefine cass = AssemblyDefine.GetByID(app.ClientDll_ID, true);
            AssemblyDefine sass = AssemblyDefine.GetByID(app.ServerDll_ID, true);
            string c_projectDefine;
            string c_projectSetting;
            BuildProject(app, cass, out c_projectDefine, out c_projectSetting);
            string s_projectDefine;
            string s_projectSetting;
            BuildProject(app, sass, out s_projectDefine, out s_projectSetting);

            // Both placeholders get the client block followed by the server block, so project
            // entries and their configuration lines keep the same order.
            solutionTemplate = solutionTemplate.Replace("@DefineList@", c_projectDefine + s_projectDefine);
            solutionTemplate = solutionTemplate.Replace("@ProjectSettingList@", c_projectSetting + s_projectSetting);
            string sln = Path.Combine(PathService.GetLocalDynamicPath(), app.Name + "__DD.sln");
            WriteFile(sln, solutionTemplate);
            return sln;
        }
        /// <summary>
        /// Produces the "Project(...)" entry and its four Debug/Release configuration lines. GUIDs
        /// are written upper case, and the project path is
        /// "&lt;AssemblyName&gt;\&lt;AssemblyName&gt;__DD.csproj", relative to the solution folder.
        /// </summary>
        private static void BuildProject(AppDefine app,AssemblyDefine ass, out string ProjectDefine, out string ProjectSetting)
        {
            ProjectDefine = "Project(\"{@App.UUID@}\") = \"@Assembly.Assembly_Name@__DD\", \"@Assembly.Assembly_Name@\\@Assembly.Assembly_Name@__DD.csproj\", \"{@Assembly.UUID@}\"\r\nEndProject\r\n";
            ProjectSetting = "\t\t{@Assembly.UUID@}.Debug|Any CPU.ActiveCfg = Debug|Any CPU\r\n\t\t{@Assembly.UUID@}.Debug|Any CPU.Build.0 = Debug|Any CPU\r\n\t\t{@Assembly.UUID@}.Release|Any CPU.ActiveCfg = Release|Any CPU\r\n\t\t{@Assembly.UUID@}.Release|Any CPU.Build.0 = Release|Any CPU\r\n";
            ProjectDefine = ProjectDefine.Replace("@App.UUID@", app.UUID.ToString().ToUpper());
            ProjectDefine = ProjectDefine.Replace("@Assembly.Assembly_Name@", ass.AssemblyName);
            ProjectDefine = ProjectDefine.Replace("@Assembly.UUID@", ass.UUID.ToString().ToUpper());
            ProjectSetting = ProjectSetting.Replace("@Assembly.UUID@", ass.UUID.ToString().ToUpper());
        }
        /// <summary>
        /// Writes only when the file is missing or its current text differs, so rebuilding
        /// identical content leaves the file and its timestamp as they were.
        /// </summary>
        private static void WriteFile(string fileName, string context)
        {
            bool bWrite = true;
            if (File.Exists(fileName))
            {
                string rtn = File.ReadAllText(fileName);
                if (rtn == context) bWrite = false;
            }
            if (bWrite) File.WriteAllText(fileName, context);
        }
        private string DoCreateProject(List<ScriptDefine> list)
        {
            #region //.复制文件

            // Every script gets its own file under "<dynamic path>\<AssemblyName>", named by
            // script.FileName; the folder is created when missing.
            string SourceDir = GetDynamicDllPath();
            foreach (ScriptDefine script in list)
            {
                string context = GenerateSrcText(script);

                WriteFile(Path.Combine(SourceDir, script.FileName), context);
            }

            #endregion

            // Must run before GetProjectFile, because the project's reference items are read from
            // Parameters.ReferencedAssemblies.
            GetRefAssemblys(list);


            List<string> codes = null;

            codes = new List<string>(list.Count);
            foreach (ScriptDefine script in list)
                codes.Add(Path.Combine(SourceDir, script.FileName));

            // Passes null, so the project gets no resource item group, since GetIncludeRes returns
            // an empty string for null.
            StringCollection resList = GenerateRes(null);

            string rtn = this.GetProjectFile(SourceDir, codes, resList);

            // Records when sources and project were last written, in CompileService.
            CompileService.LastCreateTime = DateTime.Now;
            return rtn;
        }
        /// <summary>
        /// Starts from the definition's project template and sets its GUID, namespace, assembly
        /// name and output folder, then appends item groups for references, source files and
        /// resources.
        /// </summary>
        private string GetProjectFile(string SourceDir, List<string> fileNames, StringCollection resList)
        {
            string projectTemplate = Define.GetProjTemplate();

            string projectName;
            FileInfo info = new FileInfo(GetDllFileName() + ".dll");
            // A file build writes "<ProjectName>.csproj"; an InMemory build writes
            // "<ProjectName>__DD.csproj", the name the solution files point at.
            if (!InMemory)
            {
                projectName = Path.Combine(SourceDir, this.ProjectName + ".csproj");
            }
            else
            {
                projectName = Path.Combine(SourceDir, this.ProjectName + "__DD.csproj");
            }

            // Removes the extension from the DLL name, so "Orders-42_DD.dll" gives the assembly
            // name "Orders-42_DD", keeping the IDE output the same as CallCompile's output.
            String assemblyName = info.Name.Substring(0, info.Name.Length - info.Extension.Length);

            CompileService.XmlSetValue(ref projectTemplate, "ProjectGuid", string.Format("{{{0}}}", Define.UUID));
            CompileService.XmlSetValue(ref projectTemplate, "RootNamespace", Define.NameSpace);
            CompileService.XmlSetValue(ref projectTemplate, "AssemblyName", assemblyName);
            // Sends IDE builds to the same folder CallCompile writes to.
            CompileService.XmlSetValue(ref projectTemplate, "OutputPath", info.DirectoryName);
            CompileService.XmlAddValue(ref projectTemplate, "ItemGroup", GetRefAssemblyItems());
            CompileService.XmlAddValue(ref projectTemplate, "ItemGroup", GetIncludeItems(fileNames));
            CompileService.XmlAddValue(ref projectTemplate, "ItemGroup", GetIncludeRes(resList));

            WriteFile(projectName, projectTemplate);

            return projectName;
        }
        /// <summary>
        /// Compiles the generated source text straight from memory, with no files written, and
        /// throws on any compile error rather than offering a fallback.
        /// </summary>
        private Assembly DoCompileInMemory(List<ScriptDefine> list)
        {
            TBroadcast.Send("编译{0}({1})...", Define.AssemblyName, list.Count);
            string SourceDir = GetDynamicDllPath();
            List<string> codes = new List<string>();
            foreach (ScriptDefine script in list)
            {
                string code = GenerateSrcText(script);
                codes.Add(code);
            }

            GetRefAssemblys(list);

            // Overrides whatever the constructor set, so this path always loads the result in
            // memory.
            this.Parameters.GenerateInMemory = true;

            Dictionary<string, string> providerOptions = new Dictionary<string, string>();
            // Asks CSharpCodeProvider for the v3.5 compiler, the same choice CallCompile makes.
            providerOptions.Add("CompilerVersion", "v3.5");

            CodeDomProvider provider = new Microsoft.CSharp.CSharpCodeProvider(providerOptions);
            CompilerResults result = provider.CompileAssemblyFromSource(this.Parameters, codes.ToArray());

            if (result.Errors.Count > 0)
            {
                ThrowErrors(result, Define.AssemblyName, true);
            }

            TBroadcast.Send("编译{0}", Define.AssemblyName);

            return result.CompiledAssembly;
        }
        /// <summary>
        /// Returns C# source for a class "AssemblyVersion_&lt;timestamp&gt;" deriving from
        /// BaseAssemblyVersion; for timestamp 42 its Timestamp property returns 42L. The doubled
        /// braces are format escapes that come out as single braces.
        /// </summary>
        public string GetAssemblyVersionClass(long timestamp)
        {
            return string.Format(
                @"
    public class {1}_{0} : BaseAssemblyVersion
    {{
        public override long Timestamp {{ get {{ return {0}L; }} }}
    }}", timestamp, "AssemblyVersion");
        }
        /// <summary>
        /// The main build path: stops the debugger, writes every script file, resolves references,
        /// collects resources, rewrites the .csproj and then compiles from the files on disk.
        /// </summary>
        internal Assembly DoCompileToFile(List<ScriptDefine> list)
        {
            CodeEditorService.StopDebugger();
            TBroadcast.Send("编译{0}({1})...", Define.AssemblyName, list.Count);
            string SourceDir = GetDynamicDllPath();
            List<string> pathList = new List<string>();
            foreach (ScriptDefine script in list)
            {
                string context = GenerateSrcText(script);
                WriteFile(Path.Combine(SourceDir, script.FileName), context);
                TBroadcast.Send("产生文件{0}", script.FileName);
            }

            GetRefAssemblys(list);
            // The result is discarded because GenerateRes fills the passed collection in place;
            // the same collection is then given to the project writer.
            GenerateRes(Parameters.EmbeddedResources);

            List<string> codes = null;

            codes = new List<string>(list.Count);
            foreach (ScriptDefine script in list)
                codes.Add(Path.Combine(SourceDir, script.FileName));
            GetProjectFile(SourceDir, codes, Parameters.EmbeddedResources);

            CompileService.LastCreateTime = DateTime.Now;
            // Returns null without calling the compiler when there are neither resources nor
            // source files.
            if (Parameters.EmbeddedResources.Count == 0 && codes.Count == 0) return null;
            // Compiles to disk (GenerateInMemory false) and from files (IsFromFile true), so
            // compiler errors point at the written source files.
            Assembly rtnAss = CallCompile(false, true, codes);
            TBroadcast.Send("编译完成{0}", Define.AssemblyName);
            return rtnAss;
        }

        /// <summary>
        /// Gives each assembly its own source folder below the local dynamic path and creates it on
        /// first use.
        /// </summary>
        internal string GetDynamicDllPath()
        {
            string SourceDir = PathService.GetLocalDynamicPath();
            SourceDir = Path.Combine(SourceDir, this.Define.AssemblyName);
            if (!Directory.Exists(SourceDir)) Directory.CreateDirectory(SourceDir);
            return SourceDir;
        }

        /// <summary>
        /// Compiles already written files; with a null script list, GetRefAssemblys uses only the
        /// definition's own reference list.
        /// </summary>
        internal Assembly DoCompileToFile(List<string> pathList)
        {
            TBroadcast.Send("编译{0}({1})...", Define.AssemblyName, pathList.Count);

            GetRefAssemblys(null);
            GenerateRes(Parameters.EmbeddedResources);

            if (Parameters.EmbeddedResources.Count == 0 && pathList.Count == 0) return null;
            Assembly rtnAss = CallCompile(false, true, pathList);

            TBroadcast.Send("编译完成{0}", Define.AssemblyName);
            return rtnAss;
        }

        /// <summary>
        /// Runs the compiler and loads the result from disk. Before compiling it makes sure the
        /// output folder exists and hands the old .PDB and, for disk builds, the old .dll to
        /// PathService.AbandonFile.
        /// </summary>
        private Assembly CallCompile(bool GenerateInMemory, bool IsFromFile, List<string> codes)
        {
            this.Parameters.GenerateInMemory = GenerateInMemory;
            if (!Directory.Exists(CompileService.DynamicDllPath)) Directory.CreateDirectory(CompileService.DynamicDllPath);

            string sln = GetDllFileName();

            PathService.AbandonFile(sln + ".PDB", false);
            if (!GenerateInMemory) PathService.AbandonFile(sln + ".dll", false);

            Dictionary<string, string> providerOptions = new Dictionary<string, string>();
            providerOptions.Add("CompilerVersion", "v3.5");
            CodeDomProvider provider = new Microsoft.CSharp.CSharpCodeProvider(providerOptions);
            CompilerResults result;

            // Resets the output path from the current ProjectName and Timestamp, so changes made
            // after construction still reach the file name.
            this.Parameters.OutputAssembly = sln + ".dll";

            try
            {
                TBroadcast.Send("编译{0}...", sln);
                TMonitor.Begin("Call out compilor");
                if (IsFromFile)
                    result = provider.CompileAssemblyFromFile(this.Parameters, codes.ToArray());
                else
                    result = provider.CompileAssemblyFromSource(this.Parameters, codes.ToArray());
            }
            finally
            {
                // Ends the monitor timing even when the provider throws.
                TMonitor.End();
            }
            if (result.Errors.Count > 0)
            {
                // Called with throwError false: on the server this throws, but on the client the
                // user may choose to go on, and the code below then looks for a DLL to load.
                ThrowErrors(result, Define.AssemblyName, false);
                if (!GenerateInMemory)
                {
                    if (File.Exists(sln + ".dll"))
                        return Assembly.LoadFile(sln + ".dll");

                    // Looks for files whose names begin with the assembly name and end in ".dll",
                    // sorts them by name and loads the last; with none found the call throws.
                    string[] fils = Directory.GetFiles(CompileService.DynamicDllPath, Define.AssemblyName + "*.dll", SearchOption.TopDirectoryOnly);
                    List<string> fileList = new List<string>(fils);
                    fileList.Sort();
                    if (fileList.Count > 0)
                    {
                        return Assembly.LoadFile(fileList[fileList.Count - 1]);
                    }
                    throw new MDAException("Compile error {0}, Cannot load last version DLL. please fetch code and re-inter", Define.AssemblyName);

                }
                throw new MDAException("Compile error {0}", Define.AssemblyName);
            }
            // Loaded from the output file rather than taken from result.CompiledAssembly, so every
            // file build returns the DLL on disk.
            return ResultAssembly = Assembly.LoadFile(sln + ".dll");
        }

        /// <summary>
        /// Lists each non-warning error as file name, line and text under a heading naming e. It
        /// throws when throwError is set or when not running on the client; on the client it asks
        /// the user whether to go on with the version compiled before, throwing only if they decline,
        /// and otherwise returns normally. It returns at once when the result holds no errors.
        /// </summary>
        public void ThrowErrors(CompilerResults result, string e, bool throwError)
        {
            if (result.Errors.Count == 0) return;
            StringBuilder rtn = new StringBuilder();

            rtn.AppendLine(string.Format("{0} Compile Error: ", e));
            foreach (CompilerError error in result.Errors)
            {
                if (!error.IsWarning)
                {
                    rtn.AppendLine(string.Format("File: {0}, Line: {1}, Error: {2}", Path.GetFileName(error.FileName), error.Line, error.ErrorText));
                }
            }
            if (throwError || !AppConst.IsClientSide)
            {
                throw new MDAException(rtn.ToString());
            }
            else
            {
                if (!MessageService.AskQuestion(rtn.ToString() + "是否继续使用之前编译的版本？"))
                    throw new MDAException(rtn.ToString());
            }
        }

        /// <summary>
        /// Turns each referenced path into a project reference. A path that exists gets a HintPath
        /// with its full path and SpecificVersion False; one that does not gets a bare Reference
        /// with just the file name minus its extension.
        /// </summary>
        private string GetRefAssemblyItems()
        {
            StringBuilder rtn = new StringBuilder();
            rtn.AppendLine("<ItemGroup>");
            foreach (string ass in Parameters.ReferencedAssemblies)
            {
                FileInfo info = new FileInfo(ass);
                string assemblyName = info.Name.Substring(0, info.Name.Length - info.Extension.Length);
                if (info.Exists)
                {
                    rtn.AppendFormat("\r\n<Reference Include=\"{0}, Culture=neutral, processorArchitecture=MSIL\">\r\n      <SpecificVersion>False</SpecificVersion>\r\n      <HintPath>{2}</HintPath>\r\n</Reference>\r\n", assemblyName, info.Extension, ass);
                }
                else
                    rtn.AppendFormat("<Reference Include=\"{0}\" />", assemblyName);
                rtn.AppendLine();
            }
            rtn.AppendLine("</ItemGroup>");
            return rtn.ToString();
        }
        /// <summary>
        /// Lists only files that exist, by bare file name, which works because the .csproj is
        /// written into the same folder as the sources.
        /// </summary>
        private string GetIncludeItems(List<string> fileNames)
        {
            StringBuilder rtn = new StringBuilder();
            rtn.AppendLine("<ItemGroup>");
            foreach (string f in fileNames)
            {
                FileInfo info = new FileInfo(f);
                if (info.Exists)
                    rtn.AppendFormat("<Compile Include=\"{0}\" />", info.Name);
                rtn.AppendLine();
            }
            rtn.AppendLine("</ItemGroup>");
            return rtn.ToString();
        }

        private string GetIncludeRes(StringCollection fileNames)
        {
            // Null or empty input gives an empty string, so no empty ItemGroup is added to the
            // project.
            if (fileNames == null || fileNames.Count == 0) return string.Empty;
            StringBuilder rtn = new StringBuilder();
            rtn.AppendLine("<ItemGroup>");
            foreach (string f in fileNames)
            {
                FileInfo info = new FileInfo(f);
                if (info.Exists)
                    rtn.AppendFormat("<EmbeddedResource Include=\"{0}\" />", info.Name);
                rtn.AppendLine();
            }
            rtn.AppendLine("</ItemGroup>");
            return rtn.ToString();
        }

        /// <summary>
        /// Rebuilds Parameters.ReferencedAssemblies from scratch. Names are kept case-insensitively
        /// so that each assembly appears only once. The definition's own references come first and
        /// take precedence; script-level names are added only when not already present and when
        /// GetByName finds them.
        /// </summary>
        public void GetRefAssemblys(List<ScriptDefine> list)
        {
            Dictionary<string, string> rtn = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            List<int> listInter = Define.RefAssemblyList;
            AssemblyDefine refAss;
            foreach (int defID in listInter)
            {
                refAss = AssemblyDefine.GetByID(defID, true);
                // A later entry with the same name replaces the earlier one here, because the
                // indexer overwrites.
                rtn[refAss.Name] = refAss.GetFullPath();
            }

            if (list != null)
            {
                foreach (ScriptDefine script in list)
                {
                    if (script.RefAssemblys == null)
                        continue;//单元；未经分解，未有脚本。仅有结构

                    foreach (string ass in script.RefAssemblys)
                    {
                        // Skipping known names keeps a definition-level path from being replaced
                        // by a script-level one.
                        if (!rtn.ContainsKey(ass))
                        {
                            refAss = AssemblyDefine.GetByName(ass, false);
                            if (refAss != null)
                                rtn[refAss.Name] = refAss.GetFullPath();
                        }
                    }
                }
            }

            Parameters.ReferencedAssemblies.Clear();

            foreach (KeyValuePair<string,string> key in rtn)
            {
                // Two names that resolve to the same path are added once, and empty paths are left
                // out.
                if (!Parameters.ReferencedAssemblies.Contains(key.Value) && key.Value.Length>0)
                {
                    Parameters.ReferencedAssemblies.Add(key.Value);
                }
            }
        }
        /// <summary>
        /// Returns the path itself when the file exists; otherwise tries a ".deploy" copy, copying
        /// it into CompileService.DynamicDllPath under the plain name, then an existing copy there;
        /// returns an empty string when none is found.
        /// </summary>
        private string GetDeployFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                return fileName;
            }
            FileInfo fileInfo = new FileInfo(fileName);

            if (File.Exists(fileName + ".deploy"))
            {
                FileInfo fileInfo2 = new FileInfo(fileName + ".deploy");
                if (!fileInfo.Exists || fileInfo.Length != fileInfo2.Length)
                    File.Copy(fileName + ".Deploy", CompileService.DynamicDllPath + fileInfo.Name, true);
                return CompileService.DynamicDllPath + fileInfo.Name;
            }
            else if (File.Exists(CompileService.DynamicDllPath + fileInfo.Name))
                return CompileService.DynamicDllPath + fileInfo.Name;
            else
                return string.Empty;
        }

        /// <summary>
        /// Full code files are returned as they are; other scripts are wrapped in using lines and
        /// the definition's namespace, giving "using A;" lines, a blank line, "namespace N {", the
        /// class code indented one level, and "}".
        /// </summary>
        private string GenerateSrcText(ScriptDefine script)
        {
            if (script.CodeType_Code == TCodeType.AllCodeFile)
                return script.GetClassCode();

            using (TextWriter buffer = new StringWriter())
            {
                using (IndentedTextWriter tw = new IndentedTextWriter(buffer, TCodeTag.GetIndentStr(1)))
                {
                    tw.Indent = 0;
                    ICollection<string> set = GetUseNamespace(script);

                    foreach (string s in set)
                        tw.WriteLine("using {0};", s);
                    tw.WriteLine();

                    tw.WriteLine("namespace " + this.Define.NameSpace);
                    tw.WriteLine("{");
                    tw.Indent++;

                    tw.WriteLine(script.GetClassCode());
                    tw.WriteLine();

                    tw.Indent--;
                    tw.WriteLine("}");
                }
                return buffer.ToString();
            }
        }

        /// <summary>
        /// Merges the definition's namespaces with the script's own and removes duplicates. For
        /// example, "using System; using System.Xml;" splits into "using", "System", "using" and
        /// "System.Xml", and the literal token "using" is dropped, leaving System and System.Xml.
        /// </summary>
        private ICollection<string> GetUseNamespace(ScriptDefine script)
        {
            Dictionary<string, string> rtn = new Dictionary<string, string>();
            string[] usings = Define.UsingNamespaces.Split(new char[] { '\r', '\n', ';', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string use in usings)
            {
                // The comparison is case-sensitive, so only the lower-case keyword is dropped.
                if (string.Compare(use, "using", false) != 0)
                    rtn[use] = use;
            }
            if (script.Using != null)
            {
                foreach (string use in script.Using)
                {
                    rtn[use] = use;
                }
            }
            return rtn.Keys;
        }

        /// <summary>
        /// Groups scripts by Assembly_ID, creating each group on first sight and skipping null
        /// entries.
        /// </summary>
        private static Dictionary<int, List<ScriptDefine>> SplitList(List<ScriptDefine> list)
        {
            Dictionary<int, List<ScriptDefine>> rtn = new Dictionary<int, List<ScriptDefine>>();
            List<ScriptDefine> t;
            foreach (ScriptDefine def in list)
            {
                if (def == null)
                    continue;
                if (!rtn.TryGetValue(def.Assembly_ID, out t))
                {
                    t = new List<ScriptDefine>();
                    rtn.Add(def.Assembly_ID, t);
                }
                t.Add(def);
            }
            return rtn;
        }

        /// <summary>
        /// Uses PluginCompiler to generate the scripts for one hoster and compiles everything it
        /// returns. A result with exactly one entry ends the call without compiling.
        /// </summary>
        public void CompileOneHost(int HosterID, TConnection conn)
        {
            PluginCompiler pc = new PluginCompiler(this.Define, conn);
            List<int> list = new List<int>();
            list.Add(HosterID);
            Dictionary<int, ScriptDefine> r = pc.Generate((Dictionary<int, ScriptDefine>)null, list, (List<int>)null);
            if (r.Count == 1)
            {
                return;
            }
            
            List<ScriptDefine> rtn = new List<ScriptDefine>();
            foreach (var f in r.Values)
            {
                rtn.Add(f);
            }
            this.Compile(rtn);
        }


        /// <summary>
        /// Orders integers from largest to smallest: for x 3 and y 7 it returns 4, so 7 sorts
        /// before 3.
        /// </summary>
        private static int ReverseCompare(int x, int y)
        {
            return y - x;
        }
    }

    /// <summary>
    /// Base for the generated "AssemblyVersion_&lt;timestamp&gt;" classes; the base value 0 is
    /// returned when no override is present.
    /// </summary>
    public class BaseAssemblyVersion
    {
        public virtual long Timestamp { get { return 0L; } }
    }
}
