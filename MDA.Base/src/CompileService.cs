/*
 * Builds, loads and publishes the dynamic assemblies described by assembly and script definitions.
 * CheckAndLoad loads an existing dll when one is present. Otherwise it downloads the dll on the
 * client at runtime, or compiles it locally. The compile entry points group scripts by assembly ID
 * through SplitList and run one MDCompiler per group. Deploy and DeployAll set AppEnv.IsDesigning
 * to true while they run and restore the earlier value in finally, which also switches
 * DynamicDllPath. Published dlls move as TZip-compressed byte buffers through the shared, lazily
 * created s_Accessor.
 */
using System;
using System.Linq;

using System.CodeDom.Compiler;
using System.CodeDom;

using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.IO;
using System.IO.Compression;
using Welroren.MDA.Utils;



namespace Welroren.MDA.Base
{
    public static class CompileService
    {
        internal const string AssemblyVersionClassName = "AssemblyVersion";
        /// <summary>
        /// Name of the cache subfolder that GetDownLoadFile creates and writes published packages
        /// into.
        /// </summary>
        const string DownLoadFile = "DownLoadApp";
        
        static DateTime _LastCreateTime = DateTime.Now;
        //项目创建时间，如果为本次启动后则刷新项目文件
        public static DateTime LastCreateTime
        {
            get { return CompileService._LastCreateTime; }
            set { CompileService._LastCreateTime = value; }
        }

        /// <summary>
        /// Backing field for s_Accessor. It stays null until the first read, which creates a
        /// CompileAccessorFromCache. Every later read reuses that instance, including the calls
        /// from DownLoad, Deploy and DeployAll.
        /// </summary>
        static ICompileAccessor s__Accessor;
        public static ICompileAccessor s_Accessor
        {
            get
            {
                if (s__Accessor == null)
                {
                    s__Accessor = new CompileAccessorFromCache();
                }
                return s__Accessor;
            }
        }

        /// <summary>
        /// The file name is Define.GetDllName() plus ".dll". When that file exists it is loaded as
        /// it is, with no version check, and nothing is compiled or downloaded. On the client at
        /// runtime the download is made with NeedExits true, so an unpublished assembly throws
        /// instead of returning null. Everywhere else the assembly is compiled to a file.
        /// </summary>
        public static Assembly CheckAndLoad(AssemblyDefine Define)
        {
            string fileName = Define.GetDllName() +".dll";

            Assembly rd = null;
            if (File.Exists(fileName))
            {
                rd = Assembly.LoadFile(fileName);
                return rd;
            }
            if (!AppEnv.IsDesigning && AppConst.IsClientSide)
                rd = DownLoad(Define, true);
            else
            {
                MDCompiler Com = new MDCompiler(Define, false);
                rd = Com.Compile();
            }
            return rd;
        }

        /// <summary>
        /// Design mode uses the "bbin\" folder and runtime uses "bin\", both under the local
        /// dynamic path. The value therefore changes while Deploy or DeployAll holds IsDesigning at
        /// true.
        /// </summary>
        public static string DynamicDllPath
        {
            get
            {
                if (AppEnv.IsDesigning)
                    return PathService.GetLocalDynamicPath() + "bbin\\";
                else
                    return PathService.GetLocalDynamicPath() + "bin\\";
            }
        }

        /// <summary>
        /// Inserts values directly after the first closing tag, that is, outside the element. The
        /// offset adds 3 for the characters "&lt;/" and "&gt;". Example: xml
        /// "&lt;a&gt;x&lt;/a&gt;", propertyName "a", values "y": the closing tag is at index 4,
        /// 4+1+3=8, and the result is "&lt;a&gt;x&lt;/a&gt;y". A missing closing tag throws
        /// MDAException.
        /// </summary>
        public static void XmlAddValue(ref string xml, string propertyName, string values)
        {
            int indexBegin = xml.IndexOf("</" + propertyName + ">");
            if (indexBegin < 0)
                throw new MDAException("Proprty Name{0} not exists in xml", propertyName);
            xml = xml.Substring(0, indexBegin + propertyName.Length + 3)
                + values + xml.Substring(indexBegin + propertyName.Length + 3);
        }

        /// <summary>
        /// Replaces everything between the first "&lt;name&gt;" and the first "&lt;/name&gt;". The
        /// offset adds 2 for "&lt;" and "&gt;". Example: "&lt;a&gt;x&lt;/a&gt;" with value "y": the
        /// opening tag is at index 0, so the first 3 characters are kept, then "y", then the text
        /// from index 4, giving "&lt;a&gt;y&lt;/a&gt;". An opening tag that carries attributes is
        /// not matched and throws.
        /// </summary>
        public static void XmlSetValue(ref string xml, string propertyName, string value)
        {
            int indexBegin = xml.IndexOf("<" + propertyName + ">");
            int indexEnd = xml.IndexOf("</" + propertyName + ">");
            if (indexBegin < 0 || indexEnd < 0)
                throw new MDAException("Proprty Name{0} not exists in xml", propertyName);
            xml = xml.Substring(0, indexBegin + propertyName.Length + 2)
                + value + xml.Substring(indexEnd);
        }

