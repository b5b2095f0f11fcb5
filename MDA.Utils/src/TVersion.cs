/*
 * Exposes the system version string and its date, each decoded on every read from a stored byte
 * array by TEncode.SpecialConvert. The date is obtained by parsing the decoded text with
 * StdStrToDate.
 */
using System;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 版本帮助类
    /// </summary>
    public class TVersion
    {
        private static byte[] cSysVersion = new byte[] { 214, 223, 223, 218, 228, 221, 218, 230, 221, 221, 223, 213, 222, 219, 222 };
        private static byte[] cSysVersionDate = new byte[] { 223, 223, 218, 228, 221, 218, 230, 221, 221, 223 };
        /// <summary>
        /// 获取系统版本
        /// </summary>
        public static string SysVersion
        {
            get { return TEncode.SpecialConvert(cSysVersion); }
        }

        /// <summary>
        /// 系统版本日期
        /// </summary>
        public static DateTime SysVersionDate
        {
            get { return TEncode.SpecialConvert(cSysVersionDate).StdStrToDate(); }
        }
    }
}
