/*
 * Generates, compiles and instantiates the plugin "socket" classes that extend metadata objects
 * implementing ISocketDefine. GetClassType and GetSocketClassName work out which generated class a
 * host needs on the client or server side. GetScript reuses a generated source file when its
 * timestamp marker matches, and otherwise loads the host's plugin data with Load and has
 * PluginCompiler generate new code. CreateSocketObject compiles one stale host on demand and
 * registers it with the assembly's SocketProvider. LoadSocketScripts collects the scripts for
 * every host in an app and writes a SocketProvider class that registers each of them.
 */
using System;
using System.Text;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;
using System.Data;
using System.Collections.Generic;
using IO = System.IO;

namespace Welroren.MDA.Base
{
    public static class SocketDefineHelper
    {
        #region property
        /// <summary>
        /// Class ID under which CreateSocketObject asks the assembly for its SocketProvider
        /// singleton.
        /// </summary>
        private const int SocketProvider_ClassID = -100;

        /// <summary>
        /// Format string whose {0} receives the app ID; rows come back ordered by class code and
        /// then by name.
        /// </summary>
        private const string mdAllHostSQLFmt = "select * from mdPluginHost where App_ID = {0} order by MDClass_Code,Obj_Name";

        private const string mdFetchSQL = @"
select a.Obj_ID,a.MDClass_Code, a.Obj_Name,a.ClientPluginLoader_ID,a.ServerPluginLoader_ID, a.App_ID, a.Timestamp
from mdPluginHost a
where a.Obj_ID = @ID
order by a.Obj_ID;

select a.*
from mdPartialCode a 
where a.Owner_ID = @ID 
and a.IsActive =1;

select b.Container_ID as MDObj_ID, a.Plugin_Title, a.Owner_ID, b.Obj_Name as Owner_Name, b.Container_Name as Parent_Name, 
    a.MDClass_Code, a.Owner_ID,a.seq_no, b.Obj_Seq, a.Plugin_ID,a.PluginType_ID, 
    a.IsDebug, a.IsDebugParam, a.IsStaticBuild, a.Replace_Code, a.Debugger_ID, b.App_ID as App_ID,
    c.User_Name as Debugger_Name, b.IsActive as OwnerIsActive
from mdPlugin a 
inner join mdObject b on a.Owner_ID=b.MDObj_ID
left join mdUser c on a.Debugger_ID = c.User_ID
where b.Container_ID = @ID 
and a.Plugin_ID = @Plugin_ID
and a.IsActive =1 
order by a.MDClass_Code,b.Obj_Seq,a.seq_no;

select a.PluginParam_id,a.Plugin_ID,b.PluginType_ID, a.PluginTypeParam_ID,a.ParamValue,a.ArrayIndex,a.IsConstValue,a.TreeLevel, a.Parent_ID, a.ParamExpr_ID
from mdPluginParam a 
inner join mdPlugin b on a.Plugin_ID = b.Plugin_ID
where Owner_ID in (select MDObj_ID from mdObject where Container_ID = @ID)
and b.IsActive = 1 
and a.Plugin_ID = @Plugin_ID;
";

