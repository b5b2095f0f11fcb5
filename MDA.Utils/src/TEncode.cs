/*
 * Encrypts and decrypts bytes and strings with RijndaelManaged at its default 16-byte block, using
 * a fixed IV and a key formed from the caller's pass. The byte methods do the real work.
 * EncodeBytes appends one trailer byte after the ciphertext, and DecodeBytes uses that byte to
 * size its output. The string methods add an encoding step and carry the ciphertext as uppercase
 * hex via ByteToHexStr and HexStrToByte. The same file holds plain hex conversion helpers and a
 * reversing, shifting byte-to-char converter.
 */
#region Using Directives

using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

#endregion

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 提供了采用AES算法对数据进行加解密处理
    /// </summary>
    public static class TEncode
    {
        #region common argument

        /// <summary>
        /// One IV is shared by EncodeBytes and DecodeBytes, so data decrypts only with the same IV
        /// it was encrypted with.
        /// </summary>
        private static readonly byte[] iv = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// AES takes a key of 16, 24 or 32 bytes: a pass of another length is filled with zero bytes to the next of
        /// these sizes, or cut at 32, so that every pass of 8 bytes or more gives a key
        /// </summary>
        private static byte[] GetKey(byte[] pass)
        {
            byte[] key = pass;
            // Examples: a 10-byte pass becomes 16 bytes, 20 becomes 24, and 40 is cut to 32. When
            // the pass already has the target length, Array.Resize leaves it as is and the same
            // array is returned.
            Array.Resize(ref key, pass.Length <= 16 ? 16 : pass.Length <= 24 ? 24 : 32);
            return key;
        }

        #endregion
        #region  byte关键字的加解密方法

        /// <summary>
        /// 采用AES算法对字节数据进行加密处理
        /// </summary>
        /// <param name="source">要加密的字节</param>
        /// <param name="pass">加密密钥</param>
        /// <returns>返回加密数据</returns>
        public static byte[] EncodeBytes(byte[] source, byte[] pass)
        {
            // Passes under 8 bytes are rejected before any cipher object is created.
            if (pass.Length < 8)
                throw new System.ApplicationException("Encode pass.length must >=8");
            using (RijndaelManaged rijndae = new RijndaelManaged())
            {
                // RijndaelManaged defaults to CBC mode with PKCS7 padding, so the ciphertext
                // length is a whole number of 16-byte blocks.
                ICryptoTransform sm = rijndae.CreateEncryptor(GetKey(pass), iv);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, sm, CryptoStreamMode.Write);
                cs.Write(source, 0, source.Length);
                // FlushFinalBlock writes the padded last block. An n-byte source gives (n/16+1)*16
                // bytes, so 5 bytes give 16 and 16 bytes give 32.
                cs.FlushFinalBlock();
                rijndae.Clear();
                ms.Seek(0, SeekOrigin.End);
                // A trailer byte holding n mod 16 is appended after the ciphertext. Example: 5
                // source bytes give 16 + 1 = 17 output bytes ending in 5. DecodeBytes relies on
                // this byte.
                ms.WriteByte((byte)(source.Length % 16));
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 采用AES算法对字符串进行加密处理
        /// </summary>
        /// <param name="str">被加密的字符</param>
        /// <param name="pass">加密密钥</param>
        /// <param name="encode">字符串编码方式</param>
        /// <returns>返回加密数据</returns>
        public static string EncodeStr(string str, byte[] pass, Encoding encode)
        {
            // A null string is encrypted as empty text, which still yields one padded block plus
            // the trailer.
            if (null == str) str = "";
            // The result is uppercase hex with no prefix, two characters per byte, so 17 bytes
            // become 34 characters.
            return ByteToHexStr(EncodeBytes(encode.GetBytes(str), pass), null);
        }

        /// <summary>
        /// 采用AES算法对字符串进行加密处理
        /// </summary>
        /// <param name="str">被加密的字符</param>
        /// <param name="pass">加密密钥</param>
        /// <returns>返回加密数据</returns>
        public static string EncodeStr(string str, byte[] pass)
        {
            return EncodeStr(str, pass, Encoding.UTF8);
        }
        /// <summary>
        /// 采用AES算法对字符串进行加密处理
        /// </summary>
        /// <param name="str">被加密的字符</param>
        /// <param name="pass">加密密钥</param>
        /// <returns>返回加密数据</returns>
        public static string EncodeStr(string str, string pass)
        {
            return EncodeStr(str, Encoding.UTF8.GetBytes(pass));
        }
        /// <summary>
        /// 采用AES算法对字节数据进行解密处理
        /// </summary>
        /// <param name="str">要解密的字节</param>
        /// <param name="pass">加密匙</param>
        /// <param name="encode">字符串编码方式</param>
        /// <returns>返回解密数据</returns>
        public static string DecodeStr(string str, byte[] pass, Encoding encode)
        {
            // An empty or null hex string makes HexStrToByte return null, DecodeBytes then returns
            // null, and the method returns "".
            byte[] result = TEncode.DecodeBytes(TEncode.HexStrToByte(str, null), pass);
            if (result == null) return "";
            return encode.GetString(result);
        }

        /// <summary>
        /// 采用AES算法对字节数据进行解密处理
        /// </summary>
        /// <param name="str">要解密的字节</param>
        /// <param name="pass">加密匙</param>
        /// <returns>返回解密数据</returns>
        public static string DecodeStr(string str, byte[] pass)
        {
            return DecodeStr(str, pass, Encoding.UTF8);
        }

        /// <summary>
        /// 采用AES算法对字节数据进行解密处理
        /// </summary>
        /// <param name="str">要解密的字节</param>
        /// <param name="pass">加密匙</param>
        /// <returns>返回解密数据</returns>
        public static string DecodeStr(string str, string pass)
        {
            return DecodeStr(str, Encoding.UTF8.GetBytes(pass));
        }

        /// <summary>
        /// 采用AES算法对字节数据进行解密处理
        /// </summary>
        /// <param name="source">要解密的据</param>
        /// <param name="pass">加密匙</param>
        /// <returns>返回解密数据</returns>
        public static byte[] DecodeBytes(byte[] source, byte[] pass)
        {
            if (pass.Length < 8) throw new System.ApplicationException("Encode pass.length must >=8");
            // Null or empty input returns null rather than throwing, but only after the
            // pass-length check has run.
            if (source == null || source.Length == 0) return null;
            RijndaelManaged rijndae = new RijndaelManaged();
            try
            {
                // The last byte is the trailer written by EncodeBytes. The crypto stream is given
                // every byte except that one.
                byte length = source[source.Length - 1];
                ICryptoTransform im = rijndae.CreateDecryptor(GetKey(pass), iv);
                MemoryStream ms = new MemoryStream(source, 0, source.Length - 1);
                CryptoStream cs = new CryptoStream(ms, im, CryptoStreamMode.Read);
                // The plain length is rebuilt as input length minus 17 plus the trailer. Example:
                // 17 bytes ending in 5 give 17 - 17 + 5 = 5, and 33 bytes ending in 0 give 16. A
                // short input whose result here is negative makes the allocation throw.
                byte[] result = new byte[source.Length - 17 + length];
                int read = 0, n;
                // Read may return fewer bytes than asked, so the loop keeps reading until the
                // buffer is full or the stream ends.
                while (read < result.Length && (n = cs.Read(result, read, result.Length - read)) > 0)
                    read += n;
                rijndae.Clear();
                return result;
            }
            finally
            {
                if (rijndae != null) rijndae.Dispose();
            }
        }

        #endregion

        #region char字符串的加解密方法

        /// <summary>
        /// 将字符串转换成16进制的编码
        /// </summary>
        /// <param name="str">需要编码的字符</param>
        /// <returns>返回编码后的字符</returns>
        public static string GetHexStr(string str)
        {
            // Null or empty input returns "" rather than the output of ByteToHexStr.
            if (str == null || str == "") return "";
            // The text is UTF-8 encoded first, so a non-ASCII character produces several hex
            // pairs.
            return ByteToHexStr(Encoding.UTF8.GetBytes(str.ToCharArray()), null);
        }

        /// <summary>
        /// 将16进制编码转换成字符串
        /// </summary>
        /// <param name="str">16进制编码的字符</param>
        /// <returns>返回原始字符</returns>
        public static string GetCharsFromHex(string str)
        {
            byte[] bytes = TEncode.HexStrToByte(str, null);
            if (bytes == null) return "";
            // Hex that does not form valid UTF-8 is decoded with replacement characters by
            // Encoding.UTF8.
            return Encoding.UTF8.GetString(bytes);
        }
        #endregion

        #region 数据转换方法

        /// <summary>
        /// 数组转换成16进制的编码
        /// </summary>
        /// <param name="bytes">需要转换的数组</param>
        /// <param name="prefix">转换后的字符串头部增加的前缀</param>
        public static string ByteToHexStr(byte[] bytes, string prefix)
        {
            // The capacity is only a starting size; the builder grows to two characters per byte
            // plus the prefix. A null array throws here.
            StringBuilder stringBuilder = new StringBuilder(bytes.Length + 2);
            if (prefix != null) stringBuilder.Append(prefix);
            for (int i = 0; i < bytes.Length; i++)
                stringBuilder.AppendFormat("{0:X2}", bytes[i]);
            return stringBuilder.ToString();
        }

        /// <summary>
        ///  16进制的编码转换成数组
        /// </summary>
        /// <param name="str">16进制的编码</param>
        /// <param name="prefix">增加的前缀</param>
        public static byte[] HexStrToByte(string str, string prefix)
        {
            // Null or empty input gives null, which callers in this class turn into "" or a null
            // result.
            if (str == null || str == "") return null;

            int x = 0;
            if (prefix != null)
            {
                // The prefix is matched case-insensitively and skipped only when present; without
                // it parsing starts at index 0.
                if (str.StartsWith(prefix, true, null))
                    x = prefix.Length;
            }

            // Integer division drops a trailing odd character: "ABC" yields one byte. A pair that
            // is not hex makes Convert.ToByte throw.
            int len = (str.Length - x) / 2;
            byte[] bytes = new byte[len];
            for (int i = 0; i < len; i++)
                bytes[i] = Convert.ToByte(str.Substring((i * 2) + x, 2), 16);
            return bytes;
        }

        /// <summary>
        /// 特殊方式进行二进制样式转换为Char格式
        /// </summary>
        /// <param name="data">Byte[] 需要转换的数据</param>
        /// <returns>返回对应的String</returns>
        public static string SpecialConvert(Byte[] data)
        {
            char[] cChars = new char[data.Length];
            int iNumber;
            int i = 0;
            // The output is reversed: the last byte becomes the first character.
            for (int index = data.Length - 1; index >= 0; index--)
            {
                iNumber = data[index] + 83; //把每个Byte加上83以后
                // Each byte is shifted by 83 and wrapped into 0..255. Example: 200 + 83 = 283,
                // which becomes 27, and 10 becomes 93.
                cChars[i++] = (char)(iNumber > 255 ? iNumber - 256 : iNumber);
            }
            return new string(cChars);
        }
        #endregion
    }
}
