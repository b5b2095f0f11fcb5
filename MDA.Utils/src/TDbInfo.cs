/*
 * Holds the server, database name and credentials for one database connection. DBHost strips a
 * named instance from the server, and AssignFrom copies another instance with an optional name
 * override. Also defines the cancelable TDatabaseDisposing arguments raised by TConnection.Dispose
 * and an event-args type carrying a temporary table name.
 */
using System;

namespace Welroren.MDA.Utils
{  
    /// <summary>
    /// 数据库连接信息类
    /// </summary>
    public class TDBInfo
    {
        internal static readonly string ApplicationName = "myMDA";
        
        private string FServer;
        private string FName;       
        private string FUser;      
        private string FPassword;
        private Boolean FIntegratedSecurity;        
        
        public TDBInfo()
        {
        }

        public TDBInfo(string server, string name, string user, string password, bool integratedSecurity)
        {
           this.FServer = server;
           this.FName = name;
           this.FUser = user;
           this.FPassword = password;
           this.FIntegratedSecurity = integratedSecurity;
        }

        /// <summary>
        /// 连接的数据库Server
        /// </summary>
        public string Server
        {
            get { return FServer; }
            set { FServer = value; }
        }

        /// <summary>
        /// Returns the part of Server before the first backslash, so "host\\inst" gives "host"; a
        /// server without a backslash is returned whole and a null server gives null.
        /// </summary>
        public string DBHost
        {
            get
            {
                if (FServer == null) return null;
                int i = FServer.IndexOf('\\');
                if (i == -1) return FServer;
                else return FServer.Substring(0, i);
            }
        }
        
        /// <summary>
        /// 连接的数据库名称
        /// </summary>
        public string Name
        {
            get { return FName; }
            set { FName = value; }
        }

        /// <summary>
        /// 连接的数据库用户
        /// </summary>
        public string User
        {
            get { return FUser; }
            set { FUser = value; }
        }

        /// <summary>
        /// 连接的数据库密码
        /// </summary>
        public string Password
        {
            get { return FPassword; }
            set { FPassword = value; }
        }

        /// <summary>
        /// 登录是否使用操作系统登录
        /// </summary>
        public Boolean IntegratedSecurity
        {
            get { return FIntegratedSecurity; }
            set { FIntegratedSecurity = value; }
        }

        /// <summary>
        /// 装入指定的数据库信息（供系统内部使用）
        /// </summary>
        /// <param name="dbInfo">数据库信息</param>
        /// <param name="dbName">数据库名称</param>
        public void AssignFrom(TDBInfo dbInfo, string dbName)
        {
            FServer = dbInfo.Server;
            FName = String.IsNullOrEmpty(dbName) ? dbInfo.Name : dbName;
            FUser = dbInfo.User;
            FPassword = dbInfo.Password;
            FIntegratedSecurity = dbInfo.IntegratedSecurity;
        }
    }

    /// <summary>
    /// A handler that sets Cancel to true makes TConnection.Dispose return before releasing
    /// anything.
    /// </summary>
    public class TDatabaseDisposing : EventArgs
    {
        bool FCancel;

        public bool Cancel
        {
            get { return FCancel; }
            set { FCancel = value; }
        }

        public TDatabaseDisposing()
        {
        }
    }

    public class TGetTempTableNameArgs : EventArgs
    {
        string FTempTableName;

        public string TempTableName
        {
            get { return FTempTableName; }
            set { FTempTableName = value; }
        }
    }
}