        /// <summary>
        /// 将一组组件定义依据组件ID归组,忽略空的组件定义
        /// </summary>
        static Dictionary<int, List<ScriptDefine>> SplitList(List<ScriptDefine> list)
        {
            Dictionary<int, List<ScriptDefine>> ScriptDict
                = new Dictionary<int, List<ScriptDefine>>();
            foreach (ScriptDefine item in list)
            {
                if (item==null)
                    continue;
                List<ScriptDefine> newScriptList;
                // The first script seen for an assembly ID creates that ID's list. Later scripts
                // with the same ID are appended in input order.
                if (!ScriptDict.TryGetValue(item.Assembly_ID, out newScriptList))
                {
                    newScriptList = new List<ScriptDefine>();
                    ScriptDict.Add(item.Assembly_ID, newScriptList);
                }
                newScriptList.Add(item);
            }
            return ScriptDict;
        }

        /// <summary>
        /// Creates one project per assembly group, not in memory, and returns the project names in
        /// the order the dictionary enumerates its groups.
        /// </summary>
        public static List<string> BatchProject(List<ScriptDefine> list)
        {
            Dictionary<int, List<ScriptDefine>> ScriptDict = SplitList(list);
            List<string> ProjectList = new List<string>(ScriptDict.Count);
            foreach (KeyValuePair<int, List<ScriptDefine>> item in ScriptDict)
            {
                MDCompiler Com = new MDCompiler(AssemblyDefine.GetByID(item.Key, true), false);
                ProjectList.Add(Com.CreateProject(item.Value));
            }
            return ProjectList;
        }

        /// <summary>
        /// Uses the script's own Assembly property rather than looking the assembly up by ID, and
        /// compiles just this one script.
        /// </summary>
        public static void Compile(ScriptDefine script, bool inMemory)
        {
            List<ScriptDefine> sxList = new List<ScriptDefine>();
            sxList.Add(script);
            MDCompiler Com = new MDCompiler(script.Assembly, inMemory);
            Com.Compile(sxList);
        }

        /// <summary>
        /// The dictionary keys are discarded. Only the non-null values are passed on, grouped by
        /// their own Assembly_ID.
        /// </summary>
        public static void BatchCompile(Dictionary<int, ScriptDefine> list, bool inMemory )
        {
            List<ScriptDefine> sxList = new List<ScriptDefine>();
            foreach (KeyValuePair<int, ScriptDefine> item in list)
            {
                if (item.Value != null)
                    sxList.Add(item.Value);
            }
            BatchCompile(sxList, inMemory);
        }

        /// <summary>
        /// 编译多个组件定义
        /// </summary>
        public static void BatchCompile(List<ScriptDefine> list , bool inMemory)
        {
            Dictionary<int, List<ScriptDefine>> ScriptDict = SplitList(list);
            foreach (KeyValuePair<int, List<ScriptDefine>> item in ScriptDict)
            {
                MDCompiler Com = new MDCompiler(AssemblyDefine.GetByID(item.Key,true), inMemory);
                Com.Compile(item.Value);
            }
        }

        /// <summary>
        /// Maps a member kind to the kind that hosts it. Function and EntityTable map to Entity,
        /// Field maps to Table, and Command and Control map to Form. Atom, DataFlow and any kind
        /// not listed map to themselves.
        /// </summary>
        public static MDClassCode GetHostClassCode(MDClassCode classCode)
        {
            switch (classCode)
            {
                case MDClassCode.Atom:
                    return MDClassCode.Atom;
                case MDClassCode.DataFlow:
                    return classCode;
                case MDClassCode.Entity:
                case MDClassCode.Function:
                case MDClassCode.EntityTable:
                    return MDClassCode.Entity;
                case MDClassCode.Table:
                case MDClassCode.Field:
                    return MDClassCode.Table;
                case MDClassCode.Command:
                case MDClassCode.Form:
                case MDClassCode.Control:
                    return MDClassCode.Form;
                default:
                    return classCode;
            }
        }

        /// <summary>
        /// 获取插件运行类的插入对象ID
        /// </summary>
        /// <param name="owner_id">插入组件ID</param>
        public static int GetPluginHostID(int owner_id, int Parent_ID, MDClassCode classCode)
        {
            switch (classCode)
            {
                case MDClassCode.Atom:
                case MDClassCode.Table:
                case MDClassCode.Entity:
                case MDClassCode.Form:
                case MDClassCode.ControlType:
                    return owner_id;
                case MDClassCode.Field:
                case MDClassCode.EntityTable:
                case MDClassCode.Function:
                    return Parent_ID;
                default:
                    return owner_id;
             }
        }

