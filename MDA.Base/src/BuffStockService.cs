/*
 * Keeps large byte arrays in a static table so they can be handed out in pieces. GetFirstBytes
 * returns the first block, and when the data is larger than the requested size it also returns a
 * token under which the whole array is stored. GetExtendBytes reads further ranges by that token,
 * and RemoveExtendBytes drops the entry.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace Welroren.MDA.Base {
	/// <summary>
	/// 缓冲交换存储服务，主要是为了在大数据量时使用
	/// </summary>
	internal static class BuffStockService {
		#region Fields

		private static Dictionary<int, byte[]> ExtendByteList = new Dictionary<int, byte[]>();
		/// <summary>
		/// Holds the last token issued. It is incremented before use, so stored entries start at 1
		/// and token 0 means nothing was stored.
		/// </summary>
		private static int ByteToken = 0;
		public const int CacheByteSize = 1024 * 64;

		#endregion //Fields

		#region Methods

		public static void RemoveExtendBytes(int Token) {
			ExtendByteList.Remove(Token);
		}

		/// <summary>
		/// 获取关联的字节码，
		/// </summary>
		/// <param name="FetchInfo"></param>
		/// <returns></returns>
		internal static byte[] GetExtendBytes(BuffStockFetchInfo FetchInfo) {
			// An unknown or already removed token makes the dictionary indexer throw
			// KeyNotFoundException.
			byte[] buff = ExtendByteList[FetchInfo.Token];
			// Clips a read that runs past the end. For a 100000-byte array, Start 65536 and Size
			// 65536 become Size 34464.
			if (FetchInfo.Size + FetchInfo.Start > buff.Length) FetchInfo.Size = buff.Length - FetchInfo.Start;
			byte[] b = new byte[FetchInfo.Size];
			for (int i = 0; i < FetchInfo.Size; i++) {
				b[i] = buff[FetchInfo.Start + i];
			}
			return b;
		}

		/// <summary>
		/// 获取关联的字节码，
		/// </summary>
		/// <param name="FetchInfo"></param>
		/// <returns></returns>
		internal static BuffStockInitInfo GetFirstBytes(byte[] buff, BuffStockFetchInfo FetchInfo) {
			BuffStockInitInfo result = new BuffStockInitInfo();
			if (buff == null) {
				result.Token = 0;
				result.Length = 0;
				result.Buff = null;
			} else if (buff.Length <= FetchInfo.Size) {
				result.Token = 0;
				result.Length = buff.Length;
				result.Buff = buff;
			} else {
				ByteToken += 1;
				result.Token = ByteToken;
				ExtendByteList[ByteToken] = buff;
				result.Length = buff.Length;
				result.Buff = new byte[FetchInfo.Size];
				for (int i = 0; i < FetchInfo.Size; i++) {
					result.Buff[i] = buff[i];
				}
			}
			return result;
		}

		#endregion //Methods
	}
}
