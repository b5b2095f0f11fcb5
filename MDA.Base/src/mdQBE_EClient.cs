using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 方案查询数据接口客户端类
    /// </summary>
    public class mdQBE_EClient
    {
        /// <summary>
        /// 方案查询数据接口
        /// </summary>
        /// <returns>方案查询数据接口代理</returns>
        private IQBEServer GetProxy()
        {
            return new ProxyBuild<IQBEServer>("mdQBE_EServer").GetProxyService();
        }

        /// <summary>
        /// 查询方案列表
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="dftID">方案ID</param>
        /// <returns>方案列表</returns>
        public List<WhereSetItem> GetItems(int entity, out int dftID)
        {
            using (IQBEServer aServer = GetProxy())
            {
                return aServer.GetItems(AppEnv.Current.SessionID, entity, out dftID);
            }
        }

        /// <summary>
        /// 查询方案
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="id">方案ID</param>
        /// <returns>方案</returns>
        public TWhereInfo GetValue(int entity, int id)
        {
            using (IQBEServer aServer = GetProxy())
            {
                return aServer.GetValue(AppEnv.Current.SessionID, entity, id);
            }
        }

        /// <summary>
        /// 添加方案
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="item">添加至服务端的方案条件内容</param>
        /// <returns>方案ID</returns>
        public int Add(int entity, WhereSetItem item)
        {
            using (IQBEServer aServer = GetProxy())
            {
                return aServer.Add(AppEnv.Current.SessionID, entity, item);
            }
        }

        /// <summary>
        /// 保存方案基本信息
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="item">方案条件内容</param>
        public void Update(int entity, WhereSetItem item)
        {
            using (IQBEServer aServer = GetProxy())
            {
                aServer.SaveItem(AppEnv.Current.SessionID, entity, item);
            }
        }

        /// <summary>
        /// 修改方案
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="id">方案ID</param>
        /// <param name="value">方案</param>
        public void Update(int entity, int id, TWhereInfo value)
        {
            using (IQBEServer aServer = GetProxy())
            {
                aServer.Update(AppEnv.Current.SessionID, entity, id, value);
            }
        }

        /// <summary>
        /// 删除方案
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="id">方案ID</param>
        public void Delete(int entity, int id)
        {
            using (IQBEServer aServer = GetProxy())
            {
                aServer.Delete(AppEnv.Current.SessionID, entity, id);
            }
        }

        /// <summary>
        /// 设置默认方案
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="id">方案ID</param>
        /// <param name="rank">用户级别</param>
        public void SetDefault(int entity, int id, UserRank rank)
        {
            using (IQBEServer aServer = GetProxy())
            {
                aServer.SetDefault(AppEnv.Current.SessionID, entity, id, rank);
            }
        }
    }
}