        /// <summary>
        /// Returns the bare local dynamic path, without the bin or bbin suffix that DynamicDllPath
        /// adds.
        /// </summary>
        public static String GetCompileScriptPath()
        {
            string Folder = PathService.GetLocalDynamicPath();
            return Folder;
        }

        public static String GetCurrentScriptPath()
        {
            return String.Format("{0}{1}\\", PathService.ClientDllPath, "Template");
        }

        /// <summary>
        /// Generates the table's class body with the singleton of the generator class in
        /// "MDA.DComm", cast to IExpr&lt;string, TableDefine&gt;. It wraps the body in that
        /// assembly's using lines and namespace, and writes it to "&lt;TableName&gt;__Table.cs". It
        /// then compiles every file in the folder except .csproj files into the assembly.
        /// </summary>
        public static void CompileTable(TableDefine define)
        {
            const string AssemblyCompileName = "MDA.DComm";
            const string TableClassName = "mdTable_DefineClassGenerator";

            IExpr<string, TableDefine> instance =
                (IExpr<string, TableDefine>)ClassDefine.GetByName(
                AssemblyCompileName, TableClassName, true).GetSingleton(true);

            string classBody = instance.GetValue(define, define);

            List<string> needCompileFiles = new List<string>();

            AssemblyDefine site = AssemblyDefine.GetByName( AssemblyCompileName,true);
            // Splitting on CR, LF and ';' leaves one entry per using directive, and the loop below
            // adds the ';' back. Example: "using System;\r\nusing System.Data;" gives two lines.
            string[] namespaceblock = site.UsingNamespaces.Split(new char[] { '\r', '\n', ';' }, StringSplitOptions.RemoveEmptyEntries);

            string DynamicPath = PathService.PathCombine(PathService.GetLocalDynamicPath(), site.AssemblyName);
            // DynamicPath must already exist, because nothing in this method creates it before the
            // file is written.
            string tmpFileName = Path.Combine(DynamicPath, define.TableName + "__Table.cs");
            using (TextWriter tw = new StringWriter())
            {
                using (IndentedTextWriter itw = new IndentedTextWriter(tw))
                {
                    foreach (var item in namespaceblock)
                    {
                        itw.WriteLine(item + ";");
                    }
                    itw.WriteLine();
                    itw.WriteLine("namespace " + site.NameSpace);
                    itw.WriteLine("{");
                    // IndentedTextWriter indents only the start of each WriteLine. Line breaks
                    // inside classBody are written as they are, so only the body's first line
                    // receives this indent.
                    itw.Indent = 2;

                    itw.WriteLine(classBody);

                    itw.Indent = 0;
                    itw.WriteLine("}");
                    System.IO.File.WriteAllText(tmpFileName, tw.ToString());
                }
            }

            if (System.IO.Directory.Exists(DynamicPath))
            {
                // Picks up the table file just written together with any other source files
                // already in the folder, and compiles them as one set.
                string[] InauthenticCodeFiles = System.IO.Directory.GetFiles(DynamicPath);
                foreach (string item in InauthenticCodeFiles)
                {
                    if (System.IO.Path.GetExtension(item) != ".csproj")
                        needCompileFiles.Add(item);
                }
            }

            MDCompiler Com = new MDCompiler(site, false);
            Com.DoCompileToFile(needCompileFiles);
        }

        public static void GetProject(ScriptDefine script, out String FullProjectName, out String SourceFile , bool IsClass)
        {
            
            // Creates the compiler with inMemory true, so the project is built for in-memory
            // compilation.
            MDCompiler Com = new MDCompiler(AssemblyDefine.GetByID(script.Assembly_ID, true),true);

            List<ScriptDefine> sxList = new List<ScriptDefine>();
            sxList.Add(script);
            FullProjectName = Com.CreateProject(sxList); 
            // The source path is the dynamic dll folder joined with the class name, with no
            // extension added.
            SourceFile =Path.Combine(Com.GetDynamicDllPath() , script.ClassName);

            String PackName;
            if (IsClass)
                PackName = MDCompiler.GetSolution(Com.Define);
            else
                PackName = MDCompiler.GetSolution(script.Assembly.App);
            // Replaces the project name from CreateProject with the solution path: the assembly's
            // solution when IsClass is set, otherwise the app's solution. CreateProject still runs
            // for its effect.
            FullProjectName = PackName;
        }

