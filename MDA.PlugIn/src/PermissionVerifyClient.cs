/*
 * Checks role permissions before any client function runs, while this plugin is active. It hooks
 * the static MDFunctionClient.AllExecuting event and checks the session's role IDs against the
 * function define's Permission_ID through PermissionService. Denied calls are cancelled and the
 * user gets a hint. Allowed calls get RoleIDs and PermissionID added as input parameters.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Core;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 权限户型（为窗体类要件服务）
    /// </summary>
    public class PermissionVerifyClient : BasePlugin_EntityClient
    {
        public PermissionVerifyClient(MDEntityClient Owner): base(Owner){ }

        protected override void Activate()
        {
            base.Activate();
            // The event is static and fires for every function client, so Deactivate must detach
            // it to stop this instance from being called.
            MDFunctionClient.AllExecuting += new EventHandler<FunctionContext>(MDFunctionClient_AllExecuting);
        }

        protected override void Deactivate()
        {
            MDFunctionClient.AllExecuting -= new EventHandler<FunctionContext>(MDFunctionClient_AllExecuting);
            base.Deactivate();
        }

        private void EntityLoad()
        {
        }

        private void MDFunctionClient_AllExecuting(object sender, FunctionContext e)
        {
            Int32[] RoleIDs = AppEnv.Current.Session.RoleIDs;
            Int32 PermissionID = e.FuncClient.Define.Permission_ID;
            // A Permission_ID of 0 means no check: the function runs and no parameters are added.
            if (PermissionID == 0)
            {
                return;
            }

            if (!PermissionService.HasRight(RoleIDs, PermissionID))
            {
                e.Cancel = true;
                e.IsDone = true;
                HintService.HintInfo("当前用户没有此操作权限！");
            }
            else
            {
                e.Add("RoleIDs", ParamDirection.In, RoleIDs);
                e.Add("PermissionID", ParamDirection.In, PermissionID);
            }
        }
    }
}
