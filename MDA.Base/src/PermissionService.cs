/*
 * Exposes one shared PermissionManage instance through static calls, so all permission checks and
 * cache clears go to the same object; both methods pass their arguments straight through.
 */
namespace Welroren.MDA.Base
{
    /// <summary>
    /// 权限服务：按角色的权限表（mymda_RolePermission）判断权限
    /// </summary>
    public static class PermissionService
    {
        private static readonly PermissionManage s_Manage = new PermissionManage();

        /// <summary>任一角色有此权限</summary>
        public static bool HasRight(int[] RoleIDs, int PermissionID)
        {
            return s_Manage.HasRight(RoleIDs, PermissionID);
        }

        /// <summary>清除缓存的角色权限</summary>
        public static void Refresh()
        {
            s_Manage.Refresh();
        }
    }
}
