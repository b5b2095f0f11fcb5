using System;

namespace Welroren.MDA.Base
{
    [Serializable()]
    public class BuffStockFetchInfo
    {
        /// <summary>
        /// 返回缓存的token值
        /// </summary>
        public int Token { get; set; }
        /// <summary>
        /// 从什么位置开始取缓存
        /// </summary>
        public int Start { get; set; }
        /// <summary>
        /// 取多大的缓存
        /// </summary>
        public int Size { get; set; }
    }
    [Serializable()]
    public class BuffStockInitInfo
    {
        /// <summary>
        /// 缓存的长度
        /// </summary>
        public int Length { get; set; }
        /// <summary>
        /// 拿到的第一个缓冲区
        /// </summary>
        public byte[] Buff { get; set; }
        /// <summary>
        /// 一组托肯值
        /// </summary>
        public int Token { get; set; }
    }
}
