/*
 * Serves byte arrays that are larger than one request chunk, in pieces. GetFirstBytes either
 * returns a small array whole with token 0, or stores it in the shared static dictionary under a
 * new token and returns its first Size bytes along with the total length. Callers then ask
 * GetExtendBytes for later ranges by token, start and size. The stored array stays held until
 * RemoveExtendBytes drops it.
 */
using System;
using System.Collections.Generic;

namespace Welroren.MDA.Base
{
    static class BuffStockService
    {
        /// <summary>
        /// 以OperationContract传输数据量<65536个字节的DataContract
        /// </summary>
        public const int CacheByteSize = 65536;
        /// <summary>
        /// 一组token对应的buff
        /// </summary>
        static Dictionary<int, byte[]> ExtendByteList = new Dictionary<int, byte[]>();
        /// <summary>
        /// 当服务端分配出不够CacheByteSize时，这个Token就记录当前的不够CacheByteSize的最后一个缓存
        /// </summary>
        static int ByteToken = 0;
        /// <summary>
        /// 将一个token的缓存清除
        /// </summary>
        /// <param name="Token"></param>
        public static void RemoveExtendBytes(int Token) { ExtendByteList.Remove(Token); }
        /// <summary>
        /// 根据Token得到下一块要传过去的缓存
        /// </summary>
        /// <param name="FetchInfo"></param>
        internal static byte[] GetExtendBytes(BuffStockFetchInfo FetchInfo) 
        {
            // An unknown or already removed token makes the dictionary indexer throw
            // KeyNotFoundException.
            byte[] buff = ExtendByteList[FetchInfo.Token];
            if (FetchInfo.Start < 0 || FetchInfo.Start > buff.Length)
                throw new ArgumentOutOfRangeException("FetchInfo", "Start is outside the buffer.");
            if (FetchInfo.Size < 0)
                throw new ArgumentOutOfRangeException("FetchInfo", "Size must not be negative.");
            // Clamps the last piece and writes the clamped size back into the caller's FetchInfo:
            // for a 150000-byte array, Start 131072 and Size 65536 give Size 18928.
            if (FetchInfo.Size > buff.Length - FetchInfo.Start)
                FetchInfo.Size = buff.Length - FetchInfo.Start;
            byte[] buffReturn = new byte[FetchInfo.Size];
            for (int i = 0; i < FetchInfo.Size; i++)
                //由这个Token找到缓存，并从Start索引开始取Size数量的字节
                buffReturn[i] = buff[FetchInfo.Start + i];
            return buffReturn;
        }
        /// <summary>
        /// 是从服务端来的
        /// </summary>
        /// <param name="buff"></param>
        /// <returns></returns>
        internal static BuffStockInitInfo GetFirstBytes(byte[] buff, BuffStockFetchInfo FetchInfo)
        {
            BuffStockInitInfo o = new BuffStockInitInfo();
            if (buff == null)
            {
                // A null array gives token 0 and length 0, and nothing is stored.
                o.Token = 0;
                o.Length = 0;
                o.Buff = null;
                return o;
            }
            if (FetchInfo.Size < 0)
                throw new ArgumentOutOfRangeException("FetchInfo", "Size must not be negative.");
            //这是一个小于64K的缓存，这个缓存就是最终缓存
            if (buff.Length <= FetchInfo.Size )
            {
                // Token 0 marks an array that fit in one piece; it is returned without copying and
                // is never stored.
                o.Token = 0;
                o.Length = buff.Length;
                o.Buff = buff;
                return o;
            }
            //这是一个大于64K的缓存，取出0~CacheByteSize的第一组缓存
            ByteToken++;
            // For a 100000-byte array and Size 65536, the caller gets Length 100000 and the first
            // 65536 bytes, then fetches the remaining 34464 from Start 65536.
            o.Token = ByteToken;//Token表示当前的第几个缓存
            ExtendByteList[ByteToken] = buff;//当客户端服务端要0~CacheByteSize的缓存时，只要根据这个ByteToken就可以找到这个缓存
            o.Length = buff.Length;
            o.Buff = new byte[FetchInfo.Size];//这卡需要取客户端所要求的长度的缓存
            for (int i = 0; i < FetchInfo.Size; i++)
                o.Buff[i] = buff[i];
            return o;
        }
    }
}
