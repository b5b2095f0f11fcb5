namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 序列化数据的方式
    /// </summary>
    public enum TSerializingData
    {
        Remote
    }
}
