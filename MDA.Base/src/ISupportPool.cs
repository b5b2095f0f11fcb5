using System;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 支持池的接口
    /// </summary>
    public interface ISupportPool : IDisposable
    {
        bool IsActive { get; set; }

        /// <summary>
        /// 释放池对象，当缓冲池充满的时候，在把一个对象发回池对象时自动调用此函数
        /// </summary>
        void FreePool();
    }

    /// <summary>接口：条目可用标志
    /// 
    /// </summary>
    /// <remarks>
    /// 内存项目存储器也应该实现此接口
    /// </remarks>
    public interface ISupportTimestamp
    {
        Int64 Timestamp { get;}
    }
}
