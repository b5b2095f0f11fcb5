namespace Welroren.MDA.Base
{
    /// <summary>
    /// 以OperationContract传输数据量<65536个字节的DataContract
    /// 并且遍有分布式缓存的性能和便利
    /// </summary> 
    public class BuffStock
    {
        /// <summary>
        /// 缓存的长度，根据这个长度，计算出传输多少次
        /// </summary>
        public int Length { get; set; }
        /// <summary>
        /// 最终生成的缓存
        /// </summary>
        public byte[] Result { get; set; }
        /// <summary>
        /// 每个token代表一组缓存
        /// </summary> 
        public int Token { get; set; }
        /// <summary>
        /// 当客户端往服务端去取后面的数据，要知道后面能拿多少数据，不能超过最大长度
        /// </summary>
        public int Start { get; set; }
        /// <summary>
        /// 取多大的缓存
        /// </summary>
        public int Size { get; set; }
        public BuffStock()
        {
            Length = 0;//最终缓存的大小
            Token = 0;//一组缓存的Token值，如果从服务端缓存了一个64k的数据就创建一个Token
            Start = 0;//Stock激活后，取后面数据块的开始偏移量
            Size = BuffStockService.CacheByteSize;//取多大的缓存
        }
        /// <summary>
        /// 当拿到一个64k的数据包时加入到Stock中
        /// </summary>
        /// <param name="buff"></param>
        /// <returns></returns>
        public void Add(byte[] buff) 
        {
            if (buff != null)
            {
                for (int i = 0; i < buff.Length; i++)
                    Result[(Start) + i] = buff[i];
                Start+= buff.Length;//开始偏移量
            }
        }
        /// <summary>
        /// 是否还要向服务器再去取数据
        /// </summary>
        /// <returns></returns>
        internal bool NeedLoad()
        {
            return !(Start==Length);
        }
        /// <summary>
        /// 得到下一次要取那些服务端数据的信息
        /// </summary>
        /// <returns></returns>
        internal BuffStockFetchInfo GetNextFetchInfo()
        {
            BuffStockFetchInfo o = new BuffStockFetchInfo();
            o.Size = Size;
            o.Start = Start;
            o.Token = Token;
            return o;
        }
        /// <summary>
        /// 初始化最终的Stock
        /// </summary>
        /// <param name="buff"></param>
        internal void Init(BuffStockInitInfo buff)
        {
            this.Length = buff.Length;
            Result = new byte[buff.Length];
            this.Token =buff.Token;
            this.Add(buff.Buff);
        }
    }
}