        /// <summary>
        /// Fetches the compressed dll for Define.ID and RecVersion. When a buffer arrives, the old
        /// .PDB and .dll files are abandoned and the buffer is decompressed into the .dll, which is
        /// then loaded. A null buffer returns null, or throws when NeedExits is true.
        /// </summary>
        public static Assembly DownLoad(AssemblyDefine Define, bool NeedExits)
        {
            byte[] DllBuffer = s_Accessor.DownLoad(Define.ID, Define.RecVersion);


            Assembly DllAssembly = null;
            if (DllBuffer != null)
            {
                String FileName = Define.GetDllName();
                PathService.AbandonFile(FileName + ".PDB");
                PathService.AbandonFile(FileName + ".dll");
                TZip.Buffer2File(DllBuffer, FileName +".dll", CompressionMode.Decompress);

                DllAssembly = Assembly.LoadFile(FileName + ".dll");
            }
            if (DllAssembly == null && NeedExits)
                throw new MDAException("程序组件{0} 版本{1} 没有发布(请运行 设计工具->程序组件->全部模型发布)",
                    Define.Name, Define.DeployVersion);

            return DllAssembly;
        }

        internal static String GetDownLoadFile(AssemblyDefine define)
        {
            // Example: Name "Core" and RecVersion 5 give "Core.5.App".
            string FileName = string.Format("{0}.{1}.App",
                define.Name, define.RecVersion); 
            // Directory.CreateDirectory creates the DownLoadApp folder under the cache path when
            // it is missing, and otherwise returns the existing folder.
            return Path.Combine(
                Directory.CreateDirectory(Path.Combine(PathService.GetCachePath() , DownLoadFile)).FullName, FileName);
        }

        /// <summary>
        /// Order: mark the assembly deployed, call IncVersion, compile to file, then compress the
        /// dll. The compressed buffer is saved locally through GetDownLoadFile and uploaded. When
        /// compilation returns null, a null buffer is uploaded instead.
        /// </summary>
        public static Assembly Deploy(AssemblyDefine Define)
        {
            bool oldFlag = AppEnv.IsDesigning;
            try
            {
                AppEnv.IsDesigning = true;
                Assembly rd = null;
                TBroadcast.Send("发行{0}...", Define.AssemblyName);
                {
                    Define.SetDeployed();// 发行状态设置为已经发行状态
                    String interFileName = Define.GetDllName() + ".dll";

                    // GetDownLoadFile and both UpLoad calls read RecVersion after this call.
                    Define.IncVersion();

                    MDCompiler Com = new MDCompiler(Define, false);
                    rd = Com.Compile();

                    byte[] buffer = null;

                    if (rd != null)
                    {
                        // Reads the dll from the path taken before IncVersion ran.
                        buffer = TZip.File2Buffer(interFileName,CompressionMode.Compress);
                        TBroadcast.Send("提交文件{0} {1}", Define.AssemblyName, buffer.Length);
                        File.WriteAllBytes(GetDownLoadFile(Define), buffer);
                        s_Accessor.UpLoad(Define.ID, Define.RecVersion, buffer);
                    }
                    else
                    {
                        s_Accessor.UpLoad(Define.ID, Define.RecVersion, null);
                    }
                    Define.SetDeployed();// 发行状态设置为已经发行状态
                }
                TBroadcast.Send("发行{0} 完成", Define.AssemblyName);
                return rd;
            }
            finally
            {
                AppEnv.IsDesigning = oldFlag;
            }
        }

        /// <summary>
        /// Deploys every dynamic assembly. For each one it first generates plugin code for the host
        /// IDs loaded through s_Accessor, then runs Deploy.
        /// </summary>
        public static void DeployAll(TConnection conn)
        {
            bool oldFlag = AppEnv.IsDesigning;
            try
            {
                AppEnv.IsDesigning = true;
                // The provider is refreshed first so the loop sees the current set of assembly
                // definitions.
                AssemblyDefine.Provider.Refresh();
                List<int> AssemblyIDList = new List<int>();
                foreach (AssemblyDefine item in AssemblyDefine.Provider.Values)
                {
                    AssemblyDefine define = item;
                    if (!define.IsDynamic)
                        continue;
                    AssemblyIDList.Add(define.ID);

                }
                // Sorts IDs from highest to lowest, so [3,10,7] becomes [10,7,3] and higher IDs
                // are deployed first.
                AssemblyIDList.Sort(ReverseCompare);
                foreach (int AssemblyID in AssemblyIDList)
                {
                    AssemblyDefine define = AssemblyDefine.GetByID(AssemblyID, true);
                    PluginCompiler gen = new PluginCompiler(define, conn);
                    List<Int32> idList = s_Accessor.LoadPluginHostIDs(define.ID, define.IsForClient);
                    gen.Generate(idList);
                    CompileService.Deploy(define);
                }
            }
            finally
            {
                AppEnv.IsDesigning = oldFlag;
            }
        }

        /// <summary>
        /// Returns a positive number when y is larger than x, which places larger values earlier.
        /// </summary>
        static int ReverseCompare(int x, int y)
        {
            return y - x;
        }
    }
}
