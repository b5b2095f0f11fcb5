/*
 * Answers whether roles hold a permission, using per-role permission sets cached in memory for a
 * limited time. Client-side and server-side lookups build the item the same way from the
 * mymda_RolePermission rows for the role. All cache keys share one prefix so they can be dropped
 * either one role at a time or all together.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;
using System.Collections;
using System.Data;

namespace Welroren.MDA.Base
{
	public class PermissionManage
	{
		const MemCacheItemOption storageType = MemCacheItemOption.Storage;
		const string CachePrefix = "RolePermissionItem__";
		/// <summary>
		/// Cache lifetime in seconds, 2 × 60 = 120.
		/// </summary>
		int KeepSeconds = 2 * 60;

		public PermissionManage() { }

		internal RolePermissionItem GetRolePermission(int RoleID)
		{
			if (AppConst.IsClientSide)
				return GetRolePermission_Client(RoleID);
			else
				return GetRolePermission_Server(RoleID);
		}

		private RolePermissionItem GetRolePermission_Server(int RoleID)
		{
			// For role 5 the key is "RolePermissionItem__5".
			string FKey = string.Format("{0}{1}", CachePrefix, RoleID);
			// On a cache miss the item is rebuilt from the database and stored again.
			RolePermissionItem item = (RolePermissionItem)MemCacheService.GetObject(false, FKey);
			if (item == null)
			{
				item = new RolePermissionItem();
				item.RoleID = RoleID;
				TWhereInfo where = new TWhereInfo("role_id", TWhereOperator.woEqual, RoleID);
				DataTable table = DataService.GetTable("mymda_RolePermission", "Permission_id", where);
				SortedList<int, int> list = new SortedList<int, int>(table.Rows.Count);
				foreach (DataRow row in table.Rows) 
				{
					// Key and value are both the permission id, so duplicate rows collapse into
					// one entry.
					list[Convert.ToInt32(row[0])] = Convert.ToInt32(row[0]);
				}

				item.List = list;
				MemCacheService.Add(false, FKey, item, KeepSeconds, MemCacheItemOption.Storage);
			}
			return item;
		}

		private RolePermissionItem GetRolePermission_Client(int RoleID)
		{
			string FKey = string.Format("{0}{1}", CachePrefix, RoleID);
			RolePermissionItem item = (RolePermissionItem)MemCacheService.GetObject(false, FKey);
			if (item == null)
			{
				item = new RolePermissionItem();
				item.RoleID = RoleID;
				TWhereInfo where = new TWhereInfo("role_id", TWhereOperator.woEqual, RoleID);
				DataTable table = DataService.GetTable("mymda_RolePermission", "Permission_id", where);
				SortedList<int, int> list = new SortedList<int, int>(table.Rows.Count);
				foreach (DataRow row in table.Rows) 
				{
					list[Convert.ToInt32(row[0])] = Convert.ToInt32(row[0]);
				}

				item.List = list;
				MemCacheService.Add(false, FKey, item, KeepSeconds, MemCacheItemOption.Storage);
			}
			return item;
		}

 
		public void Refresh()
		{
			// Passes the shared prefix so that every cached role entry is targeted.
			MemCacheService.Scavage(false,CachePrefix,true);
		}


		/// <summary>
		/// 忽略权限配置情况，直接刷新某权限的有效范围
		/// </summary>
		/// <param name="RoleID"></param>
		public void RefreshPermission(int RoleID)
		{ 
			string FKey = string.Format("{0}{1}", CachePrefix, RoleID);
			// The next lookup for this role misses the cache and reloads from the database.
			MemCacheService.RemoveObject(false, FKey);
		}

		public bool HasRight(int[] CurRoleIDs, int PermissionID)
		{

			// Stops at the first role that grants the permission, and an empty array yields false.
			foreach (int RoleID in CurRoleIDs)
			{
				RolePermissionItem item = this.GetRolePermission(RoleID);
				if (item.HasRight(PermissionID))
					return true;
			}

			return false;
		}

		public bool HasRight(int RoleID, int PermissionID)
		{
			RolePermissionItem item = this.GetRolePermission(RoleID);
			return item.HasRight(PermissionID);
		}

	}

}
