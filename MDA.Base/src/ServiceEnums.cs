namespace Welroren.MDA.Base
{
    /// <summary>
    /// 系统选项分类, 对应选项表 Option_{名称}
    /// </summary>
    public enum SectionCode
    {
        Root,
        SYS,
        mdSys
    }

    /// <summary>
    /// 用户级别(查询方案所属)
    /// </summary>
    public enum UserRank
    {
        User = 2
    }

    /// <summary>
    /// 连接类别: 值为数据库ID(1 模型库, 10 用户库)
    /// </summary>
    public enum ConnectionType
    {
        CentralDB = 1,
        CentralCache = 10
    }
}
