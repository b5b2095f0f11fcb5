/*
 * Holds one role's function permissions as a sorted list keyed by permission ID and answers
 * whether the role has a given one.
 */
using System;
using System.Windows.Forms;
using System.Collections;

using Welroren.MDA.Utils;
using System.Collections.Generic;
using Welroren.MDA.Base;
using System.Collections.Concurrent;


namespace Welroren.MDA.Base
{
    /// <summary>
    /// 扩展权限，需要在设置中定义
    /// </summary>
    [Serializable]
    public class RolePermissionItem
    {
        private int m_RoleID;
        private SortedList<int, int> m_PeromissionItem;

        /// <summary>
        /// 角色ID
        /// </summary>
        public int RoleID
        {
            get { return m_RoleID; }
            set { m_RoleID = value; }
        }
        /// <summary>
        /// 功能权限集
        /// </summary>
        public SortedList<int, int> List
        {
            get { return m_PeromissionItem; }
            set { m_PeromissionItem = value; }
        }



        /// <summary>
        /// 检查角色是否具备功能权限
        /// </summary>
        /// <param name="PermissionID">功能权限ID</param>
        /// <returns></returns>
        public bool HasRight(int PermissionID)
        {
            // Only the key matters: a permission counts as granted whenever its ID is present,
            // whatever value is stored; List must be set first, since the field starts as null.
            return List.ContainsKey(PermissionID);
        }
    }




}
