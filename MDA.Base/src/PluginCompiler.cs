/*
 * Generates C# source for plugin sockets. For a host definition it builds a script holding a
 * socket class derived from a PluginSocket_ base for the host's context type, plus a factory class
 * F__ followed by the host ID that creates it. Every Generate overload loads SocketDefine records
 * and passes them to Generate(SocketDefine): by host ID, by a plugin record, or in batches. That
 * method asks ScriptCompileContext whether compiling is needed, lets PluginHelper write the code
 * for the host's class code, and then appends both classes. The overload that takes only host IDs
 * also passes its results to MDCompiler to write a project.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 由插件宿主（mdPluginHost）的插件、参数及局部代码生成插座类及其类厂 F__宿主ID 的代码
    /// </summary>
    public class PluginCompiler
    {
        public PluginCompiler(AssemblyDefine assembly, TConnection conn)
        {
            Assembly = assembly;
            // When no connection is passed, the cached connection from SocketDefineHelper is used
            // for every later load.
            DB = conn ?? SocketDefineHelper.GetCacheConnect();
        }

        public AssemblyDefine Assembly { get; private set; }
        public TConnection DB { get; private set; }
        public bool IsClient { get { return Assembly.IsForClient; } }

        /// <summary>
        /// 生成一个宿主的插座类，无须编译时返回 null
        /// </summary>
        public ScriptDefine Generate(SocketDefine define)
        {
            // Returns null when no compile is needed for this side, client or server; the batch
            // overload drops such results.
            if (!ScriptCompileContext.NeedCompile(define, IsClient))
                return null;
            // The context is disposed when the block ends, so the script must be created inside
            // it.
            using (ScriptCompileContext e = new ScriptCompileContext(define, IsClient))
            {
                e.Assembly = Assembly;
                // Class codes not listed here get no class-specific code, but the socket and
                // factory classes are still added.
                switch (define.ClassCode)
                {
                    case MDClassCode.Atom: PluginHelper.CreateAtomCode(e); break;
                    case MDClassCode.Table: PluginHelper.CreateTableCode(e); break;
                    case MDClassCode.Entity: PluginHelper.CreateEntityCode(e); break;
                    case MDClassCode.Form: PluginHelper.CreateFormCode(e); break;
                    case MDClassCode.FuncType: PluginHelper.CreateFuncTypeCode(e); break;
                    case MDClassCode.ControlType: PluginHelper.CreateControlTypeCode(e); break;
                }
                e.AddClass(GetSocketClass(e));
                // The factory's Create returns a new instance of the socket class. For example,
                // host ID 42 gives class F__42, whose Create returns new followed by the context's
                // ClassName.
                e.AddClass(string.Format(
                    "public class F__{0} : BaseSocketFactory\r\n{{\r\n    public override object Create(ISocketDefine host)\r\n    {{\r\n        return new {1}();\r\n    }}\r\n}}",
                    define.ID, e.ClassName));
                return e.CreateScript();
            }
        }

        private static string GetSocketClass(ScriptCompileContext e)
        {
            string contextType = e.GetContextType();
            StringBuilder sb = new StringBuilder();
            // SocketDefineHelper.GetScript 依据此标记判断源文件是否为当前版本
            sb.AppendFormat("// ====+{0}+==== {1}\r\n", e.Define.Timestamp, e.ClassTitle);
            // The base class name is PluginSocket_ plus the context type text, for example
            // PluginSocket_MDTable, so the generated code compiles only if a base with that name
            // exists.
            sb.AppendFormat("public class {0} : PluginSocket_{1}\r\n{{\r\n", e.ClassName, contextType);
            sb.AppendFormat("    public override string HostName {{ get {{ return \"{0}\"; }} }}\r\n\r\n", e.Define.Name);
            // Only the signature is written here; the writer text must supply the braces and the
            // body.
            sb.AppendFormat("    protected override void OnLoadPlugins({0} sender)\r\n", contextType);
            string body = e.GetWriterText();
            // A body that is empty or only whitespace becomes an empty block, so the generated
            // method still compiles.
            sb.AppendLine(string.IsNullOrEmpty(body.Trim()) ? "    {\r\n    }" : body.TrimEnd());
            // Each expression class collected by the context is written inside the socket class,
            // after OnLoadPlugins and before any partial code.
            foreach (string expr in e.ExprList.Values)
            {
                sb.AppendLine();
                sb.AppendLine(expr.TrimEnd());
            }
            string partial = e.GetParialCodeText();
            if (!string.IsNullOrEmpty(partial))
            {
                sb.AppendLine();
                sb.AppendLine(partial.TrimEnd());
            }
            // Closes the socket class opened by the class header above.
            sb.Append("}");
            return sb.ToString();
        }

        /// <summary>
        /// 生成指定宿主的插座类
        /// </summary>
        public ScriptDefine Generate(int HostID)
        {
            SocketDefine define = SocketDefineHelper.Load(HostID, 0, DB);
            return define == null ? null : Generate(define);
        }

        /// <summary>
        /// 生成一条插件记录（mdPlugin）所在宿主的插座类，只含此插件
        /// </summary>
        public ScriptDefine Generate(IRecContext e)
        {
            // The record's Owner_ID is looked up in mdObject, and its Container_ID is used as the
            // host ID; Plugin_ID then limits the loaded definition to this single plugin.
            int hostID = TConvert.ToInt(DBHelper.ExecuteScalar(DB, "select Container_ID from mdObject where MDObj_ID = {0}", e["Owner_ID"].AsInt));
            SocketDefine define = SocketDefineHelper.Load(hostID, e["Plugin_ID"].AsInt, DB);
            return define == null ? null : Generate(define);
        }

        /// <summary>
        /// 生成一组宿主的插座类（InstIDs 非空时只含这些插件），按宿主ID加入 result
        /// </summary>
        public Dictionary<int, ScriptDefine> Generate(Dictionary<int, ScriptDefine> result, List<int> HostIDs, List<int> InstIDs)
        {
            // A passed dictionary is filled in place and returned, so several calls can merge into
            // it; an existing entry for the same host ID is overwritten.
            if (result == null)
                result = new Dictionary<int, ScriptDefine>();
            foreach (SocketDefine define in SocketDefineHelper.Load(HostIDs, InstIDs, DB))
            {
                ScriptDefine script = Generate(define);
                if (script != null)
                    result[define.ID] = script;
            }
            return result;
        }

        /// <summary>
        /// 生成一组宿主的插座类，并把源文件写入程序集的源代码目录
        /// </summary>
        public Dictionary<int, ScriptDefine> Generate(List<int> HostIDs)
        {
            Dictionary<int, ScriptDefine> result = Generate(null, HostIDs, null);
            // A project is written only when at least one host produced a script.
            if (result.Count > 0)
                new MDCompiler(Assembly, false).CreateProject(new List<ScriptDefine>(result.Values));
            return result;
        }

        /// <summary>
        /// 从生成的代码中取出指定参数（或表达式类）的脚本
        /// </summary>
        public static string GetScript(string code, int MarkID)
        {
            return PluginService.GetScript(code, MarkID);
        }
    }
}
