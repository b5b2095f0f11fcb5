namespace Welroren.MDA.Utils
{
    /// <summary>
    /// DB類別
    /// </summary>
    public enum DatabaseType
    {
        /// <summary>
        /// Microsoft SQL Server 2000/2005
        /// </summary>
        SqlServer=0,
        Default = SqlServer,
        MsSql = SqlServer,
        /// <summary>
        /// SQLite DB
        /// </summary>
        SQLite=1,
        /// <summary>
        /// MySql
        /// </summary>
        MySql=2,
        /// <summary>
        /// Microsoft Access
        /// </summary>
        Access=3,
        /// <summary>
        /// 其他
        /// </summary>
        Other=4,
        Filter=9
    }

    /// <summary>
    /// 日期範圍
    /// </summary>
    public enum DateRangeType : short
    {
        /// <summary>
        /// 本週
        /// </summary>
        ThisWeek = 0,
        /// <summary>
        /// 本月
        /// </summary>
        ThisMon = 1,
        /// <summary>
        /// 今年
        /// </summary>
        ThisYear = 2,
        /// <summary>
        /// 上週
        /// </summary>
        LastWeek = 3,
        /// <summary>
        /// 上月
        /// </summary>
        LastMon = 4,
        /// <summary>
        /// 去年
        /// </summary>
        LastYear = 5,
        /// <summary>
        /// 昨天
        /// </summary>
        Yesterday = 6,
        /// <summary>
        /// 今天
        /// </summary>
        Today = 7,
        /// <summary>
        /// 近幾天
        /// </summary>
        TheseDays = 8,
        /// <summary>
        /// 近幾週
        /// </summary>
        TheseWeeks = 9,
        /// <summary>
        /// 近幾個月
        /// </summary>
        TheseMonths = 10,
        /// <summary>
        /// 所有日期
        /// </summary>
        Always = 11,
        /// <summary>
        /// 特定期间
        /// </summary>
        SpecialRange = 12 
    }
    
    /// <summary>
    /// 語言別
    /// </summary>
    public enum AppLang
    {
        /// <summary>
        /// 正體中文
        /// </summary>
        Cht=0,
        /// <summary>
        /// 簡體中文
        /// </summary>
        Chs=1,
        /// <summary>
        /// English(US)
        /// </summary>
        Eng=2,
        CHT = Cht
    }
    
    /// <summary>
    /// 时间精度
    /// </summary>
    public enum DateTimeSpecificity
    {
        /// <summary>
        /// 無
        /// </summary>
        None = 0,
        /// <summary>
        /// 日期
        /// </summary>
        Date = 0x1,
        /// <summary>
        /// 时间
        /// </summary>
        Time = 0x2,
        /// <summary>
        /// 日期时间
        /// </summary>
        Datetime = Date | Time,
        Minute = Datetime
    }
}

/// <summary>
/// 版本預設
/// </summary>
internal static class RevisionClass
{

    /// <summary>
    /// 版本Major
    /// </summary>
    public const string Major = "1";
    /// <summary>
    /// 版本Minor
    /// </summary>
    public const string Minor = "0";
    /// <summary>
    /// 版本Build
    /// </summary>
    public const string Build = "1";
    /// <summary>
    /// 版本Revision
    /// </summary>
    public const string Revision = "001";
    /// <summary>
    /// 版本號碼->xxx.xx
    /// </summary>
    public const string MainVersion = Major + "." + Minor;
    /// <summary>
    /// 版本號碼->xxx.xx.x.x
    /// </summary>
    public const string FullVersion = MainVersion + "." + Build+"."+Revision;
    
}