        /// <param name="IsClient" >返回header头的时候用server,返回传入的class的时候用client</param>
        public static RegisterClassType GetClassType(this ISocketDefine host, bool IsClient)
        {
            // On the client side Control, Command and Form all map to FormEx. On the server side
            // only Form maps to FormEx, and Control and ControlType have no mapping, so they fall
            // through to None.
            if (IsClient)
            {
                switch (host.ClassCode)
                {
                    case MDClassCode.Atom: return RegisterClassType.AtomEx;
                    case MDClassCode.Field:
                    case MDClassCode.Table: return RegisterClassType.TableEx;

                    case MDClassCode.EntityField:
                    case MDClassCode.EntityTable:
                    case MDClassCode.Entity:
                    case MDClassCode.Function: return RegisterClassType.EntityEx;

                    case MDClassCode.Control:
                    case MDClassCode.Command:
                    case MDClassCode.Form:
                        return RegisterClassType.FormEx;

                    case MDClassCode.FuncType: return RegisterClassType.FuncClient;
                    case MDClassCode.ControlType: return RegisterClassType.ControlTypeEx;
                }
            }
            else
            {
                switch (host.ClassCode)
                {
                    case MDClassCode.Atom: return RegisterClassType.AtomBizEx;
                    case MDClassCode.Field:
                    case MDClassCode.Table: return RegisterClassType.TableBizEx;

                    case MDClassCode.EntityField:
                    case MDClassCode.EntityTable:
                    case MDClassCode.Entity:
                    case MDClassCode.Function: return RegisterClassType.EntityBizEx;

                    case MDClassCode.FuncType: return RegisterClassType.FuncServer;
                    case MDClassCode.Form: return RegisterClassType.FormEx;
                }
            }
            return RegisterClassType.None;
        }

        /// <summary>
        /// Gives the suffix for the generated class name; a host whose class type is None gets
        /// "(Non)".
        /// </summary>
        private static string GetSocketClassExt(this ISocketDefine host, bool IsClient)
        {
            switch (host.GetClassType(IsClient))
            {
                case RegisterClassType.AtomEx: return "Field";
                case RegisterClassType.AtomBizEx: return "FieldAdapter";
                case RegisterClassType.TableEx: return "Table";
                case RegisterClassType.TableBizEx: return "TableAdapter";
                case RegisterClassType.EntityEx: return "EntityClient";
                case RegisterClassType.EntityBizEx: return "EntityServer";
                case RegisterClassType.FormEx: return "Form";
                case RegisterClassType.ControlTypeEx: return "Control";
                case RegisterClassType.FuncClient: return "MDFunctionClient";
                case RegisterClassType.FuncServer: return "MDFunctionAdapter";
            }
            return "(Non)";
        }

        /// <summary>
        /// Replaces dots in the host name with underscores and adds the suffix, so a client-side
        /// Entity named "A.B" becomes "A_B__EntityClient".
        /// </summary>
        internal static string GetSocketClassName(this ISocketDefine Host, bool IsClient)
        {
            return string.Format("{0}__{1}", Host.Name.Replace('.', '_'), GetSocketClassExt(Host, IsClient));
        }

        /// <summary>
        /// Picks the client or the server assembly of the host's app.
        /// </summary>
        internal static AssemblyDefine GetAssembly(this ISocketDefine Host, bool IsClient)
        {
            return AppDefine.GetByID(Host.App_ID, true).GetAssemblyDefine(IsClient);
        }


        #endregion

        /// <summary>
        /// Returns the socket object for a host. The host is compiled only if the provider reports
        /// its class as stale; otherwise the object comes from the existing registration.
        /// </summary>
        public static object CreateSocketObject(this ISocketDefine Host, bool IsClient)
        {
            AssemblyDefine ass = Host.GetAssembly(IsClient);
            // Cast with as, so an object that is not a BaseSocketProvider gives null here.
            BaseSocketProvider sp = ass.GetSingleton(SocketProvider_ClassID, "SocketProvider", true) as BaseSocketProvider;
            if (sp.IsSocketClassStale(Host))
            {
                ScriptDefine script = GetScript(Host, ass, null, GetCacheConnect());
                // When GetScript returns null, the host is registered with no class type and the
                // method returns null.
                if (script == null)
                {
                    sp.Register(Host, null);
                    return null;
                }

                string className = script.ClassName;

                List<ScriptDefine> List = new List<ScriptDefine>();
                List.Add(script);

                // compile script
                MDCompiler go = new MDCompiler(ass, false, ass.AssemblyName + "." + className, Host.Timestamp);
                System.Reflection.Assembly assScript = go.Compile(List);
                // The generated class is looked up as F__ plus the host ID inside the assembly
                // namespace, so a host with ID 12 is found as Namespace.F__12.
                Type classType = assScript.GetType(string.Format("{0}.F__{1}", ass.NameSpace, Host.ID));
                sp.Register(Host, classType);
            }
            return sp.GetObject(Host);
        }

