/*
 * Registers a table key assignment plugin on the mymda_UserRole_Assign entity. It is configured
 * with UserList as the assign table, RoleListEx as the selection table with IsAssign as its check
 * field, and UserRole as the result table.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.ClientExpress;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;

namespace MDA.Support
{
    /// <summary>mymda_UserRole_Assign分派插口</summary>
    public class mymda_UserRole_Assign__EntityClient : PluginSocket_MDEntityClient
    {
        public override string HostName { get { return "mymda_UserRole_Assign"; } }

        /// <summary>用户角色分派客户端插件载入</summary>
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            //#region 这是一个表分派插想
            if (sender != null)
            {
                //#region TableKeyAssignClientPlugIn#6
                TableKeyAssignClientPlugIn plugIn = new TableKeyAssignClientPlugIn(sender);
                plugIn.Owner = sender;
                plugIn.AssignTableName = "UserList";
                plugIn.SelectTableName = "RoleListEx";
                plugIn.SelectTableCheckFieldName = "IsAssign";
                plugIn.AssignResultTableName = "UserRole";
                // Registered on the entity itself, rather than on a table or function, under
                // ClientDefault with Replace.
                sender.AddPlugin((int)PluginSocketFixedReplaceCodes.ClientDefault, plugIn, PluginSocketReplaceCode.Replace);
                //#endregion
            }
            //#endregion
        }
    }
}
