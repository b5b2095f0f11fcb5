/*
 * Holds the state of one server-side user session: identity, roles, station, database server,
 * timing and a shared settings collection. Most setters are protected, so derived classes fill in
 * identity, role and developer data, while expiry, login time, user ID and client machine stay
 * publicly settable. Each request is meant to pass through SetAcessTime, which pushes the expiry
 * forward, stamps the access time and increments the counter. Settings live in Props, which is
 * marked NonSerialized; the serialization hooks carry them as a ParamContextData snapshot in
 * _PropsData instead.
 */
using System;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 服务端会话信息基类。
    /// </summary>
    [Serializable]
    public abstract class SessionInfo
    {
        /// <summary>
        /// SessionServer 活动期。为 0 的时候，表示不会失效。
        /// </summary>
        protected const double InfinitiveLiveTime = 0;

        /// <summary>
        /// 全局参数集。
        /// </summary>
        /// <remarks>
        /// 本集合应该在服务器端生成，而在客户端获取。
        /// </remarks>
        [NonSerialized]
        public ParamContext _Props = null;
        /// <summary>
        /// Serialized in place of _Props; it is filled only by GetPropsData just before
        /// serialization and is emptied again in SetPropsData, so outside those moments it is
        /// normally null.
        /// </summary>
        private ParamContextData _PropsData = null;

        /// <summary>
        /// 会话ID。
        /// </summary>
        private Guid _SessionID;
        /// <summary>
        /// 会话所属数据库服务器信息。
        /// </summary>
        private DBServerInfo _DBServer = null;
        /// <summary>
        /// 本会话的失效时间。
        /// </summary>
        private DateTime _ExpireTime;

        /// <summary>
        /// Backing fields for the identity and role properties below; they keep their default
        /// values (0 or null) until a derived class or caller assigns them.
        /// </summary>
        private int _UserID;
        private string _UserName;
        private string _UserNo;
        private string _UserPassword;
        private int[] _RoleIDs;
        private string[] _RoleNames;
        private SectionDefine _Section;
        private int _RoleID;
        private string _RoleName;

        /// <summary>
        /// 应用程序 ID。由于从数据库中获取，所以有此集成方法。
        /// </summary>
        public abstract int App_ID { get; protected set; }

        /// <summary>
        /// 默认构造函数。
        /// </summary>
        public SessionInfo()
        {
        }

        #region "用户会话基础信息（必须）"
        /// <summary>
        /// 会话ID。
        /// </summary>
        public Guid SessionID
        {
            get { return _SessionID; }
            // Only derived classes can assign the ID; until they do it is Guid.Empty, which is
            // what ToString and GetLoginInfo will then report.
            protected set { _SessionID = value; }
        }

        /// <summary>
        /// 会话所属数据库服务器信息。
        /// </summary>
        public DBServerInfo DBServer
        {
            get { return _DBServer; }
            set { _DBServer = value; }
        }

        /// <summary>
        /// 本会话的失效时间。
        /// </summary>
        public DateTime ExpireTime
        {
            get { return _ExpireTime; }
            // SetAcessTime compares this value against DateTime.MaxValue, so setting MaxValue
            // stops the expiry from being extended and keeps AddMinutes from running past the
            // largest date.
            set { _ExpireTime = value; }
        }

        /// <summary>
        /// 用户 ID。
        /// </summary>
        public int UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        /// <summary>
        /// 用户名。
        /// </summary>
        public string UserName
        {
            get { return _UserName; }
            protected set { _UserName = value; }
        }

        /// <summary>
        /// 用户工号。
        /// </summary>
        public string UserNo
        {
            get { return _UserNo; }
            protected set { _UserNo = value; }
        }

        /// <summary>
        /// 用户密码（加密过的）。
        /// </summary>
        public string UserPassword
        {
            get { return _UserPassword; }
            protected set { _UserPassword = value; }
        }

        /// <summary>
        /// 用户可选角色 ID 列表（本身为一组）。
        /// </summary>
        /// <remarks>
        /// 每个角色可以以上限额度访问数据库，如系统管理员、调度、检修部经理等等，详见《应用系统-角色列表.xlsx》。
        /// </remarks>
        public int[] RoleIDs
        {
            get { return _RoleIDs; }
            set { _RoleIDs = value; }
        }

        /// <summary>
        /// 角色名称列表（本身为一组）。
        /// </summary>
        /// <remarks>
        /// 加快查询速度。
        /// </remarks>
        public string[] RoleNames
        {
            get { return _RoleNames; }
            set { _RoleNames = value; }
        }

        /// <summary>
        /// 所属场站。
        /// </summary>
        public SectionDefine Section
        {
            get { return _Section; }
            protected set { _Section = value; }
        }

        /// <summary>
        /// 用户选定角色 ID。
        /// </summary>
        /// <remarks>
        /// 起到限定以上限额度访问数据库的作用。在 RoleIDs 当中选定。
        /// </remarks>
        public int RoleID
        {
            get { return _RoleID; }
            // SetRole stores its argument here as given; nothing in this class checks that the
            // value is one of RoleIDs.
            protected set { _RoleID = value; }
        }

        /// <summary>
        /// 用户选定角色名称。
        /// </summary>
        /// <remarks>
        /// 加快查询速度。
        /// </remarks>
        public string RoleName
        {
            get { return _RoleName; }
            protected set { _RoleName = value; }
        }

        /// <summary>
        /// Starts at DateTime.MinValue, so that value means no login time has been recorded yet.
        /// </summary>
        private DateTime _LoginTime = DateTime.MinValue;

        /// <summary>
        /// 用户登录时间。
        /// </summary>
        public DateTime LoginTime
        {
            get { return _LoginTime; }
            set { _LoginTime = value; }
        }

        /// <summary>
        /// 客户端与服务端时间的偏移量。
        /// </summary>
        /// <remarks>
        /// 作用目标用于服务端回调通讯。
        /// </remarks>
        protected TimeSpan TimeDiff { get; set; }

        /// <summary>
        /// 获取服务器端时的日期。
        /// </summary>
        public DateTime ServerToday
        {
            get
            {
                // Adds the client-server offset before taking the date, so the day can roll over:
                // at 23:30 local time with TimeDiff of +1 hour, the server time is 00:30 and the
                // next day's date is returned.
                DateTime dt = DateTime.Now;
                dt = dt.Add(TimeDiff);
                return dt.Date;
            }
        }

        /// <summary>
        /// 会话访问的次数计数器。
        /// </summary>
        public int CountTimes { get; private set; }

        /// <summary>
        /// 记录一次访问：延长失效时间，更新访问时间并计数。
        /// </summary>
        internal void SetAcessTime()
        {
            // Each access adds KeepLiveTime to the existing expiry rather than recomputing from
            // now: an expiry of 10:00 with KeepLiveTime 15 becomes 10:15 whenever the access
            // happens. A KeepLiveTime of 0 (InfinitiveLiveTime) adds nothing.
            if (ExpireTime < DateTime.MaxValue)
                ExpireTime = ExpireTime.AddMinutes(KeepLiveTime);    //这里仅仅是延长时间
            // Uses the local clock without TimeDiff, unlike ServerTime, and this is the only place
            // in the class that sets LastAccessTime.
            LastAccessTime = DateTime.Now;
            CountTimes++;
        }

        /// <summary>
        /// 获取上一次请求的距今时间间隔。
        /// </summary>
        public string LastAccessTimeToString
        {
            get
            {
                // Before the first SetAcessTime call LastAccessTime is still default(DateTime), so
                // the relative text is measured from DateTime.MinValue.
                return DateTimeHelper.DateTimeToStringRelative(LastAccessTime);
            }
        }

        /// <summary>
        /// 上一次传递请求的时间。
        /// </summary>
        public DateTime LastAccessTime { get; private set; }

        private string _ClientComputer;
        /// <summary>
        /// 访问 Session 的客户端所在的计算机名称。
        /// </summary>
        public string ClientComputer
        {
            get { return _ClientComputer; }
            set { _ClientComputer = value; }
        }
        #endregion

        /// <summary>
        /// 访问服务的全局设置。包含一组程序可以共享的配置信息。
        /// </summary>
        public ParamContext Props
        {
            get
            {
                return this._Props;
            }
            // Besides derived classes, SetPropsData also assigns this after deserialization.
            protected set
            {
                this._Props = value;
            }
        }

        /// <summary>
        /// 整体全局设置的数据集合。
        /// </summary>
        /// <remarks>
        /// 由SessionData对象传递到客户端。
        /// </remarks>
        public ParamContextData PropsData
        {
            get
            {
                // Builds a fresh snapshot on every read, using the same InputOutput direction as
                // GetPropsData. Props must be non-null, or this call throws a
                // NullReferenceException.
                return Props.GetData(ParamDirection.InputOutput);
            }
        }

        /// <summary>
        /// 从 Server 端序列化成 PropsData 用于传递，只有需要的时候才进行序列化。
        /// </summary>
        /// <param name="context"></param>
        [System.Runtime.Serialization.OnSerializing()]
        private void GetPropsData(System.Runtime.Serialization.StreamingContext context)
        {
            // Runs before the fields are written, because _Props is excluded from serialization;
            // this snapshot is what carries the settings, and it likewise requires Props to be
            // set.
            this._PropsData = this.Props.GetData(ParamDirection.InputOutput);
        }

        /// <summary>
        /// 从 Client 端反序列化 PropsData 中获取参数，只有需要的时候才进行反序列化。
        /// </summary>
        /// <param name="context"></param>
        [System.Runtime.Serialization.OnDeserialized()]
        private void SetPropsData(System.Runtime.Serialization.StreamingContext context)
        {
            // Rebuilds Props from the snapshot with this session as owner and the same InputOutput
            // direction used when the snapshot was taken.
            this.Props = new ParamContext(this, this._PropsData, ParamDirection.InputOutput);
            this._PropsData = null; //及时清理以便于减少内存消耗
        }

        /// <summary>
        /// 获取服务端的时间。
        /// </summary>
        public System.DateTime ServerTime
        {
            get
            {
                // TimeDiff is zero until a derived class sets it, so by default this equals the
                // local time.
                return System.DateTime.Now.Add(TimeDiff);
            }
        }

        /// <summary>
        /// Session 保持活动的时间。
        /// </summary>
        public double KeepLiveTime { get; protected set; }

        /// <summary>
        /// Session 有效期外仍然容许访问的期数。
        /// </summary>
        /// <remarks>
        /// 如果 KeepLiveTime 的有效期为 15分钟，而 PassOverCount 为 2 ，那么如果一个 Session 两次访问的时间间隔少于 45分钟，则该 Session 仍然合法。
        /// </remarks>
        public int PassOverCount { get; protected set; }

        /// <summary>
        /// 调试模式。允许将 Web 服务端调试信息写入 ClientProxy 提供的地址中。
        /// </summary>
        public bool TraceMode { get; set; }

        /// <summary>
        /// 当前程序开发者ID。
        /// </summary>
        public int Developer_ID { get; set; }

        /// <summary>
        /// 当前服务端会话的空开发者ID。
        /// </summary>
        public static int NullDeveloperID = 0;

        /// <summary>
        /// 当前服务端会话的空开发者名称。
        /// </summary>
        public static string NullDeveloperName = "NoDeveloper";

        /// <summary>
        /// 当前服务端会话的开发者名称。
        /// </summary>
        public string DeveloperName { get; protected set; }

        /// <summary>
        /// 当前服务端会话的开发者编号。
        /// </summary>
        public string DeveloperNo { get; protected set; }

        /// <summary>
        /// 设置选择的角色。
        /// </summary>
        /// <param name="RoleID">选择的角色 ID。</param>
        /// <param name="roleName">选择的角色名称。</param>
        public void SetRole(int RoleID, string roleName)
        {
            // Assigns both values as given; keeping RoleID among RoleIDs and RoleName matching it
            // is left to the caller.
            this.RoleID = RoleID;
            this.RoleName = roleName;
        }

        /// <summary>
        /// 转换成方便阅读的字符串，可用于调试信息。
        /// </summary>
        /// <returns>会话的字符串摘要信息。</returns>
        public override string ToString()
        {
            return String.Format("Session(ID={0})", SessionID);
        }
        #region "关于系统日志的方法"
        /// <summary>
        /// 获取系统日志用简化的用户会话信息(LoginInfo)对象。
        /// </summary>
        /// <returns>系统日志用简化的用户会话信息(LoginInfo)对象。</returns>
        public LoginInfo GetLoginInfo()
        {
            // Copies only the session ID, user number and station name. Section must be non-null,
            // because its Name is read directly.
            LoginInfo item = new LoginInfo();
            item.SessionID = this.SessionID;
            item.User_No = this.UserNo;
            item.SectName = this.Section.Name;
            return item;
        }
        #endregion
    }
}
