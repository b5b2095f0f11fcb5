using System;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 用于取消息的类（Parameter object）。
    /// </summary>
    /// <remarks>
    /// 提供本对象的原因是要方便使用 Wcf。此对象要尽量与 BuffStock 解耦。
    /// </remarks>
    [Serializable]
    public class BuffStockFetchInfo
    {
        /// <summary>
        /// 取消息的令牌号。
        /// </summary>
        public int Token { get; set; }

        /// <summary>
        /// 取消息的起始行数。
        /// </summary>
        public int Start { get; set; }

        /// <summary>
        /// 需要取消息数。
        /// </summary>
        public int Size { get; set; }
    }
}