        /// <summary>
        /// Builds the scripts for every host in the assembly's app and appends a generated
        /// SocketProvider script. That script calls Register once per host, with a type only for
        /// hosts whose GetScript returned a script.
        /// </summary>
        internal static List<ScriptDefine> LoadSocketScripts(List<ScriptDefine> result, AssemblyDefine Ass)
        {
            List<SocketDefine> all = new List<SocketDefine>();

            // load from database
            TConnection db = DBCacheService.GetConnnection(1, "mdPluginHost");
            DataTable t = DBHelper.ExecuteTable(db, mdAllHostSQLFmt, Ass.App_ID);

            Dictionary<int, ScriptDefine> dict = new Dictionary<int, ScriptDefine>();

            // The existing SocketProvider.cs is read so that GetScript can spot hosts that are
            // already registered with the same timestamp.
            string SocketProviderFileName = IO.Path.Combine(Ass.GetSourcePath(), "SocketProvider.cs");
            string SocketProvider = null;
            if (IO.File.Exists(SocketProviderFileName))
                SocketProvider = IO.File.ReadAllText(SocketProviderFileName);

            {
                foreach (DataRow r in t.Rows)
                {
                    SocketDefine define = new SocketDefine();
                    define.Load(new DataRowContext(r, DataRowVersion.Default));
                    all.Add(define);
                    // A null script is stored too, so every host has a dictionary entry and is
                    // registered with null further down.
                    dict[define.ID] = GetScript(define, Ass, SocketProvider, db);
                }
            }

            // build SocketProvider

            StringBuilder sb = new StringBuilder();

            // When no list is passed in, a new one is created; otherwise the scripts are appended
            // to the caller's list.
            if (result == null)
                result = new List<ScriptDefine>();

            foreach (SocketDefine define in all)
            {
                ScriptDefine script = null;
                if (dict.ContainsKey(define.ID))
                    script = dict[define.ID];

                if (script != null)
                {
                    result.Add(script);
                    // Writes a Register line with the host ID, its timestamp as a long literal and
                    // typeof(F__ID), followed by a trailing comment with the class code and name.
                    sb.AppendLine(string.Format(
                        "            Register({0}, {1}L, typeof(F__{0}));   //{3}---{4}",
                        define.ID, define.Timestamp, script.ClassName + "_Factory",
                        define.ClassCode, define.Name));
                }
                else
                {
                    sb.AppendLine(string.Format(
                        "            Register({0}, {1}L, null); //{3}---{4}",
                        define.ID, define.Timestamp, null,
                        define.ClassCode, define.Name));
                }
            }

            // The doubled braces become single braces after string.Format, and the Register lines
            // are placed in the constructor body.
            string classContent = string.Format(@"
    public class SocketProvider: BaseSocketProvider
    {{
        public SocketProvider():base()
        {{
{0};
        }}
    }}
", sb.ToString());

            result.Add(new ScriptDefine(Ass, "SocketProvider", classContent));
            return result;
        }

        /// <summary>
        /// Generated files are named after GetSocketClassName, and a file is reused only while its
        /// marker still carries the host's current timestamp.
        /// </summary>
        internal static ScriptDefine GetScript(this ISocketDefine Host, AssemblyDefine ass, string SocketProvider, TConnection DB)
        {
            bool IsClient = ass.IsForClient;
            string className = GetSocketClassName(Host, IsClient);
            string fileName = IO.Path.Combine(ass.GetSourcePath(), className);
            ScriptDefine script = null;

            string txt = null;
            if (IO.File.Exists(fileName + ".cs"))
            {
                txt = IO.File.ReadAllText(fileName + ".cs");
                // Only the first 1000 characters are searched, case-insensitively, for a marker
                // such as ====+42+==== when Timestamp is 42; if it is missing, the file is treated
                // as stale.
                if (txt.Substring(0, Math.Min(1000, txt.Length)).IndexOf(string.Format("====+{0}+====", Host.Timestamp), 0, StringComparison.OrdinalIgnoreCase) < 0)
                {
                    txt = null;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(SocketProvider))
                {
                    // With no generated file, a SocketProvider source that already contains "(ID,
                    // TimestampL," for this host makes the method return null.
                    if (SocketProvider.IndexOf(string.Format("({0}, {1}L,", Host.ID, Host.Timestamp)) > 0)
                    {
                        return null;
                    }
                }
            }

            if (txt == null)
            {
                // Reloads the host's plugin data from the database so that PluginCompiler can
                // generate the code again.
                SocketDefine define = Load(Host, DB);
                
                PluginCompiler co = new PluginCompiler(ass, DB);
                script = co.Generate(define);
            }
            else
            {
                // 这里的scripe名称必须跟PluginCompiler.Generate里面的完全一致   
                script = new ScriptDefine(ass, className, txt);
                script.CodeType_Code = TCodeType.AllCodeFile;
            }
            return script;
        }

        #region Load/Create 

        static string CreateFetcher(string sqlFmt, int InstID)
        {
            string ret = sqlFmt.Replace("= @ID", "= {0}");
            string tmp = InstID != 0 ? string.Format("and a.Plugin_ID = {0}", InstID) : string.Empty;
            ret = ret.Replace("and a.Plugin_ID = @Plugin_ID", tmp);
            return ret;
        }

        /// <summary>
        /// Connection tied to the five tables that the fetch query reads.
        /// </summary>
        public static TConnection GetCacheConnect()
        {
            string[] tbls =
            {
                "mdPluginHost",
                "mdPartialCode",
                "mdPlugin",
                "mdObject",
                "mdPluginParam"
            };

            return DBCacheService.GetConnnection(1, tbls);
        }

        public static SocketDefine Load(this ISocketDefine Host, TConnection db)
        {
            return Load(Host.ID, 0, db);
        }


        public static SocketDefine Load(this ISocketDefine Host, int InstID, TConnection db)
        {
            return Load(Host.ID, InstID, db);
        }

        /// <summary>
        /// Runs the rewritten fetch for a single host and returns the first SocketDefine read, or
        /// null if none was read.
        /// </summary>
        public static SocketDefine Load(int HostID, int InstID, TConnection db)
        {
            string sql = CreateFetcher(mdFetchSQL, InstID);
            List<SocketDefine> all;

            using (TDataReader r = new TDataReader(DBHelper.ExecuteReader(db, sql, HostID)))
            {
                all = SocketDefine.LoadByReader(r);
            }

            return all.Count == 0 ? null : all[0];
        }

        private static string CreateFetcher(string sqlFmt, List<int> objIDs, List<int> InstIDs)
        {
            string sobjIDs = TStringHelper.Merge(objIDs, ',');
            // For IDs [3, 7] this gives "in (3,7)"; an empty or null merge gives "=0".
            string tmp = String.IsNullOrEmpty(sobjIDs) ? "=0" : string.Format("in ({0})", sobjIDs);
            string ret = sqlFmt.Replace("= @ID", tmp.ToString());

            // A null InstIDs list removes the plugin filter; a list such as [5, 9] gives "and
            // a.Plugin_ID in (5,9)".
            tmp = InstIDs != null ? string.Format("and a.Plugin_ID in ({0})", TStringHelper.Merge(InstIDs, ',')) : string.Empty;
            ret = ret.Replace("and a.Plugin_ID = @Plugin_ID", tmp);

            return ret;
        }

        public static List<SocketDefine> Load(List<int> objIDs, List<int> InstIDs, TConnection db)
        {
            string sql = CreateFetcher(mdFetchSQL, objIDs, InstIDs);
            List<SocketDefine> all;
            using (TDataReader r = new TDataReader(DBHelper.ExecuteReader(db, sql)))
            {
                all = SocketDefine.LoadByReader(r);
            }

            return all;
        }
        #endregion
    }
}
