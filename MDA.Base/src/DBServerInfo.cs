using System;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 会话所属数据库服务器信息
    /// </summary>
    [Serializable]
    public abstract class DBServerInfo
    {
    }

    /// <summary>
    /// 服务端的数据库服务器信息，服务端连接由 ConnectionService 按 DBDefine 建立
    /// </summary>
    [Serializable]
    public class DBServerInfoForServer : DBServerInfo
    {
    }

    /// <summary>
    /// 传给客户端的数据库服务器信息
    /// </summary>
    [Serializable]
    public class DBServerInfoForClient : DBServerInfo
    {
        public static DBServerInfoForClient Clone(DBServerInfo info)
        {
            if (info == null) return null;
            return info as DBServerInfoForClient ?? new DBServerInfoForClient();
        }
    }
}
