/*
 * Serves compiled assembly images and the metadata a compile needs, reading from the central
 * database through cached connections. DownLoad and UpLoad first resolve the assembly definition
 * and compare the caller's RecVersion with the stored one, then read or write the file path that
 * CompileService derives for that assembly. LoadPluginHostIDs and LoadScript query the central
 * database and turn each returned row into an integer owner ID or a ScriptDefine.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    internal class CompileAccessorFromCache : Welroren.MDA.Base.ICompileAccessor
    {
        /// <summary>
        /// string.Format fills the single-braced slot with a column name, while the doubled braces
        /// survive that pass as {0}, which DBHelper then binds to the assembly ID.
        /// </summary>
        private const string mdScript_GetOwnerByAssembly_ID = "\r\nselect x.Obj_ID as Owner_ID, x.MDClass_Code \r\nfrom mdPluginHost x inner join mdApp y on x.App_ID = y.App_ID\r\nwhere y.{0} = {{0}}";

        /// <summary>
        /// Selects every mdClass row of one assembly except those whose ClassType_ID is in the
        /// listed exclusion set.
        /// </summary>
        private const string mdAssembly_LoadScript = @"select * from mdClass where Assembly_ID = {0} and ClassType_ID not in (44,45,46,47,51,52,53,54,55,56);";

        #region ICompileAccessor 成员

        public byte[] DownLoad(int Assembly_ID, int RecVersion)
        {
            AssemblyDefine Assembly = AssemblyDefine.GetByID(Assembly_ID, true);
            // A caller whose RecVersion differs from the stored one gets an MDAException instead
            // of the file.
            if (Assembly.RecVersion != RecVersion) throw new MDAException("Assembly version is not same");

            string downLoadFile = CompileService.GetDownLoadFile(Assembly);
            return File.ReadAllBytes(downLoadFile);
        }

        public void UpLoad(int AssemblyID, int RecVersion, byte[] docImage)
        {
            AssemblyDefine Assembly = AssemblyDefine.GetByID(AssemblyID, true);
            if (Assembly.RecVersion != RecVersion) throw new MDAException("Assembly version is not same");

            // A null image leaves the existing file untouched, but the version check above still
            // runs and can still throw.
            if (docImage != null) File.WriteAllBytes(CompileService.GetDownLoadFile(Assembly), docImage);
        }
        public List<int> LoadPluginHostIDs(int AssemblyID, bool IsForClient)
        {
            // Chooses which mdApp column is matched: ClientDll_ID for client builds, ServerDll_ID
            // otherwise; only the first column, Owner_ID, is read from each row.
            var Script = string.Format(mdScript_GetOwnerByAssembly_ID, IsForClient ? "ClientDll_ID" : "ServerDll_ID");
            var fieldName_list = new string[] { "mdPluginHost", "mdApp" };
            Welroren.MDA.Utils.TConnection Connection = DBCacheService.GetConnnection((int)ConnectionType.CentralDB, fieldName_list);
            DataTable dt = DBHelper.ExecuteTable(Connection, Script, AssemblyID);
            
            var result = new List<int>();
            foreach (DataRow dr in dt.Rows)
            {
                result.Add(TConvert.ToInt(dr[0]));
            }
            return result;
        }
        public List<ScriptDefine> LoadScript(int AssemblyID)
        {
            var fieldName_list = new string[] { "mdClass" };
            Welroren.MDA.Utils.TConnection Connection = DBCacheService.GetConnnection((int)ConnectionType.CentralDB, fieldName_list);
            DataTable dt = DBHelper.ExecuteTable(Connection, mdAssembly_LoadScript, AssemblyID);
            List<ScriptDefine> result = new List<ScriptDefine>();
            foreach (DataRow dr in dt.Rows)
            {
                RecEventContext rec = new RecEventContext(dr);
                result.Add(new ScriptDefine(rec));
            }
            return result;
        }
        #endregion
    }
}
