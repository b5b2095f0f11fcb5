/*
 * Static entry points that turn plugin host definitions into generated scripts and compiled
 * assemblies. Each call creates a PluginCompiler for a given AssemblyDefine and connection. Some
 * methods only return a ScriptDefine, while others pass it on to CompileService.BatchCompile or
 * MDCompiler. GetScript and GetPartialCode cut a single ID's code back out of combined source by
 * finding its start and end marker lines. RemoveCodeSpace strips one fixed indentation level from
 * stored code text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;
using System.ServiceModel.Channels;
using System.Text;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 插件编译辅助类
    /// </summary>
    public static class PluginService
    {
        /// <summary>
        /// (过时) 指定业务App中所有的SQLPlugin插件&amp;&amp;JsonPlugin插件
        /// </summary>
        /// <param name="Owners">Model.ID 集合</param>
        /// <param name="Save">是否保存生成的类</param>
        /// <param name="IsClient">指定编译客户端代码的插件&#xA;是否是指定客户端的插件</param>
        /// <param name="conn">系统连接对象</param>
        [Obsolete]
        public static void ComileByObjects(List<int> Owners, bool Save,bool IsClient, TConnection conn)
        {
        }
        /// <summary>
        /// 编译指定的PluginHost对象列表
        /// </summary>
        /// <param name="Owners">PluginHost对象ID集合</param>
        /// <param name="Ass">程序集定义</param>
        /// <param name="conn">系统连接对象</param>
        public static void ComileByObjects(List<int> Owners, bool Save,AssemblyDefine Ass, TConnection conn)
        {
            PluginCompiler compiler = new PluginCompiler(Ass, conn);
            // Only the owner ID list is passed to Generate; the resulting scripts, keyed by int,
            // are compiled together in one batch.
            Dictionary<int, ScriptDefine> sList = compiler.Generate(null, Owners, null);
            CompileService.BatchCompile(sList, true);
        }
        /// <summary>
        /// 根据输入参数(obj)生成单个代码
        /// </summary>
        /// <param name="e">输入参数(rec)</param>
        /// <param name="conn">系统连接对象</param>
        public static ScriptDefine Generate(IRecContext e, AssemblyDefine Ass, TConnection conn)
        {
            PluginCompiler compiler = new PluginCompiler(Ass, conn);
            return compiler.Generate(e);
        }
        
        /// <summary>
        /// 编译Socket插件,只在后台使用
        /// </summary>
        /// <param name="slotRecord">Socket参数</param>
        /// <param name="IsClient">是否客户端插件</param>
        /// <returns>Socket插件Assembly对象</returns>
        public static Assembly CompileSocket(DataRow slotRecord, bool IsClient)
        {
            // The app is resolved from the row's App_ID, and IsClient selects its client or server
            // assembly.
            AppDefine app = AppDefine.GetByID(TConvert.ToInt(slotRecord["App_ID"]), true);
            AssemblyDefine ass= app.GetAssenbly(IsClient);

            // Generation here uses the cached connection from SocketDefineHelper rather than one
            // supplied by the caller.
            PluginCompiler pComp = new PluginCompiler(ass, SocketDefineHelper.GetCacheConnect());
            // The plugin host ID comes from the first primary key column of the row's table, so
            // that table must have a primary key defined.
            int OwnerID = TConvert.ToInt(slotRecord[slotRecord.Table.PrimaryKey[0]]);
            ScriptDefine script = pComp.Generate(OwnerID);
            // When Generate returns no script, nothing is compiled and null is returned.
            if (script != null)
            {
                MDCompiler compiler = new MDCompiler(ass, true);
                return compiler.Compile(script);
            }
            return null;
        }
        /// <summary>
        /// 生成定义对象单独的类定义，不包含依赖类
        /// </summary>
        public static ScriptDefine GeneratePartialCode(IRecContext e, AssemblyDefine Ass, TConnection conn)
        {
            // The same record supplies the owner definition fields (Owner_ID, MDClass_Code,
            // App_ID) and the partial code row itself.
            SocketDefine define = new SocketDefine(e["Owner_ID"].AsInt, (MDClassCode)(Int32)e["MDClass_Code"].AsInt16, e["App_ID"].AsInt);
            PartialCodeDefine partial = new PartialCodeDefine(e);
            // The single partial code is added to PartialCodes before Init runs on the definition,
            // and the generated class then covers only that definition.
            define.PartialCodes.Add(partial);
            define.Init();
            return Generate(define, Ass, conn);
        }
        
        /// <summary>
        /// 生成定义对象单独的类定义，不包含依赖类
        /// </summary>
        /// <param name="define">插件代码定义（主要是 SocketDefine.MDClass_Code 和 SocketDefine.App_ID）</param>
        public static ScriptDefine Generate(SocketDefine define, AssemblyDefine Ass, TConnection conn)
        {
            PluginCompiler pComp = new PluginCompiler(Ass, conn);
            return pComp.Generate(define);
        }
        /// <summary>
        /// 获取指定引用ID的编译代码
        /// </summary>
        /// <param name="code">插件代码聚合串</param>
        /// <param name="MarkID">引用ID</param>
        /// <returns>字符串</returns>
        private static string GetScript(String StartMark, String EndMark, string code, int MarkID)
        {
            string mark = string.Format(StartMark, MarkID);
            // The start marker is built with the ID, so for 7 it contains "7 start", and the
            // returned text begins right after it. A missing start marker gives null.
            int i = code.IndexOf(mark);
            if (i < 0) return null;
            i += mark.Length;
            string xxx = code.Substring(i);

            mark = string.Format(EndMark, MarkID);
            // The end marker is searched only in the text after the start, so an end marker
            // appearing earlier is ignored. The text between the two is returned as is, including
            // the line breaks around it, and a missing end marker gives null.
            i = xxx.IndexOf(mark);
            if (i < 0) return null;
            xxx = xxx.Substring(0, i);
            return xxx;
        }
        /// <summary>
        /// 获取指定引用ID的编译代码
        /// </summary>
        /// <param name="code">插件代码聚合串</param>
        /// <param name="MarkID">引用ID</param>
        /// <returns>字符串</returns> 
        public static string GetScript(string code, int MarkID)
        {
            return GetScript("//++--++--++ plugin param {0} start ++--++--++//", "//++--++--++ plugin param {0} end ++--++--++//", code, MarkID);
        }
        /// <summary>
        /// 获取指定ID的PartialCode编译代码
        /// </summary>
        /// <param name="code">插件代码聚合串</param>
        /// <param name="MarkID">插件ID</param>
        /// <returns>字符串</returns> 
        public static string GetPartialCode(string code, int MarkID)
        {
            // These marker strings equal PartialCodeDefine.CodeSnippetStart and CodeSnippetEnd, so
            // this extracts exactly what WriteCodeSnippet wrote for that ID.
            return GetScript("//++--++--++ partial code {0} start ++--++--++//", "//++--++--++ partial code {0} end ++--++--++//", code, MarkID);
        }
        /// <summary>
        /// 编译定义对象上的插件
        /// </summary>
        /// <param name="conn">数据库连接</param>
        public static void GenerateAll(TConnection conn )
        {
            // The provider is refreshed first so the dynamic assembly list reflects current
            // definitions.
            AssemblyDefine.Provider.Refresh();
            List<int> lstApp = new List<int>();
            foreach (AssemblyDefine item in AssemblyDefine.Provider.Values)
            {
                AssemblyDefine app = item;
                // Only dynamic assemblies are regenerated. Their IDs are collected first, so the
                // enumeration of Provider.Values ends before GetByID is called for each one.
                if (app.IsDynamic==false)
                    continue;
                lstApp.Add(app.ID);
            }
            foreach (int assid in lstApp)
            {
                AssemblyDefine app = AssemblyDefine.GetByID(assid, true);
                PluginCompiler pComp = new PluginCompiler(app, conn);
                // Plugin host IDs are loaded for each assembly according to its client or server
                // side.
                List<int> ids = CompileService.s_Accessor.LoadPluginHostIDs(app.ID, app.IsForClient);
                pComp.Generate(ids);
            }
        }

        /// <summary>
        /// 去除从数据库读出的存储过程代码中多余空格
        /// </summary>
        /// <param name="value">需要修改的值</param>
        /// <returns>修改后的值</returns>
        public static string RemoveCodeSpace(string value)
        {
            // Splitting on CR and LF with empty entries removed drops blank lines. The remaining
            // lines are rejoined with AppendLine between them, with no line break after the last.
            string[] strs = value.Split(new char[] { '\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder builder = new StringBuilder();
            bool isFirst = true;
            foreach (var item in strs)
            {
                if (!isFirst)
                    builder.AppendLine();
                builder = RemoveCodeLineSpace(item, builder);
                isFirst = false;
            }
            value = builder.ToString();
            return value;
        }

        /// <summary>
        /// 去除代码行前面的空格
        /// </summary>
        /// <param name="item">代码行字符串</param>
        /// <param name="builder">StringBuilder实例</param>
        /// <returns>StringBuilder实例</returns>
        private static StringBuilder RemoveCodeLineSpace(string item, StringBuilder builder)
        {
            // At most one prefix is removed per line, either three tabs or nine spaces. For
            // example, "\t\t\t\tx" becomes "\tx", and a line indented with four spaces is kept
            // unchanged.
            if (item.StartsWith("\t\t\t"))
                builder.Append(item.Substring(3));
            else if (item.StartsWith("         "))
                builder.Append(item.Substring(9));
            else
                builder.Append(item);
            
            return builder;
        }
        /// <summary>
        /// (过时) 将脚本存入数据库
        /// </summary>
        /// <param name="sList">脚本列表</param>
        /// <param name="conn">系统连接对象</param>
        [Obsolete]
        public static void SaveScript(Dictionary<int, ScriptDefine> sList, bool IsClient, TConnection conn)
        {
        }
        /// <summary>
        /// (过时) 将单个脚本存入数据库
        /// </summary>
        /// <param name="s">脚本实体</param>
        /// <param name="conn">系统连接对象</param>
        [Obsolete]
        public static void SaveScript(ScriptDefine s, TConnection conn)
        {
        }
    }
}
